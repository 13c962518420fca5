using DeviceSDK;
using Model;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Drawing;
using Dongzr.MidiLite;
using System.Threading;

namespace CyriNex
{
    public class StaticHelper
    {
        /// <summary>
        /// Kept as a const, so its value is baked into code that reads it at compile time.
        /// </summary>
        public const int m_SearchWaiting = 3;
        //首页相关参数
        public static string SoftPath = AppDomain.CurrentDomain.BaseDirectory;//软件运行的路径
        public static ManagerVO m_Manager = null;//当前登录用户
        //原始列表
        public static List<ManagerVO> m_OldLstManager = new List<ManagerVO>();
        
        public static DateTime m_StartRunTime = DateTime.MinValue;
        //设备连接状态
        public static int m_DeviceLinkState = -1;
        //客户端服务器连接状态
        public static int m_ClientServerLinkState = -1;
        //图像类型
        public static E_PIC_TYPE e_PicType = E_PIC_TYPE.JPEG;
        //公司名称
        public static string m_CompanyName = LangeHelper.GetText("CompanyName");
        //仓库信息
        public static WatchhouseVO m_Watchhouse = null;
        public static int loginIndex = 0;//登录到设备返回ID
        public static List<LoginDeviceVO> m_Devices = new List<LoginDeviceVO>();//登录的所有设备信息
        public static List<HandMessageVO> m_HandMessages = new List<HandMessageVO>();//操控信息列表
        public static List<CarTypeVO> m_CarTypes = new List<CarTypeVO>();//支持的车辆类型列表
        public static List<CarTypeVO> m_AllCarTypes = new List<CarTypeVO>();//支所有持的车辆类型列表
        public static ReturnJSon m_Regedit = null;//注册信息
        public static InPartVO m_CurInPart = null;//当前入场业务
        public static List<InPartVO> m_WaitInParts = new List<InPartVO>();//入场业务列表
        public static OutPartVO m_CurOutPart = null;//当前出场业务
        public static List<OutPartVO> m_WaitOutParts = new List<OutPartVO>();//出场业务列表

        //入场注销动态界面切换时所加的偏移量
        public static int m_ViewButtonWidth = 40;
        public static int m_moveWidth = 50;
        //车辆查询的界面
        public static UCInPartSearchCar m_FrmInPartSearchCar = null;
        //返回服务器连接状态的时间
        public static DateTime returnSocketLinkStateTime = DateTime.MinValue;
        //当前的屏幕分辨率
        public static int primevalWidth = 1360;
        //是否为自动运行
        public static bool isAutoRun = false;
        //是否为前景模式
        public static bool isBackView = true;
        //优惠信息列表
        public static List<DiscountInfoJSon> m_LstDiscount = new List<DiscountInfoJSon>();
        
        //是否第一次进入
        public static bool isFirstWatchhouseInfo = true;

        /// <summary>
        /// 心跳时间
        /// </summary>
        public static int heartbeatTime = 20;
        /// <summary>
        /// 注册码
        /// </summary>
        public static string m_Register = "";
        /// <summary>
        /// 发送数据的最大值
        /// </summary>
        public static int m_SendDataMax = 500;

        public static bool isRegedit = false;//是否开启注册功能

        //设置系统时间

        [DllImport("Kernel32.dll")]
        public static extern bool SetSystemTime(ref SystemTime sysTime);

        [DllImport("Kernel32.dll")]
        public static extern void GetSystemTime(ref SystemTime sysTime);

        /// <summary>
        /// Field order and the ushort widths mirror the Win32 SYSTEMTIME layout expected by
        /// SetSystemTime and GetSystemTime; reordering fields breaks the interop.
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
        public static DateTime serverTime = DateTime.MinValue;//当前服务器时间
        /// <summary>
        /// Seconds elapsed since serverTime was last set, counted by playerTimer.
        /// </summary>
        public static long timeDifference = 0;//时间差
        /// <summary>
        /// Non-null once a server time has been set; getCurTime uses this to decide whether to
        /// trust serverTime.
        /// </summary>
        public static MmTimer playerTimer = null;
        /// <summary>
        /// Number of one-second ticks between server time requests.
        /// </summary>
        public static long m_SynchronizationTime = 0;//服务器同步时间
        public static List<InOutCarMessageVO> lstInCars = new List<InOutCarMessageVO>();//入场车辆列表
        public static List<InOutCarMessageVO> lstOutCars = new List<InOutCarMessageVO>();//出场车辆列表
        
