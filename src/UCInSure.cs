/*
 * Shows the vehicle currently waiting at the entry lane and lets the operator accept it, refuse
 * it, edit its plate, or match it to an on-site record. ShowInPart fills the fields from the
 * camera's InPartVO and enables every button except confirm. ShowInfo then applies the platform's
 * car info and sets all buttons from canSure, while ShowDirect and SetMessage overwrite only some
 * fields. Photos requested through LoadPhoto come back to ImageView, which filters them by message
 * id. Confirm and refuse both act on StaticHelper.m_CurInPart rather than on the displayed text,
 * and both end by calling InPartFinish on the main view.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Model;

namespace CyriNex
{
    /// <summary>
    /// 入口区：当前入场车辆（车牌、车型、时间、通道、照片、平台消息），确认入场（F3）与禁止入场（F4）
    /// </summary>
    public class UCInSure : UserControl
    {
        public Button btnSureRun = new Button();
        public Button btnCannelRun = new Button();
        private Button btnEditCarNum = new Button();
        private Button btnSearchCar = new Button();
        private Label lblTitle = new Label();
        private Label lblCarNum = new Label();
        private Label lblCarNumInfo = new Label();
        private Label lblCarType = new Label();
        private Label lblCarTypeInfo = new Label();
        private Label lblInTime = new Label();
        private Label lblInTimeInfo = new Label();
        private Label lblInChannel = new Label();
        private Label lblInChannelInfo = new Label();
        private Label lblMessage = new Label();
        private PictureBox picCar = new PictureBox();
        /// <summary>
        /// Id of the latest photo request. ShowInPart clears it, so any reply is accepted until
        /// LoadPhoto sets a new one.
        /// </summary>
        private string m_MsgId = "";

        public UCInSure()
        {
            this.Size = new Size(570, 244);
            this.BackColor = Color.FromArgb(40, 40, 40);
            lblTitle.Bounds = new Rectangle(6, 4, 200, 22);
            lblTitle.Font = new Font("宋体", 12F, FontStyle.Bold);
            Label[] caps = { lblCarNum, lblCarType, lblInTime, lblInChannel };
            Label[] vals = { lblCarNumInfo, lblCarTypeInfo, lblInTimeInfo, lblInChannelInfo };
            // The four caption and value rows sit 28 px apart from y=32; the fourth row sits at
            // y=116 and ends at 140, just above lblMessage at 146.
            for (int i = 0; i < caps.Length; i++)
            {
                caps[i].Bounds = new Rectangle(6, 32 + i * 28, 90, 24);
                vals[i].Bounds = new Rectangle(98, 32 + i * 28, 200, 24);
                vals[i].Font = new Font("宋体", 10F, FontStyle.Bold);
                caps[i].TextAlign = vals[i].TextAlign = ContentAlignment.MiddleLeft;
            }
            lblCarNumInfo.ForeColor = Color.Gold;
            lblCarNumInfo.Font = new Font("宋体", 14F, FontStyle.Bold);
            // The height of 27 suits the 14pt plate font; the first row then ends at 59, before
            // the next row at 60.
            lblCarNumInfo.Height = 27;
            lblMessage.Bounds = new Rectangle(6, 146, 292, 48);
            lblMessage.ForeColor = Color.OrangeRed;
            picCar.Bounds = new Rectangle(304, 8, 260, 186);
            picCar.SizeMode = PictureBoxSizeMode.Zoom;
            picCar.BackColor = Color.Black;
            // The photo stretches when the control is resized, while the buttons stay pinned to
            // the bottom-left.
            picCar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
            Button[] btns = { btnSureRun, btnCannelRun, btnEditCarNum, btnSearchCar };
            for (int i = 0; i < btns.Length; i++)
            {
                // Buttons start at x=6, 146, 286 and 426; the last one ends at 558, inside the 570
                // width.
                btns[i].Bounds = new Rectangle(6 + i * 140, 204, 132, 34);
                btns[i].FlatStyle = FlatStyle.Flat;
                btns[i].ForeColor = Color.White;
                btns[i].Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
            }
            btnSureRun.BackColor = Color.FromArgb(122, 193, 67);
            btnCannelRun.BackColor = Color.FromArgb(200, 70, 60);
            btnSureRun.Click += btnSureRun_Click;
            btnCannelRun.Click += btnNoEntry_Click;
            btnEditCarNum.Click += btnEditCarNum_Click;
            btnSearchCar.Click += btnSearchCar_Click;
            this.ForeColor = Color.White;
            this.Controls.AddRange(new Control[] { lblTitle, lblCarNum, lblCarNumInfo, lblCarType, lblCarTypeInfo, lblInTime, lblInTimeInfo, lblInChannel, lblInChannelInfo, lblMessage, picCar, btnSureRun, btnCannelRun, btnEditCarNum, btnSearchCar });
            // Every button starts disabled until a vehicle is shown.
            SetButtons(false, false);
            Globalization();
        }

        public void Globalization()
        {
            lblTitle.Text = StaticHelper.GetText("inPart");
            lblCarNum.Text = StaticHelper.GetText("lblCarNum");
            lblCarType.Text = StaticHelper.GetText("lblCarType");
            lblInTime.Text = StaticHelper.GetText("lblInTime");
            lblInChannel.Text = StaticHelper.GetText("lblInChannel");
            btnSureRun.Text = StaticHelper.GetText("btnSureRun");
            btnCannelRun.Text = StaticHelper.GetText("btnCannelRun");
            btnEditCarNum.Text = StaticHelper.GetText("btnEditCarNum");
            btnSearchCar.Text = StaticHelper.GetText("btnSearchCar");
        }

        /// <summary>
        /// 确认按钮要等平台回复 carInfo in 才可用；禁止、改车牌、查在场车只要有当前入场车辆就可用
        /// </summary>
        internal void SetButtons(bool canSure, bool hasPart)
        {
            // Confirm needs both flags; for example, SetButtons(true, false) leaves every button
            // disabled.
            btnSureRun.Enabled = canSure && hasPart;
            btnCannelRun.Enabled = hasPart;
            btnEditCarNum.Enabled = hasPart;
            btnSearchCar.Enabled = hasPart;
        }

        /// <summary>
        /// 显示摄像机识别到的入场车辆
        /// </summary>
        internal void ShowInPart(InPartVO inPart)
        {
            // Clearing the id means ImageView accepts any photo reply until LoadPhoto issues a new
            // request.
            m_MsgId = "";
            lblCarNumInfo.Text = inPart.m_Car.m_CarNo;
            // A missing car type or device shows as an empty label rather than failing.
            lblCarTypeInfo.Text = inPart.m_Car.m_CarType != null ? inPart.m_Car.m_CarType.m_Name : "";
            lblInTimeInfo.Text = inPart.m_InTime.ToString("yyyy-MM-dd HH:mm:ss");
            lblInChannelInfo.Text = inPart.m_InDevice != null ? inPart.m_InDevice.m_Cannel.m_ChannelName : "";
            lblMessage.Text = "";
            picCar.Image = UCInOutImage.ToImage(inPart.m_InImgBase64);
            // Confirm stays disabled until ShowInfo is called with canSure true.
            SetButtons(false, true);
        }

        /// <summary>
        /// 平台回复的车辆信息（车型、事件）
        /// </summary>
        internal void ShowInfo(InPartVO info, bool canSure)
        {
            lblCarNumInfo.Text = info.m_Car.m_CarNo;
            // The type and time are overwritten only when the reply carries them;
            // DateTime.MinValue counts as no time, so the camera time stays.
            if (info.m_Car.m_CarType != null)
                lblCarTypeInfo.Text = info.m_Car.m_CarType.m_Name;
            if (info.m_InTime != DateTime.MinValue)
                lblInTimeInfo.Text = info.m_InTime.ToString("yyyy-MM-dd HH:mm:ss");
            // Trim removes the joining space when the check text or the description is empty, and
            // yields an empty message when both are.
            lblMessage.Text = (StaticHelper.CheckType(info.m_EventType) + " " + info.m_EventDesc).Trim();
            // Both flags take canSure, so a false reply disables refuse, edit and search as well
            // as confirm.
            SetButtons(canSure, canSure);
        }

        internal void ShowDirect(DirectJSon direct, string message)
        {
            // Only the plate, type and message change; the buttons, time and photo are left as
            // they were.
            lblCarNumInfo.Text = direct.license;
            lblCarTypeInfo.Text = direct.carTypeName;
            lblMessage.Text = message;
        }

        internal void SetMessage(string message)
        {
            lblMessage.Text = message;
        }

        /// <summary>
        /// 向平台请求照片（回复按 msgId 前缀 UCInSure 送回 ImageView）
        /// </summary>
        internal void LoadPhoto(string photoPath)
        {
            // An empty path sends nothing and leaves m_MsgId unchanged.
            if (string.IsNullOrEmpty(photoPath))
                return;
            m_MsgId = "UCInSure_" + StaticHelper.getCurTime().ToString("yyyyMMddHHmmssfff");
            AllWebSocketFunctions.getPhotoData_JSon(photoPath, m_MsgId);
        }

        /// <summary>
        /// 平台返回的照片
        /// </summary>
        public void ImageView(string msgId, string imageBase64, string msg)
        {
            if (!string.IsNullOrEmpty(m_MsgId) && !m_MsgId.Equals(msgId))
                return;
            picCar.Image = UCInOutImage.ToImage(imageBase64);
            // The message is replaced only when no image results and msg is non-empty, so
            // otherwise the event text from ShowInfo stays.
            if (picCar.Image == null && !string.IsNullOrEmpty(msg))
                lblMessage.Text = msg;
        }

        /// <summary>
        /// 确认入场（F3）：通知平台 checkinOk，开闸，显示屏显示车牌
        /// </summary>
        public void btnSureRun_Click(object sender, EventArgs e)
        {
            try
            {
                // Works on StaticHelper.m_CurInPart, not on what the labels show.
                InPartVO inPart = StaticHelper.m_CurInPart;
                if (inPart == null)
                    return;
                LoginDeviceVO dev = inPart.m_InDevice;
                CarInOutPartSureInfoJSon sure = new CarInOutPartSureInfoJSon();
                // Without a device, the channel, IP, handle and status keep their defaults, and
                // the request is still sent.
                if (dev != null)
                {
                    sure.channelId = dev.m_Cannel.m_ChannelID;
                    sure.deviceIp = dev.m_Device.szIP;
                    sure.handle = dev.m_ControlHandle;
                    sure.channelStatus = dev.m_Cannel.m_ChannelStatus;
                }
                sure.carNumber = inPart.m_Car.m_CarNo;
                // Sent as a non-manual confirmation with no photo path.
                sure.photoPath = "";
                sure.isManual = false;
                sure.manualId = "";
                AllWebSocketFunctions.checkinOk_JSon(sure, MethodBase.GetCurrentMethod().DeclaringType.Name);
                NoteOperation.WriteNote("操作", "确认入场:" + sure.carNumber, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.OperNoteUpLoad_JSon(new OperationNoteVO(StaticHelper.m_Manager, "确认入场:" + sure.carNumber), MethodBase.GetCurrentMethod().DeclaringType.Name);
                UCMainView.OpenGate(dev, sure.carNumber);
                // Finishing comes last; if anything above throws, the catch logs it and the
                // current vehicle is not finished.
                StaticHelper.m_FrmMain.ucMainView.InPartFinish();
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 禁止入场（F4）：不开闸，处理下一辆等待入场的车
        /// </summary>
        public void btnNoEntry_Click(object sender, EventArgs e)
        {
            try
            {
                InPartVO inPart = StaticHelper.m_CurInPart;
                if (inPart == null)
                    return;
                // Refusing sends no request to the platform, only operation notes, and never opens
                // the gate.
                NoteOperation.WriteNote("操作", "禁止入场:" + inPart.m_Car.m_CarNo, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.OperNoteUpLoad_JSon(new OperationNoteVO(StaticHelper.m_Manager, "禁止入场:" + inPart.m_Car.m_CarNo), MethodBase.GetCurrentMethod().DeclaringType.Name);
                StaticHelper.m_FrmMain.ucMainView.InPartFinish();
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 修改车牌：打开 UCEditCarNum
        /// </summary>
        private void btnEditCarNum_Click(object sender, EventArgs e)
        {
            // Opens the edit window through the main form with the current plate; without a
            // current vehicle, nothing happens.
            if (StaticHelper.m_CurInPart != null)
                StaticHelper.m_FrmMain.ForbiddenMainWinOpenOtherWin(E_WinType.e_EditCarNum, false, StaticHelper.m_CurInPart.m_Car.m_CarNo);
        }

        /// <summary>
        /// 查找在场车辆并修正
        /// </summary>
        private void btnSearchCar_Click(object sender, EventArgs e)
        {
            // Hands the current plate and entry device to UCInPartSearchCar.Open, which searches
            // at once; that control's correction finishes this entry only if the current plate is
            // still the same.
            if (StaticHelper.m_CurInPart != null)
                StaticHelper.m_FrmMain.ucMainView.ucInPartSearchCar.Open(StaticHelper.m_CurInPart.m_Car.m_CarNo, StaticHelper.m_CurInPart.m_InDevice);
        }
    }
}
