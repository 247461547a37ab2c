using System;

namespace Common
{
    /// <summary>
    /// 字符与字节转换（题目描述的汉字编码：每个汉字代表它在CJK统一汉字区中的序号）
    /// </summary>
    public class StringByte
    {
        /// <summary>
        /// 数字与汉字互换：mode为-1时把汉字转成序号（"一"为0），否则把序号转成汉字
        /// </summary>
        public static string EnToHan(int mode, string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return "";
            }
            if (mode == -1)
            {
                return ((int)s[0] - 0x4E00).ToString();
            }
            return ((char)(0x4E00 + StringOper.ObjectToInt(s))).ToString();
        }

        /// <summary>
        /// 整数转两位十六进制（一个字节）
        /// </summary>
        public static string ZXInt2Hex(int n)
        {
            return n.ToString("X2");
        }

        /// <summary>
        /// 十六进制串转字节数组，每两位一个字节
        /// </summary>
        public static byte[] str2HexByte(string hex)
        {
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }
            return bytes;
        }
    }
}
