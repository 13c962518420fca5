namespace CyriNex
{
	partial class UCLayoutMain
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
        private System.Windows.Forms.ContextMenuStrip cmsLayout;
        private System.Windows.Forms.ToolStripMenuItem tsmi1_1;
        private System.Windows.Forms.ToolStripMenuItem tsmi2_2;
        private System.Windows.Forms.ToolStripMenuItem tsmi3_3;
        private System.Windows.Forms.ToolTip toolTip1;		/// <summary> 
		/// 设计器支持所需的方法 - 不要
		/// 使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.cmsLayout = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmi1_1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi2_2 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi3_3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cmsLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmsLayout
            // 
            this.cmsLayout.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmi1_1,
            this.tsmi2_2,
            this.tsmi3_3});
            this.cmsLayout.Name = "cmsLayout";
            this.cmsLayout.Size = new System.Drawing.Size(96, 70);
            // 
            // tsmi1_1
            // 
            this.tsmi1_1.Image = global::CyriNex.Properties.Resources.Small_1_1;
            this.tsmi1_1.Name = "tsmi1_1";
            this.tsmi1_1.Size = new System.Drawing.Size(95, 22);
            this.tsmi1_1.Text = "1*1";
            this.tsmi1_1.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            // 
            // tsmi2_2
            // 
            this.tsmi2_2.Image = global::CyriNex.Properties.Resources.Small_2_2;
            this.tsmi2_2.Name = "tsmi2_2";
            this.tsmi2_2.Size = new System.Drawing.Size(95, 22);
            this.tsmi2_2.Text = "2*2";
            this.tsmi2_2.Click += new System.EventHandler(this.toolStripMenuItem3_Click);
            // 
            // tsmi3_3
            // 
            this.tsmi3_3.Image = global::CyriNex.Properties.Resources.Small_3_3;
            this.tsmi3_3.Name = "tsmi3_3";
            this.tsmi3_3.Size = new System.Drawing.Size(95, 22);
            this.tsmi3_3.Text = "3*3";
            this.tsmi3_3.Click += new System.EventHandler(this.toolStripMenuItem4_Click);
            // 
            // UCLayoutMain
            // 
            this.BackColor = System.Drawing.Color.Transparent;
            this.ContextMenuStrip = this.cmsLayout;
            this.DoubleBuffered = true;
            this.Name = "UCLayoutMain";
            this.Size = new System.Drawing.Size(30, 30);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlHead_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlHead_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlHead_MouseUp);
            this.cmsLayout.ResumeLayout(false);
            this.ResumeLayout(false);

            this.BackgroundImage = CyriNex.Properties.Resources.LayoutMain;
            this.Size = CyriNex.Properties.Resources.LayoutMain.Size;
            System.Drawing.Drawing2D.GraphicsPath FormPath = new System.Drawing.Drawing2D.GraphicsPath();
            FormPath.AddEllipse(new System.Drawing.Rectangle(0, 0, this.Width, this.Height));
            this.Region = new System.Drawing.Region(FormPath);
            FormPath.Dispose();
            this.toolTip1.SetToolTip(this, StaticHelper.GetText("rightKeyLayout"));

		}
		#endregion
	}
}