        //记录单双行列表的背景颜色
        public static Color rowBackColor1 = Color.FromArgb(200, 255, 255);
        public static Color rowBackColor2 = Color.FromArgb(255, 255, 255);
        //行高
        public static int itemHeigth = 24;
        //软件运行的标识
        public static bool softRunState = true;
        //中文
        private static System.Resources.ResourceManager rm_CN = new System.Resources.ResourceManager("CyriNex.Languages.Resource_CN", System.Reflection.Assembly.GetEntryAssembly());
        private static System.Resources.ResourceManager rm_EN = new System.Resources.ResourceManager("CyriNex.Languages.Resource_EN", System.Reflection.Assembly.GetEntryAssembly());
        private static System.Resources.ResourceManager rm_MX = new System.Resources.ResourceManager("CyriNex.Languages.Resource_MX", System.Reflection.Assembly.GetEntryAssembly());
        private static System.Resources.ResourceManager rm_TH = new System.Resources.ResourceManager("CyriNex.Languages.Resource_TH", System.Reflection.Assembly.GetEntryAssembly());
        private static System.Resources.ResourceManager rm_TR = new System.Resources.ResourceManager("CyriNex.Languages.Resource_TR", System.Reflection.Assembly.GetEntryAssembly());
        private static System.Resources.ResourceManager rm_ES = new System.Resources.ResourceManager("CyriNex.Languages.Resource_ES", System.Reflection.Assembly.GetEntryAssembly());
        private static System.Resources.ResourceManager rm_ID = new System.Resources.ResourceManager("CyriNex.Languages.Resource_ID", System.Reflection.Assembly.GetEntryAssembly());
        private static System.Resources.ResourceManager rm_TW = new System.Resources.ResourceManager("CyriNex.Languages.Resource_TW", System.Reflection.Assembly.GetEntryAssembly());
        private static System.Resources.ResourceManager rm_VI = new System.Resources.ResourceManager("CyriNex.Languages.Resource_VI", System.Reflection.Assembly.GetEntryAssembly());

        /// <summary>
        /// 面包主窗体
        /// </summary>
        public static FrmMain m_FrmMain;
        /// <summary>
        /// 关于窗体
        /// </summary>
        public static FrmAbout m_FrmAbout;
        /// <summary>
        /// 登录窗体
        /// </summary>
        public static FrmLogin m_FrmLogin;

        /// <summary>
        /// 数据上传模块窗体
        /// </summary>
        public static FrmUpLoadManage frmUpLoadManage;
        //离线发送心跳测试次数
        public static int m_SendTestLinkNum = 10;

        //是否离线登陆
        public static bool m_IsLinkServer = true;

