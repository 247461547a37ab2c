using System;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;

namespace Common
{
    /// <summary>
    /// 数据格式验证
    /// </summary>
    public class DataValidate
    {
        /// <summary>
        /// 是否全为数字（不限长度，15位授权码、23位注册码也可）
        /// </summary>
        public static bool IsInteger(string s)
        {
            if (s == null)
            {
                return false;
            }
            return Regex.IsMatch(s, @"^[0-9]+\z");
        }

        /// <summary>
        /// 是否为数值（可带正负号和小数点）
        /// </summary>
        public static bool IsNumber(string s)
        {
            if (s == null)
            {
                return false;
            }
            return Regex.IsMatch(s, @"^[+-]?([0-9]+(\.[0-9]*)?|\.[0-9]+)\z");
        }

        /// <summary>
        /// 是否为标点或符号字符
        /// </summary>
        public static bool IsSymbol(char c)
        {
            return char.IsPunctuation(c) || char.IsSymbol(c);
        }

        /// <summary>
        /// 是否为本机可用的IPv4地址（排除0.x、回环127.x和未分配到地址时的169.254.x）
        /// </summary>
        public bool IsLocalAddr(string ip)
        {
            IPAddress addr;
            if (!IsIPv4(ip, out addr))
            {
                return false;
            }
            byte[] b = addr.GetAddressBytes();
            return b[0] != 0 && b[0] != 127 && !(b[0] == 169 && b[1] == 254);
        }

        /// <summary>
        /// 是否为教师机服务器地址（IPv4地址或主机名），空为单机
        /// </summary>
        public bool IsSerIP(string ip)
        {
            if (ip == null || ip.Trim() == "")
            {
                return false;
            }
            IPAddress addr;
            if (IsIPv4(ip, out addr))
            {
                return true;
            }
            if (Regex.IsMatch(ip.Trim(), @"^[0-9.]+\z"))
            {
                return false;
            }
            return Uri.CheckHostName(ip.Trim()) == UriHostNameType.Dns;
        }

        private static bool IsIPv4(string ip, out IPAddress addr)
        {
            addr = null;
            if (ip == null || !Regex.IsMatch(ip.Trim(), @"^[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\z"))
            {
                return false;
            }
            return IPAddress.TryParse(ip.Trim(), out addr) && addr.AddressFamily == AddressFamily.InterNetwork;
        }
    }
}
