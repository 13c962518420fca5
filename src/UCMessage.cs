/*
 * Shows a text message in a small dark box over its parent and hides it again when the close
 * picture or the OK button is pressed. SetMessageInfo logs the text, stores whether closing should
 * end the program, centers the box and gives it focus. picClose_Click, shared by both controls,
 * moves the box off the parent and hides it. When the stored flag is set, it also calls
 * StaticHelper.Soft_Close(false).
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Model;

namespace CyriNex
{
    /// <summary>
    /// 消息框（FrmLogin、FrmMain 上的提示信息）
    /// </summary>
    public class UCMessage : UserControl
    {
        private Label lblMessage = new Label();
        private PictureBox picClose = new PictureBox();
        private Button btnSure = new Button();

        /// <summary>
        /// 关闭消息后是否关闭程序
        /// </summary>
        private bool isCloseMainForm = false;

        public UCMessage()
        {
            this.Size = new Size(360, 170);
            this.BackColor = Color.FromArgb(40, 40, 40);
            this.BorderStyle = BorderStyle.FixedSingle;

            picClose.Image = Properties.Resources.CloseWhite;
            picClose.SizeMode = PictureBoxSizeMode.Zoom;
            picClose.Bounds = new Rectangle(330, 6, 24, 24);
            picClose.Cursor = Cursors.Hand;
            picClose.Click += picClose_Click;

            lblMessage.Bounds = new Rectangle(16, 32, 328, 84);
            lblMessage.ForeColor = Color.White;
            lblMessage.Font = new Font("宋体", 14F);
            lblMessage.TextAlign = ContentAlignment.MiddleCenter;

            btnSure.Bounds = new Rectangle(120, 124, 120, 34);
            btnSure.FlatStyle = FlatStyle.Flat;
            btnSure.BackColor = Color.FromArgb(122, 193, 67);
            btnSure.ForeColor = Color.White;
            btnSure.Font = new Font("宋体", 12F);
            // The OK button uses the same handler as the close picture, so both end the message
            // the same way.
            btnSure.Click += picClose_Click;

            this.Controls.AddRange(new Control[] { picClose, lblMessage, btnSure });
        }

        /// <summary>
        /// 显示消息
        /// </summary>
        /// <param name="text">消息内容</param>
        /// <param name="isCloseMainForm">关闭消息后是否关闭程序</param>
        public void SetMessageInfo(string text, bool isCloseMainForm)
        {
            try
            {
                // Every message is written to the operation note before it is shown, even if a
                // later step here throws.
                NoteOperation.WriteNote("操作", "消息提示:" + text, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                // The flag is stored per call, so a second message replaces the flag of one still
                // shown.
                this.isCloseMainForm = isCloseMainForm;
                this.lblMessage.Text = text;
                this.btnSure.Text = StaticHelper.GetText("btnSure");
                if (this.Parent != null)
                {
                    // The box is centered on the client area: a 1024 by 768 client puts the 360 by
                    // 170 box at (332, 299). A box with no parent keeps its location.
                    this.Location = new Point((this.Parent.ClientSize.Width - this.Width) / 2, (this.Parent.ClientSize.Height - this.Height) / 2);
                }
                this.Visible = true;
                this.BringToFront();
                // Focus goes to the OK button, so keyboard input lands on it rather than on a
                // control behind the box.
                this.btnSure.Focus();
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 关闭消息框（需要时关闭程序）
        /// </summary>
        public void picClose_Click(object sender, EventArgs e)
        {
            try
            {
                // The box is moved to (-Width, -Height) as well as hidden, so it sits entirely
                // outside the parent's visible area.
                this.Location = new Point(-this.Width, -this.Height);
                this.Visible = false;
                // The flag is checked after hiding, so the box is gone before the program is
                // closed.
                if (isCloseMainForm)
                {
                    StaticHelper.Soft_Close(false);
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }
    }
}
