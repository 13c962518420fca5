/*
 * Shift handover page. The left panel shows the outgoing duty's statistics and takes advance and
 * actual cash; the right panel takes the successor's account and password. The flow is
 * asynchronous over the platform connection: GetChangeShift requests statistics that arrive
 * through ChangeShift; the button builds m_Save and m_LoginInfo and sends a verification;
 * loginVerification then sends csLogin; and VerityResult saves the handover and replaces
 * StaticHelper.m_Manager. The three m_ fields carry state between those replies, and every request
 * carries m_Tag so answers come back to this page. Failures are logged locally and uploaded, never
 * rethrown.
 */
using Model;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace CyriNex
{
    /// <summary>
    /// 换班页面：交班班次的统计，接班人登录验证后保存交班并切换当前班长
    /// </summary>
    public class UCChangeManager : UserControl
    {
        /// <summary>
        /// 回复路由用的页面标识
        /// </summary>
        private const string m_Tag = "UCChangeManager";

        /// <summary>
        /// 上班时长、当前时间（FrmMain状态刷新写入）
        /// </summary>
        public Label lblBudyTimeLengthInfo = PageHelper.Info(), lblCurTimeInfo = PageHelper.Info();
        /// <summary>
        /// These info labels hold the values. The caption labels on the next line are not
        /// constructed here; they are taken from PageHelper.Row's return values in the constructor.
        /// </summary>
        private Label lblManagerInfo = PageHelper.Info(), lblShiftNameInfo = PageHelper.Info(), lblBudyTimeInfo = PageHelper.Info(), lblHandRunInfo = PageHelper.Info(),
            lblFreeRunInfo = PageHelper.Info(), lblSaleMoneyInfo = PageHelper.Info(), lblTurnoverInfo = PageHelper.Info(), lblTotalMoneyInfo = PageHelper.Info(), lblMessage = PageHelper.Info();
        private Label lblCurManager, lblShiftName, lblBudyTime, lblBudyTimeLength, lblCurTime, lblHandRun, lblFreeRun, lblSaleMoney, lblTurnover, lblAdvanceMoney, lblActualMoney, lblTotalMoney, lblLoginUser, lblLoginPassword;
        /// <summary>
        /// txtAdvanceMoney feeds the live total. txtActualMoney only reaches the save record.
        /// </summary>
        private TextBox txtAdvanceMoney = new TextBox(), txtActualMoney = new TextBox(), txtLoginName = new TextBox(), txtLoginPassword = new TextBox();
        private GroupBox gbOldManager = new GroupBox(), gbNewManager = new GroupBox();
        private Button btnChangeShift = new Button();

        /// <summary>
        /// 交班班次统计（平台返回）
        /// </summary>
        private ChangeShiftJSon m_Shift = null;
        /// <summary>
        /// 等待验证的接班人登录信息
        /// </summary>
        private WatchhouseLoginInfoJSon m_LoginInfo = null;
        /// <summary>
        /// 待保存的交班信息
        /// </summary>
        private SaveChangeShiftJSon m_Save = null;

        public UCChangeManager()
        {
            this.BackColor = Color.White;
            // Rows are added in display order, and the caption fields are assigned from Row. That
            // is why Globalization must run after all Row calls, at the end of the constructor.
            TableLayoutPanel tlpOld = PageHelper.Grid(2);
            lblCurManager = PageHelper.Row(tlpOld, lblManagerInfo);
            lblShiftName = PageHelper.Row(tlpOld, lblShiftNameInfo);
            lblBudyTime = PageHelper.Row(tlpOld, lblBudyTimeInfo);
            lblBudyTimeLength = PageHelper.Row(tlpOld, lblBudyTimeLengthInfo);
            lblCurTime = PageHelper.Row(tlpOld, lblCurTimeInfo);
            lblHandRun = PageHelper.Row(tlpOld, lblHandRunInfo);
            lblFreeRun = PageHelper.Row(tlpOld, lblFreeRunInfo);
            lblSaleMoney = PageHelper.Row(tlpOld, lblSaleMoneyInfo);
            lblTurnover = PageHelper.Row(tlpOld, lblTurnoverInfo);
            lblAdvanceMoney = PageHelper.Row(tlpOld, txtAdvanceMoney);
            lblTotalMoney = PageHelper.Row(tlpOld, lblTotalMoneyInfo);
            lblActualMoney = PageHelper.Row(tlpOld, txtActualMoney);
            // Editing the advance recomputes the total at once. Actual cash has no such hook
            // because it never enters the total.
            txtAdvanceMoney.TextChanged += (s, e) => TotalMoney();
            gbOldManager.Controls.Add(tlpOld);

            TableLayoutPanel tlpNew = PageHelper.Grid(2);
            lblLoginUser = PageHelper.Row(tlpNew, txtLoginName);
            lblLoginPassword = PageHelper.Row(tlpNew, txtLoginPassword);
            txtLoginPassword.UseSystemPasswordChar = true;
            // Enter in the password box submits exactly like the button, with the text box as
            // sender.
            txtLoginPassword.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) btnChangeShift_Click(s, e); };
            // The empty label takes the caption cell of this row, so the button lines up under the
            // input boxes.
            tlpNew.Controls.Add(new Label());
            btnChangeShift.AutoSize = true;
            btnChangeShift.Click += btnChangeShift_Click;
            tlpNew.Controls.Add(btnChangeShift);
            lblMessage.ForeColor = Color.Red;
            tlpNew.Controls.Add(lblMessage);
            // Spanning both columns keeps longer messages from being squeezed into one cell.
            tlpNew.SetColumnSpan(lblMessage, 2);
            gbNewManager.Controls.Add(tlpNew);

            TableLayoutPanel tlpMain = new TableLayoutPanel();
            tlpMain.Dock = DockStyle.Fill;
            tlpMain.ColumnCount = 2;
            // Two equal halves: outgoing duty on the left, successor on the right, in the order
            // the group boxes are added.
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            gbOldManager.Dock = DockStyle.Fill;
            gbNewManager.Dock = DockStyle.Fill;
            tlpMain.Controls.Add(gbOldManager);
            tlpMain.Controls.Add(gbNewManager);
            this.Controls.Add(tlpMain);
            Globalization();
        }

        /// <summary>
        /// 界面多语言
        /// </summary>
        public void Globalization()
        {
            try
            {
                // Each text key equals the control's field name; renaming a control means adding
                // the matching key.
                gbOldManager.Text = StaticHelper.GetText("gbOldManager");
                gbNewManager.Text = StaticHelper.GetText("gbNewManager");
                lblCurManager.Text = StaticHelper.GetText("lblCurManager");
                lblShiftName.Text = StaticHelper.GetText("lblShiftName");
                lblBudyTime.Text = StaticHelper.GetText("lblBudyTime");
                lblBudyTimeLength.Text = StaticHelper.GetText("lblBudyTimeLength");
                lblCurTime.Text = StaticHelper.GetText("lblCurTime");
                lblHandRun.Text = StaticHelper.GetText("lblHandRun");
                lblFreeRun.Text = StaticHelper.GetText("lblFreeRun");
                lblSaleMoney.Text = StaticHelper.GetText("lblSaleMoney");
                lblTurnover.Text = StaticHelper.GetText("lblTurnover");
                lblAdvanceMoney.Text = StaticHelper.GetText("lblAdvanceMoney");
                lblTotalMoney.Text = StaticHelper.GetText("lblTotalMoney");
                lblActualMoney.Text = StaticHelper.GetText("lblActualMoney");
                lblLoginUser.Text = StaticHelper.GetText("lblLoginUser");
                lblLoginPassword.Text = StaticHelper.GetText("lblLoginPassword");
                btnChangeShift.Text = StaticHelper.GetText("btnChangeShift");
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 进入换班页面：清空输入，向平台请求当前班次的统计
        /// </summary>
        public void GetChangeShift()
        {
            try
            {
                // Old validation markers are cleared first. m_Shift and m_LoginInfo are then
                // reset, so the previous visit's statistics or a pending attempt are not reused.
                // m_Save stays until the next button press rebuilds it.
                StaticHelper.ConcealException(this);
                m_Shift = null;
                m_LoginInfo = null;
                lblMessage.Text = "";
                txtLoginName.Text = "";
                txtLoginPassword.Text = "";
                // Advance defaults to 0, so the total starts as the turnover alone. Actual cash is
                // left blank and must be typed before submitting.
                txtAdvanceMoney.Text = "0";
                txtActualMoney.Text = "";
                btnChangeShift.Enabled = true;
                foreach (Label lbl in new Label[] { lblShiftNameInfo, lblHandRunInfo, lblFreeRunInfo, lblSaleMoneyInfo, lblTurnoverInfo })
                {
                    lbl.Text = "";
                }
                // With m_Shift now null, the total reads 0.00 until statistics arrive.
                TotalMoney();
                lblManagerInfo.Text = StaticHelper.m_Manager.m_Name;
                // The local clock-in time is shown until ChangeShift overwrites it with the
                // platform's duty start time.
                lblBudyTimeInfo.Text = StaticHelper.m_Manager.m_WorkMessage.m_ClockInTime.ToString("yyyy-MM-dd HH:mm:ss");
                // This only sends the request. The statistics arrive later through ChangeShift,
                // routed back by m_Tag.
                AllWebSocketFunctions.GetChangeShift_JSon(PageHelper.CurManage(), m_Tag);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 交班班次统计（"changeShift"回复）
        /// </summary>
        public void ChangeShift(ChangeShiftJSon data)
        {
            try
            {
                // Stored so the button can copy these figures into the save record and TotalMoney
                // can add the turnover.
                m_Shift = data;
                lblShiftNameInfo.Text = data.shiftDefinitionName;
                // The platform's start time is converted with StaticHelper.JavaToCSharpTime and
                // replaces the locally shown clock-in time.
                lblBudyTimeInfo.Text = StaticHelper.JavaToCSharpTime(data.dutyStartTime).ToString("yyyy-MM-dd HH:mm:ss");
                lblHandRunInfo.Text = data.openByHandNum.ToString();
                lblFreeRunInfo.Text = data.freeoutCarNum.ToString();
                // Money values are formatted with two decimals; counts are shown as plain
                // integers.
                lblSaleMoneyInfo.Text = data.discountAmount.ToString("0.00");
                lblTurnoverInfo.Text = data.turnover.ToString("0.00");
                // The total is recomputed now that m_Shift holds the platform turnover.
                TotalMoney();
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 应交款 = 营业额 + 预支款
        /// </summary>
        private double TotalMoney()
        {
            // Empty or unparsable advance text counts as 0, because TryParse leaves advance at 0
            // on failure. For example, turnover 350.5 with advance "100" shows 450.50, and with
            // "abc" shows 350.50. The return value becomes totalAmount in the save record.
            double advance = 0;
            double.TryParse(txtAdvanceMoney.Text.Trim(), out advance);
            double total = (m_Shift == null ? 0 : m_Shift.turnover) + advance;
            lblTotalMoneyInfo.Text = total.ToString("0.00");
            return total;
        }

        /// <summary>
        /// 交班：检查输入后向平台验证接班人的账号和密码
        /// </summary>
        private void btnChangeShift_Click(object sender, EventArgs e)
        {
            try
            {
                StaticHelper.ConcealException(this);
                lblMessage.Text = "";
                // Every check runs before returning, so all invalid fields get their markers at
                // once rather than only the first.
                bool state = true;
                double advance = 0, actual = 0;
                foreach (TextBox txt in new TextBox[] { txtLoginName, txtLoginPassword })
                {
                    if ("".Equals(txt.Text.Trim()))
                    {
                        StaticHelper.ShowException(this, txt, StaticHelper.GetText("inportNotNull"));
                        state = false;
                    }
                }
                // Unlike TotalMoney, which treats bad advance text as 0, submission refuses it.
                if (!double.TryParse(txtAdvanceMoney.Text.Trim(), out advance))
                {
                    StaticHelper.ShowException(this, txtAdvanceMoney, StaticHelper.GetText("inportExp"));
                    state = false;
                }
                // Actual cash must also be a number, so a blank box stops submission.
                if (!double.TryParse(txtActualMoney.Text.Trim(), out actual))
                {
                    StaticHelper.ShowException(this, txtActualMoney, StaticHelper.GetText("inportExp"));
                    state = false;
                }
                if (!state)
                {
                    return;
                }

                //交班信息（无平台统计时只带班次标识）
                ChangeShiftJSon shift = m_Shift;
                // If no statistics have arrived, the save carries only the duty identity and start
                // time from the local manager. The counts and amounts stay at the new object's
                // defaults.
                if (shift == null)
                {
                    shift = new ChangeShiftJSon();
                    shift.dutyId = StaticHelper.m_Manager.m_ID;
                    shift.dutyName = StaticHelper.m_Manager.m_Name;
                    shift.workRecordId = StaticHelper.m_Manager.m_WorkMessage.m_NoteNum;
                    shift.dutyStartTime = StaticHelper.CSharpToJavaTime(StaticHelper.m_Manager.m_WorkMessage.m_ClockInTime);
                }
                m_Save = new SaveChangeShiftJSon();
                m_Save.dutyId = shift.dutyId;
                m_Save.dutyName = shift.dutyName;
                m_Save.workRecordId = shift.workRecordId;
                m_Save.dutyStartTime = shift.dutyStartTime;
                m_Save.openByHandNum = shift.openByHandNum;
                m_Save.freeoutCarNum = shift.freeoutCarNum;
                m_Save.discountAmount = shift.discountAmount;
                m_Save.turnover = shift.turnover;
                m_Save.shiftDefinitionName = shift.shiftDefinitionName;
                m_Save.advanceAmount = advance;
                m_Save.actualAmount = actual;
                // The total is recomputed from the current advance text and m_Shift. When m_Shift
                // is null, turnover counts as 0, consistent with the fallback record above.
                m_Save.totalAmount = TotalMoney();

                //接班人登录信息
                m_LoginInfo = new WatchhouseLoginInfoJSon();
                m_LoginInfo.userName = txtLoginName.Text.Trim();
                m_LoginInfo.passWord = txtLoginPassword.Text.Trim();
                // RegeditSetting's code, the MAC address and the parking area id go along with the
                // successor's credentials to identify this station.
                m_LoginInfo.code = RegeditSetting.Get_RegeditNum();
                m_LoginInfo.mac = LocalMessageHelper.GetMacAddress();
                m_LoginInfo.parkingAreaId = StaticHelper.m_Watchhouse.m_ParkingAreaId;

                // The button stays disabled while a reply is pending. LoginMessage re-enables it
                // on failure, and GetChangeShift does so after a successful handover.
                btnChangeShift.Enabled = false;
                NoteOperation.WriteNote("操作", "换班验证:" + m_LoginInfo.userName, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.OperNoteUpLoad_JSon(new OperationNoteVO(StaticHelper.m_Manager, "换班验证:" + m_LoginInfo.userName), MethodBase.GetCurrentMethod().DeclaringType.Name);
                // Nothing here waits for the answer. The result comes back later through the
                // methods below, matched by m_Tag.
                AllWebSocketFunctions.LoginVerification_JSon(m_LoginInfo, m_Tag);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 接班人验证通过：以接班人登录，登录成功后再保存交班（VerityResult）
        /// </summary>
        public void loginVerification()
        {
            try
            {
                // Ignores the reply if LoginMessage has already cleared m_LoginInfo, or if no
                // button press ever built m_Save.
                if (m_LoginInfo == null || m_Save == null)
                {
                    return;
                }
                // This second round trip logs the successor in with the same credentials;
                // VerityResult handles its answer.
                AllWebSocketFunctions.csLogin_JSon(m_LoginInfo, m_Tag);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 换班提示（验证失败等）
        /// </summary>
        public void LoginMessage(string text)
        {
            // Clearing m_LoginInfo makes loginVerification and VerityResult ignore any later reply
            // for this attempt. m_Save is kept but rebuilt on the next press.
            lblMessage.Text = text;
            m_LoginInfo = null;
            btnChangeShift.Enabled = true;
        }

        /// <summary>
        /// 接班人登录结果（"csLogin"回复）：成功时保存交班，接班人成为当前班长
        /// </summary>
        public void VerityResult(int res, WatchhouseLoginReturnJSon data)
        {
            try
            {
                // Only 1 goes on to save. 0, 2 and any other value show the texts under
                // noHaveManager, passwordWrong and loginExc and end the attempt.
                switch (res)
                {
                    case 1:
                        break;
                    case 0:
                        LoginMessage(StaticHelper.GetText("noHaveManager"));
                        return;
                    case 2:
                        LoginMessage(StaticHelper.GetText("passwordWrong"));
                        return;
                    default:
                        LoginMessage(StaticHelper.GetText("loginExc"));
                        return;
                }
                // The same guard as loginVerification, so a reply after a failed or reset attempt
                // saves nothing.
                if (m_LoginInfo == null || m_Save == null)
                {
                    return;
                }
                //保存交班：结束本班次，平台开始接班人的班次
                m_Save.dutyEndTime = StaticHelper.CSharpToJavaTime(StaticHelper.getCurTime());
                AllWebSocketFunctions.SaveChangeShift_JSon(m_Save, m_Tag);

                //与登录时相同：匹配历史账号，按班次信息建立班长
                string name = m_LoginInfo.userName;
                ManagerVO manager = null;
                // A history entry with the same name is reused; otherwise a fresh ManagerVO is
                // started. The Find is a case-sensitive string comparison.
                List<ManagerVO> lstHistoryUser = LoginUsersSetting.Get_LoginUsers();
                if (lstHistoryUser != null)
                {
                    manager = lstHistoryUser.Find(item => name.Equals(item.m_Name));
                }
                if (manager == null)
                {
                    manager = new ManagerVO();
                    manager.m_Name = name;
                }
                //历史中已记住密码的账号继续记住
                bool isWritePass = !string.IsNullOrEmpty(manager.m_Password);
                manager.m_Password = m_LoginInfo.passWord;
                manager.m_WorkMessage.m_LoginTime = StaticHelper.getCurTime();
                // The platform's shift info overwrites the identity and counters. The name shown
                // from here on is dutyName, which need not equal the typed user name.
                manager.m_ID = data.shiftsInfo.dutyId;
                manager.m_Name = data.shiftsInfo.dutyName;
                manager.m_WorkMessage.m_NoteNum = data.shiftsInfo.workRecordId;
                manager.m_WorkMessage.m_ClockInTime = StaticHelper.JavaToCSharpTime(data.shiftsInfo.dutyStartTime);
                manager.m_WorkMessage.m_ClockOutTime = StaticHelper.JavaToCSharpTime(data.shiftsInfo.dutyEndTime);
                manager.m_WorkMessage.m_CurWorkNum = data.shiftsInfo.shiftDefinitionName;
                manager.m_WorkMessage.m_FeeChargingManager.m_HandRun = data.shiftsInfo.openByHandNum;
                manager.m_WorkMessage.m_FeeChargingManager.m_FreeRun = data.shiftsInfo.freeoutCarNum;
                manager.m_WorkMessage.m_FeeChargingManager.m_SaleMoney = data.shiftsInfo.discountAmount;
                manager.m_WorkMessage.m_FeeChargingManager.m_VirtualAllMoney = data.shiftsInfo.turnover;
                LoginUsersSetting.Set_LoginUser(manager, isWritePass);

                // These notes read StaticHelper.m_Manager as the outgoing manager, so they must
                // stay before the assignment below.
                NoteOperation.WriteNote("操作", "换班:" + StaticHelper.m_Manager.m_Name + "->" + manager.m_Name, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.OperNoteUpLoad_JSon(new OperationNoteVO(StaticHelper.m_Manager, "换班:" + StaticHelper.m_Manager.m_Name + "->" + manager.m_Name), MethodBase.GetCurrentMethod().DeclaringType.Name);
                // The outgoing manager is kept in m_OldLstManager before being replaced.
                StaticHelper.m_OldLstManager.Add(StaticHelper.m_Manager);
                StaticHelper.m_Manager = manager;
                // Called after the swap so the main form works with the new manager.
                StaticHelper.m_FrmMain.ManagerStateBuffer();

                //显示新班次
                GetChangeShift();
                lblMessage.Text = StaticHelper.GetText("chanageWorkSuccess") + manager.m_Name;
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }
    }
}
