/*
 * Builds the main monitoring page and runs the entry and exit workflow for one booth. Camera
 * threads report recognized plates, which are marshalled to the UI thread and then either handled
 * at once or queued in StaticHelper.m_WaitInParts and m_WaitOutParts, so only one entry vehicle
 * (StaticHelper.m_CurInPart) and one exit vehicle (StaticHelper.m_CurOutPart) are handled at a
 * time. Each handled vehicle is sent to the platform through AllWebSocketFunctions. Platform
 * replies come back through the public methods here, which fill the exit panel and the private m_
 * charge fields. Operator actions on the exit panel read those fields, send the matching request,
 * open the barrier and end the vehicle, which promotes the next queued one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DeviceSDK;
using Model;
using CyriNex.VideoWorkThrough;

namespace CyriNex
{
    /// <summary>
    /// 主监控页：上部为各摄像机视频（lstMonitorView），下部左为入口区（ucInSure），右为出口收费区
    /// </summary>
    public class UCMainView : UserControl
    {
        #region 控件
        /// <summary>
        /// 每台摄像机一个视频窗口，Tag 为 LoginDeviceVO
        /// </summary>
        public List<UCView> lstMonitorView = null;
        public UCManualWorkThrough ucManualWorkThrough = new UCManualWorkThrough();
        public UCInSure ucInSure = new UCInSure();
        public UCInOutImage ucInOutImage = new UCInOutImage();
        public UCInPartSearchCar ucInPartSearchCar = new UCInPartSearchCar();
        /// <summary>
        /// These buttons get their Enabled state only from SetOutButtons, and btnChannel gets its
        /// visibility from ViewFunction, so changing when an action is allowed means changing those
        /// two methods.
        /// </summary>
        public Button btnSure = new Button();
        public Button btnFree = new Button();
        public Button btnChannel = new Button();
        private Button btnCancelOut = new Button();
        private Button btnCorrectOut = new Button();
        private Button btnFreeTime = new Button();

        /// <summary>
        /// Hosts one UCView per camera plus the ucLayoutMain overlay, which ConstantLayout pins to
        /// the top right corner and keeps in front of the tiles.
        /// </summary>
        private Panel pnlMonitor = new Panel();
        private UCLayoutMain ucLayoutMain = new UCLayoutMain();
        private Panel pnlOut = new Panel();
        private Label lblOutTitle = new Label();
        private Label lblCarNum = new Label(), lblCarNumInfo = new Label();
        private Label lblCarType = new Label();
        private ComboBox cmbCarType = new ComboBox();
        private Label lblInTime = new Label(), lblInTimeInfo = new Label();
        private Label lblOutTime = new Label(), lblOutTimeInfo = new Label();
        private Label lblParkingTime = new Label(), lblParkingTimeInfo = new Label();
        private Label lblOutChannel = new Label(), lblOutChannelInfo = new Label();
        private Label lblReceivable = new Label(), lblReceivableInfo = new Label();
        private Label lblDiscount = new Label(), lblDiscountInfo = new Label();
        private Label lblActualMoney = new Label(), lblActualMoneyInfo = new Label();
        private Label lblFreeTime = new Label();
        private NumericUpDown numFreeTime = new NumericUpDown();
        private Label lblShopDiscount = new Label();
        private ComboBox cmbDiscount = new ComboBox();
        private CheckBox chkPrint = new CheckBox();
        private Label lblWeixinPay = new Label();
        private Label lblOutMessage = new Label();
        #endregion

        #region 出场收费状态
        /// <summary>
        /// Holds the grid last applied by ConstantLayout, which the pnlMonitor Resize handler
        /// replays. It stays 2x2 until SetListView picks a size from the camera count.
        /// </summary>
        private int m_Rows = 2, m_Cols = 2;
        /// <summary>
        /// 最近有车辆或操作的通道（F7 开闸用）
        /// </summary>
        private LoginDeviceVO m_LastDevice = null;
        /// <summary>
        /// 平台已回复收费信息（tempCarCharge/fixCarCharge/overTimeCharge）
        /// </summary>
        private bool m_HasCharge = false;
        /// <summary>
        /// 平台告警：当前出场车辆没有入场记录，可修正收费（F6）、修正免费（F5）或查在场车修正
        /// </summary>
        private bool m_NoRecord = false;
        /// <summary>
        /// Holds the charge record id from the platform's charge message. It is sent back in every
        /// request for this exit and compared with replies so that replies for another record are
        /// dropped. An empty value means no charge has arrived yet.
        /// </summary>
        private string m_ParkingMeterId = "";
        private string m_CarTypeId = "";
        private string m_PhotoPath = "";
        /// <summary>
        /// These times are kept exactly as the platform sent them and sent back unchanged in
        /// checkoutOk and freeTime requests; only the display goes through
        /// StaticHelper.JavaToCSharpTime. A value of 0 means none was given.
        /// </summary>
        private long m_CheckinTime = 0, m_CheckoutTime = 0, m_LastTime = 0;
        /// <summary>
        /// These are the inputs that ActualMoney combines. m_ShopDiscount comes from the local
        /// discount combo, and the other three come from platform charge, car-type and free-time
        /// replies.
        /// </summary>
        private double m_Receivable = 0, m_Discount = 0, m_HaveFees = 0, m_ShopDiscount = 0;
        private bool m_IsDiscount = false, m_Paid = false;
        /// <summary>
        /// Holds the shop discount ticket chosen in cmbDiscount, or null for no shop discount.
        /// btnSure_Click sends it as ticketRecord, and it also sets isDiscount.
        /// </summary>
        private TicketRecordJSon m_Ticket = null;
        /// <summary>
        /// A local copy of the car types whose indexes always match the cmbCarType items, so a
        /// selected index can be used directly on this list.
        /// </summary>
        private List<CarTypeVO> m_LstCarType = new List<CarTypeVO>();
        /// <summary>
        /// Holds shop and discount pairs, offset by one from the cmbDiscount items because item 0
        /// is the no-discount entry.
        /// </summary>
        private List<KeyValuePair<DiscountInfoJSon, DiscountMessageJSon>> m_LstShopDiscount = new List<KeyValuePair<DiscountInfoJSon, DiscountMessageJSon>>();
        #endregion

        public UCMainView()
        {
            this.BackColor = Color.FromArgb(20, 20, 20);
            this.ForeColor = Color.White;
            // Points the shared StaticHelper reference at this page's own search control, so code
            // elsewhere that goes through StaticHelper reaches the instance that sits on this
            // page.
            StaticHelper.m_FrmInPartSearchCar = ucInPartSearchCar;

            pnlMonitor.Dock = DockStyle.Fill;
            pnlMonitor.BackColor = Color.Black;
            // Every resize reapplies the stored grid, so the camera tiles always fill the panel.
            // Before SetListView runs, lstMonitorView is null and only ucLayoutMain is
            // repositioned.
            pnlMonitor.Resize += (s, e) => ConstantLayout(m_Rows, m_Cols);
            pnlMonitor.Controls.Add(ucLayoutMain);

            // The bottom strip is 300 pixels high and split 42/58 between the entry area and the
            // exit panel. At 1000 pixels wide, the columns come to about 420 and 580.
            TableLayoutPanel tlpBottom = new TableLayoutPanel();
            tlpBottom.Dock = DockStyle.Bottom;
            tlpBottom.Height = 300;
            tlpBottom.ColumnCount = 2;
            tlpBottom.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 42f));
            tlpBottom.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 58f));
            ucInSure.Dock = DockStyle.Fill;
            pnlOut.Dock = DockStyle.Fill;
            pnlOut.BackColor = Color.FromArgb(40, 40, 40);
            tlpBottom.Controls.Add(ucInSure, 0, 0);
            tlpBottom.Controls.Add(pnlOut, 1, 0);
            // InitOutPanel must run before ClearOutPanel and Globalization below, because both
            // write into the labels, combo boxes and buttons that it places.
            InitOutPanel();

            // Docking is resolved from the last control in the collection backward, so tlpBottom
            // claims its bottom strip before pnlMonitor fills the rest. ucManualWorkThrough and
            // ucInPartSearchCar are added first and therefore sit above the video area in the
            // z-order.
            this.Controls.Add(ucManualWorkThrough);
            this.Controls.Add(ucInPartSearchCar);
            this.Controls.Add(pnlMonitor);
            this.Controls.Add(tlpBottom);
            // StaticHelper.m_CurOutPart is normally null here, so this reset leaves every exit
            // button disabled until a vehicle arrives.
            ClearOutPanel();
            Globalization();
        }

        /// <summary>
        /// 出口区：左边收费信息与操作，右边入场/出场照片
        /// </summary>
        private void InitOutPanel()
        {
            // The photo control and the message label take the panel width minus the 302-pixel
            // column of fields on their left, never less than 100. A 700-pixel panel gives them
            // 398.
            pnlOut.Resize += (s, e) => ucInOutImage.Width = lblOutMessage.Width = Math.Max(100, pnlOut.ClientSize.Width - 302);
            lblOutTitle.Bounds = new Rectangle(6, 4, 200, 22);
            lblOutTitle.Font = new Font("宋体", 12F, FontStyle.Bold);
            // caps and vals are parallel arrays. Row i places caps[i] at x 6 and vals[i] at x 98,
            // both at y = 28 + i * 22, so the last row (i = 10, shop discount) lands at y 248. A
            // new row must be added to both arrays at the same index.
            Label[] caps = { lblCarNum, lblCarType, lblInTime, lblOutTime, lblParkingTime, lblOutChannel, lblReceivable, lblDiscount, lblActualMoney, lblFreeTime, lblShopDiscount };
            Control[] vals = { lblCarNumInfo, cmbCarType, lblInTimeInfo, lblOutTimeInfo, lblParkingTimeInfo, lblOutChannelInfo, lblReceivableInfo, lblDiscountInfo, lblActualMoneyInfo, numFreeTime, cmbDiscount };
            for (int i = 0; i < caps.Length; i++)
            {
                caps[i].Bounds = new Rectangle(6, 28 + i * 22, 90, 20);
                caps[i].TextAlign = ContentAlignment.MiddleLeft;
                vals[i].Bounds = new Rectangle(98, 28 + i * 22, 190, 20);
                if (vals[i] is Label)
                    ((Label)vals[i]).TextAlign = ContentAlignment.MiddleLeft;
                pnlOut.Controls.Add(caps[i]);
                pnlOut.Controls.Add(vals[i]);
            }
            lblCarNumInfo.ForeColor = lblActualMoneyInfo.ForeColor = Color.Gold;
            lblCarNumInfo.Font = lblActualMoneyInfo.Font = new Font("宋体", 10F, FontStyle.Bold);
            // DropDownList prevents typed entries, so the selected index always points into
            // m_LstCarType. SelectionChangeCommitted fires only for user choices, not when
            // SelectCarType or ClearOutPanel set SelectedIndex in code.
            cmbCarType.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbCarType.SelectionChangeCommitted += cmbCarType_SelectionChangeCommitted;
            // numFreeTime is narrowed after the loop gave it 190 pixels, which leaves room for
            // btnFreeTime on the same row. The button's y of 27 + 9 * 22 = 225 sits one pixel
            // above the free-time row (i = 9), so the taller button lines up with it.
            numFreeTime.Width = 100;
            numFreeTime.Maximum = 100000;
            btnFreeTime.Bounds = new Rectangle(204, 27 + 9 * 22, 84, 23);
            btnFreeTime.FlatStyle = FlatStyle.Flat;
            btnFreeTime.Click += btnFreeTime_Click;
            // Item 0 is always the no-discount entry added by LoadShopDiscount. The code resets to
            // index 0 in ClearOutPanel and LoadShopDiscount therefore send nothing, because this
            // event only follows user choices.
            cmbDiscount.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbDiscount.SelectionChangeCommitted += cmbDiscount_SelectionChangeCommitted;
            chkPrint.Bounds = new Rectangle(6, 272, 140, 20);
            lblWeixinPay.Bounds = new Rectangle(150, 272, 138, 20);
            lblWeixinPay.ForeColor = Color.LightGreen;
            // The payment label stays hidden until SetListView finds m_WeChatPay equal to 1 and
            // calls changeWeixinPayImg.
            lblWeixinPay.Visible = false;
            ucInOutImage.Bounds = new Rectangle(296, 4, 300, 170);
            lblOutMessage.Bounds = new Rectangle(296, 178, 300, 40);
            lblOutMessage.ForeColor = Color.OrangeRed;
            // The buttons are placed three per row, 102 pixels apart and 36 pixels between rows.
            // btnSure, btnFree and btnCancelOut fill the first row at y 222; btnCorrectOut and
            // btnChannel start the second row at y 258.
            Button[] btns = { btnSure, btnFree, btnCancelOut, btnCorrectOut, btnChannel };
            for (int i = 0; i < btns.Length; i++)
            {
                btns[i].Bounds = new Rectangle(296 + (i % 3) * 102, 222 + (i / 3) * 36, 98, 32);
                btns[i].FlatStyle = FlatStyle.Flat;
            }
            btnSure.BackColor = Color.FromArgb(122, 193, 67);
            btnFree.BackColor = Color.FromArgb(60, 130, 200);
            btnCancelOut.BackColor = Color.FromArgb(200, 70, 60);
            btnSure.Click += btnSure_Click;
            btnFree.Click += btnFree_Click;
            btnCancelOut.Click += btnCancelOut_Click;
            btnCorrectOut.Click += btnCorrectOut_Click;
            btnChannel.Click += btnChannel_Click;
            // The row controls were already added inside the loop, so a new exit-panel control
            // must be added either there or in this list to appear.
            pnlOut.Controls.AddRange(new Control[] { lblOutTitle, btnFreeTime, chkPrint, lblWeixinPay, ucInOutImage, lblOutMessage, btnSure, btnFree, btnCancelOut, btnCorrectOut, btnChannel });
        }

        /// <summary>
        /// 界面文字
        /// </summary>
        public void Globalization()
        {
            // Every caption is re-read through StaticHelper.GetText, so this can be called again
            // after a language change. LoadShopDiscount is rerun because its first entry is the
            // localized no-discount text; rebuilding the list also drops any chosen shop discount.
            // WaitCarsCount refreshes the main window counters, whose format strings are localized
            // as well.
            try
            {
                lblOutTitle.Text = StaticHelper.GetText("outPart");
                lblCarNum.Text = StaticHelper.GetText("lblCarNum");
                lblCarType.Text = StaticHelper.GetText("lblCarType");
                lblInTime.Text = StaticHelper.GetText("lblInTime");
                lblOutTime.Text = StaticHelper.GetText("lblOutTime");
                lblParkingTime.Text = StaticHelper.GetText("lblParkingTime");
                lblOutChannel.Text = StaticHelper.GetText("lblOutChannel");
                lblReceivable.Text = StaticHelper.GetText("colReceivable");
                lblDiscount.Text = StaticHelper.GetText("colDiscount");
                lblActualMoney.Text = StaticHelper.GetText("lblActualMoney");
                lblFreeTime.Text = StaticHelper.GetText("lblFreeTime");
                btnFreeTime.Text = StaticHelper.GetText("btnFreeTime");
                lblShopDiscount.Text = StaticHelper.GetText("lblShopDiscount");
                chkPrint.Text = StaticHelper.GetText("chkPrintReceipt");
                lblWeixinPay.Text = StaticHelper.GetText("lblWeixinPay");
                btnSure.Text = StaticHelper.GetText("btnChargeOut");
                btnFree.Text = StaticHelper.GetText("btnFree");
                btnCancelOut.Text = StaticHelper.GetText("btnCancelOut");
                btnCorrectOut.Text = StaticHelper.GetText("btnSearchCar");
                btnChannel.Text = StaticHelper.GetText("btnChannel");
                ucInSure.Globalization();
                ucInOutImage.Globalization();
                ucInPartSearchCar.Globalization();
                LoadShopDiscount();
                WaitCarsCount();
            }
            catch (Exception ex)
            {
                // A failure is only logged and uploaded. Captions set before the throw keep their
                // new text and the rest keep their old text.
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        #region 监控
        /// <summary>
        /// 页面显示时：按 StaticHelper.m_Devices 建立视频窗口并连接摄像机（设备不变时不重建），载入车型、优惠与功能开关
        /// </summary>
        public void SetListView()
        {
            try
            {
                // The views are kept only when lstMonitorView has as many entries as
                // StaticHelper.m_Devices and each view's Tag is the very same LoginDeviceVO object
                // at the same position. A reordered, replaced or resized device list rebuilds
                // every view and reconnects every camera.
                bool same = lstMonitorView != null && lstMonitorView.Count == StaticHelper.m_Devices.Count;
                for (int i = 0; same && i < lstMonitorView.Count; i++)
                    same = lstMonitorView[i].Tag == StaticHelper.m_Devices[i];
                if (!same)
                {
                    if (lstMonitorView != null)
                    {
                        // Old views are removed from the panel and disposed before the new ones
                        // are created, which releases the window handles their cameras were logged
                        // in with.
                        foreach (UCView old in lstMonitorView)
                        {
                            pnlMonitor.Controls.Remove(old);
                            old.Dispose();
                        }
                    }
                    lstMonitorView = new List<UCView>();
                    foreach (LoginDeviceVO dev in StaticHelper.m_Devices)
                    {
                        UCView view = new UCView();
                        view.Tag = dev;
                        view.DoubleClick += view_DoubleClick;
                        pnlMonitor.Controls.Add(view);
                        lstMonitorView.Add(view);
                    }
                    // The grid size comes from the camera count: 0 or 1 camera gives 1x1, 2 to 4
                    // give 2x2, and anything above gives 3x3. With 10 cameras, ConstantLayout
                    // hides the tenth tile.
                    int n = lstMonitorView.Count;
                    if (n <= 1)
                        ConstantLayout(1, 1);
                    else if (n <= 4)
                        ConstantLayout(2, 2);
                    else
                        ConstantLayout(3, 3);
                    // ConnectDevice runs only after every view is in pnlMonitor and sized. It
                    // reads each view's Handle, which creates the window handle on this thread if
                    // it does not exist yet.
                    foreach (UCView view in lstMonitorView)
                        ConnectDevice(view);
                }
                // Everything from here on runs on every call, even when the views are kept. Car
                // types, shop discounts and the booth switches in StaticHelper.m_Watchhouse are
                // therefore reapplied each time the page is shown.
                ucLayoutMain.BringToFront();
                LoadCarType();
                LoadShopDiscount();
                EventPlanning();
                OpenPrint();
                ViewFunction();
                LoadTruckSpaceMessage();
                if (StaticHelper.m_Watchhouse != null)
                    changeWeixinPayImg(StaticHelper.m_Watchhouse.m_WeChatPay == 1);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 视频窗口按 rows*cols 排列，超出的窗口隐藏
        /// </summary>
        public void ConstantLayout(int rows, int cols)
        {
            try
            {
                // Rows and columns are saved before the null check, so the Resize handler can
                // replay them once SetListView has created the views. ucLayoutMain is pinned 10
                // pixels from the panel's top right corner.
                m_Rows = rows;
                m_Cols = cols;
                ucLayoutMain.Location = new Point(pnlMonitor.Width - ucLayoutMain.Width - 10, 10);
                if (lstMonitorView == null || rows <= 0 || cols <= 0)
                    return;
                // Each cell is the client size divided evenly, with a 1-pixel margin on each side.
                // An 800x600 panel in 2x2 gives 400x300 cells, and the fourth view (i = 3) lands
                // at (401, 301) with size 398x298. Math.Max keeps tiles at least 1 pixel on a
                // collapsed panel.
                int w = pnlMonitor.ClientSize.Width / cols;
                int h = pnlMonitor.ClientSize.Height / rows;
                for (int i = 0; i < lstMonitorView.Count; i++)
                {
                    UCView view = lstMonitorView[i];
                    // Views beyond rows * cols are hidden but still get bounds. The i / cols %
                    // rows term wraps them back onto the grid, so the fifth view in 2x2 gets the
                    // top-left cell.
                    view.Visible = i < rows * cols;
                    view.Bounds = new Rectangle((i % cols) * w + 1, (i / cols % rows) * h + 1, Math.Max(w - 2, 1), Math.Max(h - 2, 1));
                }
                // Brought to front again so the layout chooser stays above any tile it overlaps
                // after the tiles move.
                ucLayoutMain.BringToFront();
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 连接视频窗口的摄像机（后台线程登录，视频显示到窗口句柄；DeviceOperation 连接成功后标记在线并下发初始设置）
        /// </summary>
        public void ConnectDevice(UCView view)
        {
            try
            {
                // A view whose Tag is not a LoginDeviceVO is skipped without logging.
                LoginDeviceVO dev = view.Tag as LoginDeviceVO;
                if (dev == null)
                    return;
                // The handle is read here on the UI thread, because reading Control.Handle from
                // another thread is a cross-thread call. The background thread only receives the
                // IntPtr and passes it with the device to DeviceOperation.LoginDevice.
                IntPtr handle = view.Handle;
                Thread td = new Thread(() => DeviceOperation.LoginDevice(dev, handle));
                // The thread is a background thread, so a blocked login does not keep the process
                // alive at exit. Every call starts a new thread, which is how EditDevice
                // reconnects after changing a device.
                td.IsBackground = true;
                td.Start();
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 双击视频窗口放大
        /// </summary>
        private void view_DoubleClick(object sender, EventArgs e)
        {
            // Only views created by SetListView carry this handler. The device in Tag is handed to
            // the main form with E_WinType.e_Max, and a view without a Tag does nothing.
            UCView view = (UCView)sender;
            if (view.Tag != null)
                StaticHelper.m_FrmMain.ForbiddenMainWinOpenOtherWin(E_WinType.e_Max, false, view.Tag);
        }

        /// <summary>
        /// 平台修改摄像机（deviceEdit）：更新设备信息并重新连接
        /// </summary>
        public void EditDevice(string id, string ip, string deviceName, string userName, string passWord, int displayType, int port, int lprDeviceType, string DevUd, int UseP2PConn)
        {
            try
            {
                // The camera is looked up by m_DwId first and by IP only when no id matches. An
                // unknown camera is ignored silently. If ip is null and no id matches, ip.Equals
                // throws, and the catch below logs it.
                LoginDeviceVO dev = StaticHelper.m_Devices.Find(d => d.m_DwId.Equals(id)) ?? StaticHelper.m_Devices.Find(d => ip.Equals(d.m_Device.szIP));
                if (dev == null)
                    return;
                // Logout happens while m_Device still holds the old settings, so the old
                // connection is closed by its own address. The new connection is made only by
                // ConnectDevice further down.
                DeviceOperation.LogoutDevice(dev);
                DEVINFO info = dev.m_Device;
                // An empty deviceName keeps the current name. The port is cast to ushort, so in
                // the default unchecked context only the low 16 bits remain; 65536 becomes 0. The
                // modified DEVINFO is assigned back, which keeps the change even if DEVINFO is a
                // value type.
                info.Init(string.IsNullOrEmpty(deviceName) ? info.szDevName : deviceName, ip, (ushort)port, userName, passWord, lprDeviceType, DevUd, UseP2PConn);
                dev.m_Device = info;
                NoteOperation.WriteNote("操作", "修改摄像机:" + id + "," + ip, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.OperNoteUpLoad_JSon(new OperationNoteVO(StaticHelper.m_Manager, "修改摄像机:" + id + "," + ip), MethodBase.GetCurrentMethod().DeclaringType.Name);
                // The camera is reconnected only if a view shows it. Otherwise it stays logged out
                // until a later SetListView call rebuilds the views.
                if (lstMonitorView != null)
                {
                    UCView view = lstMonitorView.Find(v => v.Tag == dev);
                    if (view != null)
                        ConnectDevice(view);
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 岗亭功能开关（pavilioInfo）：手动放行（通道开闸 F7 与视频窗口的手动开闸图标）
        /// </summary>
        public void ViewFunction()
        {
            WatchhouseVO w = StaticHelper.m_Watchhouse;
            // With no StaticHelper.m_Watchhouse, manual release stays available; otherwise any
            // nonzero m_ManualRelease shows it. The hand-open icon on every video view follows the
            // same value.
            btnChannel.Visible = w == null || w.m_ManualRelease != 0;
            if (lstMonitorView != null)
                foreach (UCView view in lstMonitorView)
                    view.picHandOpen.Visible = btnChannel.Visible;
            SetOutButtons();
        }

        /// <summary>
        /// 剩余车位（parkingLot）
        /// </summary>
        public void LoadTruckSpaceMessage()
        {
            try
            {
                // This needs both the main form and the booth. The title shows the booth name
                // followed by m_SurplusSpaceNum in brackets, so a remaining count of 12 appears as
                // the name followed by 【12】.
                if (StaticHelper.m_FrmMain == null || StaticHelper.m_Watchhouse == null)
                    return;
                StaticHelper.m_FrmMain.ParkingLog();
                StaticHelper.m_FrmMain.lblWatchhouseInfo.Text = string.Format(StaticHelper.m_Watchhouse.m_Name + "【{0}】", StaticHelper.m_Watchhouse.m_SurplusSpaceNum);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }
        #endregion

        #region 公用
        /// <summary>
        /// 通道信息填入上传平台的车辆信息
        /// </summary>
        internal static CarInOutPartInfoJSon LaneInfo(LoginDeviceVO dev)
        {
            // Only the lane fields are filled here; callers add carNumber, picBase64, isManual and
            // manualId themselves. A null device returns the object with its lane fields left at
            // their defaults.
            CarInOutPartInfoJSon data = new CarInOutPartInfoJSon();
            if (dev != null)
            {
                data.channelId = dev.m_Cannel.m_ChannelID;
                data.deviceIp = dev.m_Device.szIP;
                data.handle = dev.m_ControlHandle;
                data.channelStatus = dev.m_Cannel.m_ChannelStatus;
            }
            return data;
        }

        /// <summary>
        /// 开闸，并在显示屏第二行显示车辆信息
        /// </summary>
        internal static bool OpenGate(LoginDeviceVO dev, string ledText)
        {
            // Returns false without touching any device when dev is null. The LED text goes to the
            // lower line in the booth's m_SecondLineColor and is skipped when there is no booth or
            // no text. The return value reflects only the barrier call.
            if (dev == null)
                return false;
            bool res = DeviceOperation.OpenDoorDevice(dev);
            if (StaticHelper.m_Watchhouse != null && !string.IsNullOrEmpty(ledText))
                DeviceOperation.DefaultViewHeadMessage(dev, ledText, StaticHelper.m_Watchhouse.m_SecondLineColor, E_UpOrDown.e_down);
            return res;
        }

        /// <summary>
        /// Returns the first device in StaticHelper.m_Devices whose szIP equals ip by ordinal
        /// string comparison. A null, empty or unknown address returns null, which makes callers
        /// fall back to another device.
        /// </summary>
        private static LoginDeviceVO FindDevice(string ip)
        {
            if (string.IsNullOrEmpty(ip))
                return null;
            return StaticHelper.m_Devices.Find(d => ip.Equals(d.m_Device.szIP));
        }

        /// <summary>
        /// 主窗口的待入场/待出场车辆数
        /// </summary>
        private void WaitCarsCount()
        {
            if (StaticHelper.m_FrmMain == null)
                return;
            // Each count includes the vehicle currently being handled, so two queued entries plus
            // a current one show 3.
            StaticHelper.m_FrmMain.lblInOutCarPartMessageIn.Text = string.Format(StaticHelper.GetText("waitInCars"), StaticHelper.m_WaitInParts.Count + (StaticHelper.m_CurInPart != null ? 1 : 0));
            StaticHelper.m_FrmMain.lblInOutCarPartMessageOut.Text = string.Format(StaticHelper.GetText("waitOutCars"), StaticHelper.m_WaitOutParts.Count + (StaticHelper.m_CurOutPart != null ? 1 : 0));
        }

        /// <summary>
        /// 平台告警（warning）：显示在入口区或出口区；当前出场车辆无入场记录时可修正
        /// </summary>
        public void PrintMessage(string message, bool isIn)
        {
            try
            {
                // Entry messages go straight to ucInSure and do not touch the exit state.
                if (isIn)
                {
                    ucInSure.SetMessage(message);
                    return;
                }
                lblOutMessage.Text = message;
                OutPartVO outPart = StaticHelper.m_CurOutPart;
                // A warning that starts with the current exit plate, received before any charge
                // has arrived, marks the vehicle as having no entry record. This enables btnSure
                // and btnFree in their correction mode and enables btnCorrectOut. Once ShowCharge
                // has set m_HasCharge, warnings only change the text.
                if (outPart != null && !m_HasCharge && message != null && message.StartsWith(outPart.m_Car.m_CarNo))
                {
                    m_NoRecord = true;
                    SetOutButtons();
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 当前通道开闸（F7）：出场车辆、入场车辆或最近有车的通道
        /// </summary>
        public void btnChannel_Click(object sender, EventArgs e)
        {
            try
            {
                // The lane is chosen in this order: the current exit vehicle's device, else the
                // current entry vehicle's device, else m_LastDevice, which is the lane of the
                // latest entry plate or handled exit. A device with a null szIP is skipped.
                LoginDeviceVO dev = StaticHelper.m_CurOutPart != null ? StaticHelper.m_CurOutPart.m_OutDevice : StaticHelper.m_CurInPart != null ? StaticHelper.m_CurInPart.m_InDevice : m_LastDevice;
                if (dev == null || dev.m_Device.szIP == null)
                    return;
                // The gate is opened directly, without LED text and without ending the current
                // vehicle, so the entry or exit still waits for its own confirmation.
                bool res = DeviceOperation.OpenDoorDevice(dev);
                NoteOperation.WriteNote("操作", "通道开闸:" + dev.m_Cannel.m_ChannelName + "," + res, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.OperNoteUpLoad_JSon(new OperationNoteVO(StaticHelper.m_Manager, "通道开闸:" + dev.m_Cannel.m_ChannelName), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }
        #endregion

        #region 入场
        /// <summary>
        /// 入口摄像机识别到车牌（摄像机线程）：没有正在处理的入场车辆就上传，否则排队
        /// </summary>
        public void InPartMessageInfo(InPartVO inPart)
        {
            // Camera callbacks arrive on device threads. BeginInvoke re-posts the call to the UI
            // thread without waiting, so StaticHelper.m_CurInPart and the wait queue are only
            // touched on one thread, in arrival order.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<InPartVO>(InPartMessageInfo), inPart);
                return;
            }
            try
            {
                // m_LastDevice is updated even when the plate ends up queued, so F7 opens the lane
                // that most recently reported a car.
                m_LastDevice = inPart.m_InDevice;
                // Only one entry vehicle is reported at a time. Later plates wait in
                // StaticHelper.m_WaitInParts until InPartFinish calls PeplaceInPart.
                if (StaticHelper.m_CurInPart == null)
                {
                    StaticHelper.m_CurInPart = inPart;
                    ReportImport(inPart);
                }
                else
                {
                    StaticHelper.m_WaitInParts.Add(inPart);
                    WaitCarsCount();
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 上传入场车辆（checkinOut）并显示在入口区，平台以 CSInfo 回复
        /// </summary>
        public void ReportImport(InPartVO inPart)
        {
            try
            {
                // isManual is sent as false with an empty manualId because the plate came from a
                // camera, and a missing image is sent as an empty string. ShowInPart runs right
                // after the send, so the entry area shows the vehicle before the platform answers.
                if (inPart == null)
                    return;
                CarInOutPartInfoJSon data = LaneInfo(inPart.m_InDevice);
                data.carNumber = inPart.m_Car.m_CarNo;
                data.picBase64 = inPart.m_InImgBase64 ?? "";
                data.isManual = false;
                data.manualId = "";
                AllWebSocketFunctions.checkinOut_JSon(data, MethodBase.GetCurrentMethod().DeclaringType.Name);
                ucInSure.ShowInPart(inPart);
                WaitCarsCount();
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 当前入场车辆处理完毕后，取下一辆等待入场的车
        /// </summary>
        public void PeplaceInPart()
        {
            // Does nothing while an entry vehicle is current, so an early call cannot skip one.
            // Otherwise the oldest queued vehicle (index 0) becomes current and is reported. The
            // counter is refreshed in both cases.
            if (StaticHelper.m_CurInPart == null && StaticHelper.m_WaitInParts.Count > 0)
            {
                StaticHelper.m_CurInPart = StaticHelper.m_WaitInParts[0];
                StaticHelper.m_WaitInParts.RemoveAt(0);
                ReportImport(StaticHelper.m_CurInPart);
            }
            WaitCarsCount();
        }

        /// <summary>
        /// 当前入场车辆结束（确认、禁止或直通）
        /// </summary>
        internal void InPartFinish()
        {
            // m_CurInPart must be cleared before PeplaceInPart, whose guard only promotes a queued
            // vehicle when nothing is current.
            StaticHelper.m_CurInPart = null;
            ucInSure.SetButtons(false, false);
            PeplaceInPart();
        }

        /// <summary>
        /// 平台的入场车辆信息（carInfo in）：当前入场车辆可确认入场
        /// </summary>
        public void ViewMessage_In(InPartVO inPart)
        {
            try
            {
                // The match is made on the plate string. Only the current entry vehicle takes the
                // platform's car type and event fields, and isCur tells ucInSure whether
                // confirmation applies. Information for any other plate is only displayed.
                InPartVO cur = StaticHelper.m_CurInPart;
                bool isCur = cur != null && cur.m_Car.m_CarNo.Equals(inPart.m_Car.m_CarNo);
                if (isCur)
                {
                    cur.m_Car.m_CarType = inPart.m_Car.m_CarType;
                    cur.m_EventType = inPart.m_EventType;
                    cur.m_EventDesc = inPart.m_EventDesc;
                }
                ucInSure.ShowInfo(inPart, isCur);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 平台直通（direct）：开闸放行，当前入场车辆结束
        /// </summary>
        public void InPartManage(DirectJSon direct)
        {
            try
            {
                // The gate is chosen by the message's ipAddress first. It falls back to the
                // current entry camera only when the plate matches. With neither, OpenGate returns
                // false and nothing opens, but the direct pass is still shown and logged.
                InPartVO cur = StaticHelper.m_CurInPart;
                bool isCur = cur != null && cur.m_Car.m_CarNo.Equals(direct.license);
                LoginDeviceVO dev = FindDevice(direct.ipAddress) ?? (isCur ? cur.m_InDevice : null);
                OpenGate(dev, direct.license);
                ucInSure.ShowDirect(direct, direct.license + " " + StaticHelper.GetText("directIn"));
                NoteOperation.WriteNote("操作", "直通入场:" + direct.license, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                // A matching current vehicle is finished, which promotes the next queued one. For
                // any other plate, only the photo from direct.photoPath is shown and the current
                // vehicle keeps waiting.
                if (isCur)
                    InPartFinish();
                else
                    ucInSure.LoadPhoto(direct.photoPath);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 车牌已在场（check）：打开在场车辆查找以修正
        /// </summary>
        public void ViewUCInPartSearchCar(CheckJSon check)
        {
            try
            {
                InPartVO cur = StaticHelper.m_CurInPart;
                ucInSure.SetMessage(check.license + check.msgInfo);
                // An empty license falls back to the current entry plate, and an unknown ipAddress
                // falls back to the current entry camera, so the search opens pre-filled even when
                // the message omits them. With no current vehicle, the plate may be empty and the
                // device null.
                string carNo = string.IsNullOrEmpty(check.license) && cur != null ? cur.m_Car.m_CarNo : check.license;
                LoginDeviceVO dev = FindDevice(check.ipAddress) ?? (cur != null ? cur.m_InDevice : null);
                ucInPartSearchCar.Open(carNo, dev);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }
        #endregion

        #region 出场
        /// <summary>
        /// 出口摄像机识别到车牌（摄像机线程）
        /// </summary>
        public void OutPartMessageInfo(OutPartVO outPart)
        {
            // The call is marshalled the same way as entry plates, so all exit state is changed
            // only on the UI thread.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<OutPartVO>(OutPartMessageInfo), outPart);
                return;
            }
            OutPartManage(outPart);
        }

        /// <summary>
        /// 出场车辆：没有正在处理的出场车辆就显示并上传（checkinOut），否则排队
        /// </summary>
        public void OutPartManage(OutPartVO outPart)
        {
            try
            {
                if (outPart == null)
                    return;
                // The same object passing through again is allowed, which is how OutPartFinish
                // hands over a queued vehicle after clearing. A different vehicle arriving while
                // one is current is queued in StaticHelper.m_WaitOutParts.
                if (StaticHelper.m_CurOutPart != null && StaticHelper.m_CurOutPart != outPart)
                {
                    StaticHelper.m_WaitOutParts.Add(outPart);
                    WaitCarsCount();
                    return;
                }
                StaticHelper.m_CurOutPart = outPart;
                m_LastDevice = outPart.m_OutDevice;
                // The panel is cleared before the new values are written, which wipes the previous
                // vehicle's charge fields. With m_HasCharge false, car-type and free-time replies
                // are ignored until ShowCharge runs for this vehicle.
                ClearOutPanel();
                lblCarNumInfo.Text = outPart.m_Car.m_CarNo;
                lblOutTimeInfo.Text = outPart.m_OutTime.ToString("yyyy-MM-dd HH:mm:ss");
                lblOutChannelInfo.Text = outPart.m_OutDevice != null ? outPart.m_OutDevice.m_Cannel.m_ChannelName : "";
                ucInOutImage.ShowOutPart(outPart.m_OutImgBase64, "");
                CarInOutPartInfoJSon data = LaneInfo(outPart.m_OutDevice);
                data.carNumber = outPart.m_Car.m_CarNo;
                data.picBase64 = outPart.m_OutImgBase64 ?? "";
                // isHand and handMessage are passed through as isManual and manualId, so a
                // manually entered exit goes through the same request with those flags set.
                data.isManual = outPart.isHand;
                data.manualId = outPart.handMessage ?? "";
                AllWebSocketFunctions.checkinOut_JSon(data, MethodBase.GetCurrentMethod().DeclaringType.Name);
                // With no charge yet, only btnCancelOut is enabled until the platform answers with
                // a charge or a no-record warning.
                SetOutButtons();
                WaitCarsCount();
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 当前出场车辆结束，取下一辆等待出场的车
        /// </summary>
        private void OutPartFinish()
        {
            // The panel is cleared first, then the oldest waiting vehicle is promoted through
            // OutPartManage, whose guard accepts it because m_CurOutPart is now null. The trailing
            // SetOutButtons and WaitCarsCount calls cover the case where the queue is empty.
            StaticHelper.m_CurOutPart = null;
            ClearOutPanel();
            if (StaticHelper.m_WaitOutParts.Count > 0)
            {
                OutPartVO next = StaticHelper.m_WaitOutParts[0];
                StaticHelper.m_WaitOutParts.RemoveAt(0);
                OutPartManage(next);
            }
            SetOutButtons();
            WaitCarsCount();
        }

        /// <summary>
        /// Resets all per-vehicle charge state and the exit display but leaves
        /// StaticHelper.m_CurOutPart alone, so callers decide whether the vehicle stays current.
        /// The car-type combo is unselected, the discount combo returns to its first entry when it
        /// has items, and the payment label shows its default caption.
        /// </summary>
        private void ClearOutPanel()
        {
            m_HasCharge = m_NoRecord = m_IsDiscount = m_Paid = false;
            m_ParkingMeterId = m_CarTypeId = m_PhotoPath = "";
            m_CheckinTime = m_CheckoutTime = m_LastTime = 0;
            m_Receivable = m_Discount = m_HaveFees = m_ShopDiscount = 0;
            m_Ticket = null;
            foreach (Label lbl in new Label[] { lblCarNumInfo, lblInTimeInfo, lblOutTimeInfo, lblParkingTimeInfo, lblOutChannelInfo, lblReceivableInfo, lblDiscountInfo, lblActualMoneyInfo, lblOutMessage })
                lbl.Text = "";
            cmbCarType.SelectedIndex = -1;
            if (cmbDiscount.Items.Count > 0)
                cmbDiscount.SelectedIndex = 0;
            numFreeTime.Value = 0;
            lblWeixinPay.Text = StaticHelper.GetText("lblWeixinPay");
            ucInOutImage.ClearImage();
            SetOutButtons();
        }

        /// <summary>
        /// Enabled states by situation: with no vehicle, everything is off. A vehicle waiting for
        /// the platform enables only cancel. A received charge enables charge, free, cancel, car
        /// type, free time and discount. A no-record warning enables charge, free, cancel and
        /// btnCorrectOut.
        /// </summary>
        private void SetOutButtons()
        {
            bool hasPart = StaticHelper.m_CurOutPart != null;
            btnSure.Enabled = hasPart && (m_HasCharge || m_NoRecord);
            btnFree.Enabled = btnSure.Enabled;
            btnCancelOut.Enabled = hasPart;
            btnCorrectOut.Enabled = hasPart && m_NoRecord;
            cmbCarType.Enabled = numFreeTime.Enabled = btnFreeTime.Enabled = cmbDiscount.Enabled = hasPart && m_HasCharge;
        }

        /// <summary>
        /// Formats with two decimals plus the booth's m_MoneyUnit, or with no unit when there is no
        /// booth; 12.5 becomes "12.50" followed by the unit. The decimal separator follows the
        /// current culture.
        /// </summary>
        private string Money(double value)
        {
            return value.ToString("0.00") + (StaticHelper.m_Watchhouse != null ? StaticHelper.m_Watchhouse.m_MoneyUnit : "");
        }

        /// <summary>
        /// 实收 = 应收 - 优惠 - 已付 - 商家优惠（已在线支付则为 0）
        /// </summary>
        private double ActualMoney()
        {
            // The amount is floored at 0. Receivable 20, discount 5, already paid 3 and shop
            // discount 2 give 10; a shop discount of 15 instead gives 0. A confirmed online
            // payment always gives 0.
            return m_Paid ? 0 : Math.Max(0, m_Receivable - m_Discount - m_HaveFees - m_ShopDiscount);
        }

        private void ShowMoney()
        {
            // The discount label shows platform and shop discounts together, which is the same sum
            // btnSure_Click sends as discountAmount.
            lblReceivableInfo.Text = Money(m_Receivable);
            lblDiscountInfo.Text = Money(m_Discount + m_ShopDiscount);
            lblActualMoneyInfo.Text = Money(ActualMoney());
        }

        /// <summary>
        /// 平台收费信息：显示金额，显示屏显示车牌与金额，可收费（F6）、免费（F5）、取消
        /// </summary>
        private void ShowCharge(string license, string carTypeId, string carTypeName, long inTime, long outTime, double receivable, double discount, double haveFees, long lastTime, string parkingMeterId, string photoPath, string ipAddress, bool isDiscount, string message)
        {
            // Both charge messages end here. When no exit vehicle is current, an OutPartVO is
            // built from the message and made current so the charge can still be processed. Its
            // channel label is filled here because OutPartManage never ran for it.
            OutPartVO outPart = StaticHelper.m_CurOutPart;
            if (outPart == null)
            {
                // 平台发起的收费（无本地识别记录）
                outPart = new OutPartVO();
                outPart.m_Car = new CarVO();
                outPart.m_Car.m_CarNo = license;
                outPart.m_OutTime = outTime > 0 ? StaticHelper.JavaToCSharpTime(outTime) : StaticHelper.getCurTime();
                outPart.m_OutDevice = FindDevice(ipAddress);
                StaticHelper.m_CurOutPart = outPart;
                lblOutChannelInfo.Text = outPart.m_OutDevice != null ? outPart.m_OutDevice.m_Cannel.m_ChannelName : "";
            }
            // Plate and car type are overwritten even for an existing vehicle, so the platform's
            // values win. An inTime of 0 or less leaves the entry time and parking duration blank.
            outPart.m_Car.m_CarNo = license;
            outPart.m_Car.m_CarType = new CarTypeVO();
            outPart.m_Car.m_CarType.m_ID = carTypeId;
            outPart.m_Car.m_CarType.m_Name = carTypeName;
            outPart.m_InTime = inTime > 0 ? StaticHelper.JavaToCSharpTime(inTime) : DateTime.MinValue;
            if (outTime > 0)
                outPart.m_OutTime = StaticHelper.JavaToCSharpTime(outTime);
            // m_NoRecord is cleared because a charge replaces any no-record warning. From here on,
            // btnSure and btnFree send checkoutOk and CheckouFree instead of correction requests.
            m_HasCharge = true;
            m_NoRecord = false;
            m_ParkingMeterId = parkingMeterId ?? "";
            m_CarTypeId = carTypeId ?? "";
            m_PhotoPath = photoPath ?? "";
            m_CheckinTime = inTime;
            // When the platform sends no out time, m_CheckoutTime is derived back from the local
            // m_OutTime, so btnSure_Click and SendFreeTime always send a value.
            m_CheckoutTime = outTime > 0 ? outTime : StaticHelper.CSharpToJavaTime(outPart.m_OutTime);
            m_LastTime = lastTime;
            m_Receivable = receivable;
            m_Discount = discount;
            m_HaveFees = haveFees;
            m_IsDiscount = isDiscount;
            lblCarNumInfo.Text = license;
            SelectCarType(carTypeId, carTypeName);
            lblInTimeInfo.Text = outPart.m_InTime != DateTime.MinValue ? outPart.m_InTime.ToString("yyyy-MM-dd HH:mm:ss") : "";
            lblOutTimeInfo.Text = outPart.m_OutTime.ToString("yyyy-MM-dd HH:mm:ss");
            lblParkingTimeInfo.Text = outPart.m_InTime != DateTime.MinValue ? StaticHelper.TimeStr(outPart.m_InTime, outPart.m_OutTime) : "";
            lblOutMessage.Text = message;
            ShowMoney();
            ucInOutImage.LoadInPhoto(m_PhotoPath);
            // The LED's lower line shows the plate and the amount after all discounts, for example
            // the plate followed by 10.00 and the unit.
            if (outPart.m_OutDevice != null && StaticHelper.m_Watchhouse != null)
                DeviceOperation.DefaultViewHeadMessage(outPart.m_OutDevice, license + " " + Money(ActualMoney()), StaticHelper.m_Watchhouse.m_SecondLineColor, E_UpOrDown.e_down);
            // With m_WeChatPay equal to 1, the same net amount is sent through IsWechatPay_JSon.
            // The answer returns through MoneyState, which can bring the amount to 0.
            if (StaticHelper.m_Watchhouse != null && StaticHelper.m_Watchhouse.m_WeChatPay == 1)
            {
                SendWeixinJSon weixin = new SendWeixinJSon();
                weixin.parkingMeterId = m_ParkingMeterId;
                weixin.carNumber = license;
                weixin.devIp = outPart.m_OutDevice != null ? outPart.m_OutDevice.m_Device.szIP : "";
                weixin.channelId = outPart.m_OutDevice != null ? outPart.m_OutDevice.m_Cannel.m_ChannelID : "";
                weixin.receiveAmount = ActualMoney();
                AllWebSocketFunctions.IsWechatPay_JSon(weixin, "UCMainView");
            }
            SetOutButtons();
        }

        /// <summary>
        /// 月租车出场（fixCarCharge）
        /// </summary>
        public void MonthPartOutCarMessage(FixCarChargeJSon fixCar)
        {
            try
            {
                // Fixed-car charges carry no platform discount, prior fees or last time, so these
                // are passed as 0. The parkingTime text becomes the exit message.
                ShowCharge(fixCar.license, fixCar.carTypeId, fixCar.carTypeName, fixCar.recordinTime, fixCar.recordoutTime, fixCar.amountReceivable, 0, 0, 0, fixCar.parkingMeterId, fixCar.photoPath, fixCar.ipAddress, fixCar.isDiscount, fixCar.parkingTime);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 临时车出场收费（tempCarCharge），超时收费（overTimeCharge）同
        /// </summary>
        public void MonthPartOutCarMessage(TempCarChargeJSon tempCar)
        {
            try
            {
                // amountReceivable is used unless it is 0, in which case amountReceiveble is used.
                // Values of 0 and 15 give 15, while 8 and 15 give 8.
                double receivable = tempCar.amountReceivable != 0 ? tempCar.amountReceivable : tempCar.amountReceiveble;
                ShowCharge(tempCar.license, tempCar.carTypeId, tempCar.carTypeName, tempCar.recordinTime, tempCar.recordoutTime, receivable, tempCar.amountDiscount, tempCar.haveFees, tempCar.lastTime, tempCar.parkingMeterId, tempCar.photoPath, tempCar.ipAddress, tempCar.isDiscount, tempCar._event);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 平台的出场车辆信息（carInfo out）
        /// </summary>
        public void ViewMessage_Out(OutPartVO outPart)
        {
            try
            {
                OutPartVO cur = StaticHelper.m_CurOutPart;
                // The fields are refreshed only when no exit vehicle is current or the plate
                // matches. This method never makes the vehicle current. The message line is always
                // rewritten and trimmed so that empty parts leave no stray spaces.
                if (cur == null || cur.m_Car.m_CarNo.Equals(outPart.m_Car.m_CarNo))
                {
                    lblCarNumInfo.Text = outPart.m_Car.m_CarNo;
                    if (outPart.m_Car.m_CarType != null)
                        SelectCarType(outPart.m_Car.m_CarType.m_ID, outPart.m_Car.m_CarType.m_Name);
                    lblInTimeInfo.Text = outPart.m_InTime != DateTime.MinValue ? outPart.m_InTime.ToString("yyyy-MM-dd HH:mm:ss") : "";
                    lblOutTimeInfo.Text = outPart.m_OutTime.ToString("yyyy-MM-dd HH:mm:ss");
                    lblParkingTimeInfo.Text = outPart.m_InTime != DateTime.MinValue ? StaticHelper.TimeStr(outPart.m_InTime, outPart.m_OutTime) : "";
                }
                lblOutMessage.Text = (outPart.m_Car.m_CarNo + " " + StaticHelper.CheckType(outPart.m_EventType) + " " + outPart.m_EventDesc).Trim();
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 收费放行（F6）：checkoutOk、开闸、打印小票；无入场记录时请平台修正收费（manualCorrectCharge）
        /// </summary>
        public void btnSure_Click(object sender, EventArgs e)
        {
            try
            {
                OutPartVO outPart = StaticHelper.m_CurOutPart;
                if (outPart == null)
                    return;
                LoginDeviceVO dev = outPart.m_OutDevice;
                string devIp = dev != null ? dev.m_Device.szIP : "";
                string channelId = dev != null ? dev.m_Cannel.m_ChannelID : "";
                // Correction branch: with no charge but a no-record warning, this asks the
                // platform for a corrected charge instead of releasing. The vehicle stays current
                // and the gate stays shut. m_NoRecord is cleared, so the buttons disable until a
                // charge arrives.
                if (!m_HasCharge)
                {
                    if (!m_NoRecord)
                        return;
                    ManualCorrectChargeJSon correct = new ManualCorrectChargeJSon();
                    correct.carNumber = outPart.m_Car.m_CarNo;
                    correct.devIp = devIp;
                    correct.isManual = true;
                    correct.manualId = "";
                    correct.channelId = channelId;
                    correct.photoPath = "";
                    AllWebSocketFunctions.ManualCorrectCharge_JSon(correct, MethodBase.GetCurrentMethod().DeclaringType.Name);
                    NoteOperation.WriteNote("操作", "修正收费:" + correct.carNumber, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                    m_NoRecord = false;
                    SetOutButtons();
                    return;
                }
                // The amount is computed once and reused for the request, the log, the LED text
                // and the receipt, so all of them show the same figure.
                double actual = ActualMoney();
                CarOutPartSureInfoJSon sure = new CarOutPartSureInfoJSon();
                sure.carNumber = outPart.m_Car.m_CarNo;
                sure.carTypeId = m_CarTypeId;
                sure.checkinTime = m_CheckinTime;
                sure.checkoutTime = m_CheckoutTime;
                sure.parkingMeterId = m_ParkingMeterId;
                sure.lastCheckinTime = m_LastTime;
                sure.receivableAmount = m_Receivable;
                // discountAmount and amountDiscount both carry the platform discount plus the shop
                // discount. isDiscount is true when the platform flagged a discount or a shop
                // ticket was chosen.
                sure.discountAmount = m_Discount + m_ShopDiscount;
                sure.amountDiscount = m_Discount + m_ShopDiscount;
                sure.receiveAmount = actual;
                sure.isDiscount = m_IsDiscount || m_Ticket != null;
                sure.haveFees = m_HaveFees;
                sure.devIp = devIp;
                sure.channelId = channelId;
                sure.ticketRecord = m_Ticket;
                AllWebSocketFunctions.checkoutOk_JSon(sure, MethodBase.GetCurrentMethod().DeclaringType.Name);
                NoteOperation.WriteNote("操作", "收费放行:" + sure.carNumber + "," + actual, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.OperNoteUpLoad_JSon(new OperationNoteVO(StaticHelper.m_Manager, "收费放行:" + sure.carNumber + "," + actual), MethodBase.GetCurrentMethod().DeclaringType.Name);
                // The gate opens after checkoutOk is sent. The vehicle finishes whatever OpenGate
                // returns, including false when there is no device.
                OpenGate(dev, sure.carNumber + " " + Money(actual));
                // The receipt is printed before OutPartFinish because it reads the time labels and
                // money fields that ClearOutPanel empties. Printing happens only while the option
                // is shown and ticked.
                if (chkPrint.Visible && chkPrint.Checked)
                    PrintReceipt(outPart, actual);
                OutPartFinish();
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 免费放行（F5）：checkouFree；无入场记录时 manualCorrectFree；开闸
        /// </summary>
        public void btnFree_Click(object sender, EventArgs e)
        {
            try
            {
                OutPartVO outPart = StaticHelper.m_CurOutPart;
                // Returns unless a charge or a no-record warning exists. A charge sends
                // CheckouFree with its meter id; otherwise ManualCorrectFree asks the platform to
                // release a vehicle that has no entry record. Both paths then log, open the gate
                // with the plate on the LED and finish the vehicle.
                if (outPart == null || !(m_HasCharge || m_NoRecord))
                    return;
                LoginDeviceVO dev = outPart.m_OutDevice;
                string devIp = dev != null ? dev.m_Device.szIP : "";
                if (m_HasCharge)
                {
                    CheckouFreeJSon free = new CheckouFreeJSon();
                    free.parkingMeterId = m_ParkingMeterId;
                    free.carNumber = outPart.m_Car.m_CarNo;
                    free.carTypeId = m_CarTypeId;
                    free.photoPath = m_PhotoPath;
                    free.devIp = devIp;
                    AllWebSocketFunctions.CheckouFree_JSon(free, MethodBase.GetCurrentMethod().DeclaringType.Name);
                }
                else
                {
                    ManualCorrectFreeJSon free = new ManualCorrectFreeJSon();
                    free.channelId = dev != null ? dev.m_Cannel.m_ChannelID : "";
                    free.carNumber = outPart.m_Car.m_CarNo;
                    free.isManual = true;
                    free.manualId = "";
                    free.photoPath = "";
                    free.devIp = devIp;
                    AllWebSocketFunctions.ManualCorrectFree_JSon(free, MethodBase.GetCurrentMethod().DeclaringType.Name);
                }
                NoteOperation.WriteNote("操作", "免费放行:" + outPart.m_Car.m_CarNo, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.OperNoteUpLoad_JSon(new OperationNoteVO(StaticHelper.m_Manager, "免费放行:" + outPart.m_Car.m_CarNo), MethodBase.GetCurrentMethod().DeclaringType.Name);
                OpenGate(dev, outPart.m_Car.m_CarNo);
                OutPartFinish();
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 取消出场：checkoutCancel，不开闸，车辆仍在场
        /// </summary>
        private void btnCancelOut_Click(object sender, EventArgs e)
        {
            try
            {
                OutPartVO outPart = StaticHelper.m_CurOutPart;
                if (outPart == null)
                    return;
                // The cancel request is sent only when a charge record id exists. Before any
                // charge, the vehicle is simply dropped locally. No gate opens, and the next
                // queued vehicle takes over.
                if (!string.IsNullOrEmpty(m_ParkingMeterId))
                {
                    PartOutCannelJSon cannel = new PartOutCannelJSon();
                    cannel.parkingMeterId = m_ParkingMeterId;
                    AllWebSocketFunctions.checkoutCancel_JSon(cannel, MethodBase.GetCurrentMethod().DeclaringType.Name);
                }
                NoteOperation.WriteNote("操作", "取消出场:" + outPart.m_Car.m_CarNo, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.OperNoteUpLoad_JSon(new OperationNoteVO(StaticHelper.m_Manager, "取消出场:" + outPart.m_Car.m_CarNo), MethodBase.GetCurrentMethod().DeclaringType.Name);
                OutPartFinish();
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 无入场记录：查在场车辆修正
        /// </summary>
        private void btnCorrectOut_Click(object sender, EventArgs e)
        {
            // Opens the in-car search with the exit plate and exit device. This is the same
            // control the entry side opens for check messages.
            OutPartVO outPart = StaticHelper.m_CurOutPart;
            if (outPart != null)
                ucInPartSearchCar.Open(outPart.m_Car.m_CarNo, outPart.m_OutDevice);
        }

        /// <summary>
        /// 车型（StaticHelper.m_CarTypes）
        /// </summary>
        private void LoadCarType()
        {
            // StaticHelper.m_CarTypes is copied so that types added by SelectCarType stay local.
            // Combo item i always corresponds to m_LstCarType[i]. The current exit vehicle's type
            // is reselected after the refill.
            m_LstCarType = new List<CarTypeVO>(StaticHelper.m_CarTypes);
            cmbCarType.Items.Clear();
            foreach (CarTypeVO carType in m_LstCarType)
                cmbCarType.Items.Add(carType.m_Name);
            if (StaticHelper.m_CurOutPart != null && StaticHelper.m_CurOutPart.m_Car.m_CarType != null)
                SelectCarType(StaticHelper.m_CurOutPart.m_Car.m_CarType.m_ID, StaticHelper.m_CurOutPart.m_Car.m_CarType.m_Name);
        }

        /// <summary>
        /// A count that differs from StaticHelper.m_CarTypes triggers a reload, so a type appended
        /// earlier is dropped on the next call. An id not in the list is appended under its name;
        /// with types A and B, id C named Truck becomes index 2. An unknown id without a name sets
        /// index -1, which clears the selection.
        /// </summary>
        private void SelectCarType(string carTypeId, string carTypeName)
        {
            if (m_LstCarType.Count != StaticHelper.m_CarTypes.Count)
                LoadCarType();
            int index = m_LstCarType.FindIndex(c => c.m_ID.Equals(carTypeId));
            if (index < 0 && !string.IsNullOrEmpty(carTypeName))
            {
                CarTypeVO carType = new CarTypeVO();
                carType.m_ID = carTypeId ?? "";
                carType.m_Name = carTypeName;
                m_LstCarType.Add(carType);
                cmbCarType.Items.Add(carTypeName);
                index = m_LstCarType.Count - 1;
            }
            cmbCarType.SelectedIndex = index;
        }

        /// <summary>
        /// 更换车型（changeCarType），平台重新计费
        /// </summary>
        private void cmbCarType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try
            {
                OutPartVO outPart = StaticHelper.m_CurOutPart;
                // Runs only for operator choices while a charge is shown. Choosing the type
                // already charged sends nothing. The new amounts arrive later through
                // ChangeCarTypeReturn, and until then the display keeps the old figures.
                if (outPart == null || !m_HasCharge || cmbCarType.SelectedIndex < 0)
                    return;
                CarTypeVO carType = m_LstCarType[cmbCarType.SelectedIndex];
                if (carType.m_ID.Equals(m_CarTypeId))
                    return;
                ChangeCarTypeJSon change = new ChangeCarTypeJSon();
                change.carNumber = outPart.m_Car.m_CarNo;
                change.devIp = outPart.m_OutDevice != null ? outPart.m_OutDevice.m_Device.szIP : "";
                change.photoPath = m_PhotoPath;
                change.parkingMeterId = m_ParkingMeterId;
                change.manualId = "";
                change.isManual = true;
                change.carTypeId = carType.m_ID;
                change.channelId = outPart.m_OutDevice != null ? outPart.m_OutDevice.m_Cannel.m_ChannelID : "";
                AllWebSocketFunctions.ChangeCarType_JSon(change, MethodBase.GetCurrentMethod().DeclaringType.Name);
                NoteOperation.WriteNote("操作", "更换车型:" + change.carNumber + "," + carType.m_Name, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.OperNoteUpLoad_JSon(new OperationNoteVO(StaticHelper.m_Manager, "更换车型:" + change.carNumber + "," + carType.m_Name), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 更换车型的结果（changeCarType 回复）：新车型与金额
        /// </summary>
        public void ChangeCarTypeReturn(ChangeCarTypeReturnJSon data)
        {
            try
            {
                // The reply is ignored when no charge is shown, or when it carries a different
                // non-empty parkingMeterId, so a reply for an earlier record cannot overwrite the
                // current one. An empty id is accepted.
                if (!m_HasCharge || (!string.IsNullOrEmpty(data.parkingMeterId) && !data.parkingMeterId.Equals(m_ParkingMeterId)))
                    return;
                m_CarTypeId = data.carTypeId;
                if (StaticHelper.m_CurOutPart != null)
                {
                    StaticHelper.m_CurOutPart.m_Car.m_CarType = new CarTypeVO();
                    StaticHelper.m_CurOutPart.m_Car.m_CarType.m_ID = data.carTypeId;
                    StaticHelper.m_CurOutPart.m_Car.m_CarType.m_Name = data.carTypeName;
                }
                SelectCarType(data.carTypeId, data.carTypeName);
                m_Receivable = data.amountReceivable != 0 ? data.amountReceivable : data.amountReceiveble;
                m_Discount = data.amountDiscount;
                // haveFees arrives as text here, and an unparsable value keeps the previous
                // m_HaveFees. Shop discount and payment state are untouched, so ShowMoney still
                // applies them.
                double haveFees;
                if (double.TryParse(data.haveFees, out haveFees))
                    m_HaveFees = haveFees;
                ShowMoney();
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 免费时间（freeTime）
        /// </summary>
        private void btnFreeTime_Click(object sender, EventArgs e)
        {
            // The NumericUpDown allows whole minutes from 0 to 100000, and its value is cast to
            // int.
            SendFreeTime((int)numFreeTime.Value);
        }

        /// <summary>
        /// Used by both the free-time button and time-type shop discounts. It only sends the
        /// request; the amounts change when the platform answers through TimeFreeMoneyReturm. With
        /// no current vehicle or no charge, nothing is sent.
        /// </summary>
        private void SendFreeTime(int minutes)
        {
            try
            {
                OutPartVO outPart = StaticHelper.m_CurOutPart;
                if (outPart == null || !m_HasCharge)
                    return;
                FreeTimeJSon free = new FreeTimeJSon();
                free.carNumber = outPart.m_Car.m_CarNo;
                free.photoPath = m_PhotoPath;
                free.devIp = outPart.m_OutDevice != null ? outPart.m_OutDevice.m_Device.szIP : "";
                free.parkingMeterId = m_ParkingMeterId;
                free.freeTime = minutes;
                free.carTypeId = m_CarTypeId;
                free.isManual = true;
                free.manualId = "";
                free.checkinTime = m_CheckinTime;
                free.checkoutTime = m_CheckoutTime;
                free.channelId = outPart.m_OutDevice != null ? outPart.m_OutDevice.m_Cannel.m_ChannelID : "";
                AllWebSocketFunctions.FreeTime_JSon(free, "UCMainView");
                NoteOperation.WriteNote("操作", "免费时间:" + free.carNumber + "," + minutes, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 免费时间的结果（freeMinutes）：新的应收与优惠
        /// </summary>
        public void TimeFreeMoneyReturm(FreeTimeReturnJSon data)
        {
            try
            {
                // Uses the same record filter as ChangeCarTypeReturn. Here haveFees is numeric and
                // always replaces m_HaveFees, and the car type changes only when the reply names
                // one.
                if (!m_HasCharge || (!string.IsNullOrEmpty(data.parkingMeterId) && !data.parkingMeterId.Equals(m_ParkingMeterId)))
                    return;
                m_Receivable = data.amountReceivable != 0 ? data.amountReceivable : data.amountReceiveble;
                m_Discount = data.amountDiscount;
                m_HaveFees = data.haveFees;
                if (!string.IsNullOrEmpty(data.carTypeId))
                {
                    m_CarTypeId = data.carTypeId;
                    SelectCarType(data.carTypeId, data.carTypeName);
                }
                ShowMoney();
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 商家优惠（StaticHelper.m_LstDiscount，discountInfo/shopInfo 推送后重载）
        /// </summary>
        public void LoadShopDiscount()
        {
            try
            {
                // m_LstShopDiscount is built in the same order as the combo items after the
                // leading no-discount entry, so combo index k maps to m_LstShopDiscount[k - 1]. A
                // shop with a null discount list adds nothing.
                m_LstShopDiscount.Clear();
                cmbDiscount.Items.Clear();
                cmbDiscount.Items.Add(StaticHelper.GetText("noDiscount") ?? "");
                foreach (DiscountInfoJSon shop in StaticHelper.m_LstDiscount)
                {
                    if (shop.discount == null)
                        continue;
                    foreach (DiscountMessageJSon discount in shop.discount)
                    {
                        m_LstShopDiscount.Add(new KeyValuePair<DiscountInfoJSon, DiscountMessageJSon>(shop, discount));
                        cmbDiscount.Items.Add(shop.shopName + " - " + discount.discountName);
                    }
                }
                // Reloading always drops the current selection. The shop discount and ticket are
                // cleared and, while a charge is shown, the amounts are redrawn without them.
                cmbDiscount.SelectedIndex = 0;
                m_ShopDiscount = 0;
                m_Ticket = null;
                if (m_HasCharge)
                    ShowMoney();
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 选择商家优惠：优惠时间（类型 2）请平台按免费时间重算，其余按金额从应收中扣除
        /// </summary>
        private void cmbDiscount_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // With shop A offering discounts X and Y, the items are no-discount, A - X and A - Y,
            // so choosing A - Y gives index 1 here. Choosing no-discount gives -1 and leaves no
            // ticket.
            int index = cmbDiscount.SelectedIndex - 1;
            // Records, before m_Ticket is replaced, whether the previous choice was a time-type
            // discount that the platform has already applied.
            bool leaveTime = m_Ticket != null && m_LstShopDiscount.Exists(d => d.Value.discountId == m_Ticket.discountStrategyId && d.Value.discountType == E_DiscountType.E_DiscountTime);
            m_ShopDiscount = 0;
            m_Ticket = null;
            if (index >= 0 && index < m_LstShopDiscount.Count)
            {
                DiscountInfoJSon shop = m_LstShopDiscount[index].Key;
                DiscountMessageJSon discount = m_LstShopDiscount[index].Value;
                m_Ticket = new TicketRecordJSon();
                m_Ticket.shopId = shop.shopId;
                m_Ticket.ticketNumber = "";
                m_Ticket.discountStrategyId = discount.discountId;
                double value;
                // content is parsed as a number, and unparsable text yields 0. A time type sends
                // its value as free minutes, so "30" requests 30 minutes, and this cancels the
                // undo below. Any other type subtracts the value as money, so "5" takes 5 off the
                // actual amount.
                double.TryParse(discount.content, out value);
                if (discount.discountType == E_DiscountType.E_DiscountTime)
                {
                    SendFreeTime((int)value);
                    leaveTime = false;
                }
                else
                    m_ShopDiscount = value;
            }
            // 离开优惠时间：按免费时长框重算，不含该优惠
            if (leaveTime)
                SendFreeTime((int)numFreeTime.Value);
            // Money discounts show at once. Time discounts change the amounts only when the
            // free-time reply arrives.
            ShowMoney();
        }

        /// <summary>
        /// 折扣控制（m_ConsDiscount）显示或隐藏商家优惠
        /// </summary>
        public void EventPlanning()
        {
            // The shop discount row is hidden when there is no booth. Hiding it does not reset a
            // discount already selected.
            bool show = StaticHelper.m_Watchhouse != null && StaticHelper.m_Watchhouse.m_ConsDiscount;
            lblShopDiscount.Visible = cmbDiscount.Visible = show;
        }

        /// <summary>
        /// 小票（m_PringReceipts）显示或隐藏打印选项
        /// </summary>
        public void OpenPrint()
        {
            // btnSure_Click prints only while this checkbox is visible and checked, so turning
            // m_PringReceipts off stops printing even if the box was ticked.
            chkPrint.Visible = StaticHelper.m_Watchhouse != null && StaticHelper.m_Watchhouse.m_PringReceipts;
        }

        /// <summary>
        /// 微信支付（m_WeChatPay 为 1）显示支付状态
        /// </summary>
        public void changeWeixinPayImg(bool isShow)
        {
            // Only the visibility is set here; the text comes from MoneyState and ClearOutPanel.
            lblWeixinPay.Visible = isShow;
        }

        /// <summary>
        /// 支付状态（isWechatPay 回复）：1 为已支付，实收为 0
        /// </summary>
        public void MoneyState(int state)
        {
            try
            {
                // A payment counts only while a charge is shown, and ClearOutPanel resets it for
                // the next vehicle. Any state other than 1 shows the unpaid caption. With
                // receivable 20 and state 1, the actual amount shows 0.00.
                m_Paid = state == 1 && m_HasCharge;
                lblWeixinPay.Text = StaticHelper.GetText(state == 1 ? "wechatPaid" : "wechatUnpaid");
                if (m_HasCharge)
                    ShowMoney();
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 打印收费小票
        /// </summary>
        private void PrintReceipt(OutPartVO outPart, double actual)
        {
            try
            {
                // The lines are captured now, while the labels still hold this vehicle's data, so
                // the print handler does not depend on the panel state after OutPartFinish.
                List<string> lines = new List<string>();
                lines.Add(StaticHelper.m_Watchhouse != null ? StaticHelper.m_Watchhouse.m_Name : "");
                lines.Add(StaticHelper.GetText("lblCarNum") + outPart.m_Car.m_CarNo);
                lines.Add(StaticHelper.GetText("lblInTime") + lblInTimeInfo.Text);
                lines.Add(StaticHelper.GetText("lblOutTime") + lblOutTimeInfo.Text);
                lines.Add(StaticHelper.GetText("lblParkingTime") + lblParkingTimeInfo.Text);
                lines.Add(StaticHelper.GetText("colReceivable") + Money(m_Receivable));
                lines.Add(StaticHelper.GetText("colDiscount") + Money(m_Discount + m_ShopDiscount));
                lines.Add(StaticHelper.GetText("lblActualMoney") + Money(actual));
                lines.Add(StaticHelper.GetText("lblManager") + (StaticHelper.m_Manager != null ? StaticHelper.m_Manager.m_Name : ""));
                lines.Add(StaticHelper.getCurTime().ToString("yyyy-MM-dd HH:mm:ss"));
                PrintDocument document = new PrintDocument();
                document.PrintPage += (s, ev) =>
                {
                    float y = 10;
                    using (Font font = new Font("宋体", 10F))
                    {
                        foreach (string line in lines)
                        {
                            ev.Graphics.DrawString(line, font, Brushes.Black, 10, y);
                            y += 20;
                        }
                    }
                };
                document.Print();
            }
            catch (Exception ex)
            {
                // Printing errors are logged under their own label and stay inside this method, so
                // btnSure_Click still finishes the vehicle.
                NoteOperation.WriteNote("异常", "打印小票：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("打印小票:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }
        #endregion
    }
}
