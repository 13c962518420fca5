/*
 * Keeps two settings in one INI section next to the program: the interface language as an integer
 * and a comma-joined list of plate province abbreviations, both read and written through
 * IniFileHelper on the same path. Every public member catches its own exceptions, writes them to
 * the local note file, also hands them to AllWebSocketFunctions.ExceNoteUpLoad_JSon, and then
 * falls back to a default, so callers never see a failure. After DeleteIniFile the getters return
 * those defaults.
 */
using System;
using System.IO;
using System.Reflection;
using FilesHelper;
using Model;

namespace CyriNex
{
    /// <summary>
    /// 语言设置，保存在程序目录下的 ILanguageSetting.ini：界面语言（E_Nation 的整数值）与车牌省份简称
    /// </summary>
    public class LanguageSetting
    {
        #region 成员
        /// <summary>
        /// File name and section used by every read and write here; the name is appended directly
        /// to StaticHelper.SoftPath.
        /// </summary>
        private static String IniFile = "ILanguageSetting.ini";
        private static String m_Section = "Language";
        #endregion

        /// <summary>
        /// 获取界面语言，没有保存时为中文
        /// </summary>
        public static int Get_Language()
        {
            try
            {
                int language;
                // Any value that is not a whole number, an empty one included, fails TryParse and
                // falls through to the default below; for example "2" returns 2, while "abc"
                // returns E_Nation.en_Chinese cast to int.
                if (int.TryParse(IniFileHelper.IniReadValue(StaticHelper.SoftPath + IniFile, m_Section, "Language"), out language))
                {
                    return language;
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
            // Reached both after a failed parse and after an exception, so the caller always gets
            // some language value.
            return (int)E_Nation.en_Chinese;
        }

        /// <summary>
        /// 保存界面语言
        /// </summary>
        public static void Set_Language(int language)
        {
            try
            {
                IniFileHelper.IniWriteValue(StaticHelper.SoftPath + IniFile, m_Section, "Language", language.ToString());
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 车牌省份简称（平台参数下发），以逗号分隔保存；没有保存时为空数组
        /// </summary>
        public static string[] CarTops
        {
            get
            {
                try
                {
                    string tops = IniFileHelper.IniReadValue(StaticHelper.SoftPath + IniFile, m_Section, "CarTops");
                    // An empty stored value gives an empty array rather than the one-element array
                    // holding an empty string that Split would return.
                    if (tops == string.Empty)
                    {
                        return new string[0];
                    }
                    // Splits on every comma, so "A,B" reads back as two entries; elements saved
                    // through the setter must not contain commas themselves, or they come back as
                    // extra entries.
                    return tops.Split(',');
                }
                catch (Exception ex)
                {
                    NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                    AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
                    // Any failure is logged and gives an empty array, the same result as when
                    // nothing was saved.
                    return new string[0];
                }
            }
            set
            {
                try
                {
                    // null and an empty array both store an empty string, which the getter turns
                    // back into an empty array.
                    IniFileHelper.IniWriteValue(StaticHelper.SoftPath + IniFile, m_Section, "CarTops", value == null ? "" : string.Join(",", value));
                }
                catch (Exception ex)
                {
                    NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                    AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
                }
            }
        }

        /// <summary>
        /// 删除语言设置文件
        /// </summary>
        /// <returns>成功否</returns>
        public static Boolean DeleteIniFile()
        {
            try
            {
                // A missing file counts as success; only an exception returns false, and that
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
    }
}
