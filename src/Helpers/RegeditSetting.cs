/*
 * Keeps two string values, Num and Key, in one INI section next to the program, and sends every
 * read and write through ReadValue and WriteValue, so a failure is logged locally and becomes an
 * empty string or a silent no-op. Get_RegeditVer is not stored at all; it comes from the running
 * assembly's version. IsFileHave and DeleteIniFile act on the file itself, not on its contents.
 */
using System;
using System.IO;
using System.Reflection;
using FilesHelper;

namespace CyriNex
{
    /// <summary>
    /// 注册信息，保存在程序目录下的 IRegeditSetting.ini：注册码（Num）与平台返回的密钥（Key）。
    /// 在发送每条消息时读取，出错只写本地日志，不上传（避免循环）
    /// </summary>
    public class RegeditSetting
    {
        #region 成员
        /// <summary>
        /// Appended directly to StaticHelper.SoftPath on every access in this class.
        /// </summary>
        private static String IniFile = "IRegeditSetting.ini";
        private static String m_Section = "Regedit";
        #endregion

        /// <summary>
        /// 注册文件是否存在
        /// </summary>
        public static bool IsFileHave
        {
            get
            {
                // Only checks that the file exists; an existing file may still lack Num or Key.
                return File.Exists(StaticHelper.SoftPath + IniFile);
            }
        }

        /// <summary>
        /// 获取注册码，没有时为空字符串
        /// </summary>
        public static string Get_RegeditNum()
        {
            return ReadValue("Num");
        }

        /// <summary>
        /// 保存注册码
        /// </summary>
        public static void Set_RegeditNum(string num)
        {
            WriteValue("Num", num);
        }

        /// <summary>
        /// 获取平台返回的密钥，没有时为空字符串
        /// </summary>
        public static string Get_RegeditKey()
        {
            return ReadValue("Key");
        }

        /// <summary>
        /// 保存平台返回的密钥
        /// </summary>
        public static void Set_RegeditKey(string key)
        {
            WriteValue("Key", key);
        }

        /// <summary>
        /// 获取软件版本号（消息中的 ver）
        /// </summary>
        public static string Get_RegeditVer()
        {
            try
            {
                // Version.ToString prints every part of the assembly version, for example 1.0.0.0.
                return Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                return "";
            }
        }

        /// <summary>
        /// 删除注册文件
        /// </summary>
        /// <returns>成功否</returns>
        public static Boolean DeleteIniFile()
        {
            try
            {
                // An absent file still returns true; false comes only from an exception, and that
                // exception is not logged.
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

        /// <summary>
        /// 读取一个值
        /// </summary>
        private static string ReadValue(string key)
        {
            try
            {
                // IniFileHelper's result is passed through unchanged; only an exception becomes an
                // empty string.
                return IniFileHelper.IniReadValue(StaticHelper.SoftPath + IniFile, m_Section, key);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                return "";
            }
        }

        /// <summary>
        /// 写入一个值
        /// </summary>
        private static void WriteValue(string key, string value)
        {
            try
            {
                // Failures are logged and swallowed, so a caller of Set_RegeditNum or
                // Set_RegeditKey cannot tell that nothing was saved.
                IniFileHelper.IniWriteValue(StaticHelper.SoftPath + IniFile, m_Section, key, value);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
            }
        }
    }
}
