/*
 * Finds the local IPv4 address and the hardware address by walking
 * NetworkInterface.GetAllNetworkInterfaces in the order it returns and taking the first adapter
 * that matches, with a fixed fallback when nothing matches or the lookup throws.
 */
using System;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;

namespace CyriNex
{
    /// <summary>
    /// 本机信息：IPv4 地址与网卡 MAC 地址。每条消息发送时读取，出错只写本地日志，不上传（避免循环）
    /// </summary>
    public class LocalMessageHelper
    {
        /// <summary>
        /// 本机 IPv4 地址：第一块已启用的非回环网卡的地址，没有时为 127.0.0.1
        /// </summary>
        public static string GetClientLocalIPv4Address()
        {
            // Returned unchanged when no adapter has a usable address or when enumeration throws.
            string strLocalIP = "127.0.0.1";
            try
            {
                foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
                {
                    // Only Down is excluded, so an adapter in any other state, Unknown or Testing
                    // for example, can still supply the address.
                    if (adapter.OperationalStatus == OperationalStatus.Down || adapter.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                    {
                        continue;
                    }
                    foreach (UnicastIPAddressInformation ip in adapter.GetIPProperties().UnicastAddresses)
                    {
                        // Only IPv4 addresses qualify; an IPv6 address on the same adapter is
                        // skipped, and the first IPv4 address found ends the whole search.
                        if (ip.Address.AddressFamily == AddressFamily.InterNetwork && !System.Net.IPAddress.IsLoopback(ip.Address))
                        {
                            return ip.Address.ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
            }
            return strLocalIP;
        }

        /// <summary>
        /// 本机 MAC 地址（XX-XX-XX-XX-XX-XX）：第一块有物理地址的非回环网卡，没有时为空字符串
        /// </summary>
        public static string GetMacAddress()
        {
            try
            {
                foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
                {
                    // Unlike the IPv4 lookup, adapters that are down are not skipped here, so the
                    // first non-loopback adapter with a hardware address wins even if it is
                    // disconnected.
                    if (adapter.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                    {
                        continue;
                    }
                    byte[] bytes = adapter.GetPhysicalAddress().GetAddressBytes();
                    // Adapters without a hardware address return zero bytes and are passed over.
                    if (bytes.Length == 0)
                    {
                        continue;
                    }
                    // BitConverter.ToString writes upper-case hex pairs joined by hyphens; for
                    // example, bytes 00 1A 2B 3C 4D 5E become "00-1A-2B-3C-4D-5E".
                    return BitConverter.ToString(bytes);
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
            }
            return "";
        }
    }
}
