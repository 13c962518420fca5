/*
 * A small bordered label with red text on a pale background, used as an input error tip. It sizes
 * itself to its text, and whenever it gets a parent it moves to the top of that parent's z-order,
 * so the input it describes cannot cover it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CyriNex
{
    /// <summary>
    /// 输入框错误提示（StaticHelper.ShowException 放在出错控件下方，Tag 为该控件）
    /// </summary>
    public class UCException : Label
    {
        public UCException()
        {
            this.AutoSize = true;
            // Padding keeps the text off the border while the label auto-sizes.
            this.Padding = new Padding(4, 2, 4, 2);
            this.BackColor = Color.FromArgb(255, 240, 200);
            this.ForeColor = Color.Red;
            this.BorderStyle = BorderStyle.FixedSingle;
            // 带边框的自动大小标签用 GDI 文本绘制时 Mono 不画文字
            this.UseCompatibleTextRendering = true;
            this.Font = new Font("宋体", 9F);
        }

        /// <summary>
        /// 设置提示内容
        /// </summary>
        public void ShowMessage(string message)
        {
            this.Text = message;
        }

        /// <summary>
        /// 加入父控件后置于最上层，不被输入框挡住
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (this.Parent != null)
                this.BringToFront();
        }
    }
}
