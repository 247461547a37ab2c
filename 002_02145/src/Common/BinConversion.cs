using System;
using System.Globalization;

namespace Common
{
    /// <summary>
    /// 进制转换
    /// </summary>
    public class BinConversion
    {
        /// <summary>
        /// 十进制转十六进制，左补0到指定长度（如颜色分量 255 → "FF"）
        /// </summary>
        public static string Dec2Hex(int value, int length)
        {
            return value.ToString("X" + length);
        }

        /// <summary>
        /// 十六进制转十进制，不是十六进制串（如评分时补的"GG"）时为0
        /// </summary>
        public static long Hex2Dec(string hex)
        {
            long num;
            if (hex == null || !long.TryParse(hex.Trim(), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out num))
            {
                return 0;
            }
            return num;
        }
    }
}
