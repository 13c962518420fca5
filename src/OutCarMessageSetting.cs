/*
 * Saves the shared list of recent exit records in StaticHelper.lstOutCars to an INI file in the
 * program folder, and loads it back. Set_OutCars keeps only records recognised within the
 * normal-mode wait time before now, and writes one section per record. Get_OutCars replaces the
 * list with the file's sections and then deletes the file, so each saved snapshot is read at most
 * once. Both methods log any exception and upload a note instead of throwing.
 */
using FilesHelper;
using Model;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace CyriNex
{
    /// <summary>
    /// 应急断网功能 近两分钟是否存在出场记录
    /// </summary>
    public class OutCarMessageSetting
    {
        /// <summary>
        /// Every path is StaticHelper.SoftPath joined to this name by plain string concatenation,
        /// with no separator added.
        /// </summary>
        private static string IniFile = "IOutCars.ini";

        public OutCarMessageSetting()
        { }

        /// <summary>
        /// 读配置
        /// </summary>
        public static void Get_OutCars()
        {
            try
            {
                // If there is no file, the in-memory list is left untouched; the list is cleared
                // only when a file exists.
                if (!System.IO.File.Exists(StaticHelper.SoftPath + IniFile)) { return; }

                StaticHelper.lstOutCars.Clear();

                string[] sections = IniFileHelper.INIGetAllSectionNames(StaticHelper.SoftPath + IniFile);
                if (sections != null)
                {
                    foreach (string section in sections)
                    {
                        InOutCarMessageVO outCar = new InOutCarMessageVO();
                        outCar.carNum = IniFileHelper.IniReadValue(StaticHelper.SoftPath + IniFile, section, "CarName");
                        outCar.devIP = IniFileHelper.IniReadValue(StaticHelper.SoftPath + IniFile, section, "DevIP");
                        // Int64.Parse throws on a missing or non-numeric value, which ends the
                        // loop. Records already added stay in the list, and the file is not
                        // deleted.
                        outCar.recognitionTime = Int64.Parse(IniFileHelper.IniReadValue(StaticHelper.SoftPath + IniFile, section, "RecognitionTime"));

                        StaticHelper.lstOutCars.Add(outCar);
                    }
                }
                // Because the file is deleted after reading, a second call finds no file and keeps
                // the list as loaded.
                System.IO.File.Delete(StaticHelper.SoftPath + IniFile);
            }
            catch (Exception er)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + er.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + er.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 写配置
        /// </summary>
        public static void Set_OutCars()
        {
            try
            {
                if (System.IO.File.Exists(StaticHelper.SoftPath + IniFile))
                {
                    System.IO.File.Delete(StaticHelper.SoftPath + IniFile);
                }

                DateTime curDt = StaticHelper.getCurTime();
                // recognitionTime is compared as DateTime ticks. With a wait time of 120 seconds,
                // a record is kept if its ticks are at least the current time minus 120 s.
                List<InOutCarMessageVO> lstCars = StaticHelper.lstOutCars.FindAll(v => v.recognitionTime >= curDt.AddSeconds(-StaticHelper.m_Watchhouse.m_NormalModelWaitTime).Ticks);

                foreach (InOutCarMessageVO car in lstCars)
                {
                    // Car number plus ticks names each section, so two records with the same
                    // number and time share one section, and the later write overwrites the
                    // earlier one.
                    string section = car.carNum + "_" + car.recognitionTime;

                    IniFileHelper.IniWriteValue(StaticHelper.SoftPath + IniFile, section, "CarName", car.carNum);
                    IniFileHelper.IniWriteValue(StaticHelper.SoftPath + IniFile, section, "DevIP", car.devIP);
                    IniFileHelper.IniWriteValue(StaticHelper.SoftPath + IniFile, section, "RecognitionTime", car.recognitionTime.ToString());
                }
            }
            catch (Exception er)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + er.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + er.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }
    }
}
