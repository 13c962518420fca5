/*
 * Shared static state and helpers for the client: localized text lookup, time conversion, a
 * server-synced clock, input checks, list view sizing, inline error balloons, shutdown and
 * duplicate-plate filtering. Most methods wrap their body in a try block that logs the exception
 * with NoteOperation.WriteNote, uploads it with AllWebSocketFunctions.ExceNoteUpLoad_JSon and then
 * falls back to a default result instead of throwing. The clock works as a pair: SyncServerTime
 * stores a time and starts a one-second timer whose ticks count into timeDifference, getCurTime
 * adds that count to the stored time, and each tick requests a fresh time once the count reaches
 * m_SynchronizationTime. ShowException adds UCException balloons tagged with the control they
 * describe, and ConcealException and ConcealExceptionByConExc remove them again. Soft_Close reads
 * the device list, timer and forms held here, stopping each before it ends the process.
 */
using DeviceSDK;
using Dongzr.MidiLite;
using Model;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace CyriNex
{
  public partial class StaticHelper
  {
    public const int m_SearchWaiting = 3;
    public static string SoftPath = AppDomain.CurrentDomain.BaseDirectory;
    /// <summary>
    /// Chooses which resource manager GetText reads; defaults to Chinese.
    /// </summary>
    public static E_Nation m_Nation = E_Nation.en_Chinese;
    public static ManagerVO m_Manager = null;
    public static List<ManagerVO> m_OldLstManager = new List<ManagerVO>();
    public static DateTime m_StartRunTime = DateTime.MinValue;
    public static int m_DeviceLinkState = -1;
    public static int m_ClientServerLinkState = -1;
    public static E_PIC_TYPE e_PicType = E_PIC_TYPE.PIC_TYPE_JPG;
    public static string m_CompanyName = "公司名称";
    public static WatchhouseVO m_Watchhouse = null;
    public static int loginIndex = 0;
    /// <summary>
    /// Logged-in devices; SyncServerTime pushes the time to each entry whose m_LineState is set,
    /// and Soft_Close closes and logs out every entry.
    /// </summary>
    public static List<LoginDeviceVO> m_Devices = new List<LoginDeviceVO>();
    public static List<HandMessageVO> m_HandMessages = new List<HandMessageVO>();
    public static List<CarTypeVO> m_CarTypes = new List<CarTypeVO>();
    public static List<CarTypeVO> m_AllCarTypes = new List<CarTypeVO>();
    public static ReturnJSon m_Regedit = (ReturnJSon) null;
    public static InPartVO m_CurInPart = null;
    public static List<InPartVO> m_WaitInParts = new List<InPartVO>();
    public static OutPartVO m_CurOutPart = null;
    public static List<OutPartVO> m_WaitOutParts = new List<OutPartVO>();
    public static int m_ViewButtonWidth = 40;
    public static int m_moveWidth = 50;
    public static UCInPartSearchCar m_FrmInPartSearchCar = null;
    public static DateTime returnSocketLinkStateTime = DateTime.MinValue;
    public static FrmMain m_FrmMain;
    public static FrmAbout m_FrmAbout;
    public static FrmLogin m_FrmLogin;
    public static FrmUpLoadManage frmUpLoadManage;
    public static int primevalWidth = 1360;
    public static bool isAutoRun = false;
    public static bool isBackView = true;
    public static List<DiscountInfoJSon> m_LstDiscount = new List<DiscountInfoJSon>();
    public static bool isFirstWatchhouseInfo = true;
    public static int heartbeatTime = 20;
    public static string m_Register = "";
    public static int m_SendDataMax = 500;
    public static bool isRegedit = false;
    /// <summary>
    /// Last time stored by SyncServerTime; DateTime.MinValue means none yet, and getCurTime then
    /// uses the local clock.
    /// </summary>
    public static DateTime serverTime = DateTime.MinValue;
    /// <summary>
    /// Seconds counted by playerTimer since serverTime was stored; SyncServerTime resets it to 0.
    /// </summary>
    public static long timeDifference = 0;
    /// <summary>
    /// Created once by SyncServerTime with a 1000 ms periodic interval; while it is null,
    /// getCurTime returns DateTime.Now.
    /// </summary>
    public static MmTimer playerTimer = null;
    /// <summary>
    /// Count at or above which playerTimer_Tick requests the server time; with the default 0, the
    /// first tick already sends a request.
    /// </summary>
    public static long m_SynchronizationTime = 0;
    /// <summary>
    /// Recent entry and exit recognitions kept by RepetitiveInCar and RepetitiveOutCar to drop
    /// repeats of the same plate.
    /// </summary>
    public static List<InOutCarMessageVO> lstInCars = new List<InOutCarMessageVO>();
    public static List<InOutCarMessageVO> lstOutCars = new List<InOutCarMessageVO>();
    /// <summary>
    /// Light cyan (red 200, green and blue 255) and plain white.
    /// </summary>
    public static Color rowBackColor1 = Color.FromArgb(200, byte.MaxValue, byte.MaxValue);
    public static Color rowBackColor2 = Color.FromArgb(byte.MaxValue, byte.MaxValue, byte.MaxValue);
    /// <summary>
    /// Row height in pixels that SetListView forces through a 1-pixel-wide image list.
    /// </summary>
    public static int itemHeigth = 24;
    /// <summary>
    /// Cleared by Soft_Close; while false, ShowException skips its walk up the parent chain.
    /// </summary>
    public static bool softRunState = true;
    /// <summary>
    /// One resource manager per language, each loaded from the entry assembly under
    /// CyriNex.Languages; GetText picks one by m_Nation.
    /// </summary>
    private static ResourceManager rm_CN = new ResourceManager("CyriNex.Languages.Resource_CN", Assembly.GetEntryAssembly());
    private static ResourceManager rm_EN = new ResourceManager("CyriNex.Languages.Resource_EN", Assembly.GetEntryAssembly());
    private static ResourceManager rm_MX = new ResourceManager("CyriNex.Languages.Resource_MX", Assembly.GetEntryAssembly());
    private static ResourceManager rm_TH = new ResourceManager("CyriNex.Languages.Resource_TH", Assembly.GetEntryAssembly());
    private static ResourceManager rm_TR = new ResourceManager("CyriNex.Languages.Resource_TR", Assembly.GetEntryAssembly());
    private static ResourceManager rm_ES = new ResourceManager("CyriNex.Languages.Resource_ES", Assembly.GetEntryAssembly());
    private static ResourceManager rm_ID = new ResourceManager("CyriNex.Languages.Resource_ID", Assembly.GetEntryAssembly());
    private static ResourceManager rm_TW = new ResourceManager("CyriNex.Languages.Resource_TW", Assembly.GetEntryAssembly());
    private static ResourceManager rm_VI = new ResourceManager("CyriNex.Languages.Resource_VI", Assembly.GetEntryAssembly());
    public static int m_SendTestLinkNum = 10;
    public static bool m_IsLinkServer = true;
    public static string m_DownCode = "86";
    public static List<UCException> lstUCException = new List<UCException>();

    /// <summary>
    /// Win32 SetSystemTime takes a UTC SYSTEMTIME and returns false when the clock is not changed,
    /// for example when the process lacks the privilege to set it.
    /// </summary>
    [DllImport("Kernel32.dll", EntryPoint = "SetSystemTime")]
    public static extern bool SetSystemTime(ref StaticHelper.SystemTime sysTime);

    /// <summary>
    /// Fills sysTime with the current UTC time.
    /// </summary>
    [DllImport("Kernel32.dll", EntryPoint = "GetSystemTime")]
    public static extern void GetSystemTime(ref StaticHelper.SystemTime sysTime);

    /// <summary>
    /// Looks up key in the resource set chosen by m_Nation. ResourceManager.GetString returns null
    /// for a key missing from that set, so callers can get null. A nation without a case returns an
    /// empty string, and so does a resource set that fails to load, through the catch.
    /// </summary>
    public static string GetText(string key)
    {
      try
      {
        switch (StaticHelper.m_Nation)
        {
          case E_Nation.en_Spanish:
            return StaticHelper.rm_ES.GetString(key);
          case E_Nation.en_English:
            return StaticHelper.rm_EN.GetString(key);
          case E_Nation.en_Mexican:
            return StaticHelper.rm_MX.GetString(key);
          case E_Nation.en_Indonesian:
            return StaticHelper.rm_ID.GetString(key);
          case E_Nation.en_Thai:
            return StaticHelper.rm_TH.GetString(key);
          case E_Nation.en_Vietnamese:
            return StaticHelper.rm_VI.GetString(key);
          case E_Nation.en_Chinese:
            return StaticHelper.rm_CN.GetString(key);
          case E_Nation.en_Turkish:
            return StaticHelper.rm_TR.GetString(key);
          case E_Nation.en_TraditionalChinese:
            return StaticHelper.rm_TW.GetString(key);
          default:
            return "";
        }
      }
      catch (Exception ex)
      {
        // An exception thrown by either of these logging calls escapes the catch and reaches the
        // caller.
        NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
        AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
        return "";
      }
    }

    /// <summary>
    /// Formats the span between two times using the largest nonzero unit. Example: 1 day 2 h 3 min
    /// 4 s fills days_hours_minutes_seconds with 1, 2, 3, 4; 0 h 5 min 0 s fills minutes_seconds
    /// with 5 and 0.
    /// </summary>
    public static string TimeStr(DateTime beginTime, DateTime endTime)
    {
      try
      {
        // An end time equal to or before the start shows as zero seconds, never as a negative
        // span.
        if (endTime.Ticks <= beginTime.Ticks)
          return string.Format(StaticHelper.GetText("seconds"), 0);
        TimeSpan timeSpan = endTime - beginTime;
        // Days is the whole-day count and can pass 30; the hours, minutes and seconds below are
        // remainders, 0 to 23 and 0 to 59.
        int days = timeSpan.Days;
        int hours = timeSpan.Hours;
        int minutes = timeSpan.Minutes;
        int seconds = timeSpan.Seconds;
        if (!days.Equals(0))
          return string.Format(StaticHelper.GetText("days_hours_minutes_seconds"), days, hours, minutes, seconds);
        if (!hours.Equals(0))
          return string.Format(StaticHelper.GetText("hours_minutes_seconds"), hours, minutes, seconds);
        if (!minutes.Equals(0))
          return string.Format(StaticHelper.GetText("minutes_seconds"), minutes, seconds);
        return string.Format(StaticHelper.GetText("seconds"), seconds);
      }
      catch (Exception ex)
      {
        NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
        AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
        return "";
      }
    }

    /// <summary>
    /// Turns the year, month and day of x into a DateTime at midnight, with no time of day.
    /// </summary>
    public static DateTime toXdate(XDate x)
    {
      try
      {
        DateTime result = new DateTime();
        // Parsing uses the current culture; an impossible date such as month 13 fails and gives
        // default(DateTime), which equals DateTime.MinValue, the same value the catch returns.
        if (!DateTime.TryParse(x.nYear.ToString() + "-" + x.nMonth.ToString() + "-" + x.nDay.ToString(), out result))
          result = new DateTime();
        return result;
      }
      catch (Exception ex)
      {
        NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
        AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
        return DateTime.MinValue;
      }
    }

    /// <summary>
    /// Reads javaTime as milliseconds after the Unix epoch and shows it as UTC+8 wall time by
    /// starting from 08:00; 0 gives 1970-01-01 08:00 and 86,400,000 gives 1970-01-02 08:00. A value
    /// too large for AddMilliseconds throws and the catch returns DateTime.MinValue.
    /// </summary>
    public static DateTime JavaToCSharpTime(long javaTime)
    {
      try
      {
        return new DateTime(1970, 1, 1, 8, 0, 0).AddMilliseconds(javaTime);
      }
      catch (Exception ex)
      {
        NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
        AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
        return DateTime.MinValue;
      }
    }

    /// <summary>
    /// Inverse of JavaToCSharpTime: ticks are 100 ns, so dividing the tick difference by 10,000
    /// gives milliseconds, truncated toward zero. 1970-01-01 08:00:01.5 gives 1500, and times
    /// before 08:00 on that day give negative values.
    /// </summary>
    public static long CSharpToJavaTime(DateTime csharpTime)
    {
      try
      {
        DateTime startTime = new DateTime(1970, 1, 1, 8, 0, 0);
        return (csharpTime.Ticks - startTime.Ticks) / 10000L;
      }
      catch (Exception ex)
      {
        NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
        AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
        return 0;
      }
    }

    /// <summary>
    /// Stores currentTime as the clock base, restarts the second count, makes sure the timer runs,
    /// then sends the time to each device that is online.
    /// </summary>
    public static bool SyncServerTime(DateTime currentTime)
    {
      try
      {
        StaticHelper.serverTime = currentTime;
        StaticHelper.timeDifference = 0L;
        // The timer and its Tick handler are set up only once, so repeated syncs attach no extra
        // handlers; later calls only restart it if it was stopped.
        if (StaticHelper.playerTimer == null)
        {
          StaticHelper.playerTimer = new MmTimer();
          StaticHelper.playerTimer.Mode = MmTimerMode.Periodic;
          StaticHelper.playerTimer.Interval = 1000;
          StaticHelper.playerTimer.Tick += new EventHandler(StaticHelper.playerTimer_Tick);
        }
        if (!StaticHelper.playerTimer.IsRunning)
          StaticHelper.playerTimer.Start();
        // A device call that throws ends the loop, skips the remaining devices and makes the
        // method return false, though serverTime was already updated.
        foreach (LoginDeviceVO device in StaticHelper.m_Devices)
        {
          if (device.m_LineState)
            DeviceOperation.SetSysTime(device);
        }
        return true;
      }
      catch (Exception ex)
      {
        NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
        AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
        return false;
      }
    }

    /// <summary>
    /// Sets the Windows clock from currentTime, taken as UTC+8 local time.
    /// </summary>
    public static bool SyncTime(DateTime currentTime)
    {
      try
      {
        StaticHelper.SystemTime lpSystemTime = new StaticHelper.SystemTime();
        lpSystemTime.wYear = Convert.ToUInt16(currentTime.Year);
        lpSystemTime.wMonth = Convert.ToUInt16(currentTime.Month);
        lpSystemTime.wDay = Convert.ToUInt16(currentTime.Day);
        lpSystemTime.wDayOfWeek = Convert.ToUInt16(currentTime.DayOfWeek);
        lpSystemTime.wMinute = Convert.ToUInt16(currentTime.Minute);
        lpSystemTime.wSecond = Convert.ToUInt16(currentTime.Second);
        lpSystemTime.wMiliseconds = Convert.ToUInt16(currentTime.Millisecond);
        // SetSystemTime takes UTC, so the hour moves back 8. Example: 05:30 on the 1st gives -3,
        // which becomes 21 and takes year, month, day and weekday from the previous day, giving
        // 21:30 on the last day of the previous month, so month and year rollovers follow from
        // AddDays.
        int hour = currentTime.Hour - 8;
        if (hour < 0)
        {
          hour += 24;
          DateTime previousDay = currentTime.AddDays(-1.0);
          lpSystemTime.wYear = Convert.ToUInt16(previousDay.Year);
          lpSystemTime.wMonth = Convert.ToUInt16(previousDay.Month);
          lpSystemTime.wDay = Convert.ToUInt16(previousDay.Day);
          lpSystemTime.wDayOfWeek = Convert.ToUInt16(previousDay.DayOfWeek);
        }
        else
        {
          // Repeats the values already set above; in this branch only the hour changes.
          lpSystemTime.wDay = Convert.ToUInt16(currentTime.Day);
          lpSystemTime.wDayOfWeek = Convert.ToUInt16(currentTime.DayOfWeek);
        }
        lpSystemTime.wHour = Convert.ToUInt16(hour);
        // The Boolean result is not read, so a return of true means the call was made, not that
        // the clock changed.
        StaticHelper.SetSystemTime(ref lpSystemTime);
        return true;
      }
      catch (Exception ex)
      {
        NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
        AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
        return false;
      }
    }

    /// <summary>
    /// Maps an event type to its localized label, using the enum member name as the resource key;
    /// any other value gives an empty string.
    /// </summary>
    public static string CheckType(E_EventType eventType)
    {
      try
      {
        switch (eventType)
        {
          case E_EventType.e_GeneralNote:
            return StaticHelper.GetText("e_GeneralNote");
          case E_EventType.e_MonthToTemp:
            return StaticHelper.GetText("e_MonthToTemp");
          case E_EventType.e_LoseCard:
            return StaticHelper.GetText("e_LoseCard");
          case E_EventType.e_OvertimeConsume:
            return StaticHelper.GetText("e_OvertimeConsume");
          case E_EventType.e_PersonOpen:
            return StaticHelper.GetText("e_PersonOpen");
          case E_EventType.e_CannelOpen:
            return StaticHelper.GetText("e_CannelOpen");
          case E_EventType.e_MonthConsume:
            return StaticHelper.GetText("e_MonthConsume");
          case E_EventType.e_Visitant:
            return StaticHelper.GetText("e_Visitant");
          case E_EventType.e_Correction:
            return StaticHelper.GetText("e_Correction");
          default:
            return "";
        }
      }
      catch (Exception ex)
      {
        NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
        AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
        return "";
      }
    }

    /// <summary>
    /// Shuts the program down in a fixed order: hide the window, show the waiting form, stop run
    /// state, save car messages, stop the clock timer and the socket, close every device,
    /// optionally delete settings, then exit.
    /// </summary>
    public static void Soft_Close(bool isDelMessage)
    {
      try
      {
        // Hides the main window when it exists, otherwise the login window, so only the waiting
        // form stays visible.
        if (StaticHelper.m_FrmMain != null)
          StaticHelper.m_FrmMain.Visible = false;
        else if (StaticHelper.m_FrmLogin != null)
          StaticHelper.m_FrmLogin.Visible = false;
        StaticHelper.WaittingClosing();
        // Cleared before the saves and device shutdown, so code that checks softRunState, such as
        // ShowException, stops early.
        StaticHelper.softRunState = false;
        InCarMessageSetting.Set_InCars();
        OutCarMessageSetting.Set_OutCars();
        Thread.Sleep(2000);
        // Stopping the timer before webSocket_Close keeps playerTimer_Tick from firing once the
        // socket is closed.
        StaticHelper.StopServerTimeAdd();
        WebSocketSend.webSocket_Close();
        if (StaticHelper.m_Devices != null)
        {
          // Walking from the last index keeps the loop valid even if a call removes the current
          // entry from m_Devices.
          for (int index = StaticHelper.m_Devices.Count - 1; index >= 0; --index)
          {
            DeviceOperation.SendCloseMessage(StaticHelper.m_Devices[index]);
            DeviceOperation.LogoutDevice(StaticHelper.m_Devices[index]);
          }
        }
        Thread.Sleep(2000);
        // With isDelMessage, the saved login user, registration, web socket, basic and language
        // settings are deleted before exit.
        if (isDelMessage)
        {
          LoginUsersSetting.DeleteIniFile();
          RegeditSetting.DeleteIniFile();
          WebSocketSetting.DeleteIniFile();
          BasicSetting.DeleteIniFile();
          LanguageSetting.DeleteIniFile();
        }
        // Ends the process with code 0; if an earlier step throws, the catch logs it and this exit
        // is never reached.
        Environment.Exit(0);
      }
      catch (Exception ex)
      {
        NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
        AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
      }
    }

    public static bool IsIPAddress(string ip)
    {
      try
      {
        if (string.IsNullOrEmpty(ip) || ip.Length < 7 || ip.Length > 15)
          return false;
        return new Regex("^(\\d{1,2}|1\\d\\d|2[0-4]\\d|25[0-5])\\.(\\d{1,2}|1\\d\\d|2[0-4]\\d|25[0-5])\\.(\\d{1,2}|1\\d\\d|2[0-4]\\d|25[0-5])\\.(\\d{1,2}|1\\d\\d|2[0-4]\\d|25[0-5])$", RegexOptions.IgnoreCase).IsMatch(ip);
      }
      catch (Exception ex)
      {
        NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
        AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
        return false;
      }
    }

    /// <summary>
    /// Checks a plate string of 7 or 8 characters against two patterns that differ only in the
    /// length of the middle run.
    /// </summary>
    public static bool IsCarNum(string carNum)
    {
      try
      {
        if (string.IsNullOrEmpty(carNum) || carNum.Length < 7 || carNum.Length > 8)
          return false;
        // A province character or letter, a letter, four (or five in the second pattern) letters
        // or digits, then a letter, digit or one of the listed suffix characters. IgnoreCase lets
        // lower-case letters match. 京A12345 has 7 characters and matches the first pattern.
        bool sevenCharacters = new Regex("^[京津沪渝冀豫云辽黑湘皖鲁新苏浙赣鄂桂甘晋蒙陕吉闽贵粤青藏川宁琼使领A-Z]{1}[A-Z]{1}[A-Z0-9]{4}[A-Z0-9挂学警港澳]{1}$", RegexOptions.IgnoreCase).IsMatch(carNum);
        bool eightCharacters = new Regex("^[京津沪渝冀豫云辽黑湘皖鲁新苏浙赣鄂桂甘晋蒙陕吉闽贵粤青藏川宁琼使领A-Z]{1}[A-Z]{1}[A-Z0-9]{5}[A-Z0-9挂学警港澳]{1}$", RegexOptions.IgnoreCase).IsMatch(carNum);
        // The non-short-circuit | runs both regexes; at most one can match, since their lengths
        // differ.
        return sevenCharacters | eightCharacters;
      }
      catch (Exception ex)
      {
        NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
        AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
        return false;
      }
    }

    /// <summary>
    /// Accepts whole numbers 0 through 65535; null, empty or non-numeric text fails TryParse.
    /// Leading and trailing spaces are allowed by the default integer parse.
    /// </summary>
    public static bool IsIPPort(string port)
    {
      try
      {
        int result;
        return int.TryParse(port, out result) && result >= 0 && result <= ushort.MaxValue;
      }
      catch (Exception ex)
      {
        NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
        AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
        return false;
      }
    }

    /// <summary>
    /// Scales the columns so their widths fill the list view, keeping their proportions, then sets
    /// the row height.
    /// </summary>
    public static void SetListView(ListView listView)
    {
      try
      {
        if (listView.Columns.Count == 0)
          return;
        int totalWidth = 0;
        foreach (ColumnHeader column in listView.Columns)
          totalWidth += column.Width;
        // Example: width 600 with three columns of 100 gives ratio 2.0, so the first two become
        // 200 each.
        double ratio = (double) listView.Width / totalWidth;
        int usedWidth = 0;
        for (int index = 0; index < listView.Columns.Count; ++index)
        {
          // The last column takes whatever width is left, absorbing the rounding of the others:
          // width 500 with three columns of 100 gives ratio 1.667, the first two become 167 each
          // and the last 500 - 334 = 166.
          if (listView.Columns.Count == index + 1)
          {
            listView.Columns[index].Width = listView.Width - usedWidth;
          }
          else
          {
            // With two or more columns summing to zero width the ratio is infinite, 0 times it is
            // NaN and Convert.ToInt32 throws, which the catch logs.
            listView.Columns[index].Width = Convert.ToInt32(listView.Columns[index].Width * ratio);
            usedWidth += listView.Columns[index].Width;
          }
        }
        // The image list only sets row height: rows grow to itemHeigth pixels to fit its
        // 1-pixel-wide images.
        listView.SmallImageList = new ImageList()
        {
          ImageSize = new Size(1, StaticHelper.itemHeigth)
        };
      }
      catch (Exception ex)
      {
        NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
        AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
      }
    }

    /// <summary>
    /// Returns the byte listed for one of 31 province characters, 0 through 30 in the order of the
    /// cases. Any other string, including null or a longer string, leaves the switch and gets 0,
    /// the same value as 京.
    /// </summary>
    public static byte GetDiscernParam(string defaultPlate)
    {
      try
      {
        switch (defaultPlate)
        {
          case "京":
            return 0;
          case "津":
            return 1;
          case "晋":
            return 2;
          case "冀":
            return 3;
          case "蒙":
            return 4;
          case "辽":
            return 5;
          case "吉":
            return 6;
          case "黑":
            return 7;
          case "沪":
            return 8;
          case "苏":
            return 9;
          case "浙":
            return 10;
          case "皖":
            return 11;
          case "闽":
            return 12;
          case "赣":
            return 13;
          case "鲁":
            return 14;
          case "豫":
            return 15;
          case "鄂":
            return 16;
          case "湘":
            return 17;
          case "粤":
            return 18;
          case "桂":
            return 19;
          case "琼":
            return 20;
          case "川":
            return 21;
          case "贵":
            return 22;
          case "云":
            return 23;
          case "藏":
            return 24;
          case "陕":
            return 25;
          case "甘":
            return 26;
          case "青":
            return 27;
          case "宁":
            return 28;
          case "新":
            return 29;
          case "渝":
            return 30;
        }
      }
      catch (Exception ex)
      {
        NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
        AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
      }
      return 0;
    }

    /// <summary>
    /// Stops the clock timer if it runs. serverTime and timeDifference are kept, so getCurTime
    /// keeps returning the last computed time without advancing.
    /// </summary>
    public static void StopServerTimeAdd()
    {
      try
      {
        if (StaticHelper.playerTimer == null || !StaticHelper.playerTimer.IsRunning)
          return;
        StaticHelper.playerTimer.Stop();
      }
      catch (Exception ex)
      {
        NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
        AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
      }
    }

    /// <summary>
    /// Runs every second: adds one to the count and, once it reaches m_SynchronizationTime,
    /// requests the server time. Until SyncServerTime resets the count, each later tick sends the
    /// request again.
    /// </summary>
    private static void playerTimer_Tick(object sender, EventArgs e)
    {
      ++StaticHelper.timeDifference;
      if (StaticHelper.timeDifference < StaticHelper.m_SynchronizationTime)
        return;
      AllWebSocketFunctions.GetSystemTime_JSon(0, MethodBase.GetCurrentMethod().DeclaringType.Name);
    }

    /// <summary>
    /// Returns the stored server time plus the counted seconds, e.g. a stored 10:00:00 with
    /// timeDifference 75 gives 10:01:15. Before any sync, or with no stored time, it returns the
    /// local clock.
    /// </summary>
    public static DateTime getCurTime()
    {
      try
      {
        if (StaticHelper.playerTimer != null)
          return StaticHelper.serverTime.Equals(DateTime.MinValue) ? DateTime.Now : StaticHelper.serverTime.AddSeconds(StaticHelper.timeDifference);
        return DateTime.Now;
      }
      catch (Exception ex)
      {
        NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
        AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
        return DateTime.Now;
      }
    }

    /// <summary>
    /// Adds a UCException balloon holding exceptionStr to obj, placed just below conException,
    /// which may sit several containers deep inside obj.
    /// </summary>
    public static void ShowException(object obj, Control conException, string exceptionStr)
    {
      try
      {
        Control parent = conException;
        int x = conException.Location.X;
        int y = conException.Location.Y;
        Point point = new Point(x, y);
        // Converts the location of conException into obj coordinates by adding the location of
        // each container between them. Example: conException at (5, 5) in a panel at (100, 50) on
        // form obj gives (105, 55). If obj is not an ancestor, the walk reaches a null parent and
        // throws into the catch.
        for (; StaticHelper.softRunState; point.X += parent.Location.X, point.Y += parent.Location.Y)
        {
          parent = parent.Parent;
          if (parent.Equals(obj))
            break;
        }
        // Only the immediate base class name counts, so an obj whose type derives from another
        // custom class matches no case and gets no balloon.
        switch (obj.GetType().BaseType.Name)
        {
          case "Control":
            Control control = (Control) obj;
            UCException ucException1 = new UCException();
            ucException1.ShowMessage(exceptionStr);
            // Shifts the balloon 10 px right and to 10 px above the lower edge of conException, so
            // it overlaps the bottom of the control slightly.
            point.X += 10;
            point.Y += conException.Height - 10;
            ucException1.Location = point;
            // The Tag links the balloon to its control, which ConcealExceptionByConExc uses to
            // remove just that balloon.
            ucException1.Tag = conException;
            control.Controls.Add(ucException1);
            break;
          case "Form":
            Form form = (Form) obj;
            UCException ucException2 = new UCException();
            ucException2.ShowMessage(exceptionStr);
            point.X += 10;
            point.Y += conException.Height - 10;
            ucException2.Location = point;
            ucException2.Tag = conException;
            form.Controls.Add(ucException2);
            break;
          case "UserControl":
            UserControl userControl = (UserControl) obj;
            UCException ucException3 = new UCException();
            ucException3.ShowMessage(exceptionStr);
            point.X += 10;
            point.Y += conException.Height - 10;
            ucException3.Location = point;
            ucException3.Tag = conException;
            userControl.Controls.Add(ucException3);
            break;
        }
      }
      catch (Exception ex)
      {
        NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
        AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
      }
    }

    /// <summary>
    /// Removes every UCException that is a direct child of obj, using the same immediate base class
    /// test as ShowException.
    /// </summary>
    public static void ConcealException(object obj)
    {
      try
      {
        string name = obj.GetType().BaseType.Name;
        if (name.Equals("Form"))
        {
          Control.ControlCollection controls = ((Form) obj).Controls;
          // Iterating from the end means removing an item does not shift the ones still to be
          // checked.
          for (int count = controls.Count; count > 0; --count)
          {
            Control control = controls[count - 1];
            // The type must be exactly UCException; subclasses are not removed.
            if (control.GetType().Equals(typeof (UCException)))
              controls.Remove(control);
          }
        }
        else if (name.Equals("UserControl"))
        {
          Control.ControlCollection controls = ((UserControl) obj).Controls;
          for (int count = controls.Count; count > 0; --count)
          {
            Control control = controls[count - 1];
            if (control.GetType().Equals(typeof (UCException)))
              controls.Remove(control);
          }
        }
        else
        {
          if (!name.Equals("Control"))
            return;
          Control.ControlCollection controls = ((Control) obj).Controls;
          for (int count = controls.Count; count > 0; --count)
          {
            Control control = controls[count - 1];
            if (control.GetType().Equals(typeof (UCException)))
              controls.Remove(control);
          }
        }
      }
      catch (Exception ex)
      {
        NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
        AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
      }
    }

    /// <summary>
    /// Removes the first UCException child of obj whose Tag equals conException, leaving balloons
    /// for other controls in place.
    /// </summary>
    public static void ConcealExceptionByConExc(object obj, Control conException)
    {
      try
      {
        string name = obj.GetType().BaseType.Name;
        if (name.Equals("Form"))
        {
          Form form = (Form) obj;
          int count = form.Controls.Count;
          for (int index = 0; index < count; ++index)
          {
            Control control = form.Controls[index];
            // A UCException child with a null Tag throws here, and the catch ends the search.
            if (control.GetType().Equals(typeof (UCException)) && control.Tag.Equals(conException))
            {
              form.Controls.Remove(control);
              // Stopping right after the removal keeps the loop from indexing past the shrunk
              // collection with the count taken before it.
              break;
            }
          }
        }
        else if (name.Equals("UserControl"))
        {
          UserControl userControl = (UserControl) obj;
          int count = userControl.Controls.Count;
          for (int index = 0; index < count; ++index)
          {
            Control control = userControl.Controls[index];
            if (control.GetType().Equals(typeof (UCException)) && control.Tag.Equals(conException))
            {
              userControl.Controls.Remove(control);
              break;
            }
          }
        }
        else
        {
          if (!name.Equals("Control"))
            return;
          Control owner = (Control) obj;
          int count = owner.Controls.Count;
          for (int index = 0; index < count; ++index)
          {
            Control control = owner.Controls[index];
            if (control.GetType().Equals(typeof (UCException)) && control.Tag.Equals(conException))
            {
              owner.Controls.Remove(control);
              break;
            }
          }
        }
      }
      catch (Exception ex)
      {
        NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
        AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
      }
    }

    /// <summary>
    /// Decodes a packed count of seconds into a date from the year 2000, treating every month as 31
    /// days and every year as 12 such months. Example: 90061 gives second 1, minute 1, hour 1, day
    /// 2, month 1, year 2000, so 2000-1-2 01:01:01.
    /// </summary>
    public static DateTime OldDecodeTime(int t)
    {
      try
      {
        int second = t % 60;
        int totalMinutes = t / 60;
        int minute = totalMinutes % 60;
        int totalHours = totalMinutes / 60;
        int hour = totalHours % 24;
        int totalDays = totalHours / 24;
        // Days run 1 to 31 in every month, so a decoded day past the end of a shorter month, such
        // as 30 February, cannot be parsed.
        int day = totalDays % 31 + 1;
        int totalMonths = totalDays / 31;
        int month = totalMonths % 12 + 1;
        int year = totalMonths / 12 + 2000;
        // A parse failure, including one caused by negative input, goes to the catch and returns
        // the local time, not an error value.
        return Convert.ToDateTime(year.ToString() + "-" + month.ToString() + "-" + day.ToString() + " " + hour.ToString() + ":" + minute.ToString() + ":" + second.ToString());
      }
      catch (Exception ex)
      {
        NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
        AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
        return DateTime.Now;
      }
    }

    /// <summary>
    /// Calls OpenWaittingClosing through a delegate invoked directly on the calling thread, so it
    /// acts like a direct call.
    /// </summary>
    public static void WaittingClosing()
    {
      new StaticHelper.WaittingClosingDelegate(StaticHelper.OpenWaittingClosing)();
    }

    /// <summary>
    /// Show is modeless, so this returns at once and Soft_Close continues while the waiting form is
    /// displayed; the returned 1 is ignored.
    /// </summary>
    public static int OpenWaittingClosing()
    {
      new FrmCloseWaiting().Show();
      return 1;
    }

    /// <summary>
    /// Returns true when the same plate was already seen within m_Watchhouse.m_NormalModelWaitTime
    /// seconds before inCar, otherwise records inCar and returns false. m_Watchhouse must be set,
    /// since this method has no catch.
    /// </summary>
    public static bool RepetitiveInCar(InOutCarMessageVO inCar)
    {
      // recognitionTime holds ticks. Entries older than the new recognition time minus the wait
      // time are dropped, so with a 30 s wait a plate seen at T is a repeat at T+20 but not at
      // T+40.
      StaticHelper.lstInCars.RemoveAll(v => v.recognitionTime < new DateTime(inCar.recognitionTime).AddSeconds(-StaticHelper.m_Watchhouse.m_NormalModelWaitTime).Ticks);
      // A repeat is not added, so the window is measured from the first sighting that was kept,
      // not from the latest one.
      if (StaticHelper.lstInCars.Find(v => v.carNum == inCar.carNum) != null)
        return true;
      StaticHelper.lstInCars.Add(inCar);
      return false;
    }

    /// <summary>
    /// Same check as RepetitiveInCar on a separate list, so entries and exits never suppress each
    /// other.
    /// </summary>
    public static bool RepetitiveOutCar(InOutCarMessageVO outCar)
    {
      StaticHelper.lstOutCars.RemoveAll(v => v.recognitionTime < new DateTime(outCar.recognitionTime).AddSeconds(-StaticHelper.m_Watchhouse.m_NormalModelWaitTime).Ticks);
      if (StaticHelper.lstOutCars.Find(v => v.carNum == outCar.carNum) != null)
        return true;
      StaticHelper.lstOutCars.Add(outCar);
      return false;
    }

    /// <summary>
    /// Matches the Win32 SYSTEMTIME layout; the field order is what the native calls read, so it
    /// must not change.
    /// </summary>
    public struct SystemTime
    {
      public ushort wYear;
      public ushort wMonth;
      public ushort wDayOfWeek;
      public ushort wDay;
      public ushort wHour;
      public ushort wMinute;
      public ushort wSecond;
      public ushort wMiliseconds;
    }

    /// <summary>
    /// Signature used by WaittingClosing to call OpenWaittingClosing.
    /// </summary>
    private delegate int WaittingClosingDelegate();
  }
}
