using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace CyriNex
{
    /// <summary>
    /// 程序关闭等待窗口
    /// </summary>
    public class FrmCloseWaiting : Form
    {
        public FrmCloseWaiting()
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ClientSize = new Size(320, 90);
            this.BackColor = Color.FromArgb(40, 40, 40);
            this.ShowInTaskbar = false;
            this.TopMost = true;

            PictureBox picWaitting = new PictureBox();
            picWaitting.Image = Properties.Resources.waitting;
            picWaitting.SizeMode = PictureBoxSizeMode.Zoom;
            picWaitting.Bounds = new Rectangle(16, 21, 48, 48);

            Label lblCloseWaiting = new Label();
            lblCloseWaiting.Bounds = new Rectangle(72, 21, 236, 48);
            lblCloseWaiting.ForeColor = Color.White;
            lblCloseWaiting.Font = new Font("宋体", 12F);
            lblCloseWaiting.TextAlign = ContentAlignment.MiddleLeft;
            lblCloseWaiting.Text = StaticHelper.GetText("lblCloseWaiting");

            this.Controls.Add(picWaitting);
            this.Controls.Add(lblCloseWaiting);
        }

        /// <summary>
        /// 关闭过程在界面线程上 Sleep，显示时先处理窗口映射与绘制消息
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {
            base.SetVisibleCore(value);
            for (int i = 0; value && i < 10; i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }
    }
}
