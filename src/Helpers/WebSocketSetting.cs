using System;
using System.IO;
using System.Reflection;
using FilesHelper;

namespace CyriNex
{
    /// <summary>
    /// 平台地址，保存在程序目录下的 IWebSocketSetting.ini（IP 与端口）。
    /// WebSocketSend 连接时读取，出错只写本地日志，不上传（避免循环）
    /// </summary>
    public class WebSocketSetting
    {
        #region 成员
        /// <summary>
        /// Every method appends this file name to StaticHelper.SoftPath by plain string
        /// concatenation.
        /// </summary>
        private static String IniFile = "IWebSocketSetting.ini";
        private static String m_Section = "WebSocket";

        /// <summary>
        /// 默认平台 IP
        /// </summary>
        public const string m_DefaultIP = "127.0.0.1";

        /// <summary>
        /// 默认平台端口
        /// </summary>
        public const int m_DefaultPort = 8088;
        #endregion

        /// <summary>
        /// 获取平台 IP，没有保存时为默认值
        /// </summary>
        public static string Get_IP()
        {
            try
            {
                string ip = IniFileHelper.IniReadValue(StaticHelper.SoftPath + IniFile, m_Section, "IP");
                // Only an empty read counts as unsaved; any other text is returned exactly as
                // stored.
                return ip == string.Empty ? m_DefaultIP : ip;
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                return m_DefaultIP;
            }
        }

        /// <summary>
        /// 保存平台 IP
        /// </summary>
        public static void Set_IP(string ip)
        {
            try
            {
                IniFileHelper.IniWriteValue(StaticHelper.SoftPath + IniFile, m_Section, "IP", ip);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
            }
        }

        /// <summary>
        /// 获取平台端口，没有保存或不是数字时为默认值
        /// </summary>
        public static int Get_Port()
        {
            try
            {
                int port;
                // TryParse rejects empty or non-numeric text, so "80a" falls back to the default.
                // Any text that parses as an Int32, including "0", is returned as written.
                if (int.TryParse(IniFileHelper.IniReadValue(StaticHelper.SoftPath + IniFile, m_Section, "Port"), out port))
                {
                    return port;
                }
                return m_DefaultPort;
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                return m_DefaultPort;
            }
        }

        /// <summary>
        /// 保存平台端口
        /// </summary>
        public static void Set_Port(int port)
        {
            try
            {
                IniFileHelper.IniWriteValue(StaticHelper.SoftPath + IniFile, m_Section, "Port", port.ToString());
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
            }
        }

        /// <summary>
        /// 平台的 WebSocket 地址 ws://IP:端口/
        /// </summary>
        public static string Get_Url()
        {
            return "ws://" + Get_IP() + ":" + Get_Port().ToString() + "/";
        }

        /// <summary>
        /// 删除平台地址文件
        /// </summary>
        /// <returns>成功否</returns>
        public static Boolean DeleteIniFile()
        {
            try
            {
                // Returns true also when there was no file to delete. Only an exception from the
                // check or the delete yields false, and unlike the other methods nothing is
                // logged.
                if (File.Exists(StaticHelper.SoftPath + IniFile))
                {
                    File.Delete(StaticHelper.SoftPath + IniFile);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
