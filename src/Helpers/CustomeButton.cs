using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CyriNex;

namespace Controls_ZHW
{
    /// <summary>
    /// 圆角按钮：r 为圆角半径，SettingBackColor 设置底色与边框色
    /// </summary>
    public class CustomeButton : Button
    {
        #region 成员
        private int m_Radius = 5;
        private Color m_BorderColor = Color.DarkOliveGreen;
        #endregion

        /// <summary>
        /// 圆角半径
        /// </summary>
        public int r
        {
            get
            {
                return m_Radius;
            }
            set
            {
                m_Radius = value;
                SetRoundRegion();
                Invalidate();
            }
        }

        /// <summary>
        /// 设置底色与边框色
        /// </summary>
        public void SettingBackColor(Color backColor, Color borderColor)
        {
            this.BackColor = backColor;
            m_BorderColor = borderColor;
            Invalidate();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            SetRoundRegion();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle rect = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
            using (GraphicsPath path = BitmapRegion.GetRoundPath(rect, m_Radius))
            {
                using (SolidBrush brush = new SolidBrush(this.BackColor))
                {
                    g.FillRectangle(brush, this.ClientRectangle);
                }
                using (Pen pen = new Pen(m_BorderColor))
                {
                    g.DrawPath(pen, path);
                }
            }
            TextRenderer.DrawText(g, this.Text, this.Font, this.ClientRectangle, this.Enabled ? this.ForeColor : SystemColors.GrayText,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
        }

        /// <summary>
        /// 外形设为圆角
        /// </summary>
        private void SetRoundRegion()
        {
            if (this.Width <= 0 || this.Height <= 0)
            {
                return;
            }
            using (GraphicsPath path = BitmapRegion.GetRoundPath(new Rectangle(0, 0, this.Width, this.Height), m_Radius))
            {
                this.Region = new Region(path);
            }
        }
    }
}
