namespace CyriNex
{
    partial class UCView
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.picOpenCloseView = new System.Windows.Forms.PictureBox();
            this.picHandOpen = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picOpenCloseView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picHandOpen)).BeginInit();
            this.SuspendLayout();
            // 
            // picOpenCloseView
            // 
            this.picOpenCloseView.BackColor = System.Drawing.Color.Transparent;
            this.picOpenCloseView.BackgroundImage = global::CyriNex.Properties.Resources.OpenView;
            this.picOpenCloseView.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.picOpenCloseView.Location = new System.Drawing.Point(35, 113);
            this.picOpenCloseView.Name = "picOpenCloseView";
            this.picOpenCloseView.Size = new System.Drawing.Size(34, 20);
            this.picOpenCloseView.TabIndex = 1;
            this.picOpenCloseView.TabStop = false;
            this.picOpenCloseView.Visible = false;
            this.picOpenCloseView.BackgroundImageChanged += new System.EventHandler(this.picOpenCloseView_BackgroundImageChanged);
            this.picOpenCloseView.Click += new System.EventHandler(this.picOpenCloseView_Click);
            // 
            // picHandOpen
            // 
            this.picHandOpen.BackColor = System.Drawing.Color.Transparent;
            this.picHandOpen.BackgroundImage = global::CyriNex.Properties.Resources.handOpen;
            this.picHandOpen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.picHandOpen.Location = new System.Drawing.Point(3, 111);
            this.picHandOpen.Name = "picHandOpen";
            this.picHandOpen.Size = new System.Drawing.Size(26, 24);
            this.picHandOpen.TabIndex = 0;
            this.picHandOpen.TabStop = false;
            this.picHandOpen.Click += new System.EventHandler(this.picHandOpen_Click);
            // 
            // UCView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.picOpenCloseView);
            this.Controls.Add(this.picHandOpen);
            this.DoubleBuffered = true;
            this.Name = "UCView";
            this.Size = new System.Drawing.Size(243, 138);
            this.Load += new System.EventHandler(this.UCView_Load);
            this.SizeChanged += new System.EventHandler(this.UCView_SizeChanged);
            this.MouseEnter += new System.EventHandler(this.UCView_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.UCView_MouseLeave);
            ((System.ComponentModel.ISupportInitialize)(this.picOpenCloseView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picHandOpen)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        public System.Windows.Forms.PictureBox picHandOpen;
        public System.Windows.Forms.PictureBox picOpenCloseView;
        public System.Windows.Forms.ToolTip toolTip;
    }
}
