/*
 * Fixed-size dark confirmation panel for leaving the program. Cancel, through the button or the
 * close picture, asks the main form to close this panel via ForbiddenMainWinCloseOtherWin with
 * e_Close. Logout records the action, sends a logout for the current manager and then shuts the
 * program down. Captions are reloaded on every visibility change, so the panel picks up the
 * current language each time it appears.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Model;

namespace CyriNex
{
    /// <summary>
    /// 退出系统确认框（取消或注销退出）
    /// </summary>
    public class UCClose : UserControl
    {
        private Label lblCloseInfo = new Label();
        private PictureBox picClose = new PictureBox();
        private Button btnLogout = new Button();
        private Button btnCannel = new Button();

        public UCClose()
        {
            // Layout is absolute: every control is placed by Bounds inside this 360 by 170 area,
            // so changing the size means moving the bounds as well.
            this.Size = new Size(360, 170);
            this.BackColor = Color.FromArgb(40, 40, 40);
            this.BorderStyle = BorderStyle.FixedSingle;

            picClose.Image = Properties.Resources.CloseWhite;
            picClose.SizeMode = PictureBoxSizeMode.Zoom;
            // A 24 pixel icon at x 330 ends at 354, just inside the 360 wide panel's top-right
            // corner.
            picClose.Bounds = new Rectangle(330, 6, 24, 24);
            picClose.Cursor = Cursors.Hand;
            // Clicking the close picture behaves exactly like cancel.
            picClose.Click += btnCannel_Click;

            lblCloseInfo.Bounds = new Rectangle(16, 32, 328, 84);
            lblCloseInfo.ForeColor = Color.White;
            lblCloseInfo.Font = new Font("宋体", 14F);
            lblCloseInfo.TextAlign = ContentAlignment.MiddleCenter;

            btnLogout.Bounds = new Rectangle(50, 124, 120, 34);
            btnLogout.BackColor = Color.FromArgb(122, 193, 67);
            btnLogout.Click += btnLogout_Click;

            btnCannel.Bounds = new Rectangle(190, 124, 120, 34);
            btnCannel.BackColor = Color.FromArgb(90, 90, 90);
            btnCannel.Click += btnCannel_Click;

            foreach (Button btn in new Button[] { btnLogout, btnCannel })
            {
                btn.FlatStyle = FlatStyle.Flat;
                btn.ForeColor = Color.White;
                btn.Font = new Font("宋体", 12F);
            }

            this.Controls.AddRange(new Control[] { picClose, lblCloseInfo, btnLogout, btnCannel });
            // VisibleChanged fires when the panel is hidden as well as when it is shown, so
            // captions are refetched both times.
            this.VisibleChanged += (s, e) => Globalization();
        }

        /// <summary>
        /// 界面多语言
        /// </summary>
        public void Globalization()
        {
            lblCloseInfo.Text = StaticHelper.GetText("lblCloseInfo");
            btnLogout.Text = StaticHelper.GetText("btnLogout");
            btnCannel.Text = StaticHelper.GetText("btnCannel");
        }

        /// <summary>
        /// 取消退出（Esc）
        /// </summary>
        public void btnCannel_Click(object sender, EventArgs e)
        {
            try
            {
                // This control does not hide itself. The main form closes it by window type.
                StaticHelper.m_FrmMain.ForbiddenMainWinCloseOtherWin(E_WinType.e_Close);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 注销并退出系统（Enter）
        /// </summary>
        public void btnLogout_Click(object sender, EventArgs e)
        {
            // Soft_Close sits after the try/catch, so the program exits even if logging or
            // building the logout throws. The logout is sent without waiting for any reply.
            try
            {
                NoteOperation.WriteNote("操作", "注销退出系统", MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.OperNoteUpLoad_JSon(new OperationNoteVO(StaticHelper.m_Manager, "注销退出系统:" + MethodBase.GetCurrentMethod().DeclaringType.Name), MethodBase.GetCurrentMethod().DeclaringType.Name);

                //注销信息组建
                WatchhouseLoginInfoJSon data = new WatchhouseLoginInfoJSon();
                data.userName = StaticHelper.m_Manager.m_Name;
                // The logout reuses the credentials stored in StaticHelper.m_Manager, plus the
                // same station identifiers that login and handover send.
                data.passWord = StaticHelper.m_Manager.m_Password;
                data.code = RegeditSetting.Get_RegeditNum();
                data.mac = LocalMessageHelper.GetMacAddress();
                data.parkingAreaId = StaticHelper.m_Watchhouse.m_ParkingAreaId;
                // Passes the class name where UCChangeManager passes its m_Tag.
                AllWebSocketFunctions.csLogout_JSon(data, MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
            //退出程序
            StaticHelper.Soft_Close(false);
        }
    }
}
