/*
 * Remembers operators who have logged in, in an INI file under StaticHelper.SoftPath with one
 * section per operator holding Name, Password and LoginTime. Set_LoginUser reads the whole file
 * through Get_LoginUsers and matches by name, then either adds a new section or overwrites the
 * matched one. Passwords are encrypted with Windows DPAPI for the current user and Base64-encoded
 * before storage, and decoded on read. DeleteIniFile removes every record at once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Controls_ZHW;
using FilesHelper;

namespace CyriNex
{
    public class LoginUsersSetting
    {
        #region 成员

        private static String IniFile = "ILoginUsersSetting.ini";

        /// <summary>
        /// Creates an empty file when it is missing, so the section read in Get_LoginUsers always
        /// has a file to open. Dispose releases the handle that File.Create returns, so later
        /// writes to the file are not blocked.
        /// </summary>
        private static void HaveIniFile()
        {
            try
            {
                if (!File.Exists(StaticHelper.SoftPath + IniFile))
                {
                    File.Create(StaticHelper.SoftPath + IniFile).Dispose();
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new Model.ExceptionNoteVO("问题说明:" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// Null or empty passwords pass through unchanged, which keeps an unsaved password as an
        /// empty INI value. Otherwise the UTF-8 bytes are encrypted with the current Windows user's
        /// key and Base64-encoded, so only that user account can decrypt them.
        /// </summary>
        private static String ProtectPassword(String password)
        {
            if (String.IsNullOrEmpty(password))
            {
                return password;
            }
            byte[] data = ProtectedData.Protect(Encoding.UTF8.GetBytes(password), null, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(data);
        }

        /// <summary>
        /// Reverses ProtectPassword. Text that is not Base64, or that fails to decrypt (for
        /// example, data written under another Windows user), is returned as stored instead of
        /// throwing. A value saved without encryption therefore reads back as it is.
        /// </summary>
        private static String UnprotectPassword(String stored)
        {
            if (String.IsNullOrEmpty(stored))
            {
                return stored;
            }
            try
            {
                byte[] data = ProtectedData.Unprotect(Convert.FromBase64String(stored), null, DataProtectionScope.CurrentUser);
                return Encoding.UTF8.GetString(data);
            }
            catch (FormatException)
            {
                return stored;
            }
            catch (CryptographicException)
            {
                return stored;
            }
        }
        #endregion

        /// <summary>
        /// 获取所有登录操作员
        /// </summary>
        /// <returns>用户列表</returns>
        public static List<Model.ManagerVO> Get_LoginUsers()
        {
            List<Model.ManagerVO> users = new List<Model.ManagerVO>();
            try
            {
                HaveIniFile();

                String[] sectionArr = IniFileHelper.INIGetAllSectionNames(StaticHelper.SoftPath + IniFile);
                if (sectionArr != null)
                {
                    foreach (String section in sectionArr)
                    {
                        Model.ManagerVO tmpUser = new Model.ManagerVO();
                        // The section name is kept so Set_LoginUser can overwrite this same
                        // section later.
                        tmpUser.m_Session = section;
                        tmpUser.m_Name = IniFileHelper.IniReadValue(StaticHelper.SoftPath + IniFile, section, "Name");
                        tmpUser.m_Password = UnprotectPassword(IniFileHelper.IniReadValue(StaticHelper.SoftPath + IniFile, section, "Password"));
                        // Convert.ToDateTime parses the yyyy-MM-dd HH:mm:ss text written by
                        // Set_LoginUser. A bad or empty value throws, and the catch then returns
                        // only the users added before this section.
                        tmpUser.m_WorkMessage.m_LoginTime = Convert.ToDateTime(IniFileHelper.IniReadValue(StaticHelper.SoftPath + IniFile, section, "LoginTime"));

                        users.Add(tmpUser);
                    }
                }
            }

            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new Model.ExceptionNoteVO("问题说明:" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
            return users;
        }

        /// <summary>
        /// 保存登录操作员
        /// </summary>
        /// <param name="loginUser">登录员工</param>
        /// <param name="isWritePass">是否记录密码</param>
        public static void Set_LoginUser(Model.ManagerVO loginUser, bool isWritePass)
        {
            try
            {
                // Reading first lets an existing name be matched. The HaveIniFile call inside it
                // also makes sure the file exists before anything is written.
                List<Model.ManagerVO> users = Get_LoginUsers();

                Model.ManagerVO tmpUser = null;
                foreach (Model.ManagerVO item in users)
                {
                    // Equals compares ordinally and is case-sensitive, so names that differ only
                    // in case get separate sections.
                    if (item.m_Name.Equals(loginUser.m_Name))
                    {
                        tmpUser = item;
                        break;
                    }
                }
                if (tmpUser == null)
                {
                    // The new section's name is derived from the login time, formatted as 17
                    // digits down to milliseconds.
                    String section = "LoginUser" + loginUser.m_WorkMessage.m_LoginTime.ToString("yyyyMMddHHmmssfff");
                    IniFileHelper.IniWriteValue(StaticHelper.SoftPath + IniFile, section, "Name", loginUser.m_Name);
                    // When isWritePass is false, an empty value is stored, which UnprotectPassword
                    // returns unchanged.
                    IniFileHelper.IniWriteValue(StaticHelper.SoftPath + IniFile, section, "Password", isWritePass ? ProtectPassword(loginUser.m_Password) : "");
                    IniFileHelper.IniWriteValue(StaticHelper.SoftPath + IniFile, section, "LoginTime", loginUser.m_WorkMessage.m_LoginTime.ToString("yyyy-MM-dd HH:mm:ss"));
                }
                else
                {
                    // All three keys of the matched section are overwritten, so a previously saved
                    // password is cleared when isWritePass is false.
                    IniFileHelper.IniWriteValue(StaticHelper.SoftPath + IniFile, tmpUser.m_Session, "Name", loginUser.m_Name);
                    IniFileHelper.IniWriteValue(StaticHelper.SoftPath + IniFile, tmpUser.m_Session, "Password", isWritePass ? ProtectPassword(loginUser.m_Password) : "");
                    IniFileHelper.IniWriteValue(StaticHelper.SoftPath + IniFile, tmpUser.m_Session, "LoginTime", loginUser.m_WorkMessage.m_LoginTime.ToString("yyyy-MM-dd HH:mm:ss"));
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new Model.ExceptionNoteVO("问题说明:" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 清除所有员工登录数据
        /// </summary>
        /// <returns>成功否</returns>
        public static Boolean DeleteIniFile()
        {
            // Unlike the other methods, failures here are not logged; the caller only sees false.
            try
            {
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
