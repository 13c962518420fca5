namespace CyriNex
{
    partial class UCPasswordEdit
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

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblCurMamagerInfo = new System.Windows.Forms.Label();
            this.lblCurManager = new System.Windows.Forms.Label();
            this.lblOldPasswordVerity = new System.Windows.Forms.Label();
            this.txtOldPassword = new System.Windows.Forms.TextBox();
            this.lblOldPassword = new System.Windows.Forms.Label();
            this.lblNewPasswordVerity = new System.Windows.Forms.Label();
            this.txtNewPassword = new System.Windows.Forms.TextBox();
            this.lblNewPassword = new System.Windows.Forms.Label();
            this.lblSurePasswordVerity = new System.Windows.Forms.Label();
            this.txtSurePassword = new System.Windows.Forms.TextBox();
            this.lblSurePassword = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.picPasswordView = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picPasswordView)).BeginInit();
            this.SuspendLayout();
            // 
            // lblCurMamagerInfo
            // 
            this.lblCurMamagerInfo.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblCurMamagerInfo.ForeColor = System.Drawing.Color.White;
            this.lblCurMamagerInfo.Location = new System.Drawing.Point(139, 2);
            this.lblCurMamagerInfo.Name = "lblCurMamagerInfo";
            this.lblCurMamagerInfo.Size = new System.Drawing.Size(137, 22);
            this.lblCurMamagerInfo.TabIndex = 51;
            this.lblCurMamagerInfo.Text = "manager";
            this.lblCurMamagerInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCurManager
            // 
            this.lblCurManager.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblCurManager.ForeColor = System.Drawing.Color.White;
            this.lblCurManager.Location = new System.Drawing.Point(11, 2);
            this.lblCurManager.Name = "lblCurManager";
            this.lblCurManager.Size = new System.Drawing.Size(122, 22);
            this.lblCurManager.TabIndex = 50;
            this.lblCurManager.Text = "当班人员";
            this.lblCurManager.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblOldPasswordVerity
            // 
            this.lblOldPasswordVerity.AutoSize = true;
            this.lblOldPasswordVerity.ForeColor = System.Drawing.Color.Red;
            this.lblOldPasswordVerity.Location = new System.Drawing.Point(322, 35);
            this.lblOldPasswordVerity.Name = "lblOldPasswordVerity";
            this.lblOldPasswordVerity.Size = new System.Drawing.Size(11, 12);
            this.lblOldPasswordVerity.TabIndex = 57;
            this.lblOldPasswordVerity.Text = "*";
            this.lblOldPasswordVerity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtOldPassword
            // 
            this.txtOldPassword.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(53)))), ((int)(((byte)(53)))), ((int)(((byte)(53)))));
            this.txtOldPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtOldPassword.Font = new System.Drawing.Font("宋体", 12F);
            this.txtOldPassword.ForeColor = System.Drawing.Color.White;
            this.txtOldPassword.Location = new System.Drawing.Point(139, 27);
            this.txtOldPassword.MaxLength = 18;
            this.txtOldPassword.Name = "txtOldPassword";
            this.txtOldPassword.PasswordChar = '*';
            this.txtOldPassword.Size = new System.Drawing.Size(175, 26);
            this.txtOldPassword.TabIndex = 55;
            this.txtOldPassword.Click += new System.EventHandler(this.txtOldPassword_Click);
            this.txtOldPassword.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NotNull_KeyPress);
            // 
            // lblOldPassword
            // 
            this.lblOldPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F);
            this.lblOldPassword.ForeColor = System.Drawing.Color.White;
            this.lblOldPassword.Location = new System.Drawing.Point(11, 29);
            this.lblOldPassword.Name = "lblOldPassword";
            this.lblOldPassword.Size = new System.Drawing.Size(122, 22);
            this.lblOldPassword.TabIndex = 56;
            this.lblOldPassword.Text = "旧的密码";
            this.lblOldPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblNewPasswordVerity
            // 
            this.lblNewPasswordVerity.AutoSize = true;
            this.lblNewPasswordVerity.ForeColor = System.Drawing.Color.Red;
            this.lblNewPasswordVerity.Location = new System.Drawing.Point(322, 64);
            this.lblNewPasswordVerity.Name = "lblNewPasswordVerity";
            this.lblNewPasswordVerity.Size = new System.Drawing.Size(11, 12);
            this.lblNewPasswordVerity.TabIndex = 60;
            this.lblNewPasswordVerity.Text = "*";
            this.lblNewPasswordVerity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtNewPassword
            // 
            this.txtNewPassword.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(53)))), ((int)(((byte)(53)))), ((int)(((byte)(53)))));
            this.txtNewPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtNewPassword.Font = new System.Drawing.Font("宋体", 12F);
            this.txtNewPassword.ForeColor = System.Drawing.Color.White;
            this.txtNewPassword.Location = new System.Drawing.Point(139, 56);
            this.txtNewPassword.MaxLength = 18;
            this.txtNewPassword.Name = "txtNewPassword";
            this.txtNewPassword.PasswordChar = '*';
            this.txtNewPassword.Size = new System.Drawing.Size(175, 26);
            this.txtNewPassword.TabIndex = 58;
            this.txtNewPassword.Click += new System.EventHandler(this.txtOldPassword_Click);
            this.txtNewPassword.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NotNull_KeyPress);
            // 
            // lblNewPassword
            // 
            this.lblNewPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F);
            this.lblNewPassword.ForeColor = System.Drawing.Color.White;
            this.lblNewPassword.Location = new System.Drawing.Point(11, 58);
            this.lblNewPassword.Name = "lblNewPassword";
            this.lblNewPassword.Size = new System.Drawing.Size(122, 22);
            this.lblNewPassword.TabIndex = 59;
            this.lblNewPassword.Text = "新的密码";
            this.lblNewPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblSurePasswordVerity
            // 
            this.lblSurePasswordVerity.AutoSize = true;
            this.lblSurePasswordVerity.ForeColor = System.Drawing.Color.Red;
            this.lblSurePasswordVerity.Location = new System.Drawing.Point(322, 93);
            this.lblSurePasswordVerity.Name = "lblSurePasswordVerity";
            this.lblSurePasswordVerity.Size = new System.Drawing.Size(11, 12);
            this.lblSurePasswordVerity.TabIndex = 63;
            this.lblSurePasswordVerity.Text = "*";
            this.lblSurePasswordVerity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtSurePassword
            // 
            this.txtSurePassword.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(53)))), ((int)(((byte)(53)))), ((int)(((byte)(53)))));
            this.txtSurePassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSurePassword.Font = new System.Drawing.Font("宋体", 12F);
            this.txtSurePassword.ForeColor = System.Drawing.Color.White;
            this.txtSurePassword.Location = new System.Drawing.Point(139, 85);
            this.txtSurePassword.MaxLength = 18;
            this.txtSurePassword.Name = "txtSurePassword";
            this.txtSurePassword.PasswordChar = '*';
            this.txtSurePassword.Size = new System.Drawing.Size(175, 26);
            this.txtSurePassword.TabIndex = 61;
            this.txtSurePassword.Click += new System.EventHandler(this.txtOldPassword_Click);
            this.txtSurePassword.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NotNull_KeyPress);
            // 
            // lblSurePassword
            // 
            this.lblSurePassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F);
            this.lblSurePassword.ForeColor = System.Drawing.Color.White;
            this.lblSurePassword.Location = new System.Drawing.Point(11, 87);
            this.lblSurePassword.Name = "lblSurePassword";
            this.lblSurePassword.Size = new System.Drawing.Size(122, 22);
            this.lblSurePassword.TabIndex = 62;
            this.lblSurePassword.Text = "密码确认";
            this.lblSurePassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // timer1
            // 
            this.timer1.Interval = 3000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // picPasswordView
            // 
            this.picPasswordView.BackColor = System.Drawing.Color.Transparent;
            this.picPasswordView.BackgroundImage = global::CyriNex.Properties.Resources.EyeClose;
            this.picPasswordView.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.picPasswordView.Location = new System.Drawing.Point(287, 1);
            this.picPasswordView.Name = "picPasswordView";
            this.picPasswordView.Size = new System.Drawing.Size(27, 25);
            this.picPasswordView.TabIndex = 64;
            this.picPasswordView.TabStop = false;
            this.picPasswordView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picPasswordView_MouseDown);
            this.picPasswordView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picPasswordView_MouseUp);
            // 
            // UCPasswordEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.picPasswordView);
            this.Controls.Add(this.lblSurePasswordVerity);
            this.Controls.Add(this.lblCurMamagerInfo);
            this.Controls.Add(this.lblOldPasswordVerity);
            this.Controls.Add(this.lblNewPasswordVerity);
            this.Controls.Add(this.txtSurePassword);
            this.Controls.Add(this.lblCurManager);
            this.Controls.Add(this.lblOldPassword);
            this.Controls.Add(this.txtOldPassword);
            this.Controls.Add(this.txtNewPassword);
            this.Controls.Add(this.lblSurePassword);
            this.Controls.Add(this.lblNewPassword);
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "UCPasswordEdit";
            this.Size = new System.Drawing.Size(350, 137);
            this.Load += new System.EventHandler(this.UCPasswordEdit_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picPasswordView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblCurMamagerInfo;
        private System.Windows.Forms.Label lblCurManager;
        private System.Windows.Forms.Label lblOldPasswordVerity;
        private System.Windows.Forms.TextBox txtOldPassword;
        private System.Windows.Forms.Label lblOldPassword;
        private System.Windows.Forms.Label lblNewPasswordVerity;
        private System.Windows.Forms.TextBox txtNewPassword;
        private System.Windows.Forms.Label lblNewPassword;
        private System.Windows.Forms.Label lblSurePasswordVerity;
        private System.Windows.Forms.TextBox txtSurePassword;
        private System.Windows.Forms.Label lblSurePassword;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.PictureBox picPasswordView;
    }
}
