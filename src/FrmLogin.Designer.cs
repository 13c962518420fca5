namespace CyriNex {
    partial class FrmLogin {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmLogin));
            this.pnlMain = new System.Windows.Forms.Panel();
            this.picPasswordView = new System.Windows.Forms.PictureBox();
            this.lblRememberInfo = new System.Windows.Forms.Label();
            this.lblWatchhouseInfo = new System.Windows.Forms.Label();
            this.lblWatchhouse = new System.Windows.Forms.Label();
            this.lblLoginTime = new System.Windows.Forms.Label();
            this.chkRememberInfo = new System.Windows.Forms.CheckBox();
            this.cmbLoginName = new System.Windows.Forms.ComboBox();
            this.txtLoginPassword = new System.Windows.Forms.TextBox();
            this.lblLoginPassword = new System.Windows.Forms.Label();
            this.lblLoginUser = new System.Windows.Forms.Label();
            this.lblPasswordVerity = new System.Windows.Forms.Label();
            this.lblUserVerity = new System.Windows.Forms.Label();
            this.lblRegister = new System.Windows.Forms.Label();
            this.picSetting = new System.Windows.Forms.PictureBox();
            this.picClose = new System.Windows.Forms.PictureBox();
            this.cmbLanguage = new System.Windows.Forms.ComboBox();
            this.picAbout = new System.Windows.Forms.PictureBox();
            this.btnLogin = new Controls_ZHW.CustomeButton();
            this.pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPasswordView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSetting)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAbout)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlMain.BackColor = System.Drawing.Color.Transparent;
            this.pnlMain.Controls.Add(this.picPasswordView);
            this.pnlMain.Controls.Add(this.lblRememberInfo);
            this.pnlMain.Controls.Add(this.lblWatchhouseInfo);
            this.pnlMain.Controls.Add(this.lblWatchhouse);
            this.pnlMain.Controls.Add(this.lblLoginTime);
            this.pnlMain.Controls.Add(this.chkRememberInfo);
            this.pnlMain.Controls.Add(this.cmbLoginName);
            this.pnlMain.Controls.Add(this.txtLoginPassword);
            this.pnlMain.Controls.Add(this.lblLoginPassword);
            this.pnlMain.Controls.Add(this.lblLoginUser);
            this.pnlMain.Enabled = false;
            this.pnlMain.Location = new System.Drawing.Point(17, 39);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.pnlMain.Size = new System.Drawing.Size(389, 134);
            this.pnlMain.TabIndex = 2;
            // 
            // picPasswordView
            // 
            this.picPasswordView.BackColor = System.Drawing.Color.Transparent;
            this.picPasswordView.BackgroundImage = global::CyriNex.Properties.Resources.EyeClose;
            this.picPasswordView.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.picPasswordView.Location = new System.Drawing.Point(349, 82);
            this.picPasswordView.Name = "picPasswordView";
            this.picPasswordView.Size = new System.Drawing.Size(27, 25);
            this.picPasswordView.TabIndex = 65;
            this.picPasswordView.TabStop = false;
            this.picPasswordView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picPasswordView_MouseDown);
            this.picPasswordView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picPasswordView_MouseUp);
            // 
            // lblRememberInfo
            // 
            this.lblRememberInfo.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblRememberInfo.ForeColor = System.Drawing.Color.White;
            this.lblRememberInfo.Location = new System.Drawing.Point(273, 114);
            this.lblRememberInfo.Name = "lblRememberInfo";
            this.lblRememberInfo.Size = new System.Drawing.Size(64, 16);
            this.lblRememberInfo.TabIndex = 17;
            this.lblRememberInfo.Text = "记住密码";
            this.lblRememberInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblWatchhouseInfo
            // 
            this.lblWatchhouseInfo.Font = new System.Drawing.Font("宋体", 12F);
            this.lblWatchhouseInfo.ForeColor = System.Drawing.Color.White;
            this.lblWatchhouseInfo.Location = new System.Drawing.Point(168, 22);
            this.lblWatchhouseInfo.Name = "lblWatchhouseInfo";
            this.lblWatchhouseInfo.Size = new System.Drawing.Size(161, 24);
            this.lblWatchhouseInfo.TabIndex = 15;
            this.lblWatchhouseInfo.Text = "岗亭信息";
            this.lblWatchhouseInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblWatchhouse
            // 
            this.lblWatchhouse.Font = new System.Drawing.Font("宋体", 12F);
            this.lblWatchhouse.ForeColor = System.Drawing.Color.White;
            this.lblWatchhouse.Location = new System.Drawing.Point(62, 22);
            this.lblWatchhouse.Name = "lblWatchhouse";
            this.lblWatchhouse.Size = new System.Drawing.Size(99, 24);
            this.lblWatchhouse.TabIndex = 14;
            this.lblWatchhouse.Text = "岗亭信息：";
            this.lblWatchhouse.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblLoginTime
            // 
            this.lblLoginTime.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLoginTime.Font = new System.Drawing.Font("宋体", 9F);
            this.lblLoginTime.ForeColor = System.Drawing.Color.White;
            this.lblLoginTime.Location = new System.Drawing.Point(33, 110);
            this.lblLoginTime.Name = "lblLoginTime";
            this.lblLoginTime.Size = new System.Drawing.Size(221, 24);
            this.lblLoginTime.TabIndex = 13;
            this.lblLoginTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblLoginTime.Visible = false;
            // 
            // chkRememberInfo
            // 
            this.chkRememberInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.chkRememberInfo.AutoSize = true;
            this.chkRememberInfo.Checked = true;
            this.chkRememberInfo.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRememberInfo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkRememberInfo.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.chkRememberInfo.ForeColor = System.Drawing.Color.Black;
            this.chkRememberInfo.Location = new System.Drawing.Point(260, 117);
            this.chkRememberInfo.Name = "chkRememberInfo";
            this.chkRememberInfo.Size = new System.Drawing.Size(12, 11);
            this.chkRememberInfo.TabIndex = 2;
            this.chkRememberInfo.UseVisualStyleBackColor = true;
            // 
            // cmbLoginName
            // 
            this.cmbLoginName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(53)))), ((int)(((byte)(53)))), ((int)(((byte)(53)))));
            this.cmbLoginName.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbLoginName.Font = new System.Drawing.Font("宋体", 12F);
            this.cmbLoginName.ForeColor = System.Drawing.Color.White;
            this.cmbLoginName.FormattingEnabled = true;
            this.cmbLoginName.Location = new System.Drawing.Point(171, 51);
            this.cmbLoginName.Name = "cmbLoginName";
            this.cmbLoginName.Size = new System.Drawing.Size(158, 24);
            this.cmbLoginName.TabIndex = 0;
            this.cmbLoginName.TextChanged += new System.EventHandler(this.cmbLoginName_TextChanged);
            this.cmbLoginName.Click += new System.EventHandler(this.cmbLoginName_Click);
            this.cmbLoginName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbLoginName_KeyPress);
            // 
            // txtLoginPassword
            // 
            this.txtLoginPassword.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(53)))), ((int)(((byte)(53)))), ((int)(((byte)(53)))));
            this.txtLoginPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtLoginPassword.Font = new System.Drawing.Font("宋体", 12F);
            this.txtLoginPassword.ForeColor = System.Drawing.Color.White;
            this.txtLoginPassword.Location = new System.Drawing.Point(171, 82);
            this.txtLoginPassword.Name = "txtLoginPassword";
            this.txtLoginPassword.PasswordChar = '*';
            this.txtLoginPassword.Size = new System.Drawing.Size(158, 26);
            this.txtLoginPassword.TabIndex = 0;
            this.txtLoginPassword.Click += new System.EventHandler(this.cmbLoginName_Click);
            this.txtLoginPassword.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbLoginName_KeyPress);
            // 
            // lblLoginPassword
            // 
            this.lblLoginPassword.Font = new System.Drawing.Font("宋体", 12F);
            this.lblLoginPassword.ForeColor = System.Drawing.Color.White;
            this.lblLoginPassword.Location = new System.Drawing.Point(62, 81);
            this.lblLoginPassword.Name = "lblLoginPassword";
            this.lblLoginPassword.Size = new System.Drawing.Size(99, 24);
            this.lblLoginPassword.TabIndex = 6;
            this.lblLoginPassword.Text = "登录密码：";
            this.lblLoginPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblLoginUser
            // 
            this.lblLoginUser.Font = new System.Drawing.Font("宋体", 12F);
            this.lblLoginUser.ForeColor = System.Drawing.Color.White;
            this.lblLoginUser.Location = new System.Drawing.Point(62, 51);
            this.lblLoginUser.Name = "lblLoginUser";
            this.lblLoginUser.Size = new System.Drawing.Size(99, 24);
            this.lblLoginUser.TabIndex = 6;
            this.lblLoginUser.Text = "登录账户：";
            this.lblLoginUser.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblPasswordVerity
            // 
            this.lblPasswordVerity.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPasswordVerity.AutoSize = true;
            this.lblPasswordVerity.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(66)))), ((int)(((byte)(66)))), ((int)(((byte)(66)))));
            this.lblPasswordVerity.Font = new System.Drawing.Font("宋体", 12F);
            this.lblPasswordVerity.ForeColor = System.Drawing.Color.Red;
            this.lblPasswordVerity.Location = new System.Drawing.Point(349, 127);
            this.lblPasswordVerity.Name = "lblPasswordVerity";
            this.lblPasswordVerity.Size = new System.Drawing.Size(16, 16);
            this.lblPasswordVerity.TabIndex = 12;
            this.lblPasswordVerity.Text = "*";
            // 
            // lblUserVerity
            // 
            this.lblUserVerity.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblUserVerity.AutoSize = true;
            this.lblUserVerity.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(66)))), ((int)(((byte)(66)))), ((int)(((byte)(66)))));
            this.lblUserVerity.Font = new System.Drawing.Font("宋体", 12F);
            this.lblUserVerity.ForeColor = System.Drawing.Color.Red;
            this.lblUserVerity.Location = new System.Drawing.Point(349, 94);
            this.lblUserVerity.Name = "lblUserVerity";
            this.lblUserVerity.Size = new System.Drawing.Size(16, 16);
            this.lblUserVerity.TabIndex = 11;
            this.lblUserVerity.Text = "*";
            // 
            // lblRegister
            // 
            this.lblRegister.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblRegister.BackColor = System.Drawing.Color.Transparent;
            this.lblRegister.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblRegister.Location = new System.Drawing.Point(89, 222);
            this.lblRegister.Name = "lblRegister";
            this.lblRegister.Size = new System.Drawing.Size(242, 20);
            this.lblRegister.TabIndex = 7;
            this.lblRegister.Text = "未注册";
            this.lblRegister.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblRegister.Visible = false;
            this.lblRegister.Click += new System.EventHandler(this.lblRegister_Click);
            // 
            // picSetting
            // 
            this.picSetting.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.picSetting.BackColor = System.Drawing.Color.Transparent;
            this.picSetting.BackgroundImage = global::CyriNex.Properties.Resources.Setting;
            this.picSetting.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.picSetting.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picSetting.Location = new System.Drawing.Point(376, 6);
            this.picSetting.Name = "picSetting";
            this.picSetting.Size = new System.Drawing.Size(14, 14);
            this.picSetting.TabIndex = 6;
            this.picSetting.TabStop = false;
            this.picSetting.Click += new System.EventHandler(this.picSetting_Click);
            // 
            // picClose
            // 
            this.picClose.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.picClose.BackColor = System.Drawing.Color.Transparent;
            this.picClose.BackgroundImage = global::CyriNex.Properties.Resources.CloseWhite;
            this.picClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.picClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picClose.Location = new System.Drawing.Point(394, 7);
            this.picClose.Name = "picClose";
            this.picClose.Size = new System.Drawing.Size(12, 12);
            this.picClose.TabIndex = 0;
            this.picClose.TabStop = false;
            this.picClose.Click += new System.EventHandler(this.picClose_Click);
            // 
            // cmbLanguage
            // 
            this.cmbLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLanguage.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmbLanguage.FormattingEnabled = true;
            this.cmbLanguage.Items.AddRange(new object[] {
            "中文",
            "English",
            "Türkçe",
            "ภาษาไทย",
            "México"});
            this.cmbLanguage.Location = new System.Drawing.Point(346, 221);
            this.cmbLanguage.Name = "cmbLanguage";
            this.cmbLanguage.Size = new System.Drawing.Size(60, 20);
            this.cmbLanguage.TabIndex = 7;
            this.cmbLanguage.Visible = false;
            this.cmbLanguage.SelectedIndexChanged += new System.EventHandler(this.cmbLanguage_SelectedIndexChanged);
            // 
            // picAbout
            // 
            this.picAbout.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.picAbout.BackColor = System.Drawing.Color.Transparent;
            this.picAbout.BackgroundImage = global::CyriNex.Properties.Resources.about_small;
            this.picAbout.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.picAbout.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picAbout.Location = new System.Drawing.Point(357, 6);
            this.picAbout.Name = "picAbout";
            this.picAbout.Size = new System.Drawing.Size(14, 14);
            this.picAbout.TabIndex = 8;
            this.picAbout.TabStop = false;
            this.picAbout.Click += new System.EventHandler(this.picAbout_Click);
            // 
            // btnLogin
            // 
            this.btnLogin.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLogin.BackColor = System.Drawing.Color.White;
            this.btnLogin.FlatAppearance.BorderColor = System.Drawing.Color.DarkOliveGreen;
            this.btnLogin.FlatAppearance.BorderSize = 0;
            this.btnLogin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLogin.Font = new System.Drawing.Font("宋体", 14F);
            this.btnLogin.ForeColor = System.Drawing.Color.DarkOliveGreen;
            this.btnLogin.Location = new System.Drawing.Point(149, 199);
            this.btnLogin.Margin = new System.Windows.Forms.Padding(0);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.r = 5;
            this.btnLogin.Size = new System.Drawing.Size(122, 32);
            this.btnLogin.TabIndex = 3;
            this.btnLogin.Text = "login";
            this.btnLogin.UseVisualStyleBackColor = false;
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            this.btnLogin.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
            this.btnLogin.MouseLeave += new System.EventHandler(this.Control_MouseLeave);
            // 
            // FrmLogin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BackgroundImage = global::CyriNex.Properties.Resources.BackImg;
            this.ClientSize = new System.Drawing.Size(420, 250);
            this.Controls.Add(this.picAbout);
            this.Controls.Add(this.picClose);
            this.Controls.Add(this.picSetting);
            this.Controls.Add(this.cmbLanguage);
            this.Controls.Add(this.lblPasswordVerity);
            this.Controls.Add(this.lblUserVerity);
            this.Controls.Add(this.btnLogin);
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.lblRegister);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmLogin";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FrmLogin";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmLogin_FormClosing);
            this.Load += new System.EventHandler(this.FrmLogin_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlHead_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlHead_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlHead_MouseUp);
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPasswordView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSetting)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAbout)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.PictureBox picClose;
        private Controls_ZHW.CustomeButton btnLogin;
        private System.Windows.Forms.PictureBox picSetting;
        private System.Windows.Forms.ComboBox cmbLoginName;
        private System.Windows.Forms.TextBox txtLoginPassword;
        private System.Windows.Forms.Label lblLoginPassword;
        private System.Windows.Forms.Label lblLoginUser;
        private System.Windows.Forms.CheckBox chkRememberInfo;
        private System.Windows.Forms.Label lblPasswordVerity;
        private System.Windows.Forms.Label lblUserVerity;
        private System.Windows.Forms.Label lblLoginTime;
        private System.Windows.Forms.Label lblWatchhouse;
        private System.Windows.Forms.Label lblWatchhouseInfo;
        private System.Windows.Forms.ComboBox cmbLanguage;
        private System.Windows.Forms.Label lblRegister;
        private System.Windows.Forms.Label lblRememberInfo;
        private System.Windows.Forms.PictureBox picAbout;
        private System.Windows.Forms.PictureBox picPasswordView;
    }
}
