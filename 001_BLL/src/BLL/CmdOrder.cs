/*
 * Pings a host once and turns the reply into a multi-line text report. On success the report lists
 * the address, round-trip time, buffer size and, when options are present, TTL and the
 * don't-fragment flag, then a closing line. A timeout or any other status gives a single line.
 */
using System;
using System.Text;

using System.Net.NetworkInformation;
namespace BLL
{
    public class CmdOrder
    {
        public string GetPing(string host)
        {
            PingReply reply;
            // Send blocks until its default timeout. Errors such as an unresolvable host come out
            // as exceptions rather than as a failed status.
            using (Ping pingSender = new Ping()) { reply = pingSender.Send(host); }

            StringBuilder sb = new StringBuilder();
            if (reply.Status == IPStatus.Success)
            {
                sb.AppendLine(string.Format("Address: {0} ", reply.Address.ToString()));
                sb.AppendLine(string.Format("RoundTrip time: {0} ", reply.RoundtripTime));
                if (reply.Options != null)   //IPv6 应答没有 Options
                {
                    sb.AppendLine(string.Format("Time to live: {0} ", reply.Options.Ttl));
                    sb.AppendLine(string.Format("Don't fragment: {0} ", reply.Options.DontFragment));
                }
                sb.AppendLine(string.Format("Buffer size: {0} ", reply.Buffer.Length));
                sb.AppendLine("");
                sb.AppendLine(string.Format("可以ping通，上面是详情。", reply.Buffer.Length));
            }
            else if (reply.Status == IPStatus.TimedOut)
            {
                sb.AppendLine("请求超时");
            }
            else
            {
                sb.AppendLine("请求失败");
            }
            return sb.ToString();
        }
    }
}
