/*
 * Runs the main window of a parking booth client: it builds the page controls, slides the chosen
 * page into view, keeps the header and status bar current, and sends Esc, Enter and function keys
 * to whichever overlay or page button applies. FrmMain_Load sets the language, creates the five
 * pages synchronously, adds the side menu and starts the one-second status timer. That timer's
 * tick refreshes the status bar, counts down per-device LED text and runs a heartbeat probe to the
 * server. Overlays (message, enlarged view, logout, plate edit, password, traffic restriction) are
 * created once and parked off-screen. ForbiddenMainWinOpenOtherWin shows them and
 * ForbiddenMainWinCloseOtherWin hides them, and both share cur_WinType with ProcessCmdKey. A
 * process-wide low-level keyboard hook can also be installed to swallow certain system key
 * combinations.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Model;
using System.Runtime.InteropServices;
using Dongzr.MidiLite;
using System.Diagnostics;
using System.Threading;
using FilesHelper;
using System.Reflection;
using CyriNex.VideoWorkThrough;

namespace CyriNex
{
    public partial class FrmMain : Form
    {
        /// <summary>
        /// Monitoring page, created in InitLoadPage; the function-key shortcuts, SetDevicesTime,
        /// CarInSureView and CarOutSure all reach into it, so it must exist before any of them run.
        /// </summary>
        public UCMainView ucMainView;

        /// <summary>
        /// Duty-detail page; ManagerStateBuffer writes its lblBudyTimeInfo every second, so it has
        /// to exist before tmState starts.
        /// </summary>
        public UCFeeChargingManager ucFeeChargingManager;

        /// <summary>
        /// Shift-change page; ManagerStateBuffer refreshes its elapsed-time and clock labels every
        /// second, and LoadOnlyPage enables it only when StaticHelper.m_Watchhouse.m_Shift is true.
        /// </summary>
        public UCChangeManager ucChangeManager;

        /// <summary>
        /// In/out record page; every time it is brought in, LoadOnlyPage clears its search fields
        /// and reruns the search.
        /// </summary>
        public UCInOutNoteManage ucInOutNoteManage;

        /// <summary>
        /// Settings page; LoadOnlyPage calls its LoadData on each showing.
        /// </summary>
        public UCSettings ucSettings;

        /// <summary>
        /// Slide-out side menu created in InitMenu and parked just left of pnlBack; the two
        /// mouse-enter handlers call TheViewOpen on it when the pointer reaches the left edge.
        /// </summary>
        public UCMenu ucMenu;

        /// <summary>
        /// The page currently in front inside pnlMain, or null before the first page load.
        /// LoadOnlyPage compares against it to skip reloading the same page, and timer_Tick moves
        /// it.
        /// </summary>
        private UserControl curControl = null;

        /// <summary>
        /// Multimedia timer that drives the page slide; InitTimer replaces this instance with a 20
        /// ms periodic one, LoadOnlyPage starts it and timer_Tick stops it.
        /// </summary>
        private MmTimer timer = new MmTimer();

        #region 键盘Hook
        /// <summary>
        /// Hook type passed to SetWindowsHookEx for a low-level keyboard hook; together with thread
        /// id 0 it watches keyboard input for the whole desktop rather than one thread.
        /// </summary>
        public const int WH_KEYBOARD_LL = 13;

        /// <summary>
        /// Holds the delegate given to SetWindowsHookEx so it stays reachable and is not
        /// garbage-collected while Windows still calls through its native pointer.
        /// </summary>
        private HookProc KeyBoardHookProcedure;

        /// <summary>
        /// Handle of the installed hook, static so the process holds at most one; 0 means none is
        /// installed, which both Hook_Start and Hook_Clear test.
        /// </summary>
        private static int hHook = 0;

        /// <summary>
        /// Matches the native hook callback: a code, the message id in wParam, and in lParam a
        /// pointer to the key record.
        /// </summary>
        public delegate int HookProc(int nCode, int wParam, IntPtr lParam);

        /// <summary>
        /// Installs the hook and returns its handle, or 0 on failure.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hInstance, int threadId);

        /// <summary>
        /// Removes a hook installed by SetWindowsHookEx and returns false on failure.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern bool UnhookWindowsHookEx(int idHook);

        /// <summary>
        /// Passes an event on to the next hook in the chain; KeyBoardHookProc returns its result
        /// for every key it does not swallow.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int CallNextHookEx(int idHook, int nCode, int wParam, IntPtr lParam);

        [DllImport("kernel32.dll")]
        public static extern int GetCurrentThreadId();

        /// <summary>
        /// Supplies the hInstance argument for SetWindowsHookEx; Hook_Start looks it up by the file
        /// name of the process's main module.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern IntPtr GetModuleHandle(string name);

        /// <summary>
        /// Managed copy of the record lParam points to for a low-level keyboard event; sequential
        /// layout keeps the fields in declaration order so Marshal.PtrToStructure reads each at its
        /// native offset.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class KeyBoardHookStruct
        {
            /// <summary>
            /// Virtual-key code of the key, the only field KeyBoardHookProc examines.
            /// </summary>
            public int vkCode;
            public int scanCode;
            public int flags;
            public int time;
            public int dwExtraInfo;
        }
        #endregion

        /// <summary>
        /// Signature InitPage uses to run InitLoadPage through the delegate's BeginInvoke and
        /// EndInvoke.
        /// </summary>
        public delegate void DelLoadPage();

        /// <summary>
        /// Message overlay; like the overlays below it, it is created once by MessageWinLoad and
        /// stays null until FrmMain_Load reaches that call.
        /// </summary>
        public UCMessage ucMessage = null;

        /// <summary>
        /// Enlarged image view; OnMouseWheel forwards wheel events to it only while it is visible.
        /// </summary>
        public UCMaxView ucMaxView = null;

        /// <summary>
        /// Logout confirmation overlay; in ProcessCmdKey Esc cancels it and Enter confirms it.
        /// </summary>
        public UCClose ucClose = null;

        /// <summary>
        /// Plate editing overlay; its opener converts the passed object with ToString to get the
        /// plate text, so a null object throws inside that opener's try.
        /// </summary>
        public UCEditCarNum ucEditCarNum = null;

        /// <summary>
        /// Password change overlay opened from btnEditPassword.
        /// </summary>
        public UCEditPassword ucEditPassword = null;

        /// <summary>
        /// Traffic restriction overlay opened from btnLimitInMode; its InitPage runs on every
        /// opening.
        /// </summary>
        public UCTrafficRestrictionMode ucTrafficRestrictionMode = null;

        /// <summary>
        /// 当前模块窗口状态
        /// </summary>
        private E_WinType cur_WinType = E_WinType.e_None;

        /// <summary>
        /// 服务器连接状态
        /// </summary>
        public bool isServerLink = true;

        /// <summary>
        /// 重连次数监测
        /// </summary>
        private int count = 0;

        /// <summary>
        /// 页面模块
        /// </summary>
        private enum E_Page
        {
            /// <summary>
            /// Values start at 1; LoadOnlyPage has no action for e_Main.
            /// </summary>
            e_Main = 1,                 //主页面
            e_MainView,                 //监视收费主页
            e_FeeChargingManager,       //值班详情主页
            e_ChangeManager,            //岗亭换班主页
            e_InOutNoteManage,          //进出纪录主页
            e_Settings,                 //系统设置主页
        }

        /// <summary>
        /// 窗体构造函数
        /// </summary>
        public FrmMain()
        {
            // Builds only the designer controls; pages, menu and overlays are created later in
            // FrmMain_Load.
            InitializeComponent();

            // Resets a shared flag held in StaticHelper each time a main window is constructed.
            StaticHelper.isFirstWatchhouseInfo = false;
        }

        /// <summary>
        /// 关闭按钮被点击
        /// </summary>
        /// <param name="sender">事件发出者</param>
        /// <param name="e">参数</param>
        public void picClose_Click(object sender, EventArgs e)
        {
            // Logs the request locally and uploads it, then opens the logout confirmation with the
            // header buttons disabled; the window itself is not closed here. Esc with no overlay
            // open also lands here through ProcessCmdKey.
            try
            {
                NoteOperation.WriteNote("操作", "关闭页面", this.GetType().Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.OperNoteUpLoad_JSon(new OperationNoteVO(StaticHelper.m_Manager, "关闭页面:" + MethodBase.GetCurrentMethod().DeclaringType.Name), MethodBase.GetCurrentMethod().DeclaringType.Name);
                //焦点换
                this.lblInOutCarPartMessageIn.Focus();

                // false disables the header buttons while the confirmation is up, and null is
                // passed because the logout overlay takes no data.
                ForbiddenMainWinOpenOtherWin(E_WinType.e_Close, false, null);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "关闭页面：" + ex.Message, this.GetType().Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("关闭页面:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 窗体加载事件
        /// </summary>
        /// <param name="sender">事件发出者</param>
        /// <param name="e">参数</param>
        private void FrmMain_Load(object sender, EventArgs e)
        {
            // Order matters here. InitPage must create the pages before ManagerStateBuffer writes
            // to their labels, and InitMenu must run before the menu's default view click.
            // MessageWinLoad runs last, so overlays are still null during the earlier steps. An
            // exception in any step skips every later one, leaving the timers unstarted.
            try
            {
                NoteOperation.WriteNote("操作", "加载页面", this.GetType().Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.OperNoteUpLoad_JSon(new OperationNoteVO(StaticHelper.m_Manager, "加载页面:" + MethodBase.GetCurrentMethod().DeclaringType.Name), MethodBase.GetCurrentMethod().DeclaringType.Name);
                //对非线程安全的方法进行关闭
                Control.CheckForIllegalCrossThreadCalls = false;

                // Setting cmbLanguage.SelectedIndex here raises cmbLanguage_SelectedIndexChanged.
                // That handler runs AllGlobalization before any page exists, and its null checks
                // skip them, then writes the language back through LanguageSetting.
                LanguageInit();                         //语言初始化
                Prohibitredraw();                       //禁止重绘
                DoubleRefresh();                        //控件页面双缓冲
                InitPage();                             //初始化页面
                InitTimer();                            //初始化定时器
                InitMenu();
                ManagerStateBuffer();                   //管理员状态       
                // From here on tmState_Tick runs every 1000 ms on the UI thread.
                this.tmState.Start();                   //状态栏定时器

                Globalization();                        //设置窗口国际化

                // Invoking the menu's view button with null arguments selects the monitoring page
                // as the first page shown.
                this.ucMenu.btnView_Click(null, null);      //默认监控页
                // Requests the remaining-space figures for the current booth from the server.
                AllWebSocketFunctions.getTruckSpace_JSon(StaticHelper.m_Watchhouse, MethodBase.GetCurrentMethod().DeclaringType.Name);     //剩余车位
                // Starts the 200 ms blink of the waiting-car icons in the header.
                this.timeWaitCar.Start();

                MessageWinLoad();
            }
            catch (Exception ex)
            {
                // Failures are written to the local note and uploaded, and the method returns
                // without running the remaining steps.
                NoteOperation.WriteNote("异常", "加载页面：" + ex.Message, this.GetType().Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("加载页面:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
                return;
            }
        }

        /// <summary>
        /// 禁止重绘
        /// </summary>
        private void Prohibitredraw()
        {
            // AllPaintingInWmPaint skips the separate background-erase message and Opaque stops
            // WinForms painting the background, so the form paints no background of its own;
            // OptimizedDoubleBuffer draws each paint off-screen first.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.Opaque, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }

        /// <summary>
        /// 根据窗口宽度改变文字大小
        /// </summary>
        private void Control_AutoFontSize()
        {
            try
            {
                // Scales by current width against StaticHelper.primevalWidth. For example, a
                // 1920-wide window against a primevalWidth of 1280 gives 1.5, so the 9 point
                // labels become 13.5 point, the notice 18 point and the clock 45 point.
                float fontScale = StaticHelper.m_FrmMain.Width * 1f / StaticHelper.primevalWidth;
                this.lblWorkTimeInfo.Font = new Font("宋体", 9 * fontScale, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
                this.lblManagerInfo.Font = new System.Drawing.Font("宋体", 9 * fontScale, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
                this.lblCurTimeInfo.Font = new System.Drawing.Font("宋体", 30 * fontScale, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
                this.lblZhuyi.Font = new System.Drawing.Font("宋体", 12 * fontScale, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
                
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, this.GetType().Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
                return;
            }
        }

        /// <summary>
        /// 设置多语言选项
        /// </summary>
        private void LanguageInit()
        {
            try
            {
                // The stored setting is an int cast to E_Nation; a value matching no case below
                // leaves the combo box unselected and raises no change event.
                StaticHelper.m_Nation = (E_Nation)LanguageSetting.Get_Language();
                switch (StaticHelper.m_Nation)
                {
                    case E_Nation.en_Chinese:
                        // Each assignment here fires cmbLanguage_SelectedIndexChanged, which maps
                        // the index back to the same nation.
                        this.cmbLanguage.SelectedIndex = 0;
                        break;
                    case E_Nation.en_English:
                        this.cmbLanguage.SelectedIndex = 1;
                        break;
                    case E_Nation.en_Turkish:
                        this.cmbLanguage.SelectedIndex = 2;
                        break;
                    case E_Nation.en_Thai:
                        this.cmbLanguage.SelectedIndex = 3;
                        break;
                    case E_Nation.en_Mexican:
                        this.cmbLanguage.SelectedIndex = 4;
                        break;
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, this.GetType().Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
                return;
            }
        }

        /// <summary>
        /// 窗体双缓冲
        /// </summary>
        private void DoubleRefresh()
        {
            try
            {
                // SetStyle with true only turns the given flags on, so together with
                // Prohibitredraw all of these styles end up set; UserPaint and the older
                // DoubleBuffer flag are the ones added here.
                this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, this.GetType().Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
                return;
            }
        }

        /// <summary>
        /// 状态栏管理员当前时间与工作时长
        /// </summary>
        public void ManagerStateBuffer()
        {
            try
            {
                // The time is read once so the status bar, the shift page clock and the duty page
                // agree; only the shift page's elapsed time reads the clock again.
                DateTime curTime = StaticHelper.getCurTime();
                // Runs every second from tmState_Tick and once from FrmMain_Load. It needs
                // m_Manager with a clock-in time and both ucChangeManager and
                // ucFeeChargingManager; if any is null the exception is caught and the labels
                // after it keep their old text for that tick.
                this.lblManagerInfo.Text = StaticHelper.GetText("lblCurManager") + StaticHelper.m_Manager.m_Name;
                this.lblCurTimeInfo.Text = curTime.ToString("yyyy-MM-dd HH:mm:ss");
                // TimeStr formats the span from clock-in to now, appended after the localized
                // label prefix.
                this.lblWorkTimeInfo.Text = StaticHelper.GetText("lblWorkTime") + StaticHelper.TimeStr(StaticHelper.m_Manager.m_WorkMessage.m_ClockInTime, curTime);
                //换班页面时间刷新
                ucChangeManager.lblBudyTimeLengthInfo.Text = StaticHelper.TimeStr(StaticHelper.m_Manager.m_WorkMessage.m_ClockInTime, StaticHelper.getCurTime());
                ucChangeManager.lblCurTimeInfo.Text = curTime.ToString("yyyy-MM-dd HH:mm:ss");
                //收费员详情页面时间刷新
                ucFeeChargingManager.lblBudyTimeInfo.Text = StaticHelper.m_Manager.m_WorkMessage.m_ClockInTime.ToString("yyyy-MM-dd HH:mm:ss");
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, this.GetType().Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
                return;
            }
        }

        /// <summary>
        /// 主页面注意消息
        /// </summary>
        public void ZhuyiMessage()
        {
            try
            {
                // The notice text comes from the localized resource key lblZhuyi and is shown in
                // the red bold label of the status bar.
                this.lblZhuyi.Text = StaticHelper.GetText("lblZhuyi");
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, this.GetType().Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
                return;
            }
        }

        /// <summary>
        /// 发送Led的信息
        /// </summary>
        private void SendLedMessage()
        {
            try
            {
                // Runs once a second from tmState_Tick, so m_LedTimeIntervalMax acts as a
                // per-device countdown in seconds. With m_LedTimeInterval at 30, each device gets
                // its default head text every 30 ticks after its first reset.
                if (StaticHelper.m_Devices != null && StaticHelper.m_Devices.Count > 0)
                {
                    for (int i = 0; i < StaticHelper.m_Devices.Count; ++i)
                    {
                        LoginDeviceVO devicelogin = StaticHelper.m_Devices[i];
                        devicelogin.m_LedTimeIntervalMax--;
                        // Only an exact zero triggers the send; a counter already at or below zero
                        // keeps falling and never matches again.
                        if (devicelogin.m_LedTimeIntervalMax.Equals(0L))
                        {
                            // Entry devices get the booth's entry text and exit devices its exit
                            // text, both in the booth's first-line color on the upper line.
                            switch (devicelogin.e_InOrOut)
                            {
                                case E_InOrOut.进场:
                                    DeviceOperation.DefaultViewHeadMessage(devicelogin, StaticHelper.m_Watchhouse.m_DisplayContentIn, StaticHelper.m_Watchhouse.m_FirstLineColor, E_UpOrDown.e_up);
                                    break;
                                case E_InOrOut.出场:
                                    DeviceOperation.DefaultViewHeadMessage(devicelogin, StaticHelper.m_Watchhouse.m_DisplayContentOut, StaticHelper.m_Watchhouse.m_FirstLineColor, E_UpOrDown.e_up);
                                    break;
                            }
                            // The countdown is reset for every device that reaches zero, including
                            // those that are neither 进场 nor 出场 and therefore sent nothing.
                            devicelogin.m_LedTimeIntervalMax = StaticHelper.m_Watchhouse.m_LedTimeInterval;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, this.GetType().Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
                return;
            }
        }

        /// <summary>
        /// 发送服务器测试信息
        /// </summary>
        private void SendServerlink()
        {
            // A probe happens only on ticks whose second is a multiple of m_SendTestLinkNum. With
            // 10 that is seconds 0, 10, 20, 30, 40 and 50; with 7 the last probe of a minute is at
            // 56 and the next at 0, four seconds later. A zero value makes % throw, which
            // tmState_Tick catches.
            DateTime curTime = StaticHelper.getCurTime();
            int sendSecond = curTime.Second;
            if (sendSecond % StaticHelper.m_SendTestLinkNum == 0)
            {
                // Works as a one-probe-outstanding flag: it is cleared when a probe goes out, so
                // if nothing sets isServerLink back to true before the next matching second, the
                // else branch treats the server as lost.
                if (isServerLink == true)
                {
                    isServerLink = false;
                    LocalMessageJSon message = new LocalMessageJSon();
                    message.code = RegeditSetting.Get_RegeditNum();
                    message.mac = LocalMessageHelper.GetMacAddress();
                    // The result of linkTest_JSon is kept in isSend, and isServerLink stays false
                    // whatever it returns.
                    bool isSend = AllWebSocketFunctions.linkTest_JSon(message, MethodBase.GetCurrentMethod().DeclaringType.Name);
                }
                else
                {
                    // Stopping tmState also stops the status clock, the LED countdowns and further
                    // probes. The message opens with isCloseMainForm true and without going
                    // through ForbiddenMainWinOpenOtherWin, so cur_WinType and the enabled
                    // controls are not changed here.
                    tmState.Stop();
                    StaticHelper.m_FrmMain.OpenMessageInfo(StaticHelper.GetText("serverClose"), true);
                }
            }
        }


        /// <summary>
        /// 初始化主定时器
        /// </summary>
        private void InitTimer()
        {
            try
            {
                // Periodic mode at 20 ms gives about 50 ticks a second while a slide runs; the
                // timer is started only by LoadOnlyPage and stopped only in timer_Tick.
                timer = new MmTimer();
                timer.Mode = MmTimerMode.Periodic;
                timer.Interval = 20;
                timer.Tick += timer_Tick;
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, this.GetType().Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
                return;
            }
        }

        /// <summary>
        /// 每当定时器执行时触发
        /// </summary>
        /// <param name="sender">事件发出者</param>
        /// <param name="e">参数</param>
        private void timer_Tick(object sender, EventArgs e)
        {
            try
            {
                // The multimedia timer ticks on a worker thread; the page is moved on the UI thread.
                if (InvokeRequired)
                {
                    BeginInvoke(new EventHandler(timer_Tick), sender, e);
                    return;
                }
                // Each tick moves the page up 150 pixels until the next step would pass 0.
                // LoadOnlyPage places the page at Y 0 before starting the timer, so the first tick
                // computes 0 - 150 = -150, stops the timer and settles the page at 0. A page
                // starting at Y 320 would go to 170, then 20, then 0.
                int mY = curControl.Location.Y - 150;
                if (mY < 0)
                {
                    timer.Stop();
                    mY = 0;
                    // Walks pnlMain.Controls from index 0, deleting the entry at removeIndex,
                    // which stays 0 until the break, until it meets curControl. After
                    // BringToFront, curControl sits at index 0, the front.
                    int removeIndex = 0;
                    for (int i = 0; i < pnlMain.Controls.Count; i++)
                    {
                        if (curControl == pnlMain.Controls[i])
                        {
                            removeIndex++;
                            break;
                        }
                        else
                        {
                            // The index stays fixed because RemoveAt shifts the next control down
                            // into the same slot (see the note at the end of the next line).
                            pnlMain.Controls.RemoveAt(removeIndex);//当移除时不可i++要不然会少移格
                        }
                    }
                }
                // Writes the new Y back while keeping X.
                curControl.Location = new System.Drawing.Point(curControl.Location.X, mY);
                if (mY == 0)
                {
                    // Once the page has settled at 0, every nested control is repainted so nothing
                    // drawn during the slide remains.
                    AllControlsRefresh(curControl);
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, this.GetType().Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
                return;
            }
        }

        /// <summary>
        /// 刷新所有的控件
        /// </summary>
        private void AllControlsRefresh(Control con)
        {
            try
            {
                // Depth first: the control repaints, then each child in turn, to any depth.
                con.Refresh();
                foreach (Control co in con.Controls)
                {
                    AllControlsRefresh(co);
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, this.GetType().Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
                return;
            }
        }


        /// <summary>
        /// 主页面异步加载子页面
        /// </summary>
        private void InitPage()
        {
            try
            {
                // BeginInvoke runs InitLoadPage on a thread-pool thread, and EndInvoke blocks the
                // UI thread until it returns, so every page exists, or has failed and been logged,
                // when FrmMain_Load continues.
                DelLoadPage del = InitLoadPage;
                IAsyncResult iar = del.BeginInvoke(null, null);   //异步开始加载子页面
                del.EndInvoke(iar);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, this.GetType().Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
                return;
            }
        }

        /// <summary>
        /// 初始化子页面
        /// </summary>
        private void InitLoadPage()
        {
            try
            {
                //启动子页面
                ucMainView = new UCMainView();
                // If a constructor throws, the pages after it stay null, and later users such as
                // ManagerStateBuffer then fail inside their own try blocks.
                ucFeeChargingManager = new UCFeeChargingManager();
                ucChangeManager = new UCChangeManager();
                ucInOutNoteManage = new UCInOutNoteManage();
                ucSettings = new UCSettings();
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, this.GetType().Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
                return;
            }
        }

        /// <summary>
        /// 初始化菜单
        /// </summary>
        private void InitMenu()
        {
            try
            {
                //添加菜单
                ucMenu = new UCMenu();
                // Height leaves 3 pixels above and below inside pnlBack: with pnlBack 636 high,
                // the menu is 630 high at Y 3. An X of minus its width parks it fully off the left
                // edge until TheViewOpen runs.
                ucMenu.Height = this.pnlBack.Height - 6;
                ucMenu.Location = new System.Drawing.Point(-ucMenu.Width, 3);
                this.pnlBack.Controls.Add(ucMenu);
                // Keeps the menu above pnlMain, which is pnlBack's other child.
                ucMenu.BringToFront();
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, this.GetType().Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
                return;
            }
        }

        /// <summary>
        /// 根据参数加载对应用户控件
        /// </summary>
        /// <param name="e_Page">页面模块</param>
        private void LoadOnlyPage(E_Page e_Page)
        {
            try
            {
                // Every branch follows the same steps. It returns if that page is already in
                // front, sizes the page to pnlMain and refreshes its data. Then it adds the page
                // at (0, 0), makes it curControl and starts the slide timer when pnlMain already
                // has controls. Returning early also skips the refresh, so reselecting the visible
                // page does not reload it.
                Size size = this.pnlMain.Size;
                this.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
                // The clock-in line in the status bar is rewritten on every page request,
                // including ones that return early below.
                this.lblBudyTimeInfo.Text = StaticHelper.GetText("lblBudyTime") + StaticHelper.m_Manager.m_WorkMessage.m_ClockInTime.ToString("yyyy-MM-dd HH:mm:ss");

                switch (e_Page)
                {
                    case E_Page.e_Main:
                        break;
                    case E_Page.e_MainView:
                        if (curControl != null)
                        {
                            if (curControl == ucMainView)
                            {
                                return;
                            }
                        }

                        this.ucMainView.Size = size;
                        this.ucMainView.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
                        this.ucMainView.SetListView();
                        // Count is 0 only for the first page ever placed, which appears without a
                        // slide.
                        if (pnlMain.Controls.Count == 0)
                        {
                            this.ucMainView.Location = new System.Drawing.Point(0, 0);
                            this.pnlMain.Controls.Add(ucMainView);
                            curControl = ucMainView;
                        }
                        else
                        {
                            this.ucMainView.Location = new System.Drawing.Point(0, 0);
                            this.pnlMain.Controls.Add(ucMainView);
                            // BringToFront puts the page at index 0 of pnlMain.Controls, drawn
                            // above any earlier page.
                            this.ucMainView.BringToFront();
                            curControl = ucMainView;
                            this.timer.Start();
                        }
                        break;
                    case E_Page.e_FeeChargingManager:

                        if (curControl != null)
                        {
                            if (curControl == ucFeeChargingManager)
                            {
                                return;
                            }
                        }

                        this.ucFeeChargingManager.Size = size;
                        this.ucFeeChargingManager.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
                        // The duty page rebuilds its list layout, relabels itself for the current
                        // language and reloads its fee data on each showing.
                        this.ucFeeChargingManager.SetListView();
                        this.ucFeeChargingManager.Globalization();
                        this.ucFeeChargingManager.GetFeeChargingData();
                        if (this.pnlMain.Controls.Count == 0)
                        {
                            this.ucFeeChargingManager.Location = new System.Drawing.Point(0, 0);
                            this.pnlMain.Controls.Add(ucFeeChargingManager);
                            curControl = ucFeeChargingManager;
                        }
                        else
                        {
                            this.ucFeeChargingManager.Location = new System.Drawing.Point(0, 0);
                            this.pnlMain.Controls.Add(ucFeeChargingManager);
                            this.ucFeeChargingManager.BringToFront();
                            curControl = ucFeeChargingManager;
                            this.timer.Start();
                        }
                        break;
                    case E_Page.e_ChangeManager:

                        if (curControl != null)
                        {
                            if (curControl == ucChangeManager)
                            {
                                return;
                            }
                        }

                        // The page is disabled, not hidden, when the booth does not allow shift
                        // changes.
                        this.ucChangeManager.Enabled = StaticHelper.m_Watchhouse.m_Shift;
                        this.ucChangeManager.Size = size;
                        this.ucChangeManager.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
                        this.ucChangeManager.GetChangeShift();     //换班页面
                        if (this.pnlMain.Controls.Count == 0)
                        {
                            this.ucChangeManager.Location = new System.Drawing.Point(0, 0);
                            this.pnlMain.Controls.Add(ucChangeManager);
                            curControl = ucChangeManager;
                            // Unlike the other pages, this branch starts the slide timer even as
                            // the first control; the tick then just settles it at 0 and repaints
                            // it.
                            this.timer.Start();
                        }
                        else
                        {
                            this.ucChangeManager.Location = new System.Drawing.Point(0, 0);
                            this.pnlMain.Controls.Add(ucChangeManager);
                            this.ucChangeManager.BringToFront();
                            curControl = ucChangeManager;
                            this.timer.Start();
                        }
                        break;
                    case E_Page.e_InOutNoteManage:

                        if (curControl != null)
                        {
                            if (curControl == ucInOutNoteManage)
                            {
                                return;
                            }
                        }

                        this.ucInOutNoteManage.Size = size;
                        this.ucInOutNoteManage.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
                        this.ucInOutNoteManage.SetListView();
                        // Clears the search fields and runs the search as if the button were
                        // clicked, so the list always opens on a fresh search with empty criteria.
                        this.ucInOutNoteManage.ResetSearchData();
                        this.ucInOutNoteManage.btnSearch_Click(null, null);

                        if (this.pnlMain.Controls.Count == 0)
                        {
                            this.ucInOutNoteManage.Location = new System.Drawing.Point(0, 0);
                            this.pnlMain.Controls.Add(ucInOutNoteManage);
                            curControl = ucInOutNoteManage;
                        }
                        else
                        {
                            this.ucInOutNoteManage.Location = new System.Drawing.Point(0, 0);
                            this.pnlMain.Controls.Add(ucInOutNoteManage);
                            this.ucInOutNoteManage.BringToFront();
                            curControl = ucInOutNoteManage;
                            this.timer.Start();
                        }
                        break;
                    case E_Page.e_Settings:

                        if (curControl != null)
                        {
                            if (curControl == ucSettings)
                            {
                                return;
                            }
                        }

                        this.ucSettings.Size = size;
                        this.ucSettings.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
                        // LoadData refreshes the settings shown, each time the page is brought in.
                        this.ucSettings.LoadData();
                        if (this.pnlMain.Controls.Count == 0)
                        {
                            this.ucSettings.Location = new System.Drawing.Point(0, 0);
                            this.pnlMain.Controls.Add(ucSettings);
                            curControl = ucSettings;
                        }
                        else
                        {
                            this.ucSettings.Location = new System.Drawing.Point(0, 0);
                            this.pnlMain.Controls.Add(ucSettings);
                            this.ucSettings.BringToFront();
                            curControl = ucSettings;
                            this.timer.Start();
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, this.GetType().Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
                return;
            }
        }


        /// <summary>
        /// 进入主页面
        /// </summary>
        public void InView()
        {
            try
            {
                // Logs and uploads the navigation, then defers to LoadOnlyPage; the four
                // navigation methods below follow the same pattern for their pages.
                NoteOperation.WriteNote("操作", "进入监视收费主页", this.GetType().Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.OperNoteUpLoad_JSon(new OperationNoteVO(StaticHelper.m_Manager, "进入监视收费主页:" + MethodBase.GetCurrentMethod().DeclaringType.Name), MethodBase.GetCurrentMethod().DeclaringType.Name);
                LoadOnlyPage(E_Page.e_MainView);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "进入监视收费主页：" + ex.Message, this.GetType().Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("进入监视收费主页:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
                return;
            }
        }

        /// <summary>
        /// 进入收费员详情主页
        /// </summary>
        public void InFeeChargeManage()
        {
            try
            {
                NoteOperation.WriteNote("操作", "进入值班详情主页", this.GetType().Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.OperNoteUpLoad_JSon(new OperationNoteVO(StaticHelper.m_Manager, "进入值班详情主页:" + MethodBase.GetCurrentMethod().DeclaringType.Name), MethodBase.GetCurrentMethod().DeclaringType.Name);
                LoadOnlyPage(E_Page.e_FeeChargingManager);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "进入值班详情主页：" + ex.Message, this.GetType().Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("进入值班详情主页:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
                return;
            }
        }

        /// <summary>
        /// 进入岗亭换班详情页面
        /// </summary>
        public void InChangeManager()
        {
            try
            {
                NoteOperation.WriteNote("操作", "进入岗亭换班主页", this.GetType().Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.OperNoteUpLoad_JSon(new OperationNoteVO(StaticHelper.m_Manager, "进入岗亭换班主页:" + MethodBase.GetCurrentMethod().DeclaringType.Name), MethodBase.GetCurrentMethod().DeclaringType.Name);
                // The shift page is shown even when shifts are not allowed; LoadOnlyPage only sets
                // its Enabled flag.
                LoadOnlyPage(E_Page.e_ChangeManager);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "进入岗亭换班主页：" + ex.Message, this.GetType().Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("进入岗亭换班主页:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
                return;
            }
        }


        /// <summary>
        /// 进入进出记录主页
        /// </summary>
        public void InInOutNote()
        {
            try
            {
                NoteOperation.WriteNote("操作", "进入进出记录主页", this.GetType().Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.OperNoteUpLoad_JSon(new OperationNoteVO(StaticHelper.m_Manager, "进入进出记录主页:" + MethodBase.GetCurrentMethod().DeclaringType.Name), MethodBase.GetCurrentMethod().DeclaringType.Name);
                LoadOnlyPage(E_Page.e_InOutNoteManage);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "进入进出记录主页：" + ex.Message, this.GetType().Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("进入进出记录主页:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
                return;
            }
        }

        /// <summary>
        /// 进入系统设置主页
        /// </summary>
        public void InSetting()
        {
            try
            {
                NoteOperation.WriteNote("操作", "进入系统设置主页", this.GetType().Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.OperNoteUpLoad_JSon(new OperationNoteVO(StaticHelper.m_Manager, "进入系统设置主页:" + MethodBase.GetCurrentMethod().DeclaringType.Name), MethodBase.GetCurrentMethod().DeclaringType.Name);
                LoadOnlyPage(E_Page.e_Settings);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "进入系统设置主页：" + ex.Message, this.GetType().Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("进入系统设置主页:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
                return;
            }
        }

        private void tmState_Tick(object sender, EventArgs e)
        {
            try
            {
                // Runs once a second. All steps share one try, so an exception in an earlier step
                // skips the later ones for that tick, the heartbeat included.
                ManagerStateBuffer();

                ViewRecordMainPage();

                SendLedMessage();

                SendServerlink();      //发送服务器心跳
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, this.GetType().Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
                return;
            }

        }

        /// <summary>
        /// 选着车辆进出回到监控页面查看
        /// </summary>
        private void ViewRecordMainPage()
        {
            // The check box for returning to the monitoring page on entry or exit is shown only
            // while StaticHelper.m_IsLinkServer is true, rechecked every second.
            this.cbBackView.Visible = StaticHelper.m_IsLinkServer;
        }

        /// <summary>
        /// 页面国际化 
        /// </summary>
        public void Globalization()
        {
            try
            {
                // Relabels the header: the check box text and the tool tips come from resource
                // keys, the booth name from m_Watchhouse, and the caption from the key equal to
                // the form's Name.
                this.cbBackView.Text = StaticHelper.GetText("cbBackView");
                this.lblWatchhouseInfo.Text = StaticHelper.m_Watchhouse.m_Name;
                this.Text = StaticHelper.GetText(Name);
                toolTip.SetToolTip(btnEditPassword, StaticHelper.GetText("lblEditPassword"));
                toolTip.SetToolTip(btnLimitInMode, StaticHelper.GetText("lblLimitInMode"));
                toolTip.SetToolTip(btnCanel, StaticHelper.GetText("btnLogout"));
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, this.GetType().Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
                return;
            }
        }

        /// <summary>
        /// 重新设置语言 
        /// </summary>
        private void AllGlobalization()
        {
            try
            {
                // Relabels the form, then every page and the menu that already exist; the null
                // checks matter because LanguageInit triggers this before InitPage has run.
                Globalization();

                if (ucMainView != null)
                    this.ucMainView.Globalization();
                if (ucFeeChargingManager != null)
                    this.ucFeeChargingManager.Globalization();
                if (ucChangeManager != null)
                    this.ucChangeManager.Globalization();
                if (ucInOutNoteManage != null)
                    this.ucInOutNoteManage.Globalization();
                if (ucSettings != null)
                    this.ucSettings.Globalization();
                if (ucMenu != null)
                    this.ucMenu.Globalization();
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, this.GetType().Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
                return;
            }
        }

        /// <summary>
        /// 切换语言选项
        /// </summary>
        /// <param name="sender">事件发出者</param>
        /// <param name="e">参数</param>
        private void cmbLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // An index outside 0 to 4, such as -1 when nothing is selected, leaves m_Nation
                // unchanged but still relabels everything and saves that value.
                switch (this.cmbLanguage.SelectedIndex)
                {
                    case 0:
                        StaticHelper.m_Nation = E_Nation.en_Chinese;
                        break;
                    case 1:
                        StaticHelper.m_Nation = E_Nation.en_English;
                        break;
                    case 2:
                        StaticHelper.m_Nation = E_Nation.en_Turkish;
                        break;
                    case (3):
                        StaticHelper.m_Nation = E_Nation.en_Thai;
                        break;
                    case (4):
                        StaticHelper.m_Nation = E_Nation.en_Mexican;
                        break;
                }
                AllGlobalization();
                // Persists the enum's integer value, which LanguageInit reads back and casts on
                // the next start.
                LanguageSetting.Set_Language(Convert.ToInt32(StaticHelper.m_Nation));
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, this.GetType().Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
                return;
            }
        }

        /// <summary>
        /// 进入前检查是否确认
        /// </summary>
        /// <param name="inPart">入场信息</param>
        public void CarInSure(InPartVO inPart)
        {
            try
            {
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, this.GetType().Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
                return;
            }
        }


        /// <summary>
        /// 进入前确认进行界面操作
        /// </summary>
        public void CarInSureView()
        {
            try
            {
                // Blocks the calling thread for 500 ms. Then it hands StaticHelper.m_CurInPart to
                // the monitoring page's ReportImport and calls PeplaceInPart.
                Thread.Sleep(500);
                this.ucMainView.ReportImport(StaticHelper.m_CurInPart);
                this.ucMainView.PeplaceInPart();
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, this.GetType().Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
                return;
            }
        }

        /// <summary>
        /// 出场放行
        /// </summary>
        /// <param name="outPart">出场信息</param>
        public void CarOutSure(OutPartVO outPart)
        {
            try
            {
                // Passes the exit record straight to the monitoring page; this form adds only the
                // exception logging.
                this.ucMainView.OutPartManage(outPart);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, this.GetType().Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
                return;
            }
        }

        /// <summary>
        /// 窗体关闭事件
        /// </summary>
        /// <param name="sender">窗体</param>
        /// <param name="e">参数</param>
        private void FrmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Shutdown is delegated to StaticHelper.Soft_Close with false; the close itself is
                // not cancelled here.
                StaticHelper.Soft_Close(false);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, this.GetType().Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
                return;
            }
        }

        /// <summary>
        /// 内容页面不获得焦点时的状态
        /// </summary>
        /// <param name="sender">事件发出者</param>
        /// <param name="e">参数</param>
        private void pnlBack_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                // Control.MousePosition is in screen coordinates, so this fires when the pointer
                // enters pnlBack within 3 pixels of the screen's left edge. That matches the
                // window's edge while it is maximized, as the designer sets it.
                int posX = Control.MousePosition.X;         //获取鼠标位置
                if (posX <= 3)
                {
                    if (ucMenu != null)
                    {
                        ucMenu.TheViewOpen();
                    }
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, this.GetType().Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
                return;
            }
        }


        /// <summary>
        /// 窗体大小发生改变时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmMain_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                if (ucMenu != null)
                {
                    // Refits the menu to the new panel height and parks it off-screen again, so a
                    // resize also moves an open menu out of view.
                    ucMenu.Height = this.pnlBack.Height - 6;
                    ucMenu.Location = new System.Drawing.Point(-ucMenu.Width, 3);
                    ucMenu.BringToFront();
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, this.GetType().Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
                return;
            }
        }

        /// <summary>
        /// 停车场的不同业务逻辑体现附加功能
        /// </summary>
        public void ParkingLog()
        {
            try
            {
                // A lot size of 0 hides the space count and gives the booth name column all of the
                // percent-sized width; otherwise the two columns share it equally. For example, 12
                // free of 100 shows the localized prefix followed by 【12/100】.
                if (StaticHelper.m_Watchhouse.m_ParkingAreaLot == 0)
                {
                    this.lblSurplusPort.Text = "";
                    this.lblSurplusPort.Visible = false;
                    // Columns 3 and 4 are the only percent-sized columns in tlpHead; the other
                    // seven have fixed widths.
                    tlpHead.ColumnStyles[3].Width = 100f;
                    tlpHead.ColumnStyles[4].Width = 0f;
                }
                else
                {
                    this.lblSurplusPort.Text = string.Format(StaticHelper.GetText("lblSurplusPort") + "【{0}/{1}】", StaticHelper.m_Watchhouse.m_SurplusSpaceNum, StaticHelper.m_Watchhouse.m_ParkingAreaLot);
                    this.lblSurplusPort.Visible = true;
                    tlpHead.ColumnStyles[3].Width = 50f;
                    tlpHead.ColumnStyles[4].Width = 50f;
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, this.GetType().Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
                return;
            }
        }

        /// <summary>
        /// 离开窗口时
        /// </summary>
        /// <param name="sender">窗口</param>
        /// <param name="e">参数</param>
        private void FrmMain_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                // Like pnlBack_MouseEnter, but the pointer's Y must also lie between the header's
                // bottom and the status bar's top. It compares screen Y against the form's own
                // sizes.
                int posX = Control.MousePosition.X;         //获取鼠标位置
                int posY = Control.MousePosition.Y;         //获取鼠标位置
                if (posX <= 3)
                {
                    if (posY <= this.Height - this.pnlBottom.Height && posY >= pnlHead.Height)
                    {
                        if (ucMenu != null)
                        {
                            ucMenu.TheViewOpen();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, this.GetType().Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
                return;
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                // Pre-increments count, so the first tick prints 1.
                Console.WriteLine("重连次数：" + ++count);
                // At the designer's 60000 ms interval this cycles every device once a minute while
                // timer1 runs.
                SetDevicesTime();
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, this.GetType().Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 设置设备时间
        /// </summary>
        private void SetDevicesTime()
        {
            try
            {
                // All devices are logged out and their views repainted first, then a second pass
                // reconnects each view in the same order. Each view's Tag must hold a
                // LoginDeviceVO; a Tag of another type makes the cast throw, and the remaining
                // devices are skipped.
                if (StaticHelper.m_FrmMain.ucMainView.lstMonitorView != null)
                {
                    for (int i = 0; i < StaticHelper.m_FrmMain.ucMainView.lstMonitorView.Count; i++)
                    {
                        DeviceOperation.LogoutDevice((LoginDeviceVO)StaticHelper.m_FrmMain.ucMainView.lstMonitorView[i].Tag);
                        StaticHelper.m_FrmMain.ucMainView.lstMonitorView[i].Refresh();
                    }
                }
                if (StaticHelper.m_FrmMain.ucMainView.lstMonitorView != null)
                {
                    for (int i = 0; i < StaticHelper.m_FrmMain.ucMainView.lstMonitorView.Count; i++)
                    {
                        StaticHelper.m_FrmMain.ucMainView.ConnectDevice(StaticHelper.m_FrmMain.ucMainView.lstMonitorView[i]);
                    }
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, this.GetType().Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        private void cbBackView_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // The designer sets Checked before attaching this handler, so
                // StaticHelper.isBackView is written here only on later changes, not for the
                // initial checked state.
                StaticHelper.isBackView = cbBackView.Checked;
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, this.GetType().Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 开始启动一个系统级的热键监控
        /// </summary>
        public void Hook_Start()
        {
            try
            {
                // Installs only when no hook is held, so repeated calls keep a single hook.
                if (hHook == 0)
                {
                    // 创建HookProc实例  
                    KeyBoardHookProcedure = new HookProc(KeyBoardHookProc);
                    // The delegate is stored in KeyBoardHookProcedure before installing. Thread id
                    // 0 with the current module's handle makes the hook global for the desktop.
                    hHook = SetWindowsHookEx(WH_KEYBOARD_LL, KeyBoardHookProcedure, GetModuleHandle(Process.GetCurrentProcess().MainModule.ModuleName), 0);
                    //如果设置钩子失败  
                    if (hHook == 0)
                    {
                        // hHook is 0 at this point, so this call unhooks nothing and raises
                        // nothing.
                        Hook_Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, this.GetType().Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 取消系统级的热键监控
        /// </summary>
        public void Hook_Clear()
        {
            try
            {
                // Starts true so that clearing with no hook held counts as success. Only a failed
                // UnhookWindowsHookEx raises the logged exception, and hHook is reset to 0 either
                // way.
                bool retKeyboard = true;
                if (hHook != 0)
                {
                    retKeyboard = UnhookWindowsHookEx(hHook);
                    hHook = 0;
                }
                if (!retKeyboard) throw new Exception("UnhookWindowsHookEx failed.");
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, this.GetType().Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        public static int KeyBoardHookProc(int nCode, int wParam, IntPtr lParam)
        {
            try
            {
                // A negative nCode must reach the next hook without processing, which the
                // fall-through to CallNextHookEx provides.
                if (nCode >= 0)
                {
                    // lParam points at the native key record for this event.
                    KeyBoardHookStruct objKeyInfo = (KeyBoardHookStruct)Marshal.PtrToStructure(lParam, typeof(KeyBoardHookStruct));
                    if (objKeyInfo.vkCode == 91)//91代表左边Windows键  
                    {
                        // Returning a nonzero value stops the key from going on to the rest of the
                        // hook chain and to the target window.
                        return 1;
                    }
                    if (objKeyInfo.vkCode == 92)//92代表右边Windows键  
                    {
                        return 1;
                    }
                    // Modifier tests read Control.ModifierKeys, the current modifier state, and
                    // need an exact match. So Ctrl+Shift+Esc fails this Ctrl-only test and is
                    // caught by the Ctrl+Shift test below.
                    if (objKeyInfo.vkCode == 27 && Control.ModifierKeys == Keys.Control)//27代表Esc键  
                    {
                        return 1;
                    }
                    if (objKeyInfo.vkCode == 115 && Control.ModifierKeys == Keys.Alt)//115代表F4键  
                    {
                        return 1;
                    }
                    if (objKeyInfo.vkCode == 9 && Control.ModifierKeys == Keys.Alt)//9代表Tab键  
                    {
                        return 1;
                    }
                    if (objKeyInfo.vkCode == 27 && Control.ModifierKeys == (Keys.Control | Keys.Shift))//使用组合键ctrl+shift+esc  
                    {
                        return 1;
                    }
                    if (objKeyInfo.vkCode == 32 && Control.ModifierKeys == Keys.Alt)//使用组合键alt+space  
                    {
                        return 1;
                    }
                    if (objKeyInfo.vkCode == 241)
                    {
                        return 1;
                    }
                    if (Control.ModifierKeys == (Keys.RButton | Keys.MButton | Keys.Back | Keys.Space | Keys.Control | Keys.Alt))
                    {
                        return 1;
                    }
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }

            // Every key not swallowed above, and every exception, ends here so the hook chain
            // continues.
            return CallNextHookEx(hHook, nCode, wParam, lParam);
        }

        /// <summary>
        /// 修改密码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lblEditPassword_Click(object sender, EventArgs e)
        {
            try
            {
                // Moves focus off the clicked header button before the overlay opens, as
                // picClose_Click does.
                this.lblInOutCarPartMessageIn.Focus();
                // false disables the header buttons while the password overlay is up;
                // ForbiddenMainWinCloseOtherWin enables them again.
                ForbiddenMainWinOpenOtherWin(E_WinType.e_EditPassword, false, null);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }
        /// <summary>
        ///限行模式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lblLimitInMode_Click(object sender, EventArgs e)
        {
            try
            {
                this.lblInOutCarPartMessageIn.Focus();
                // Same pattern as the password button, opening the traffic restriction overlay
                // with the header buttons disabled.
                ForbiddenMainWinOpenOtherWin(E_WinType.e_TrafficRestrictionMode, false, null);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        private void timeWaitCar_Tick(object sender, EventArgs e)
        {
            // At the designer's 200 ms interval, a pending record makes its icon toggle each tick,
            // 200 ms on and 200 ms off. With no record the icon is forced hidden, so the blink
            // always ends hidden.
            if (StaticHelper.m_CurInPart != null)
            {
                picInCar.Visible = !picInCar.Visible;
            }
            else
            {
                picInCar.Visible = false;
            }
            if (StaticHelper.m_CurOutPart != null)
            {
                picOutCar.Visible = !picOutCar.Visible;
            }
            else
            {
                picOutCar.Visible = false;
            }
        }


        /// <summary>
        /// 消息框实例载入
        /// </summary>
        private void MessageWinLoad()
        {
            try
            {
                // Each overlay is created only while its field is null, so repeat calls add
                // nothing. They are added to the form itself, not to pnlBack, so disabling pnlBack
                // while one is open leaves the overlay usable.
                if (ucMessage == null)
                {
                    ucMessage = new UCMessage();
                    // Parking at minus width and minus height puts the overlay fully outside the
                    // client area; ForbiddenMainWinCloseOtherWin returns overlays to this same
                    // spot.
                    ucMessage.Location = new Point(-ucMessage.Width, -ucMessage.Height);
                    this.Controls.Add(ucMessage);
                    ucMessage.Visible = false;
                }
                if (ucMaxView == null)
                {
                    ucMaxView = new UCMaxView();
                    ucMaxView.Location = new Point(-ucMaxView.Width, -ucMaxView.Height);
                    this.Controls.Add(ucMaxView);
                    ucMaxView.Visible = false;
                }
                if (ucClose == null)
                {
                    ucClose = new UCClose();
                    ucClose.Location = new Point(-ucClose.Width, -ucClose.Height);
                    this.Controls.Add(ucClose);
                    ucClose.Visible = false;
                }
                if (ucEditCarNum == null)
                {
                    ucEditCarNum = new UCEditCarNum();
                    ucEditCarNum.Location = new Point(-ucEditCarNum.Width, -ucEditCarNum.Height);
                    this.Controls.Add(ucEditCarNum);
                    ucEditCarNum.Visible = false;
                }
                if (ucEditPassword == null)
                {
                    ucEditPassword = new UCEditPassword();
                    ucEditPassword.Location = new Point(-ucEditPassword.Width, -ucEditPassword.Height);
                    this.Controls.Add(ucEditPassword);
                    ucEditPassword.Visible = false;
                }
                if (ucTrafficRestrictionMode == null)
                {
                    ucTrafficRestrictionMode = new UCTrafficRestrictionMode();
                    ucTrafficRestrictionMode.Location = new Point(-ucTrafficRestrictionMode.Width, -ucTrafficRestrictionMode.Height);
                    this.Controls.Add(ucTrafficRestrictionMode);
                    ucTrafficRestrictionMode.Visible = false;
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 设置禁止主窗口打开其他页面
        /// </summary>
        /// <param name="e_WinType">窗体类型</param>
        /// <param name="obj">信息</param>
        /// <returns>是否成功</returns>
        public bool ForbiddenMainWinOpenOtherWin(E_WinType e_WinType, bool isTopEnable, object obj)
        {
            // These are set before the try, so they stay in effect even if opening the overlay
            // throws. pnlBack is always disabled, while the header controls follow isTopEnable.
            pnlBack.Enabled = false;
            cbBackView.Enabled = isTopEnable;               //开启录像
            btnEditPassword.Enabled = isTopEnable;          //修改密码
            btnLimitInMode.Enabled = isTopEnable;           //限行模式
            btnCanel.Enabled = isTopEnable;                 //退出系统

            // Only the enlarged-view case changes ret, to InsertMax's result; an exception leaves
            // it true.
            bool ret = true;
            try
            {
                // Recorded before the overlay appears so ProcessCmdKey sends Esc and Enter to it;
                // a second call replaces the earlier value.
                cur_WinType = e_WinType;
                switch (e_WinType)
                {
                    case E_WinType.e_Message:
                        // The message overlay positions and shows itself through SetMessageInfo;
                        // obj is converted with ToString, so it must not be null.
                        OpenMessageInfo(obj, false);
                        break;
                    case E_WinType.e_Max:
                        ret = ucMaxView.InsertMax(obj);
                        // Centers in the form: a 1292-wide form with a 400-wide overlay gives X =
                        // (1292 - 400) / 2 = 446, and integer division drops any half pixel.
                        ucMaxView.Location = new Point((this.Width - ucMaxView.Width) / 2, (this.Height - ucMaxView.Height) / 2);
                        ucMaxView.Visible = true;
                        ucMaxView.BringToFront();
                        break;
                    case E_WinType.e_Close:
                        ucClose.Location = new Point((this.Width - ucClose.Width) / 2, (this.Height - ucClose.Height) / 2);
                        ucClose.Visible = true;
                        ucClose.BringToFront();
                        break;
                    case E_WinType.e_EditCarNum:
                        // obj carries the plate text; a null obj throws here and is logged,
                        // leaving the background disabled with no overlay shown.
                        ucEditCarNum.InitCarNum(obj.ToString());
                        ucEditCarNum.Location = new Point((this.Width - ucEditCarNum.Width) / 2, (this.Height - ucEditCarNum.Height) / 2);
                        ucEditCarNum.Visible = true;
                        ucEditCarNum.BringToFront();
                        break;
                    case E_WinType.e_EditPassword:
                        ucEditPassword.InitPage();
                        ucEditPassword.Location = new Point((this.Width - ucEditPassword.Width) / 2, (this.Height - ucEditPassword.Height) / 2);
                        ucEditPassword.Visible = true;
                        ucEditPassword.BringToFront();
                        break;
                    case E_WinType.e_TrafficRestrictionMode:
                        ucTrafficRestrictionMode.InitPage();
                        ucTrafficRestrictionMode.Location = new Point((this.Width - ucTrafficRestrictionMode.Width) / 2, (this.Height - ucTrafficRestrictionMode.Height) / 2);
                        ucTrafficRestrictionMode.Visible = true;
                        ucTrafficRestrictionMode.BringToFront();
                        break;
                }

                //焦点换
                this.lblWatchhouseInfo.Focus();
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }

            return ret;
        }


        /// <summary>
        /// 显示消息框
        /// </summary>
        /// <param name="obj">信息</param>
        /// <param name="isCloseMainForm">是否关闭主窗口</param>
        public void OpenMessageInfo(object obj, bool isCloseMainForm)
        {
            // Converts obj with ToString, so a null obj throws NullReferenceException back to the
            // caller, since nothing here catches it.
            ucMessage.SetMessageInfo(obj.ToString(), isCloseMainForm);
        }

        /// <summary>
        /// 设置主窗口关闭其他页面
        /// </summary>
        public void ForbiddenMainWinCloseOtherWin(E_WinType e_WinType)
        {
            try
            {
                // Enables the background and every header button again, whatever isTopEnable was
                // when the overlay opened.
                pnlBack.Enabled = true;

                cbBackView.Enabled = true;              //开启录像
                btnEditPassword.Enabled = true;          //修改密码
                btnLimitInMode.Enabled = true;           //限行模式
                btnCanel.Enabled = true;                 //退出系统

                // Only the named overlay is parked and hidden. cur_WinType is still reset to
                // e_None below, so if another overlay is up, Esc and Enter stop reaching it.
                switch (e_WinType)
                {
                    case E_WinType.e_Message:
                        ucMessage.Location = new Point(-ucMessage.Width, -ucMessage.Height);
                        ucMessage.Visible = false;
                        break;
                    case E_WinType.e_Max:
                        ucMaxView.Location = new Point(-ucMaxView.Width, -ucMaxView.Height);
                        ucMaxView.Visible = false;
                        break;
                    case E_WinType.e_Close:
                        ucClose.Location = new Point(-ucClose.Width, -ucClose.Height);
                        ucClose.Visible = false;
                        break;
                    case E_WinType.e_EditCarNum:
                        ucEditCarNum.Location = new Point(-ucEditCarNum.Width, -ucEditCarNum.Height);
                        ucEditCarNum.Visible = false;
                        break;
                    case E_WinType.e_EditPassword:
                        ucEditPassword.Location = new Point(-ucEditPassword.Width, -ucEditPassword.Height);
                        ucEditPassword.Visible = false;
                        break;
                    case E_WinType.e_TrafficRestrictionMode:
                        ucTrafficRestrictionMode.Location = new Point(-ucTrafficRestrictionMode.Width, -ucTrafficRestrictionMode.Height);
                        ucTrafficRestrictionMode.Visible = false;
                        break;
                }
                cur_WinType = E_WinType.e_None;
                //焦点换
                this.lblWatchhouseInfo.Focus();
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            #region 快捷键
            try
            {
                const int WM_KEYDOWN = 0x100;
                const int WM_SYSKEYDOWN = 0x104;
                // Handles only key-down messages, including the system ones raised while Alt is
                // held. The method always returns false, so each key still goes on to normal
                // processing after a shortcut runs.
                if ((msg.Msg == WM_KEYDOWN) || (msg.Msg == WM_SYSKEYDOWN))
                {
                    // keyData includes modifiers, so Shift+Esc or Ctrl+F5 match none of these
                    // cases.
                    switch (keyData)
                    {
                        // Esc cancels the open overlay; with none open it starts logout through
                        // picClose_Click, the same as the header's exit button.
                        case Keys.Escape:
                            switch (cur_WinType)
                            {
                                case E_WinType.e_Message:
                                    this.ucMessage.picClose_Click(null, null);
                                    break;
                                case E_WinType.e_Max:
                                    this.ucMaxView.UCMax_Close();
                                    break;
                                case E_WinType.e_Close:
                                    this.ucClose.btnCannel_Click(null, null);
                                    break;
                                case E_WinType.e_EditCarNum:
                                    this.ucEditCarNum.btnCannel_Click(null, null);
                                    break;
                                case E_WinType.e_EditPassword:
                                    this.ucEditPassword.picClose_Click(null, null);
                                    break;
                                case E_WinType.e_TrafficRestrictionMode:
                                    this.ucTrafficRestrictionMode.picClose_Click(null, null);
                                    break;
                                case E_WinType.e_None:
                                    StaticHelper.m_FrmMain.picClose_Click(null, null);
                                    break;
                            }
                            break;
                        // Enter confirms the open overlay; for the enlarged view, and when no
                        // overlay is open, it does nothing here.
                        case Keys.Enter:
                            switch (cur_WinType)
                            {
                                case E_WinType.e_Message:
                                    this.ucMessage.picClose_Click(null, null);
                                    break;
                                case E_WinType.e_Max:
                                    break;
                                case E_WinType.e_Close:
                                    this.ucClose.btnLogout_Click(null, null);
                                    break;
                                case E_WinType.e_EditCarNum:
                                    this.ucEditCarNum.btnSure_Click(null, null);
                                    break;
                                case E_WinType.e_EditPassword:
                                    this.ucEditPassword.btnSure_Click(null, null);
                                    break;
                                case E_WinType.e_TrafficRestrictionMode:
                                    this.ucTrafficRestrictionMode.btnSure_Click(null, null);
                                    break;
                                case E_WinType.e_None:
                                    break;
                            }
                            break;
                        // Function keys act as clicks on the monitoring page's controls. Each one
                        // runs only when its button is enabled, or for F2 when the manual
                        // pass-through panel is visible.
                        case Keys.F2:
                            if (this.ucMainView.ucManualWorkThrough.Visible)
                            {
                                this.ucMainView.ucManualWorkThrough.btnSure_Click(null, null);
                            }
                            break;
                        case Keys.F3:
                            // F3 and F4 act on the entry confirmation panel; F4 checks
                            // btnCannelRun and then runs btnNoEntry_Click.
                            if (StaticHelper.m_FrmMain.ucMainView.ucInSure.btnSureRun.Enabled)
                            {
                                StaticHelper.m_FrmMain.ucMainView.ucInSure.btnSureRun_Click(null, null);
                            }
                            break;
                        case Keys.F4:
                            if (StaticHelper.m_FrmMain.ucMainView.ucInSure.btnCannelRun.Enabled)
                            {
                                StaticHelper.m_FrmMain.ucMainView.ucInSure.btnNoEntry_Click(null, null);
                            }
                            break;
                        case Keys.F5:
                            if (StaticHelper.m_FrmMain.ucMainView.btnFree.Enabled)
                            {
                                StaticHelper.m_FrmMain.ucMainView.btnFree_Click(null, null);
                            }
                            break;
                        case Keys.F6:
                            if (StaticHelper.m_FrmMain.ucMainView.btnSure.Enabled)
                            {
                                StaticHelper.m_FrmMain.ucMainView.btnSure_Click(null, null);
                            }
                            break;
                        case Keys.F7:
                            if (StaticHelper.m_FrmMain.ucMainView.btnChannel.Enabled)
                            {
                                StaticHelper.m_FrmMain.ucMainView.btnChannel_Click(null, null);
                            }
                            break;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "捕获键盘按键异常：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("捕获键盘按键异常:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
                return false;
            }
            #endregion
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            #region 鼠标滚轮缩放
            try
            {
                // Wheel events zoom the enlarged view only while it is visible; otherwise nothing
                // happens here.
                if (ucMaxView != null && ucMaxView.Visible)
                {
                    ucMaxView.Mouse_ScrollChange(e);
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "滚轮缩放：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("滚轮缩放:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
            #endregion
        }

        private void lblWatchhouseInfo_Click(object sender, EventArgs e)
        {

        }

    }
}
