namespace CyriNex
{
    partial class UCMaxView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCMaxView));
            this.pnlMax = new System.Windows.Forms.PictureBox();
            this.timerPen = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pnlMax)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlMax
            // 
            this.pnlMax.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlMax.BackColor = System.Drawing.Color.Black;
            this.pnlMax.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlMax.Location = new System.Drawing.Point(0, 0);
            this.pnlMax.Name = "pnlMax";
            this.pnlMax.Size = new System.Drawing.Size(472, 369);
            this.pnlMax.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pnlMax.TabIndex = 0;
            this.pnlMax.TabStop = false;
            this.pnlMax.DoubleClick += new System.EventHandler(this.pnlMax_DoubleClick);
            this.pnlMax.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlMax_MouseDown);
            this.pnlMax.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlMax_MouseMove);
            this.pnlMax.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlMax_MouseUp);
            // 
            // timerPen
            // 
            this.timerPen.Interval = 50;
            this.timerPen.Tick += new System.EventHandler(this.timerPen_Tick);
            // 
            // UCMaxView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(472, 369);
            this.Controls.Add(this.pnlMax);
            this.DoubleBuffered = true;
            this.Name = "UCMaxView";
            this.Text = "UCMaxView";
            this.Load += new System.EventHandler(this.UCMaxView_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pnlMax)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.PictureBox pnlMax;
        private System.Windows.Forms.Timer timerPen;
    }
}
