/*
 * Gathers machine details: IP addresses, MAC text, broadcast address, DNS server, system drive
 * letter, disk model and a disk identifier. The sources are DNS lookups, WMI queries and the
 * printed output of console tools run through RunApp. Many methods catch failures and return a
 * placeholder instead of throwing ("NONE", "no", random text or a made-up address). Callers
 * therefore get a string either way and must tell placeholders apart themselves. GetPcIP is also
 * used by getBroadcasetAddress, and GetHardDiskIDALL walks through several disk-serial sources in
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Threading;
using System.IO;
using System.Management;

namespace Common
{
    public class PCInfo
    {
        /// <summary>
        /// 取得电脑IP地址
        /// </summary>
        public string GetPcIP()
        {
            // GetLANIP returns null only when "route print" shows no default route and the
            // outbound TCP connection also fails.
            string ip = GetLANIP();
            if (ip == null)
            {
                // The DNS fallback can return several addresses joined by commas, or "" when none
                // pass IsLocalAddr, so the result is not always one address.
                ip = GetLocalIPList(Dns.GetHostName());
            }
            return ip;
        }
        /// <summary>
        /// 取得电脑MAC地址
        /// </summary>
        public string GetMacString()
        {
            try
            {
                // Addresses from every IP-enabled adapter are appended with no separator between
                // them before StringOper.GetSimpleString processes the combined text.
                StringBuilder mac = new StringBuilder();
                ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher(
                    "select * from Win32_NetworkAdapterConfiguration");
                foreach (ManagementObject managementObject in managementObjectSearcher.Get())
                {
                    if (Convert.ToBoolean(managementObject["ipEnabled"]))
                        mac.Append(managementObject["MACAddress"]);
                }

                return StringOper.GetSimpleString(mac.ToString());
            }
            catch (Exception ex)
            {
                // On any WMI failure, StringOper.InitRandNum(50) supplies the result instead, so
                // repeated calls can return different values.
                return StringOper.InitRandNum(50);
            }

        }

        /// <summary>
        /// 获取广播地址
        /// </summary>
        public IPAddress getBroadcasetAddress()
        {
            ManagementObjectSearcher mos = new ManagementObjectSearcher("SELECT * FROM Win32_NetworkAdapterConfiguration WHERE IPEnabled = 'TRUE'");
            ManagementObjectCollection moc = mos.Get();
            // Only the adapter address equal to this value is used. A comma-joined value from the
            // DNS fallback matches no entry, and the method then returns null.
            string ip = GetPcIP();
            foreach (ManagementObject mo in moc)
            {
                string[] ips = (string[])mo["IPAddress"];
                string[] subMasks = (string[])mo["IPSubnet"];
                string[] gateways = (string[])mo["DefaultIPGateway"];
                foreach (string myip in ips)
                {
                    if (myip != ip)
                    {
                        continue;
                    }
                    byte[] ipbs = IPAddress.Parse(myip).GetAddressBytes();
                    // IPSubnet is indexed in parallel with IPAddress, so the same position gives
                    // this address's mask.
                    byte[] maks = IPAddress.Parse(subMasks[Array.IndexOf(ips, myip)]).GetAddressBytes(); //与该IP对应的子网掩码
                    for (int i = 0; i < ipbs.Length; i++)
                    {
                        ipbs[i] = (byte)((~maks[i]) | ipbs[i]);
                    }
                    return new IPAddress(ipbs);
                }
            }
            // Null means no IP-enabled adapter carries the address that GetPcIP returned.
            return null;
        }


        /// <summary>
        /// 获取主DNS服务器地址
        /// </summary>
        public string GetPrimaryDNS()
        {
            // The first dotted group of four numbers in nslookup's output is taken as the server
            // address. If nothing matches within RunApp's 200 ms window, or RunApp returns an
            // error message, the result is null.
            string output = RunApp("nslookup", "", true);
            Match m = Regex.Match(output, @"\d+\.\d+\.\d+\.\d+");
            if (m.Success)
            {
                return m.Value;
            }
            return null;
        }


        /// <summary>
        /// 得到本机的真实ＩＰ,可借助本机的网卡获得
        /// </summary>
        public string GetLocalIPList(string hostName)
        {
            string ip = "1.1.1.1";
            try
            {
                StringBuilder sbIP = new StringBuilder();
                IPHostEntry ipHostEntry = Dns.GetHostEntry(hostName);
                for (int i = 0; i < ipHostEntry.AddressList.Length; i++)
                {
                    if (ipHostEntry.AddressList[i].AddressFamily == AddressFamily.InterNetwork)
                    {
                        ip = ipHostEntry.AddressList[i].ToString();
                        // Only addresses accepted by DataValidate.IsLocalAddr are collected; other
                        // IPv4 entries are skipped.
                        if (new DataValidate().IsLocalAddr(ip))
                        {
                            sbIP.Append(ip);
                            sbIP.Append(",");
                        }
                    }
                }
                ip = sbIP.ToString();
                // Each kept address was followed by a comma, so the trailing one is removed. An
                // empty builder is left as "".
                if (ip != null && ip.Length > 2)
                {
                    ip = StringOper.DelRightChar(ip, ',');
                }
            }
            catch (Exception ex)
            {
                Random rd = new Random();
                // On failure an address of the form "0.x.y.z" is made up, with each part from 0 to
                // 254 because Next excludes its upper bound.
                ip = "0." + rd.Next(0, 255) + "." + rd.Next(0, 255) + "." + rd.Next(0, 255);
            }
            return ip;
        }

        /// <summary>
        /// 获取本地所有IP
        /// </summary>
        public List<string> GetMultiIPList(string hostName)
        {
            List<string> ipList = new List<string>();
            try
            {
                IPHostEntry ipHostEntry = Dns.GetHostEntry(hostName);
                for (int i = 0; i < ipHostEntry.AddressList.Length; i++)
                {
                    if (ipHostEntry.AddressList[i].AddressFamily == AddressFamily.InterNetwork)
                    {
                        string ip = ipHostEntry.AddressList[i].ToString();
                        if (new DataValidate().IsLocalAddr(ip))
                        {
                            ipList.Add(ip);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // When the lookup fails, the list holds only the loopback address.
                ipList.Add("127.0.0.1");
            }
            return ipList;
        }

        /// <summary>
        /// 获取局域网IP地址
        /// </summary>
        private static string GetLANIP()
        {
            string output = RunApp("route", "print", true);
            Match m = Regex.Match(output, @"0.0.0.0\s+0.0.0.0\s+(\d+.\d+.\d+.\d+)\s+(\d+.\d+.\d+.\d+)");
            if (m.Success)
            {
                return m.Groups[2].Value;
            }
            else
            {
                try
                {
                    // 尝试使用socket来获取局域网ip
                    TcpClient c = new TcpClient();
                    // Connecting out lets the operating system pick the outgoing interface, whose
                    // address is then read from the local endpoint. This step needs network
                    // access, and any failure gives null.
                    c.Connect("www.baidu.com", 80);
                    string ip = ((IPEndPoint)c.Client.LocalEndPoint).Address.ToString();
                    c.Close();
                    return ip;
                }
                catch (Exception e)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// 执行命令行程序并返回其输出
        /// </summary>
        private static string RunApp(string filename, string arguments, bool recordLog)
        {
            try
            {
                if (recordLog)
                {
                    Trace.WriteLine(filename + " " + arguments);
                }
                Process proc = new Process();
                proc.StartInfo.FileName = filename;
                proc.StartInfo.CreateNoWindow = true;
                proc.StartInfo.Arguments = arguments;
                proc.StartInfo.RedirectStandardOutput = true;
                proc.StartInfo.UseShellExecute = false;
                proc.Start();

                // Output is decoded with the system's default encoding, which matches how console
                // tools such as route and nslookup print text.
                using (StreamReader sr = new StreamReader(proc.StandardOutput.BaseStream, Encoding.Default))
                {
                    // The tool gets 200 ms and is killed if it is still running. The text returned
                    // is whatever it printed in that time, so slow or interactive commands give
                    // partial output.
                    Thread.Sleep(200);
                    if (!proc.HasExited)
                    {
                        proc.Kill();
                    }
                    string txt = sr.ReadToEnd();
                    sr.Close();
                    if (recordLog)
                    {
                        Trace.WriteLine(txt);
                    }
                    return txt;
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(e);
                // A failure returns the exception message as if it were the tool's output, so
                // callers parsing the text must cope with it.
                return e.Message;
            }
        }
        /// <summary>
        /// 采用综合方法获取系统硬盘ID
        /// </summary>
        public string GetHardDiskIDALL()
        {
            // Each source is accepted only if it gives at least 4 characters. "", null (turned
            // into "") and the failure marker "no" all fall through to the next source.
            string str = GetHardDiskID01() ?? "";
            if (str.Length < 4)
            {
                str = GetHardDiskID02() ?? "";
            }
            if (str.Length < 4)
            {
                str = GetHardDiskID03() ?? "";
            }
            if (str.Length < 4)
            {
                // Last resort: a value derived from the system volume's serial number. It is
                // "NONE" when the system drive letter cannot be found.
                str = GetSystemDiskLabel(GetSysDiskStr());
            }
            return str;
        }

        /// <summary>
        /// 获取硬盘类型
        /// </summary>
        public static string GetHardDiskType()
        {
            string strHardDiskType = "";
            try
            {
                ManagementClass mc = new ManagementClass("Win32_DiskDrive");
                ManagementObjectCollection moc = mc.GetInstances();
                foreach (ManagementObject mo in moc)
                {
                    // The loop overwrites the value each time, so the model of the last enumerated
                    // disk is returned. A missing model throws inside the loop, and the result
                    // becomes "no".
                    strHardDiskType = mo.Properties["model"].Value.ToString();
                }
            }
            catch (Exception ex)
            {
                strHardDiskType = "no";
            }

            return strHardDiskType.ToString();
        }

        /// <summary>
        /// 获取系统分区的标记
        /// </summary>
        private string GetSystemDiskLabel(string diskStr)
        {
            // The "NONE" from GetSysDiskStr is passed straight through, so no WMI query is made.
            if (diskStr == "NONE")
            {
                return "NONE";
            }
            string strInfo;
            try
            {
                // Builds a WMI object path such as win32_logicaldisk.deviceid="C:" for the system
                // drive.
                ManagementObject cimobject1 = new ManagementObject("win32_logicaldisk.deviceid=\"" + diskStr + ":\"");
                cimobject1.Get();
                strInfo = cimobject1.GetPropertyValue("VolumeSerialNumber").ToString();
                // The raw volume serial is passed through StringOper.GetGallaroHashFromString
                // rather than returned as is.
                strInfo = StringOper.GetGallaroHashFromString(strInfo);
            }
            catch (Exception ex)
            {
                strInfo = "NONE";
            }
            return strInfo == null ? "" : strInfo.Trim();
        }

        /// <summary>
        /// 通过程序取得当前系统的盘符
        /// </summary>
        public string GetSysDiskLetter()
        {
            string sysDiskChar = GetSysDiskStr();
            if (sysDiskChar == "NONE")
            {
                // When the system folder path cannot be read, "C" is assumed.
                sysDiskChar = "C";
            }

            return sysDiskChar;
        }

        /// <summary>
        /// 通过程序取得当前系统所在的盘符
        /// </summary>
        private string GetSysDiskStr()
        {
            try
            {
                // Takes the first character of the system folder path, so "C:\Windows\system32"
                // gives "C".
                return System.Environment.GetFolderPath(System.Environment.SpecialFolder.System).Trim().Substring(0, 1);
            }
            catch (Exception ex)
            {
                return "NONE";
            }
        }
        /// <summary>
        /// 硬盘ID获取，方法一
        /// </summary>
        private string GetHardDiskID01()
        {
            string strHDSerialID;
            try
            {
                string strSerial = "";
                ManagementClass mcPM = new ManagementClass("Win32_PhysicalMedia");
                ManagementObjectCollection moc = mcPM.GetInstances();
                foreach (ManagementObject mo in moc)
                {
                    // The first non-empty serial wins. If every instance is empty, the last value
                    // read is kept, and null becomes "" below.
                    strSerial = (string)mo.Properties["SerialNumber"].Value;
                    if (strSerial != string.Empty && strSerial != null)
                    {
                        break;
                    }
                }
                strHDSerialID = strSerial;
            }
            catch (Exception ex)
            {
                strHDSerialID = "no";
            }
            return strHDSerialID == null ? "" : strHDSerialID.Trim();

        }

        /// <summary>
        /// 硬盘ID获取，方法二
        /// </summary>
        private string GetHardDiskID02()
        {
            string strHDSerialID;
            try
            {
                string sTmp = string.Empty;
                ManagementClass mcDD = new ManagementClass("Win32_DiskDrive");
                ManagementObjectCollection moc = mcDD.GetInstances();
                foreach (ManagementObject mo in moc)
                {
                    // Same search as GetHardDiskID01, but over Win32_DiskDrive instead of
                    // Win32_PhysicalMedia.
                    sTmp = (string)mo.Properties["SerialNumber"].Value;
                    if (sTmp != string.Empty && sTmp != null)
                    {
                        break;
                    }
                }
                strHDSerialID = sTmp;
            }
            catch (Exception ex)
            {
                strHDSerialID = "no";
            }
            return strHDSerialID == null ? "" : strHDSerialID.Trim();
        }
        /// <summary>
        /// 硬盘ID获取，方法三
        /// </summary>
        private string GetHardDiskID03()
        {
            try
            {
                ManagementObjectSearcher objManager = new ManagementObjectSearcher("SELECT * FROM Win32_PhysicalMedia");

                string nIndex = null;

                foreach (ManagementObject obj in objManager.Get())
                {

                    // Only the first instance is read. A null SerialNumber throws here, and the
                    // catch returns "no".
                    nIndex = (obj["SerialNumber"]).ToString().Trim();

                    break;

                }

                return nIndex == null ? "" : nIndex.Trim();
            }
            catch (Exception ex)
            {
                return "no";
            }
        }


    }






}
