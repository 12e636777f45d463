/*
 * Reads this server's own addresses from its network interfaces. It also sorts a given IP string
 * into local machine, LAN or public using address ranges alone, with no location lookup.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace Lanravia
{
    /// <summary>
    /// IP地址帮助类
    /// </summary>
    public static class IPAddressHelper
    {
        /// <summary>
        /// 获取服务器IP，Item1为IPv4，Item2为IPv6
        /// </summary>
        public static Tuple<string, string> GetServiceIP()
        {
            string ipv4 = "", ipv6 = "";
            try
            {
                // Only interfaces that are up and not loopback are read. The first IPv4 address
                // and the first non-link-local IPv6 address found are taken.
                var addresses = NetworkInterface.GetAllNetworkInterfaces()
                    .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    .SelectMany(n => n.GetIPProperties().UnicastAddresses.Select(u => u.Address))
                    .ToList();
                ipv4 = addresses.FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork)?.ToString() ?? "";
                ipv6 = addresses.FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetworkV6 && !a.IsIPv6LinkLocal)?.ToString() ?? "";
            }
            catch (Exception ex)
            {
                LogHelper.DeBug("获取服务器IP失败：" + ex.Message);
            }
            if (string.IsNullOrEmpty(ipv4))
            {
                ipv4 = "127.0.0.1";
            }
            return Tuple.Create(ipv4, ipv6);
        }

        /// <summary>
        /// 获取IP所在地(无IP库，只区分本机、局域网和公网)
        /// </summary>
        public static string GetAddressFromIp(string ip)
        {
            IPAddress address;
            if (string.IsNullOrWhiteSpace(ip) || !IPAddress.TryParse(ip.Trim(), out address))
            {
                return "未知地址";
            }
            if (address.IsIPv4MappedToIPv6)
            {
                address = address.MapToIPv4();
            }
            if (IPAddress.IsLoopback(address))
            {
                return "本机地址";
            }
            if (address.AddressFamily == AddressFamily.InterNetwork)
            {
                byte[] b = address.GetAddressBytes();
                // Covers the private ranges 10/8, 172.16/12 and 192.168/16, plus link-local
                // 169.254/16.
                if (b[0] == 10 || (b[0] == 172 && b[1] >= 16 && b[1] <= 31) || (b[0] == 192 && b[1] == 168) || (b[0] == 169 && b[1] == 254))
                {
                    return "局域网";
                }
            }
            else if (address.IsIPv6LinkLocal || address.IsIPv6SiteLocal || (address.GetAddressBytes()[0] & 0xFE) == 0xFC)
            {
                // IPv6 link-local, site-local and unique local fc00::/7 addresses count as LAN;
                // anything else is reported as public.
                return "局域网";
            }
            return "公网地址";
        }
    }
}
