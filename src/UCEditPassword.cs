/*
 * Hosts the password editor in a fixed dark frame with a title, a close picture and a confirm
 * button, and wires their clicks to the editor and to the main form. InitPage must run each time
 * the dialog is shown: it loads the texts, resets the editor, then places the button under the
 * editor, whose height can change with font scaling. Confirming only starts the upload. Closing by
 * the picture is handed to the main form under E_WinType.e_EditPassword.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Model;

namespace CyriNex
{
    /// <summary>
    /// 修改密码对话框（内含密码修改界面 UCPasswordEdit）
    /// </summary>
    public class UCEditPassword : UserControl
    {
        /// <summary>
        /// 密码修改界面（AllWebSocketFunctions 收到 modifyPassWord 后调用其 EditPassword）
        /// </summary>
        public UCPasswordEdit ucPasswordEdit = new UCPasswordEdit();

        private Label lblEditPassword = new Label();
        private PictureBox picClose = new PictureBox();
        private Button btnSure = new Button();

        public UCEditPassword()
        {
            // Starting size only; InitPage recomputes the height from the editor's real bottom.
            this.Size = new Size(400, 240);
            this.BackColor = Color.FromArgb(40, 40, 40);
            this.BorderStyle = BorderStyle.FixedSingle;

            lblEditPassword.Bounds = new Rectangle(16, 8, 300, 26);
            lblEditPassword.ForeColor = Color.White;
            lblEditPassword.Font = new Font("宋体", 14F, FontStyle.Bold);

            picClose.Image = Properties.Resources.CloseWhite;
            picClose.SizeMode = PictureBoxSizeMode.Zoom;
            // At x 370 and 24 wide, the close picture ends at 394, inside the 400-wide frame.
            picClose.Bounds = new Rectangle(370, 6, 24, 24);
            picClose.Cursor = Cursors.Hand;
            picClose.Click += picClose_Click;

            ucPasswordEdit.Location = new Point(25, 42);

            // Initial place only; InitPage moves the button to sit 10 pixels under the editor.
            btnSure.Bounds = new Rectangle(140, 190, 120, 34);
            btnSure.FlatStyle = FlatStyle.Flat;
            btnSure.BackColor = Color.FromArgb(122, 193, 67);
            btnSure.ForeColor = Color.White;
            btnSure.Font = new Font("宋体", 12F);
            btnSure.Click += btnSure_Click;

            this.Controls.AddRange(new Control[] { lblEditPassword, picClose, ucPasswordEdit, btnSure });
        }

        /// <summary>
        /// 打开时初始化（当前管理员、界面文字）
        /// </summary>
        public void InitPage()
        {
            try
            {
                lblEditPassword.Text = StaticHelper.GetText("lblEditPassword");
                btnSure.Text = StaticHelper.GetText("btnSure");
                ucPasswordEdit.Globalization();
                ucPasswordEdit.InitPage();
                // Runs after the editor's own InitPage; the close handler makes the same call on
                // the editor.
                StaticHelper.ConcealException(ucPasswordEdit);
                // 按密码界面实际大小（字体缩放后）放置确认按钮
                btnSure.Top = ucPasswordEdit.Bottom + 10;
                // Example: an editor 140 high at top 42 ends at 182, so the button spans 192 to
                // 226 and the frame becomes 242 high.
                this.Height = btnSure.Bottom + 16;
            }
            catch (Exception ex)
            {
                // Failures are written to the local note and also uploaded to the platform; the
                // dialog keeps whatever layout it already had.
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 确认修改（Enter）：校验后上传，平台回复 modifyPassWord 后由 UCPasswordEdit.EditPassword 关闭
        /// </summary>
        public void btnSure_Click(object sender, EventArgs e)
        {
            ucPasswordEdit.UploadPassword();
        }

        /// <summary>
        /// 关闭（Esc）
        /// </summary>
        public void picClose_Click(object sender, EventArgs e)
        {
            try
            {
                StaticHelper.ConcealException(ucPasswordEdit);
                // The editor's tips are concealed first, then the main form is asked to close this
                // window by its type, so the frame never removes itself.
                StaticHelper.m_FrmMain.ForbiddenMainWinCloseOtherWin(E_WinType.e_EditPassword);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }
    }
}
