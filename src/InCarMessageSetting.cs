/*
 * Saves the shared list of recently recognised plates to an INI file under StaticHelper.SoftPath
 * and loads it back. Set_InCars rewrites the file from StaticHelper.lstInCars, keeping only
 * records inside the normal-mode wait window. Get_InCars reads every section back into that list
 * and then deletes the file, so each saved set is loaded once. Both methods log and upload any
 * exception instead of throwing it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Resources;
using FilesHelper;

/*
 * 临时识别车牌数据
 */

namespace CyriNex
{
    public class InCarMessageSetting
    {
        #region 成员
        /// <summary>
        /// This holds the file name only. Every access prefixes StaticHelper.SoftPath, so that path
        /// must already end with a directory separator.
        /// </summary>
        private static String IniFile = "IInCars.ini";
        #endregion

        /// <summary>
        /// 加载车辆ini文件
        /// </summary>
        public static void Get_InCars()
        {
            try
            {
                if (!File.Exists(StaticHelper.SoftPath + IniFile))
                {
                    // With no file, the in-memory list is left as it is rather than cleared.
                    return;
                }

                StaticHelper.lstInCars.Clear();

                String[] sections = IniFileHelper.INIGetAllSectionNames(StaticHelper.SoftPath + IniFile);
                if (sections != null)
                {
                    foreach (String section in sections)
                    {
                        Model.InOutCarMessageVO inCar = new Model.InOutCarMessageVO();
                        inCar.carNum = IniFileHelper.IniReadValue(StaticHelper.SoftPath + IniFile, section, "CarName");//车牌
                        inCar.devIP = IniFileHelper.IniReadValue(StaticHelper.SoftPath + IniFile, section, "DevIP");//设备IP
                        // RecognitionTime is stored as DateTime ticks, which is why Set_InCars
                        // compares it with Ticks. A missing or non-numeric value throws here; the
                        // catch logs it, the file is not deleted, and the list keeps only the
                        // sections read before it.
                        inCar.recognitionTime = long.Parse(IniFileHelper.IniReadValue(StaticHelper.SoftPath + IniFile, section, "RecognitionTime"));//识别时间

                        StaticHelper.lstInCars.Add(inCar);
                    }
                }

                // Deleting after a full read means a second call finds no file and keeps the list
                // as it was loaded.
                File.Delete(StaticHelper.SoftPath + IniFile);//取得数据的就删除文件
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new Model.ExceptionNoteVO("问题说明:" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 写入车辆ini文件
        /// </summary>
        public static void Set_InCars()
        {
            try
            {
                if (File.Exists(StaticHelper.SoftPath + IniFile))
                {
                    //保证文件为空呢
                    File.Delete(StaticHelper.SoftPath + IniFile);
                }

                DateTime curDt = StaticHelper.getCurTime();
                // Keeps records whose tick value is at or after now minus m_NormalModelWaitTime
                // seconds. With a wait of 30 s, a plate recognised 31 s ago is dropped. If nothing
                // qualifies, nothing is written and no file exists afterwards.
                List<Model.InOutCarMessageVO> lstIn = StaticHelper.lstInCars.FindAll(v => v.recognitionTime >= curDt.AddSeconds(-StaticHelper.m_Watchhouse.m_NormalModelWaitTime).Ticks); //取等待时间内的最近数据

                foreach (Model.InOutCarMessageVO item in lstIn)
                {
                    // The plate plus its ticks forms the section key, so the same plate seen at
                    // two times gets two sections. Two records with identical plate and ticks fall
                    // into one section.
                    String section = item.carNum + "_" + item.recognitionTime.ToString();

                    IniFileHelper.IniWriteValue(StaticHelper.SoftPath + IniFile, section, "CarName", item.carNum);
                    IniFileHelper.IniWriteValue(StaticHelper.SoftPath + IniFile, section, "DevIP", item.devIP);
                    IniFileHelper.IniWriteValue(StaticHelper.SoftPath + IniFile, section, "RecognitionTime", item.recognitionTime.ToString());
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new Model.ExceptionNoteVO("问题说明:" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }
    }
}