        public static String m_DownCode = "86";
        //获取当前时间
        public static DateTime getCurTime() 
        {
            try
            {
                if (null != playerTimer)
                {
                    if (serverTime.Equals(DateTime.MinValue))
                    {
                        return DateTime.Now;
                    }
                    // Once a server time has been received, "now" is the server time plus the
                    // seconds the timer has counted since then, so it stays independent of the
                    // local clock. Before the first sync, or while no timer exists, it falls back
                    // to the local clock.
                    return serverTime.AddSeconds(timeDifference);
                }
                return DateTime.Now;
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, ex.StackTrace);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);
                return DateTime.Now;
            }
        }
        //显示异常位置
        public static void ShowException(object obj, Control conException, string exceptionStr) 
        {
            try
            {
                object objCon = conException;
                Point point = new Point(conException.Location.X, conException.Location.Y);
                // Adds up each parent's offset until obj is reached, which turns the control's
                // location into obj's coordinates. If obj is never found among the ancestors,
                // Parent ends up null and the resulting exception is logged by the catch.
                while (softRunState)
                {
                    objCon = ((Control)objCon).Parent;
                    if (objCon.Equals(obj)) {
                        break;
                    }
                    point.X = point.X + ((Control)objCon).Location.X;
                    point.Y = point.Y + ((Control)objCon).Location.Y;
                }
                // Dispatch is on the direct base type's name, so only a class derived straight
                // from Form, UserControl or Control gets a warning; any other type falls through
                // and nothing is shown.
                string objType = obj.GetType().BaseType.Name;
                switch (objType) {
                    case "Form":
                        Form formFather= (Form)obj;
                        UCException cueException = new UCException();
                        cueException.ShowMessage(exceptionStr);
                        // The warning is placed 10 px right and 10 px above the bottom edge of the
                        // checked control, overlapping it slightly.
                        point.X += 10;
                        point.Y = point.Y + conException.Height - 10;
                        cueException.Location = point;
                        // Tag stores the control the warning belongs to; ConcealExceptionByConExc
                        // finds the warning by that Tag.
                        cueException.Tag = conException;
                        formFather.Controls.Add(cueException);
                        break;
                    case "UserControl":
                        UserControl usFather = (UserControl)obj;
                        UCException cueException1 = new UCException();
                        cueException1.ShowMessage(exceptionStr);
                        point.X += 10;
                        point.Y = point.Y + conException.Height - 10;
                        cueException1.Location = point;
                         cueException1.Tag =conException;
                        usFather.Controls.Add(cueException1);
                        break;
                    case "Control":
                        Control coFather = (Control)obj;
                        UCException cueException2 = new UCException();
                        cueException2.ShowMessage(exceptionStr);
                        point.X += 10;
                        point.Y = point.Y + conException.Height - 10;
                        cueException2.Location = point;
                        cueException2.Tag = conException;
                        coFather.Controls.Add(cueException2);
                        break;
                }
               
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, ex.StackTrace);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);
            }
        }
        public static void ConcealException(object obj) 
        {
            try
            {
                string objType = obj.GetType().BaseType.Name;
                if (objType.Equals("Form"))
                {
                    Form formFather = (Form)obj;
                    int childCount = formFather.Controls.Count;
                    // Iterates backwards because Remove shifts later children down; a forward loop
                    // would skip the element after each removal.
                    for (int i=childCount; i > 0; i--) 
                    {
                        Control ctrChild = formFather.Controls[i-1];
                        Type chtype = ctrChild.GetType();
                        if (ctrChild.GetType().Equals(typeof(UCException)))
                        {
                            formFather.Controls.Remove(ctrChild);
                        }
                    }
                }
                else if (objType.Equals("UserControl"))
                {
                    UserControl usFather = (UserControl)obj;
                    int childCount = usFather.Controls.Count;
                    for (int i = childCount; i > 0; i--)
                    {
                        Control ctrChild = usFather.Controls[i-1];
                        if (ctrChild.GetType().Equals(typeof(UCException)))
                        {
                            usFather.Controls.Remove(ctrChild);
                        }
                    }
                }
                else if (objType.Equals("Control"))
                {
                    Control coFather = (Control)obj;
                    int childCount = coFather.Controls.Count;
                    for (int i = childCount; i > 0; i--)
                    {
                        Control ctrChild = coFather.Controls[i-1];
                        if (ctrChild.GetType().Equals(typeof(UCException)))
                        {
                            coFather.Controls.Remove(ctrChild);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, ex.StackTrace);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);
            }
        }
        public static void ConcealExceptionByConExc(object obj, Control conException) 
        {
            try {
                string objType = obj.GetType().BaseType.Name;
                if (objType.Equals("Form"))
                {
                    Form formFather = (Form)obj;
                    int childCount = formFather.Controls.Count;
                    // A forward loop works here only because it stops after the first removal.
                    // Only one warning per control is removed, so any duplicates stay.
                    for (int i = 0; i < childCount; i++)
                    {
                        Control ctrChild = formFather.Controls[i];
                        if (ctrChild.GetType().Equals(typeof(UCException)) && ctrChild.Tag.Equals(conException))  
                        {
                            formFather.Controls.Remove(ctrChild);
                            break;
                        }
                    }
                }
                else if (objType.Equals("UserControl"))
                {
                    UserControl usFather = (UserControl)obj;
                    int childCount = usFather.Controls.Count;
                    for (int i = 0; i < childCount; i++)
                    {
                        Control ctrChild = usFather.Controls[i];
                        if (ctrChild.GetType().Equals(typeof(UCException)) && ctrChild.Tag.Equals(conException))  
                        {
                            usFather.Controls.Remove(ctrChild);
                            break;
                        }
                    }
                }
                else if (objType.Equals("Control"))
                {
                    Control coFather = (Control)obj;
                    int childCount = coFather.Controls.Count;
                    for (int i = 0; i < childCount; i++)
                    {
                        Control ctrChild = coFather.Controls[i];
                        if (ctrChild.GetType().Equals(typeof(UCException)) && ctrChild.Tag.Equals(conException))  
                        {
                            coFather.Controls.Remove(ctrChild);
                            break;
                        }
                    }
                }
            }
             catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, ex.StackTrace);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);
            }
        }
        //计时器每秒累加时间差，到达同步时间后向服务器请求时间
        private static void playerTimer_Tick(object sender, EventArgs e)
        {
            // Runs once per second (Interval 1000). When the count reaches m_SynchronizationTime a
            // new server time is requested and the count restarts, so getCurTime drifts for at
            // most that many seconds. If m_SynchronizationTime is 0 or less, a request goes out on
            // every tick.
            timeDifference++;
            if (timeDifference >= m_SynchronizationTime)
            {
                AllWebSocketFunctions.GetSystemTime_JSon(0, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
                timeDifference = 0;
            }
        }
        /// <summary>
        /// 讲型时间转换为时
        /// </summary>
        /// <param name="beginTime"></param>
        /// <param name="endTime"></param>
        /// <returns></returns>
        public static string TimeStr(DateTime beginTime, DateTime endTime)
        {
            try
            {
                // A zero or negative span is shown as 0 seconds.
                if (endTime.Ticks <= beginTime.Ticks)
                {
                    return string.Format(LangeHelper.GetText("seconds"), 0);
                }
                else
                {
                    string returnStr = "";
                    TimeSpan t = endTime - beginTime;
                    int nDayCount = t.Days;
                    int nHourCount = t.Hours;
                    int nMinuteCount = t.Minutes;
                    int nSecondsCount = t.Seconds;
                    // Only the largest non-zero unit decides the format, so 0 days 0 hours 5 min
                    // gives "minutes_seconds". Days are not capped.
                    if (!nDayCount.Equals(0))
                    {
                        returnStr = string.Format(LangeHelper.GetText("days_hours_minutes_seconds"), nDayCount, nHourCount, nMinuteCount, nSecondsCount);
                    }
                    else if (!nHourCount.Equals(0))
                    {
                        returnStr = string.Format(LangeHelper.GetText("hours_minutes_seconds"), nHourCount, nMinuteCount, nSecondsCount);
                    }
                    else if (!nMinuteCount.Equals(0))
                    {
                        returnStr = string.Format(LangeHelper.GetText("minutes_seconds"), nMinuteCount, nSecondsCount);
                    }
                    else {
                        returnStr = string.Format(LangeHelper.GetText("seconds"), nSecondsCount);
                    }
                    return returnStr;
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常","问题说明："+ex.Message ,System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name,ex.StackTrace);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);
                return "";
            }
        }
        /// <summary>
        /// 转换时间
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static DateTime toXdate(XDate x) 
        {
            try
            {
                DateTime retObj = new DateTime(); ;
                // A date that cannot be parsed gives DateTime's default (year 1) instead of
                // throwing.
                if (!DateTime.TryParse(x.nYear + "-" + x.nMonth + "-" + x.nDay, out retObj))
                {
                    retObj = new DateTime();
                }
                return retObj;
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, ex.StackTrace);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);
                return DateTime.MinValue;
            }
        }
        public static DateTime JavaToCSharpTime(long javaTime) 
        {
            try
            {
                // The epoch is 1970-01-01 08:00 rather than midnight, so a millisecond count since
                // the Unix epoch maps straight to a local time 8 hours ahead of UTC. For example,
                // 0 gives 1970-01-01 08:00 and 3600000 gives 09:00.
                DateTime strTime = new DateTime(1970, 1, 1, 8, 0, 0);
                return strTime.AddMilliseconds(javaTime);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, ex.StackTrace);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);
                return DateTime.MinValue;
            }
        }
        public static long CSharpToJavaTime(DateTime csharpTime) 
        {
            try
            {
                // Inverse of JavaToCSharpTime with the same 08:00 epoch. Ticks are 100 ns, so
                // dividing by 10000 gives milliseconds, with any sub-millisecond part truncated.
                // Times before the epoch give a negative value.
                long ret = (csharpTime.Ticks - new DateTime(1970, 1, 1, 8, 0, 0).Ticks) / 10000;
                return ret;
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, ex.StackTrace);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);
                return 0;
            }
        }
        //设置服务器时间
        public static bool SyncServerTime(DateTime currentTime)
        {
            bool retObj = false;
            try
            {
                // The offset is reset together with the base time, so getCurTime returns
                // currentTime at once instead of adding stale seconds.
                serverTime = currentTime;
                timeDifference = 0;
                // The timer is created and hooked only once; repeated syncs reuse it, so Tick is
                // never subscribed twice.
                if (null == playerTimer)
                {
                    playerTimer = new MmTimer();
                    playerTimer.Mode = MmTimerMode.Periodic;
                    playerTimer.Interval = 1000;
                    playerTimer.Tick += new EventHandler(playerTimer_Tick);
                }

                if (!playerTimer.IsRunning)
                {
                    playerTimer.Start();
                }

                // Only devices whose line state is true get the time pushed to them; offline
                // devices keep their own clock until a later sync.
                foreach (LoginDeviceVO dbVO in m_Devices)
                {
                    if (dbVO.m_LineState)
                    {
                        DeviceOperation.SetSysTime(dbVO);
                    }
                }
                retObj = true;

            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, ex.StackTrace);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);
                retObj = false;
            }
            return retObj;

        }
        /// <summary>
        /// 同步时间
        /// </summary>
        /// <param name="currentTime"></param>
        public static bool SyncTime(DateTime currentTime) 
        {
            bool retObj = false;
            try
            {
                // Builds the Kernel32 SYSTEMTIME from a local time; the field order in SystemTime
                // must match the native layout, because the struct is passed by ref.
                SystemTime systemTimeBj = new SystemTime();
                systemTimeBj.wYear = Convert.ToUInt16(currentTime.Year);
                systemTimeBj.wMonth = Convert.ToUInt16(currentTime.Month);
                systemTimeBj.wDay = Convert.ToUInt16(currentTime.Day);
                systemTimeBj.wDayOfWeek = Convert.ToUInt16(currentTime.DayOfWeek);
                systemTimeBj.wMinute = Convert.ToUInt16(currentTime.Minute);
                systemTimeBj.wSecond = Convert.ToUInt16(currentTime.Second);
                systemTimeBj.wMiliseconds = Convert.ToUInt16(currentTime.Millisecond);
                // SetSystemTime takes UTC, so the hour is shifted back by a fixed 8 hours. For
                // example, 05:30 on March 1 gives -3, which becomes 21:00 on the previous day, and
                // the date fields are taken from that previous day. Year and month are overwritten
                // only in this branch, so a month or year rollover comes from AddDays.
                int tempTime = currentTime.Hour - 8;
                if (tempTime < 0)
                {
                    DateTime prevDay = currentTime.AddDays(-1);
                    tempTime = 24 + tempTime;
                    systemTimeBj.wYear = Convert.ToUInt16(prevDay.Year);
                    systemTimeBj.wMonth = Convert.ToUInt16(prevDay.Month);
                    systemTimeBj.wDay = Convert.ToUInt16(prevDay.Day);
                    systemTimeBj.wDayOfWeek = Convert.ToUInt16(prevDay.DayOfWeek);
                }
                else {
                    systemTimeBj.wDay = Convert.ToUInt16(currentTime.Day);
                    systemTimeBj.wDayOfWeek = Convert.ToUInt16(currentTime.DayOfWeek);
                }
                systemTimeBj.wHour = Convert.ToUInt16(tempTime);
                SetSystemTime(ref systemTimeBj);
                retObj = true;
            }
            catch (Exception ex) 
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, ex.StackTrace);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);
                retObj = false;
            }
            return retObj;
        }
        /// <summary>
        /// 根据EventVO获取事件类型描述
        /// </summary>
        /// <param name="eventType"></param>
        /// <returns></returns>
        public static string CheckType(E_EventType eventType) 
        {
            try
            {
                switch (eventType)
                {
                    case E_EventType.NORMAL:
                        return LangeHelper.GetText("e_GeneralNote");
                    case E_EventType.TEMPTOMONTH:
                        return LangeHelper.GetText("e_MonthToTemp");
                    case E_EventType.LOSTCARD:
                        return LangeHelper.GetText("e_LoseCard");
                    case E_EventType.OVERTIMECONSUME:
                        return LangeHelper.GetText("e_OvertimeConsume");
                    case E_EventType.PERSONAPPLYOPEN:
                        return LangeHelper.GetText("e_PersonOpen");
                    case E_EventType.CANCELOPEN:
                        return LangeHelper.GetText("e_CannelOpen");
                    case E_EventType.MONTHCONSUME:
                        return LangeHelper.GetText("e_MonthConsume");
                    case E_EventType.VISITORCONSUME:
                        return LangeHelper.GetText("e_Visitant");
                    case E_EventType.CORRECTCONSUME:
                        return LangeHelper.GetText("e_Correction");
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, ex.StackTrace);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);
            }
            return "";
        }
        /// <summary>
        /// 客户端关闭
        /// </summary>
        public static void Soft_Close(bool isDelMessage)
        {
            try
            {
               
                // Hides the visible window first so the user sees nothing during the sleeps that
                // follow. Only one window is hidden: the main form if it exists, otherwise the
                // login form.
                if (StaticHelper.m_FrmMain != null)
                {
                    StaticHelper.m_FrmMain.Visible = false;
                }
                else if (StaticHelper.m_FrmLogin != null)
                {
                    StaticHelper.m_FrmLogin.Visible = false;
                }

                // Cleared before the delays, so loops that test softRunState, such as the one in
                // ShowException, stop.
                softRunState = false;//软件运行状态置为Flase
                // The in and out car lists are saved before the connections are torn down.
                InCarMessageSetting.Set_InCars();
                OutCarMessageSetting.Set_OutCars();
                // The sleeps give pending work time to finish before the socket and devices are
                // closed and before the settings files are deleted.
                Thread.Sleep(2000);//延时2秒
                StopServerTimeAdd();
                
                // 关闭登陆
                WebSocketSend.webSocket_Close();

               //退出设备
                if (m_Devices != null)
                {
                    int devCount = m_Devices.Count;
                    // Devices are visited from last to first, and each one gets the close message
                    // before it is logged out.
                    for (int i = devCount - 1; i >= 0; i--)
                    {
                        DeviceOperation.SendCloseMessage(m_Devices[i]);
                        DeviceOperation.LogoutDevice(m_Devices[i]);
                    }
                }
                Thread.Sleep(2000);//延时2秒
                
                // Settings files are deleted only when asked, and only after every device has been
                // logged out.
                if (isDelMessage) 
                {
                   //删除配置文件
                    LoginUsersSetting.DeleteIniFile();
                    RegeditSetting.DeleteIniFile();
                    WebSocketSetting.DeleteIniFile();
                    BasicSetting.DeleteIniFile();
                    LanguageSetting.DeleteIniFile();
                }
                //关闭程序
                Application.ExitThread();
            }
            catch(Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, ex.StackTrace);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);
            }
        }
        /// <summary>
        /// IP地址检验
        /// </summary>
        /// <param name="ip"></param>
        /// <returns></returns>
        public static bool IsIPAddress(string ip)
        {
            try
            {
                if (string.IsNullOrEmpty(ip) || ip.Length < 7 || ip.Length > 15) return false;
                string regFormat = @"^(\d{1,2}|1\d\d|2[0-4]\d|25[0-5])\.(\d{1,2}|1\d\d|2[0-4]\d|25[0-5])\.(\d{1,2}|1\d\d|2[0-4]\d|25[0-5])\.(\d{1,2}|1\d\d|2[0-4]\d|25[0-5])$";
                Regex regex = new Regex(regFormat, RegexOptions.IgnoreCase);
                return regex.IsMatch(ip);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, ex.StackTrace);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);
                return false;
            }
        }
        /// <summary>
        /// 车牌号检测
        /// </summary>
        /// <param name="carNum"></param>
        /// <returns></returns>
        public static bool IsCarNum(string carNum) 
        {
            try
            {
                // A plate has 7 or 8 characters: the first pattern matches 7 characters and the
                // second matches 8. The case-insensitive option also lets lowercase letters match.
                if (string.IsNullOrEmpty(carNum) || carNum.Length < 7 || carNum.Length > 8) return false;
                string regFormat = @"^[京津沪渝冀豫云辽黑湘皖鲁新苏浙赣鄂桂甘晋蒙陕吉闽贵粤青藏川宁琼使领A-Z]{1}[A-Z]{1}[A-Z0-9]{4}[A-Z0-9挂学警港澳]{1}$";
                Regex regex = new Regex(regFormat, RegexOptions.IgnoreCase);
                bool isOK = regex.IsMatch(carNum);
                string regFormat1 = @"^[京津沪渝冀豫云辽黑湘皖鲁新苏浙赣鄂桂甘晋蒙陕吉闽贵粤青藏川宁琼使领A-Z]{1}[A-Z]{1}[A-Z0-9]{5}[A-Z0-9挂学警港澳]{1}$";
                Regex regex1 = new Regex(regFormat1, RegexOptions.IgnoreCase);
                bool isOK1 = regex1.IsMatch(carNum);
                return isOK | isOK1;
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, ex.StackTrace);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);
                return false;
            }
        }
        
        /// <summary>
        /// 端口号检测
        /// </summary>
        /// <param name="port"></param>
        /// <returns></returns>
        public static bool IsIPPort(string port) 
        {
            try
            {
               bool retObj = false;
               int tryPort;

               // The range check runs only after a successful parse, so non-numeric or
               // out-of-range text returns false. Port 0 is accepted.
               retObj = int.TryParse(port, out tryPort);
               if (retObj && tryPort >= 0 && tryPort <= 65535)
               {
                   retObj = true;
               }
               else
               {
                   retObj = false;
               }
               return retObj;
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, ex.StackTrace);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);
                return false;
            }
        }
        /// <summary>
        /// 设置ListView
        /// </summary>
        /// <param name="listView"></param>
        public static void SetListView(ListView listView) 
        {
            try
            {
                if (listView.Columns.Count == 0)
                {
                    return;
                }
                //计算列宽
                int count = 0;
                foreach (ColumnHeader ch in listView.Columns)
                {
                    count += ch.Width;
                }
                // Scales every column so the widths fill the list's width. The last column takes
                // the remainder, so rounding never leaves a gap or overflow. For example, columns
                // 100 and 100 in a 300 px list become 150 and 150. If the widths add up to 0,
                // ratio becomes infinite.
                double ratio = listView.Width * 1.0 / count;
                int curTotal = 0;
                for (int i = 0; i < listView.Columns.Count; i++)
                {
                    if (listView.Columns.Count == i + 1)
                    {
                        listView.Columns[i].Width = listView.Width - curTotal;
                    }
                    else
                    {
                        listView.Columns[i].Width = Convert.ToInt32(listView.Columns[i].Width * ratio);
                        curTotal += listView.Columns[i].Width;
                    }
                }

                // A 1 px wide image list is used only to force the row height to itemHeigth.
                ImageList lstImg = new ImageList();
                lstImg.ImageSize = new Size(1, itemHeigth);
                listView.SmallImageList = lstImg;
            }
             catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, ex.StackTrace);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);
            }
        }
        /// <summary>
        /// 获取省份简称对应的识别参数
        /// </summary>
        /// <param name="defaultPlate"></param>
        /// <returns></returns>
        public static byte GetDiscernParam(string defaultPlate)
        {
            try
            {
                // Maps a province prefix to the recognition index 0–30. Unknown values get 0, the
                // same as "京".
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
                    default:
                        return 0;
                }
            }
            catch(Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, ex.StackTrace);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);
            }
            return 0;
        }
        /// <summary>
        /// 停止服务器时间计时器
        /// </summary>
        public static void StopServerTimeAdd() 
        {
            try
            {
                if (null == playerTimer)
                {
                    return;
                }
                if (playerTimer.IsRunning)
                {
                    playerTimer.Stop();
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, ex.StackTrace);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// Decodes a packed count of seconds into a date. Each month is taken as 31 days and each
        /// year as 12 such months, counting from year 2000. For example, t = 86400 gives 2000-01-02
        /// 00:00:00. Values that land on an impossible date, such as February 31, make the DateTime
        /// constructor throw, and the catch returns DateTime.Now.
        /// </summary>
        public static DateTime OldDecodeTime(int t) 
        {
            DateTime retTime;
            string a = "";
            try
            {
                // a records which field was being decoded, so the logged exception message names
                // the step that failed.
                a = "秒";
                int second = t % 60;
                t /= 60;
                a = "分";
                int minute = t % 60;
                t /= 60;
                a = "时";
                int hour = t % 24;
                t /= 24;
                a = "日";
                int day = t % 31 + 1;
                t /= 31;
                a = "月";
                int month = t % 12 + 1;
                t /= 12;
                a = "年";
                int year = t + 2000;
                retTime = new DateTime(year, month, day, hour, minute, second);

            }
             catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：值【" + a + "】" + ex.Message, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, ex.StackTrace);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);
                return DateTime.Now;
            }
            return retTime;
        }
        public static void WaittingClosing() 
        {
            // Invoke runs synchronously on the calling thread, so the waiting form is created on
            // the caller's thread.
            WaittingClosingDelegate delegate1 = new WaittingClosingDelegate(OpenWaittingClosing);
            delegate1.Invoke();
        }
        private delegate int WaittingClosingDelegate();
        public static int OpenWaittingClosing()
        {
            FrmCloseWaiting frmClose = new FrmCloseWaiting();
            frmClose.Show();
            return 1;
        }

        /// <summary>
        /// 检测入场数组中是否重复=true表示重复 false不重复
        /// </summary>
        /// <param name="inCar"></param>
        /// <returns></returns>
        public static bool RepetitiveInCar(InOutCarMessageVO inCar) 
        {
            // Entries older than the current read's recognition time minus the wait time are
            // dropped first, so a plate counts as a repeat only within that window.
            // recognitionTime holds ticks, which is why it is wrapped in a DateTime to subtract
            // seconds. This needs m_Watchhouse to be set.
            lstInCars.RemoveAll(delegate(InOutCarMessageVO v) { return v.recognitionTime < new DateTime(inCar.recognitionTime).AddSeconds(-StaticHelper.m_Watchhouse.m_NormalModelWaitTime).Ticks; });
            // A plate seen inside the window returns true and is not added again, so its window is
            // still measured from its first read.
            InOutCarMessageVO tempInVO=lstInCars.Find(delegate(InOutCarMessageVO v) { return v.carNum == inCar.carNum; });
            if (null == tempInVO)
            {
                lstInCars.Add(inCar);
                return false;
            }
            return true ;
        }
        /// <summary>
        /// 检测出场数组中是否重复=true表示重复 false不重复
        /// </summary>
        /// <param name="outCar"></param>
        /// <returns></returns>
        public static bool RepetitiveOutCar(InOutCarMessageVO outCar)
        {
            // Same window rule as the entry list, applied to exit reads. This also needs
            // m_Watchhouse to be non-null.
            lstOutCars.RemoveAll(delegate(InOutCarMessageVO v) { return v.recognitionTime < new DateTime(outCar.recognitionTime).AddSeconds(-StaticHelper.m_Watchhouse.m_NormalModelWaitTime).Ticks; });
            InOutCarMessageVO tempOutVO=lstOutCars.Find(delegate(InOutCarMessageVO v) { return v.carNum == outCar.carNum; });
            if (null == tempOutVO)
            {
                lstOutCars.Add(outCar);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 存储异常信息的列表
        /// </summary>
        public static List<UCException> lstUCException = new List<UCException>();
    }
}
