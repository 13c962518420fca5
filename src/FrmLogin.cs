/*
 * Runs the login window: at load it checks for a stored registration number, starts a registration
 * call over the web socket, and keeps the input panel disabled until a success code is recorded.
 * Results come in through the public methods ReturnRegeditMessage, GetRegisterInfo,
 * WatchhouseMessage, WatchhouseMessageEdit and InMainForm. These fill shared StaticHelper state
 * (registration flag, watchhouse, device list, manager) and update this form's controls. A login
 * click validates the fields, then sends the credentials with the registration number, MAC address
 * and parking area id. Only InMainForm with code 1 closes the form with DialogResult.OK. The
 * borderless form is moved by dragging, and a language combo rewrites every text and saves the
 * choice.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Model;
using System.Drawing.Imaging;
using System.Reflection;
using Controls_ZHW;
using FilesHelper;
using DeviceSDK;

namespace CyriNex
{
    public partial class FrmLogin : Form
    {
        /// <summary>
        /// 是否进行注册
        /// </summary>
        private int regeditRet = -1;

        /// <summary>
        /// 历史登录人员
        /// </summary>
        private List<ManagerVO> LstHistoryUser;

        /// <summary>
        /// 信息栏
        /// </summary>
        public UCMessage ucMessage = null;

        /// <summary>
        /// 窗体移动状态
        /// </summary>
        private bool isMouseDown = false;

        /// <summary>
        /// 窗体位置
        /// </summary>
        private Point mouseDownPosition;

        /// <summary>
        /// 构造
        /// </summary>
        public FrmLogin()
        {
            // Builds the controls in their starting state: the input panel is disabled, the
            // remember box is checked, the last-login label is hidden, and the register label and
            // language combo are invisible.
            InitializeComponent();

            // Resets the shared StaticHelper.loginIndex to 0 each time a login form is
            // constructed.
            StaticHelper.loginIndex = 0;
        }

        /// <summary>
        /// 进入设置界面
        /// </summary>
        private void picSetting_Click(object sender, EventArgs e)
        {
            // Every handler in this form follows one pattern. It records the action locally
            // through NoteOperation and uploads it through AllWebSocketFunctions. Any exception is
            // caught, written and uploaded the same way, and then swallowed, so the UI keeps
            // running.
            try
            {
                //操作说明写入
                NoteOperation.WriteNote("操作", "进入设置界面", MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.OperNoteUpLoad_JSon(new OperationNoteVO(StaticHelper.m_Manager, "进入设置界面:" + MethodBase.GetCurrentMethod().DeclaringType.Name), MethodBase.GetCurrentMethod().DeclaringType.Name);


                // The dialog is kept in StaticHelper.frmUpLoadManage so that InMainForm can close
                // it after a successful login.
                StaticHelper.frmUpLoadManage = new FrmUpLoadManage();
                StaticHelper.frmUpLoadManage.StartPosition = FormStartPosition.CenterParent;
                // ShowDialog blocks this handler until the settings dialog closes; CenterParent
                // places it over the login form.
                if (StaticHelper.frmUpLoadManage.ShowDialog() == DialogResult.OK)
                {
                    // OK means the settings may have changed, so input is locked again until a new
                    // registration result re-enables the panel through ReturnRegeditMessage or
                    // GetRegisterInfo.
                    pnlMain.Enabled = false;
                    //发送加载软件请求
                    LocalMessageJSon _localMessage = new LocalMessageJSon();
                    // The request carries the stored registration number from RegeditSetting and
                    // this machine's MAC address, the same pair sent with the login and watchhouse
                    // requests.
                    _localMessage.code = RegeditSetting.Get_RegeditNum();
                    _localMessage.mac = LocalMessageHelper.GetMacAddress();
                    AllWebSocketFunctions.regedit_JSon(_localMessage, MethodBase.GetCurrentMethod().DeclaringType.Name);
                }
                else
                {
                    // On cancel the panel is locked only while StaticHelper.isRegedit is false; a
                    // form that has already registered keeps its current state.
                    if (!StaticHelper.isRegedit)
                    {
                        pnlMain.Enabled = false;
                    }
                    else
                    {
                        //不操作
                    }
                }
            }
            catch (Exception exc)
            {
                //异常说明写入
                NoteOperation.WriteNote("异常", "进行注册：" + exc.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("进行注册:" + MethodBase.GetCurrentMethod().DeclaringType.Name + exc.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
                return;
            }
        }

        /// <summary>
        /// 点击按钮退出系统
        /// </summary>
        private void picClose_Click(object sender, EventArgs e)
        {
            try
            {
                //操作说明写入
                NoteOperation.WriteNote("操作", "关闭页面", MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.OperNoteUpLoad_JSon(new OperationNoteVO(StaticHelper.m_Manager, "关闭页面:" + MethodBase.GetCurrentMethod().DeclaringType.Name), MethodBase.GetCurrentMethod().DeclaringType.Name);

                // DialogResult is set to Cancel before Close, so a caller that used ShowDialog
                // sees the login as abandoned rather than successful.
                this.DialogResult = DialogResult.Cancel;
                //websocket关闭
                WebSocketSend.webSocket_Close();
                // Order: the web socket is shut first, then the form closes, and only after that
                // is the shared run flag cleared.
                this.Close();
                // Sets the shared StaticHelper.softRunState flag to false once the window is gone.
                StaticHelper.softRunState = false;
            }
            catch (Exception exc)
            {
                //异常说明写入
                NoteOperation.WriteNote("异常", "关闭页面：" + exc.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("关闭页面:" + MethodBase.GetCurrentMethod().DeclaringType.Name + exc.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 验证登录信息
        /// </summary>
        /// <returns></returns>
        private bool LoginVerity()
        {
            try
            {
                // isValid also acts as a "no error yet" flag, so focus goes only to the first
                // empty field. With both fields blank, the name box is marked and focused, the
                // password box is marked but not focused, and false is returned.
                bool isValid = true;

                // Trim makes a value of only spaces count as empty.
                if ("".Equals(this.cmbLoginName.Text.Trim()))
                {
                    // The field is passed to StaticHelper.ShowException together with the
                    // localized text for key inportNotNull.
                    StaticHelper.ShowException(this, cmbLoginName,StaticHelper.GetText("inportNotNull"));
                    if (isValid)
                    {
                        this.cmbLoginName.Focus();
                    }
                    isValid = false;
                }
                // The password is checked even after a name failure, so one click marks both empty
                // fields.
                if ("".Equals(this.txtLoginPassword.Text.Trim()))
                {
                    StaticHelper.ShowException(this, txtLoginPassword, StaticHelper.GetText("inportNotNull"));
                    if (isValid)
                    {
                        this.txtLoginPassword.Focus();
                    }
                    isValid = false;
                }
                return isValid;
            }
            catch (Exception exc)
            {
                //异常说明写入
                NoteOperation.WriteNote("异常", "问题说明：" + exc.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + exc.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
            // Reached only after a caught exception, so a failure inside the check counts as
            // invalid input and no request is sent.
            return false;
        }

        /// <summary>
        /// 登录到主页面
        /// </summary>
        private void btnLogin_Click(object sender, EventArgs e)
        {
            try
            {
                //操作说明写入
                NoteOperation.WriteNote("操作", "登录主页", MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.OperNoteUpLoad_JSon(new OperationNoteVO(StaticHelper.m_Manager, "登录主页:" + MethodBase.GetCurrentMethod().DeclaringType.Name), MethodBase.GetCurrentMethod().DeclaringType.Name);

                // Focus moves to a label and ConcealException runs on this form before LoginVerity
                // can call ShowException again.
                this.lblWatchhouse.Focus();
                StaticHelper.ConcealException(this);
                // The parking area id sent below comes from the watchhouse set by
                // WatchhouseMessage or WatchhouseMessageEdit. Until one of them has run, a click
                // only shows the bindingWatchhouse text. ucMessage must already exist, which
                // FrmLogin_Load ensures.
                if (StaticHelper.m_Watchhouse == null)
                {
                    ucMessage.SetMessageInfo(StaticHelper.GetText("bindingWatchhouse"), false);
                    return;
                }
                if (!LoginVerity())
                {
                    return;
                }

                //获取输入的账号和密码
                string name = this.cmbLoginName.Text.Trim();
                // The password is trimmed before sending, so spaces at either end are dropped; the
                // KeyPress handler already blocks typed spaces.
                string password = this.txtLoginPassword.Text.Trim();

                //登录信息组建
                WatchhouseLoginInfoJSon data = new WatchhouseLoginInfoJSon();
                data.userName = name;
                data.passWord = password;
                // The registration number and MAC address identify this installation alongside the
                // credentials.
                data.code = RegeditSetting.Get_RegeditNum();
                data.mac = LocalMessageHelper.GetMacAddress();
                // This method only sends the request and does not wait. The form closes with OK
                // only through InMainForm, which is given a result code.
                data.parkingAreaId = StaticHelper.m_Watchhouse.m_ParkingAreaId;

                //发送登录信息
                AllWebSocketFunctions.csLogin_JSon(data, MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
            catch (Exception exc)
            {
                //异常说明写入
                NoteOperation.WriteNote("异常", "登录主页：" + exc.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("登录主页:" + MethodBase.GetCurrentMethod().DeclaringType.Name + exc.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
                return;
            }
        }

        /// <summary>
        /// 设置提示信息
        /// </summary>
        /// <param name="message">信息内容</param>
        public void LoginMessage(string message)
        {
            try
            {
                // Lets outside code put a text into this form's message bar, with the same false
                // flag every error message in this form passes.
                this.ucMessage.SetMessageInfo(message, false);
            }
            catch (Exception exc)
            {
                //异常说明写入
                NoteOperation.WriteNote("异常", "问题说明：" + exc.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + exc.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 进入主页
        /// </summary>
        /// <param name="res">登录信息返回值</param>
        public void InMainForm(int res, WatchhouseLoginReturnJSon data)
        {
            try
            {
                // Codes 0, 2 and -1 show the texts for keys noHaveManager, passwordWrong and
                // loginExc and return without closing. Code 1 saves the manager and falls through
                // to close with OK.
                switch (res)
                {
                    case 1:
                        // The name and password are read from the controls again at this moment,
                        // so whatever the fields hold now is what gets saved.
                        string name = this.cmbLoginName.Text.Trim();
                        string password = this.txtLoginPassword.Text.Trim();
                        ManagerVO manager = null;
                        if (LstHistoryUser != null)
                        {
                            //匹配记录中有没有相应的账号信息
                            foreach (ManagerVO item in LstHistoryUser)
                            {
                                // The first history entry whose name equals the typed name
                                // (case-sensitive Equals) is reused, so its saved data is updated
                                // rather than duplicated.
                                if (item.m_Name.Equals(name))
                                {
                                    manager = item;
                                    break;
                                }
                            }
                            // If there is no match, a new entry is built with the typed name. In
                            // both cases the password and login time are refreshed from the
                            // current input and StaticHelper.getCurrentTime.
                            if (manager == null)
                            {
                                manager = new ManagerVO();
                                manager.m_Name = name;
                                manager.m_Password = password;
                                manager.m_WorkMessage.m_LoginTime = StaticHelper.getCurTime();
                            }
                            else
                            {
                                manager.m_Password = password;
                                manager.m_WorkMessage.m_LoginTime = StaticHelper.getCurTime();
                            }

                            // Server shift data then overwrites the identity and work counters.
                            // m_Name is replaced by dutyName here, so the entry saved below
                            // carries the server's name, not necessarily the typed one.
                            manager.m_ID = data.shiftsInfo.dutyId;
                            manager.m_Name = data.shiftsInfo.dutyName;
                            manager.m_WorkMessage.m_NoteNum = data.shiftsInfo.workRecordId;
                            // Start and end times from the reply go through
                            // StaticHelper.JavaToCSharpTime before they are stored.
                            manager.m_WorkMessage.m_ClockInTime = StaticHelper.JavaToCSharpTime(data.shiftsInfo.dutyStartTime);
                            manager.m_WorkMessage.m_ClockOutTime = StaticHelper.JavaToCSharpTime(data.shiftsInfo.dutyEndTime);
                            manager.m_WorkMessage.m_CurWorkNum = data.shiftsInfo.shiftDefinitionName;
                            manager.m_WorkMessage.m_FeeChargingManager.m_HandRun = data.shiftsInfo.openByHandNum;
                            manager.m_WorkMessage.m_FeeChargingManager.m_FreeRun = data.shiftsInfo.freeoutCarNum;
                            manager.m_WorkMessage.m_FeeChargingManager.m_SaleMoney = data.shiftsInfo.discountAmount;
                            manager.m_WorkMessage.m_FeeChargingManager.m_VirtualAllMoney = data.shiftsInfo.turnover;

                            // The shared about and settings windows are closed so that neither
                            // stays open after login.
                            if (StaticHelper.m_FrmAbout != null)
                            {
                                StaticHelper.m_FrmAbout.Close();
                            }
                            if (StaticHelper.frmUpLoadManage != null)
                            {
                                StaticHelper.frmUpLoadManage.Close();
                            }
                            // The remember checkbox state is passed to Set_LoginUser along with
                            // the manager.
                            LoginUsersSetting.Set_LoginUser(manager, this.chkRememberInfo.Checked);

                            // The shared manager is assigned only after persistence; later
                            // operation notes are built with StaticHelper.m_Manager.
                            StaticHelper.m_Manager = manager;
                        }
                        break;
                    case 0:
                        ucMessage.SetMessageInfo(StaticHelper.GetText("noHaveManager"), false);
                        return;
                    case 2:
                        ucMessage.SetMessageInfo(StaticHelper.GetText("passwordWrong"), false);
                        return;
                    case -1:
                        ucMessage.SetMessageInfo(StaticHelper.GetText("loginExc"), false);
                        return;
                }
                // Reached from case 1 through break. DialogResult OK tells a ShowDialog caller
                // that the login succeeded, and Close ends the dialog.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception exc)
            {
                //异常说明写入
                NoteOperation.WriteNote("异常", "问题说明：" + exc.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + exc.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        #region 鼠标拖拽
        /// <summary>
        /// These handlers are wired to the form's own mouse events. The form has no border or title
        /// bar, so dragging its bare background is how it is moved. Only the left button starts a
        /// drag.
        /// </summary>
        private void pnlHead_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                isMouseDown = true;
                // Screen coordinates from Control.MousePosition are used instead of e.Location
                // because the form moves under the cursor, which would keep shifting client
                // coordinates.
                mouseDownPosition = new Point(Control.MousePosition.X, Control.MousePosition.Y);
            }
        }
        private void pnlHead_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Releasing the left button ends the drag; releases of other buttons are ignored.
                isMouseDown = false;
            }
        }
        private void pnlHead_MouseMove(object sender, MouseEventArgs e)
        {
            if (isMouseDown && e.Button == MouseButtons.Left)
            {
                int X = Control.MousePosition.X;
                int Y = Control.MousePosition.Y;
                // Example: the anchor is at (500, 300) and the cursor is now at (510, 295). That
                // gives moveX 10 and moveY -5, so the form shifts right by 10 and up by 5.
                int moveX = X - mouseDownPosition.X;
                int moveY = Y - mouseDownPosition.Y;

                this.Location = new Point(this.Location.X + moveX, this.Location.Y + moveY);

                // The anchor moves to the current point, so each MouseMove applies only the step
                // since the previous one.
                mouseDownPosition = new Point(X, Y);
            }
        }
        #endregion

        private void FrmLogin_Load(object sender, EventArgs e)
        {
            try
            {
                //操作说明写入
                NoteOperation.WriteNote("操作", "加载界面", MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.OperNoteUpLoad_JSon(new OperationNoteVO(StaticHelper.m_Manager, "加载界面:" + MethodBase.GetCurrentMethod().DeclaringType.Name), MethodBase.GetCurrentMethod().DeclaringType.Name);


                Control.CheckForIllegalCrossThreadCalls = false;

                // The about form is created here, before LanguageInit, because the language
                // handler calls StaticHelper.m_FrmAbout.Globalization and would throw without it.
                StaticHelper.m_FrmAbout = new FrmAbout();

                // The message bar is built only once. It is added to the form's controls, placed
                // just outside the top-left corner and hidden. Other methods show texts through
                // ucMessage.SetMessageInfo and depend on it existing.
                if (this.ucMessage == null)
                {
                    this.ucMessage = new UCMessage();
                    this.ucMessage.Location = new Point(-this.ucMessage.Width, -this.ucMessage.Height);
                    this.Controls.Add(this.ucMessage);
                    this.ucMessage.Visible = false;
                }

                //将光标定位到输入用户名的地方
                this.cmbLoginName.Focus();

                //设置按钮颜色
                BntSetting();

                DoubleRefresh();
                //设置窗体边缘样式为圆角
                BitmapRegion.CreateFormRegion(this);
                //语言设置
                LanguageInit();
                // LanguageInit sets the combo's SelectedIndex, which raises
                // cmbLanguage_SelectedIndexChanged; that already applies the texts and saves the
                // language. This call repeats the text update with the same regeditRet, which is
                // still -1 here.
                Globalization();

                //是否注册设置
                if (!IsRegister())
                {
                    // Without a stored registration number, the settings dialog opens first:
                    // confirming starts the local registration call, cancelling closes the login
                    // form from inside Load. A registered installation skips the dialog and starts
                    // the same call directly.
                    StaticHelper.frmUpLoadManage = new FrmUpLoadManage();
                    StaticHelper.frmUpLoadManage.StartPosition = FormStartPosition.CenterParent;
                    if (StaticHelper.frmUpLoadManage.ShowDialog() == DialogResult.OK)
                    {
                        //本地连接注册服务器
                        AllWebSocketFunctions.LocalhostRegedit_JSon(MethodBase.GetCurrentMethod().DeclaringType.Name);
                    }
                    else
                    {
                        Close();
                    }
                }
                else
                {
                    //本地连接注册服务器
                    AllWebSocketFunctions.LocalhostRegedit_JSon(MethodBase.GetCurrentMethod().DeclaringType.Name);
                }
            }
            catch (Exception exc)
            {
                //异常说明写入
                NoteOperation.WriteNote("异常", "加载界面:" + exc.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("加载界面:" + MethodBase.GetCurrentMethod().DeclaringType.Name + exc.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 设置按钮颜色
        /// </summary>
        private void BntSetting()
        {
            try
            {
                // Passes white and a green of RGB 122, 193, 67 to the button's SettingBackColor;
                // the mouse enter and leave handlers set their own colors separately.
                this.btnLogin.SettingBackColor(Color.White, Color.FromArgb(122, 193, 67));
            }
            catch (Exception exc)
            {
                //异常说明写入
                NoteOperation.WriteNote("异常", "问题说明：" + exc.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + exc.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 界面双缓存刷新
        /// </summary>
        private void DoubleRefresh()
        {
            // UserPaint with AllPaintingInWmPaint and DoubleBuffer makes the form paint through an
            // off-screen buffer, which reduces flicker when the background image is redrawn.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }

        /// <summary>
        /// 返回注册信息
        /// </summary>
        public void ReturnRegeditMessage(int res)
        {
            try
            {
                // -1 locks the input and clears the shared registration flag, 1 prepares the form
                // for login, and any other code changes nothing.
                switch (res)
                {
                    case -1:
                        this.pnlMain.Enabled = false;
                        StaticHelper.isRegedit = false;
                        break;
                    case 1:
                        //获取上次登录的账号
                        GetHistoryLoginUser();
                        // History users are loaded before the panel is enabled, so the account box
                        // already lists them when it becomes usable.
                        this.pnlMain.Enabled = true;

                        //获取系统时间
                        AllWebSocketFunctions.GetSystemTime_JSon(0, MethodBase.GetCurrentMethod().DeclaringType.Name);

                        //设备搜索
                        DeviceOperation.SearchDevices();

                        // isRegedit is set only after the time request and the device search have
                        // started; picSetting_Click reads it to decide whether a cancelled dialog
                        // locks the panel.
                        StaticHelper.isRegedit = true;
                        break;
                    default:
                        break;
                }
            }
            catch (Exception exc)
            {
                //异常说明写入
                NoteOperation.WriteNote("异常", "问题说明：" + exc.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + exc.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 是否进行注册
        /// </summary>
        public bool IsRegister()
        {
            try
            {
                // Registered means the registration file exists and holds a number that is not
                // string.Empty. A missing file, an empty number or an exception all give false,
                // which sends Load to the settings dialog.
                if (RegeditSetting.IsFileHave)
                {
                    string num = RegeditSetting.Get_RegeditNum();
                    if (num == string.Empty)
                    {
                        return false;
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception exc)
            {
                //异常说明写入
                NoteOperation.WriteNote("异常", "问题说明：" + exc.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + exc.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
                return false;
            }
        }

        /// <summary>
        /// 获取注册信息
        /// </summary>
        public void GetRegisterInfo(int res, BaseReceiveJSon data)
        {
            try
            {
                // regeditRet is stored first because Globalization, which runs again on every
                // language change, derives the register label and panel state from it;
                // ReturnRegeditMessage leaves this field alone.
                this.regeditRet = res;

                switch (res)
                {
                    case 1:
                        this.pnlMain.Enabled = true;

                        StaticHelper.isRegedit = true;
                        // m_Register keeps the registration text in the language active at this
                        // moment.
                        StaticHelper.m_Register = StaticHelper.GetText("lblRegister");

                        // The remaining success work (history users, time request, device search)
                        // is delegated to ReturnRegeditMessage, and the received data.key is saved
                        // through RegeditSetting afterwards.
                        ReturnRegeditMessage(res);

                        //保存到文件
                        RegeditSetting.Set_RegeditKey(data.key);
                        break;
                    default:
                        // Any code other than 1 locks the input and reopens the settings dialog
                        // with data.data as text. Confirming sends a fresh registration request
                        // with number and MAC, just as picSetting_Click does; cancelling leaves
                        // everything locked.
                        this.pnlMain.Enabled = false;

                        StaticHelper.isRegedit = false;
                        StaticHelper.m_Register = StaticHelper.GetText("lblNoRegister");
                        StaticHelper.frmUpLoadManage = new FrmUpLoadManage(data.data.ToString());
                        StaticHelper.frmUpLoadManage.StartPosition = FormStartPosition.CenterParent;
                        if (StaticHelper.frmUpLoadManage.ShowDialog() == DialogResult.OK)
                        {
                            pnlMain.Enabled = false;
                            //发送加载软件请求
                            LocalMessageJSon _localMessage = new LocalMessageJSon();
                            _localMessage.code = RegeditSetting.Get_RegeditNum();
                            _localMessage.mac = LocalMessageHelper.GetMacAddress();
                            AllWebSocketFunctions.regedit_JSon(_localMessage, MethodBase.GetCurrentMethod().DeclaringType.Name);
                        }
                        else
                        {
                            //不操作
                        }
                        break;
                }
            }
            catch (Exception exc)
            {
                //异常说明写入
                NoteOperation.WriteNote("异常", "问题说明：" + exc.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + exc.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 语言初始化
        /// </summary>
        private void LanguageInit()
        {
            try
            {
                // The stored integer is cast straight to E_Nation; a value with no matching case
                // leaves the combo unselected and the handler not raised.
                StaticHelper.m_Nation = (E_Nation)LanguageSetting.Get_Language();
                switch (StaticHelper.m_Nation)
                {
                    case E_Nation.en_Chinese:
                        // Indexes 0 to 4 must match both the item order in the combo and the
                        // switch in cmbLanguage_SelectedIndexChanged. Moving SelectedIndex off -1
                        // raises that handler.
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
                    default:
                        break;
                }
            }
            catch (Exception exc)
            {
                //异常说明写入
                NoteOperation.WriteNote("异常", "问题说明：" + exc.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + exc.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 获取岗亭信息
        /// </summary>
        private void GetWatchhouse()
        {
            try
            {
                WatchhouseUploadJSon wJSon = new WatchhouseUploadJSon();
                wJSon.mac = LocalMessageHelper.GetMacAddress();
                wJSon.code = RegeditSetting.Get_RegeditNum();
                AllWebSocketFunctions.GetWatchhouse_JSon(wJSon, MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
            catch (Exception exc)
            {
                //异常说明写入
                NoteOperation.WriteNote("异常", "问题说明：" + exc.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + exc.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 设置岗亭设置信息
        /// </summary>
        public void WatchhouseMessage(ReceiveSettingMessageJSon receiveSettingMessage)
        {
            try
            {
                // The shared watchhouse is created on first use and otherwise updated in place, so
                // every holder of the same object sees the new values.
                if (StaticHelper.m_Watchhouse == null)
                {
                    StaticHelper.m_Watchhouse = new WatchhouseVO();
                }
                StaticHelper.m_Watchhouse.m_ID = receiveSettingMessage.pavilioId;
                StaticHelper.m_Watchhouse.m_Name = receiveSettingMessage.pavilioName;
                // int.Parse throws on a non-numeric or null string. The catch then keeps the
                // fields already written, and everything after, including the label and the lists,
                // stays unchanged.
                StaticHelper.m_Watchhouse.m_TempCarFree = int.Parse(receiveSettingMessage.tempCarFree);
                StaticHelper.m_Watchhouse.m_Replacement = int.Parse(receiveSettingMessage.replacement);
                StaticHelper.m_Watchhouse.m_ManualRelease = int.Parse(receiveSettingMessage.manualRelease);
                StaticHelper.m_Watchhouse.m_ParkingAreaId = receiveSettingMessage.parkingAreaId;
                StaticHelper.m_Watchhouse.m_ParkingAreaName = receiveSettingMessage.parkingAreaName;
                // Unlike WatchhouseMessageEdit, this path also copies parkingAreaLot.
                StaticHelper.m_Watchhouse.m_ParkingAreaLot = receiveSettingMessage.parkingAreaLot;


                this.lblWatchhouseInfo.Text = StaticHelper.m_Watchhouse.m_Name;

                // The device and release-reason lists are rebuilt only while
                // StaticHelper.isFirstWatchhouseInfo is true; otherwise only the watchhouse fields
                // and the label change.
                if (StaticHelper.isFirstWatchhouseInfo)
                {
                    StaticHelper.m_Devices.Clear();

                    // i gives every device a control handle counting from 1 across all channels.
                    // For example, a first channel with two devices gets 1 and 2, and the next
                    // channel's first device gets 3.
                    int i = 1;
                    //出入口配置项
                    if (receiveSettingMessage.parkingChannel != null)
                    {
                        foreach (ResultDeviceJSon parkingChannel in receiveSettingMessage.parkingChannel)
                        {
                            foreach (DeviceJSon device in parkingChannel.devices)
                            {
                                LoginDeviceVO loginDeviceVO = new LoginDeviceVO();
                                loginDeviceVO.m_Cannel.m_ChannelID = parkingChannel.channelId;
                                loginDeviceVO.m_Cannel.m_ChannelName = parkingChannel.channelName;
                                loginDeviceVO.m_Cannel.m_ChannelStatus = parkingChannel.status;
                                loginDeviceVO.m_Cannel.m_LimitInMode = parkingChannel.limitInMode;

                                loginDeviceVO.m_DwId = device.deviceId;
                                // Copied from the watchhouse's current m_LedTimeInterval, which
                                // this method does not assign.
                                loginDeviceVO.m_LedTimeIntervalMax = StaticHelper.m_Watchhouse.m_LedTimeInterval;
                                loginDeviceVO.m_ControlHandle = i++;
                                // Status 1 or 3 marks the device as 进场, status 2 or 4 as 出场, and
                                // any other status leaves e_InOrOut at its default value.
                                if (parkingChannel.status == 1 || parkingChannel.status == 3)
                                {
                                    loginDeviceVO.e_InOrOut = E_InOrOut.进场;
                                }
                                else if (parkingChannel.status == 2 || parkingChannel.status == 4)
                                {
                                    loginDeviceVO.e_InOrOut = E_InOrOut.出场;
                                }

                                DEVINFO dev_Info = new DEVINFO();
                                // DEVINFO.Init receives the channel name plus the device's
                                // address, port cast to ushort, login, device type, DevUid and
                                // UseP2PConn.
                                dev_Info.Init(parkingChannel.channelName, device.deviceIp, (ushort)device.port, device.userName, device.passWord, device.lprDeviceType, device.DevUid, device.UseP2PConn);
                                loginDeviceVO.m_Device = dev_Info;

                                StaticHelper.m_Devices.Add(loginDeviceVO);
                            }
                        }
                    }

                    //开闸方式
                    StaticHelper.m_HandMessages.Clear();
                    // The release-reason list is always cleared and, when the message carries
                    // reasons, refilled with id and value pairs.
                    if (receiveSettingMessage.releaseReason != null)
                    {
                        foreach (ReleaseReasonJSon releaseReason in receiveSettingMessage.releaseReason)
                        {
                            HandMessageVO handMessage = new HandMessageVO();
                            handMessage.m_ID = releaseReason.id;
                            handMessage.m_Name = releaseReason.value;
                            StaticHelper.m_HandMessages.Add(handMessage);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                //异常说明写入
                NoteOperation.WriteNote("异常", "问题说明：" + exc.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + exc.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 设置岗亭设置信息
        /// </summary>
        public void WatchhouseMessageEdit(ReceiveSettingMessageJSon receiveSettingMessage)
        {
            try
            {
                // Updates the same header fields as WatchhouseMessage but never touches devices,
                // release reasons or parkingAreaLot.
                if (StaticHelper.m_Watchhouse == null)
                {
                    StaticHelper.m_Watchhouse = new WatchhouseVO();
                }
                StaticHelper.m_Watchhouse.m_ID = receiveSettingMessage.pavilioId;
                StaticHelper.m_Watchhouse.m_Name = receiveSettingMessage.pavilioName;
                StaticHelper.m_Watchhouse.m_TempCarFree = int.Parse(receiveSettingMessage.tempCarFree);
                StaticHelper.m_Watchhouse.m_Replacement = int.Parse(receiveSettingMessage.replacement);
                StaticHelper.m_Watchhouse.m_ManualRelease = int.Parse(receiveSettingMessage.manualRelease);
                StaticHelper.m_Watchhouse.m_ParkingAreaId = receiveSettingMessage.parkingAreaId;
                StaticHelper.m_Watchhouse.m_ParkingAreaName = receiveSettingMessage.parkingAreaName;


                this.lblWatchhouseInfo.Text = StaticHelper.m_Watchhouse.m_Name;

                if (StaticHelper.m_FrmMain != null)
                {
                    // When the main form exists, its label gets the name followed by
                    // m_SurplusSpaceNum in brackets (name X with 12 gives X【12】), and its view is
                    // refreshed through ViewFunction if present.
                    StaticHelper.m_FrmMain.lblWatchhouseInfo.Text = string.Format(StaticHelper.m_Watchhouse.m_Name + "【{0}】", StaticHelper.m_Watchhouse.m_SurplusSpaceNum);
                    if (StaticHelper.m_FrmMain.ucMainView != null)
                    {
                        StaticHelper.m_FrmMain.ucMainView.ViewFunction();
                    }
                }
            }
            catch (Exception exc)
            {
                //异常说明写入
                NoteOperation.WriteNote("异常", "问题说明：" + exc.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + exc.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 获取历史登录用户集合
        /// </summary>
        private void GetHistoryLoginUser()
        {
            try
            {
                // Items are cleared first, so repeated registration successes do not list the same
                // names twice.
                this.cmbLoginName.Items.Clear();
                // A null result leaves LstHistoryUser null and the combo empty; InMainForm and the
                // TextChanged handler both check for null before using it.
                this.LstHistoryUser = LoginUsersSetting.Get_LoginUsers();
                if (this.LstHistoryUser != null)
                {
                    foreach (var item in this.LstHistoryUser)
                    {
                        this.cmbLoginName.Items.Add(item.m_Name);
                    }
                }
            }
            catch (Exception exc)
            {
                //异常说明写入
                NoteOperation.WriteNote("异常", "问题说明：" + exc.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + exc.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }


        /// <summary>
        /// 点击按钮退出系统
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                //操作说明写入
                NoteOperation.WriteNote("操作", "关闭页面", MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.OperNoteUpLoad_JSon(new OperationNoteVO(StaticHelper.m_Manager, "关闭页面:" + MethodBase.GetCurrentMethod().DeclaringType.Name), MethodBase.GetCurrentMethod().DeclaringType.Name);


                this.lblWatchhouse.Focus();
                StaticHelper.ConcealException(this);

                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
            catch (Exception exc)
            {
                //异常说明写入
                NoteOperation.WriteNote("异常", "关闭页面：" + exc.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("关闭页面:" + MethodBase.GetCurrentMethod().DeclaringType.Name + exc.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 账户键盘输入控制
        /// </summary>
        private void cmbLoginName_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Wired to both the account combo and the password box. Marking a space as handled
                // drops it, so neither field accepts a typed space.
                if (" ".IndexOf(e.KeyChar) != -1)
                {
                    e.Handled = true;
                }
            }
            catch (Exception exc)
            {
                //异常说明写入
                NoteOperation.WriteNote("异常", "问题说明：" + exc.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + exc.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 账户改变，显示到最近一次登陆的时间及密码
        /// </summary>
        private void cmbLoginName_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Runs on every edit or selection. The loop keeps scanning after a match, so the
                // last entry with that exact name and a stored password wins. A matching entry
                // whose password is empty or null stops the scan at once.
                ManagerVO manager = null;
                if (LstHistoryUser != null)
                {
                    foreach (var item in LstHistoryUser)
                    {
                        if (item.m_Name.Equals(this.cmbLoginName.Text))
                        {
                            if ("".Equals(item.m_Password) || item.m_Password == null)
                            {
                                break;
                            }
                            else
                            {
                                manager = item;
                            }
                        }
                    }
                    if (manager != null)
                    {
                        // Shows the entry's login time with pattern yyyy-MM-dd HH:mm:ss inside the
                        // lastLoginTime text, and fills in the stored password.
                        this.lblLoginTime.Text = string.Format(StaticHelper.GetText("lastLoginTime"), manager.m_WorkMessage.m_LoginTime.ToString("yyyy-MM-dd HH:mm:ss"));
                        this.txtLoginPassword.Text = manager.m_Password;
                        this.lblLoginTime.Visible = true;
                    }
                    else
                    {
                        // With no usable match, the time label is hidden and cleared, but the
                        // password box keeps whatever it held.
                        this.lblLoginTime.Visible = false;
                        this.lblLoginTime.Text = "";
                    }
                }
            }
            catch (Exception exc)
            {
                //异常说明写入
                NoteOperation.WriteNote("异常", "问题说明：" + exc.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + exc.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 显示当前语言的界面文字
        /// </summary>
        public void Globalization()
        {
            try
            {
                this.lblWatchhouse.Text = StaticHelper.GetText("lblWatchhouse");
                this.lblLoginUser.Text = StaticHelper.GetText("lblLoginUser");
                this.lblLoginPassword.Text = StaticHelper.GetText("lblLoginPassword");
                this.lblRememberInfo.Text = StaticHelper.GetText("chkRememberInfo");
                this.btnLogin.Text = StaticHelper.GetText("btnLogin");

                // The window title is looked up with the form's Name, FrmLogin, as the text key.
                this.Text = StaticHelper.GetText(this.Name);
                
                // Panel state here follows regeditRet only. It starts at -1, so after any language
                // change the panel stays enabled only if GetRegisterInfo last recorded code 1.
                switch (regeditRet)
                {
                    default:
                        this.pnlMain.Enabled = false;
                        this.lblRegister.Text = StaticHelper.GetText("lblNoRegister");
                        break;
                    case 1:
                        this.pnlMain.Enabled = true;
                        this.lblRegister.Text = StaticHelper.GetText("lblRegister");
                        break;
                }
            }
            catch (Exception exc)
            {
                //异常说明写入
                NoteOperation.WriteNote("异常", "问题说明：" + exc.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + exc.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }


        /// <summary>
        /// 切换语言
        /// </summary>
        private void cmbLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                NoteOperation.WriteNote("操作", "显示语言选择", MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.OperNoteUpLoad_JSon(new OperationNoteVO(StaticHelper.m_Manager, "显示语言选择:" + MethodBase.GetCurrentMethod().DeclaringType.Name), MethodBase.GetCurrentMethod().DeclaringType.Name);


                // Index -1 or any unlisted index leaves m_Nation unchanged, but the texts are
                // still refreshed and the value saved.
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
                    case 3:
                        StaticHelper.m_Nation = E_Nation.en_Thai;
                        break;
                    case 4:
                        StaticHelper.m_Nation = E_Nation.en_Mexican;
                        break;
                    default:
                        break;
                }
                this.Globalization();
                // Requires StaticHelper.m_FrmAbout to exist; FrmLogin_Load creates it before
                // LanguageInit can raise this handler.
                StaticHelper.m_FrmAbout.Globalization();
                // The enum is saved as its integer, which LanguageInit casts back on the next
                // load.
                LanguageSetting.Set_Language(Convert.ToInt32(StaticHelper.m_Nation));
            }
            catch (Exception exc)
            {
                //异常说明写入
                NoteOperation.WriteNote("异常", "显示语言选择：" + exc.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("显示语言选择:" + MethodBase.GetCurrentMethod().DeclaringType.Name + exc.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 点击未注册标签进行注册
        /// </summary>
        private void lblRegister_Click(object sender, EventArgs e)
        {
            try
            {
                //操作说明写入
                NoteOperation.WriteNote("操作", "进行注册", MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.OperNoteUpLoad_JSon(new OperationNoteVO(StaticHelper.m_Manager, "进行注册:" + MethodBase.GetCurrentMethod().DeclaringType.Name), MethodBase.GetCurrentMethod().DeclaringType.Name);


                // Sends the same local registration call that FrmLogin_Load sends.
                AllWebSocketFunctions.LocalhostRegedit_JSon(MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
            catch (Exception exc)
            {
                //异常说明写入
                NoteOperation.WriteNote("异常", "进行注册:" + exc.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("进行注册:" + MethodBase.GetCurrentMethod().DeclaringType.Name + exc.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 键盘事件
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            try
            {
                // Only key-down messages, normal and system, are acted on, so releasing a key does
                // not trigger the action a second time.
                const int WM_SYSKEYDOWN = 0x0104;
                const int WM_KEYDOWN = 0x0100;
                if (msg.Msg == WM_KEYDOWN || msg.Msg == WM_SYSKEYDOWN)
                {
                    switch (keyData)
                    {
                        case Keys.Escape:
                            //操作说明写入
                            NoteOperation.WriteNote("操作", "关闭界面", MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                            AllWebSocketFunctions.OperNoteUpLoad_JSon(new OperationNoteVO(StaticHelper.m_Manager, "关闭界面:" + MethodBase.GetCurrentMethod().DeclaringType.Name), MethodBase.GetCurrentMethod().DeclaringType.Name);

                            // Escape closes the form directly, without setting DialogResult or
                            // shutting the web socket as picClose_Click does.
                            this.Close();
                            break;
                        case Keys.Enter:
                            // Enter runs the login handler with null arguments, which it never
                            // reads.
                            btnLogin_Click(null, null);
                            break;
                        default:
                            break;
                    }
                }
                // Returning false lets the key continue through normal processing, so the focused
                // control still receives it.
                return false;
            }
            catch (Exception exc)
            {
                //异常说明写入
                NoteOperation.WriteNote("异常", "捕获键盘按键异常：" + exc.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("捕获键盘按键异常:" + MethodBase.GetCurrentMethod().DeclaringType.Name + exc.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
                return false;
            }
        }

        /// <summary>
        /// 鼠标离开控件
        /// </summary>
        private void Control_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                // Hover colors for the login button: leaving restores the white background and
                // dark olive text it starts with, and entering swaps them. A sender that is not a
                // Control throws into the catch.
                Control ctrl = (Control)sender;
                ctrl.BackColor = Color.White;
                ctrl.ForeColor = Color.DarkOliveGreen;
            }
            catch (Exception exc)
            {
                //异常说明写入
                NoteOperation.WriteNote("异常", "问题说明：" + exc.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + exc.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 鼠标放到控件上
        /// </summary>
        private void Control_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                Control ctrl = (Control)sender;
                ctrl.BackColor = Color.DarkOliveGreen;
                ctrl.ForeColor = Color.White;
            }
            catch (Exception exc)
            {
                //异常说明写入
                NoteOperation.WriteNote("异常", "问题说明：" + exc.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + exc.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 关于按钮
        /// </summary>
        private void picAbout_Click(object sender, EventArgs e)
        {
            try
            {
                // The form created in Load is normally reused; it is rebuilt only when the shared
                // reference is null.
                if (StaticHelper.m_FrmAbout == null)
                {
                    StaticHelper.m_FrmAbout = new FrmAbout();
                    StaticHelper.m_FrmAbout.Visible = false;
                }
                // AboutMessage refreshes the content before the window is shown non-modally and
                // raised above the others.
                StaticHelper.m_FrmAbout.AboutMessage();
                StaticHelper.m_FrmAbout.Visible = true;
                StaticHelper.m_FrmAbout.Show();
                StaticHelper.m_FrmAbout.BringToFront();
            }
            catch (Exception exc)
            {
                //异常说明写入
                NoteOperation.WriteNote("异常", "问题说明：" + exc.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + exc.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 点击账户
        /// </summary>
        private void cmbLoginName_Click(object sender, EventArgs e)
        {
            try
            {
                // Wired to clicks on both input fields; the clicked control is passed to
                // StaticHelper.ConcealExceptionByConExc together with this form.
                StaticHelper.ConcealExceptionByConExc(this, (Control)sender);
            }
            catch (Exception exc)
            {
                //异常说明写入
                NoteOperation.WriteNote("异常", "问题说明：" + exc.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + exc.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        private void picPasswordView_MouseDown(object sender, MouseEventArgs e)
        {
            picPasswordView.BackgroundImage = Properties.Resources.EyeOpen;
            // A PasswordChar of '\0' shows the text plainly while the button is held; MouseUp
            // restores '*' and the closed-eye image.
            txtLoginPassword.PasswordChar = '\0';
        }

        private void picPasswordView_MouseUp(object sender, MouseEventArgs e)
        {
            picPasswordView.BackgroundImage = Properties.Resources.EyeClose;
            txtLoginPassword.PasswordChar = '*';
        }

        private void FrmLogin_FormClosing(object sender, FormClosingEventArgs e)
        {
            
        }
    }
}
