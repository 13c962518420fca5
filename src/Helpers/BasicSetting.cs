using System;
using System.IO;

namespace CyriNex
{
    /// <summary>
    /// 基本设置文件 IBasicSetting.ini（程序目录下）。Soft_Close(true) 清除本地设置时删除
    /// </summary>
    public class BasicSetting
    {
        #region 成员
        private static String IniFile = "IBasicSetting.ini";
        #endregion

        /// <summary>
        /// 删除基本设置文件
        /// </summary>
        /// <returns>成功否</returns>
        public static Boolean DeleteIniFile()
        {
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
