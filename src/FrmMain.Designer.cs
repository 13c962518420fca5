namespace CyriNex
{
    partial class FrmMain
    {
        private System.Windows.Forms.Panel pnlBack;
        private System.Windows.Forms.PictureBox picLogo;
        private System.Windows.Forms.Panel pnlHead;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Panel pnlBottom;
        private System.Windows.Forms.Label lblManagerInfo;
        private System.Windows.Forms.Panel picCurManager;
        private System.Windows.Forms.Label lblCurTimeInfo;
        private System.Windows.Forms.Label lblWorkTimeInfo;
        private System.Windows.Forms.Timer tmState;
        private System.Windows.Forms.ComboBox cmbLanguage;
        private System.Windows.Forms.TableLayoutPanel tlpHead;
        private System.Windows.Forms.Label lblZhuyi;
        private System.Windows.Forms.Panel pnlLine1;
        private System.Windows.Forms.PictureBox picTime;
        public System.Windows.Forms.Label lblWatchhouseInfo;
        private System.Windows.Forms.Button btnCanel;
        private System.Windows.Forms.Panel pnlWorkTime;
        private System.Windows.Forms.Panel pnlWorkT;
        private System.Windows.Forms.Label lblBudyTimeInfo;
        private System.Windows.Forms.Timer timer1;
        public System.Windows.Forms.Label lblInOutCarPartMessageIn;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        public System.Windows.Forms.Label lblInOutCarPartMessageOut;
        private System.Windows.Forms.CheckBox cbBackView;
        public System.Windows.Forms.Label lblSurplusPort;
        private System.Windows.Forms.Button btnLimitInMode;
        private System.Windows.Forms.Button btnEditPassword;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Timer timeWaitCar;
        private System.Windows.Forms.PictureBox picInCar;
        private System.Windows.Forms.PictureBox picOutCar;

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

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));
            this.pnlBack = new System.Windows.Forms.Panel();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.lblWatchhouseInfo = new System.Windows.Forms.Label();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.lblZhuyi = new System.Windows.Forms.Label();
            this.picTime = new System.Windows.Forms.PictureBox();
            this.lblCurTimeInfo = new System.Windows.Forms.Label();
            this.lblWorkTimeInfo = new System.Windows.Forms.Label();
            this.pnlWorkTime = new System.Windows.Forms.Panel();
            this.lblBudyTimeInfo = new System.Windows.Forms.Label();
            this.pnlWorkT = new System.Windows.Forms.Panel();
            this.lblManagerInfo = new System.Windows.Forms.Label();
            this.picCurManager = new System.Windows.Forms.Panel();
            this.cmbLanguage = new System.Windows.Forms.ComboBox();
            this.pnlHead = new System.Windows.Forms.Panel();
            this.tlpHead = new System.Windows.Forms.TableLayoutPanel();
            this.btnLimitInMode = new System.Windows.Forms.Button();
            this.btnEditPassword = new System.Windows.Forms.Button();
            this.cbBackView = new System.Windows.Forms.CheckBox();
            this.lblSurplusPort = new System.Windows.Forms.Label();
            this.btnCanel = new System.Windows.Forms.Button();
            this.picLogo = new System.Windows.Forms.PictureBox();
            this.pnlLine1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.picOutCar = new System.Windows.Forms.PictureBox();
            this.lblInOutCarPartMessageOut = new System.Windows.Forms.Label();
            this.picInCar = new System.Windows.Forms.PictureBox();
            this.lblInOutCarPartMessageIn = new System.Windows.Forms.Label();
            this.tmState = new System.Windows.Forms.Timer(this.components);
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.timeWaitCar = new System.Windows.Forms.Timer(this.components);
            this.pnlBack.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picTime)).BeginInit();
            this.pnlHead.SuspendLayout();
            this.tlpHead.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picOutCar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picInCar)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlBack
            // 
            this.pnlBack.BackColor = System.Drawing.Color.Gainsboro;
            this.pnlBack.Controls.Add(this.pnlMain);
            this.pnlBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBack.Location = new System.Drawing.Point(2, 65);
            this.pnlBack.Name = "pnlBack";
            this.pnlBack.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.pnlBack.Size = new System.Drawing.Size(1288, 636);
            this.pnlBack.TabIndex = 8;
            this.pnlBack.MouseEnter += new System.EventHandler(this.pnlBack_MouseEnter);
            // 
            // pnlMain
            // 
            this.pnlMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlMain.BackColor = System.Drawing.Color.Transparent;
            this.pnlMain.Location = new System.Drawing.Point(3, 2);
            this.pnlMain.Margin = new System.Windows.Forms.Padding(2);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(1282, 632);
            this.pnlMain.TabIndex = 1;
            // 
            // lblWatchhouseInfo
            // 
            this.lblWatchhouseInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblWatchhouseInfo.Font = new System.Drawing.Font("宋体", 20F);
            this.lblWatchhouseInfo.ForeColor = System.Drawing.Color.White;
            this.lblWatchhouseInfo.Location = new System.Drawing.Point(353, 0);
            this.lblWatchhouseInfo.Name = "lblWatchhouseInfo";
            this.lblWatchhouseInfo.Size = new System.Drawing.Size(258, 65);
            this.lblWatchhouseInfo.TabIndex = 13;
            this.lblWatchhouseInfo.Text = "车场名称";
            this.lblWatchhouseInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblWatchhouseInfo.Click += new System.EventHandler(this.lblWatchhouseInfo_Click);
            // 
            // pnlBottom
            // 
            this.pnlBottom.BackColor = System.Drawing.Color.Transparent;
            this.pnlBottom.Controls.Add(this.lblZhuyi);
            this.pnlBottom.Controls.Add(this.picTime);
            this.pnlBottom.Controls.Add(this.lblCurTimeInfo);
            this.pnlBottom.Controls.Add(this.lblWorkTimeInfo);
            this.pnlBottom.Controls.Add(this.pnlWorkTime);
            this.pnlBottom.Controls.Add(this.lblBudyTimeInfo);
            this.pnlBottom.Controls.Add(this.pnlWorkT);
            this.pnlBottom.Controls.Add(this.lblManagerInfo);
            this.pnlBottom.Controls.Add(this.picCurManager);
            this.pnlBottom.Controls.Add(this.cmbLanguage);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(2, 701);
            this.pnlBottom.Margin = new System.Windows.Forms.Padding(0);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Padding = new System.Windows.Forms.Padding(3);
            this.pnlBottom.Size = new System.Drawing.Size(1288, 30);
            this.pnlBottom.TabIndex = 2;
            // 
            // lblZhuyi
            // 
            this.lblZhuyi.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblZhuyi.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblZhuyi.ForeColor = System.Drawing.Color.Red;
            this.lblZhuyi.Location = new System.Drawing.Point(702, 3);
            this.lblZhuyi.Name = "lblZhuyi";
            this.lblZhuyi.Size = new System.Drawing.Size(323, 24);
            this.lblZhuyi.TabIndex = 9;
            this.lblZhuyi.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // picTime
            // 
            this.picTime.BackgroundImage = global::CyriNex.Properties.Resources.date;
            this.picTime.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picTime.Dock = System.Windows.Forms.DockStyle.Right;
            this.picTime.Location = new System.Drawing.Point(1025, 3);
            this.picTime.Margin = new System.Windows.Forms.Padding(0);
            this.picTime.Name = "picTime";
            this.picTime.Size = new System.Drawing.Size(28, 24);
            this.picTime.TabIndex = 12;
            this.picTime.TabStop = false;
            // 
            // lblCurTimeInfo
            // 
            this.lblCurTimeInfo.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblCurTimeInfo.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold);
            this.lblCurTimeInfo.ForeColor = System.Drawing.Color.White;
            this.lblCurTimeInfo.Location = new System.Drawing.Point(1053, 3);
            this.lblCurTimeInfo.Name = "lblCurTimeInfo";
            this.lblCurTimeInfo.Size = new System.Drawing.Size(182, 24);
            this.lblCurTimeInfo.TabIndex = 7;
            this.lblCurTimeInfo.Text = "2018年12月22日 23:23:23";
            this.lblCurTimeInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblWorkTimeInfo
            // 
            this.lblWorkTimeInfo.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblWorkTimeInfo.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblWorkTimeInfo.ForeColor = System.Drawing.Color.White;
            this.lblWorkTimeInfo.Location = new System.Drawing.Point(482, 3);
            this.lblWorkTimeInfo.Name = "lblWorkTimeInfo";
            this.lblWorkTimeInfo.Size = new System.Drawing.Size(220, 24);
            this.lblWorkTimeInfo.TabIndex = 4;
            this.lblWorkTimeInfo.Text = "10天26小时55分55秒";
            this.lblWorkTimeInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlWorkTime
            // 
            this.pnlWorkTime.BackgroundImage = global::CyriNex.Properties.Resources.Time;
            this.pnlWorkTime.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pnlWorkTime.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlWorkTime.Location = new System.Drawing.Point(454, 3);
            this.pnlWorkTime.Name = "pnlWorkTime";
            this.pnlWorkTime.Size = new System.Drawing.Size(28, 24);
            this.pnlWorkTime.TabIndex = 10;
            // 
            // lblBudyTimeInfo
            // 
            this.lblBudyTimeInfo.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblBudyTimeInfo.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblBudyTimeInfo.ForeColor = System.Drawing.Color.White;
            this.lblBudyTimeInfo.Location = new System.Drawing.Point(224, 3);
            this.lblBudyTimeInfo.Name = "lblBudyTimeInfo";
            this.lblBudyTimeInfo.Size = new System.Drawing.Size(230, 24);
            this.lblBudyTimeInfo.TabIndex = 12;
            this.lblBudyTimeInfo.Text = "上班时间：";
            this.lblBudyTimeInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlWorkT
            // 
            this.pnlWorkT.BackgroundImage = global::CyriNex.Properties.Resources.workTime;
            this.pnlWorkT.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pnlWorkT.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlWorkT.Location = new System.Drawing.Point(196, 3);
            this.pnlWorkT.Name = "pnlWorkT";
            this.pnlWorkT.Size = new System.Drawing.Size(28, 24);
            this.pnlWorkT.TabIndex = 13;
            // 
            // lblManagerInfo
            // 
            this.lblManagerInfo.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblManagerInfo.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblManagerInfo.ForeColor = System.Drawing.Color.White;
            this.lblManagerInfo.Location = new System.Drawing.Point(31, 3);
            this.lblManagerInfo.Name = "lblManagerInfo";
            this.lblManagerInfo.Size = new System.Drawing.Size(165, 24);
            this.lblManagerInfo.TabIndex = 1;
            this.lblManagerInfo.Text = "当前用户：";
            this.lblManagerInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // picCurManager
            // 
            this.picCurManager.BackgroundImage = global::CyriNex.Properties.Resources.CurUser;
            this.picCurManager.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picCurManager.Dock = System.Windows.Forms.DockStyle.Left;
            this.picCurManager.Location = new System.Drawing.Point(3, 3);
            this.picCurManager.Name = "picCurManager";
            this.picCurManager.Size = new System.Drawing.Size(28, 24);
            this.picCurManager.TabIndex = 2;
            // 
            // cmbLanguage
            // 
            this.cmbLanguage.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLanguage.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmbLanguage.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cmbLanguage.FormattingEnabled = true;
            this.cmbLanguage.IntegralHeight = false;
            this.cmbLanguage.Items.AddRange(new object[] {
            "中文",
            "English",
            "Türkçe",
            "ภาษาไทย",
            "México"});
            this.cmbLanguage.Location = new System.Drawing.Point(1235, 3);
            this.cmbLanguage.MaxDropDownItems = 5;
            this.cmbLanguage.Name = "cmbLanguage";
            this.cmbLanguage.Size = new System.Drawing.Size(50, 20);
            this.cmbLanguage.TabIndex = 8;
            this.cmbLanguage.Visible = false;
            this.cmbLanguage.SelectedIndexChanged += new System.EventHandler(this.cmbLanguage_SelectedIndexChanged);
            // 
            // pnlHead
            // 
            this.pnlHead.Controls.Add(this.tlpHead);
            this.pnlHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHead.Location = new System.Drawing.Point(2, 0);
            this.pnlHead.Name = "pnlHead";
            this.pnlHead.Size = new System.Drawing.Size(1288, 65);
            this.pnlHead.TabIndex = 11;
            // 
            // tlpHead
            // 
            this.tlpHead.ColumnCount = 9;
            this.tlpHead.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 190F));
            this.tlpHead.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tlpHead.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tlpHead.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpHead.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpHead.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 260F));
            this.tlpHead.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tlpHead.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tlpHead.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tlpHead.Controls.Add(this.btnLimitInMode, 7, 0);
            this.tlpHead.Controls.Add(this.btnEditPassword, 6, 0);
            this.tlpHead.Controls.Add(this.cbBackView, 2, 0);
            this.tlpHead.Controls.Add(this.lblSurplusPort, 4, 0);
            this.tlpHead.Controls.Add(this.btnCanel, 8, 0);
            this.tlpHead.Controls.Add(this.lblWatchhouseInfo, 3, 0);
            this.tlpHead.Controls.Add(this.picLogo, 0, 0);
            this.tlpHead.Controls.Add(this.pnlLine1, 1, 0);
            this.tlpHead.Controls.Add(this.tableLayoutPanel1, 5, 0);
            this.tlpHead.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpHead.Location = new System.Drawing.Point(0, 0);
            this.tlpHead.Margin = new System.Windows.Forms.Padding(0);
            this.tlpHead.Name = "tlpHead";
            this.tlpHead.RowCount = 1;
            this.tlpHead.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpHead.Size = new System.Drawing.Size(1288, 65);
            this.tlpHead.TabIndex = 1;
            // 
            // btnLimitInMode
            // 
            this.btnLimitInMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnLimitInMode.FlatAppearance.BorderSize = 0;
            this.btnLimitInMode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLimitInMode.Font = new System.Drawing.Font("宋体", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnLimitInMode.ForeColor = System.Drawing.Color.Transparent;
            this.btnLimitInMode.Image = global::CyriNex.Properties.Resources.limit_white;
            this.btnLimitInMode.Location = new System.Drawing.Point(1188, 0);
            this.btnLimitInMode.Margin = new System.Windows.Forms.Padding(0);
            this.btnLimitInMode.Name = "btnLimitInMode";
            this.btnLimitInMode.Size = new System.Drawing.Size(50, 65);
            this.btnLimitInMode.TabIndex = 19;
            this.btnLimitInMode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnLimitInMode.UseVisualStyleBackColor = true;
            this.btnLimitInMode.Click += new System.EventHandler(this.lblLimitInMode_Click);
            // 
            // btnEditPassword
            // 
            this.btnEditPassword.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnEditPassword.FlatAppearance.BorderSize = 0;
            this.btnEditPassword.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnEditPassword.Font = new System.Drawing.Font("宋体", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnEditPassword.ForeColor = System.Drawing.Color.Transparent;
            this.btnEditPassword.Image = global::CyriNex.Properties.Resources.password_white;
            this.btnEditPassword.Location = new System.Drawing.Point(1138, 0);
            this.btnEditPassword.Margin = new System.Windows.Forms.Padding(0);
            this.btnEditPassword.Name = "btnEditPassword";
            this.btnEditPassword.Size = new System.Drawing.Size(50, 65);
            this.btnEditPassword.TabIndex = 18;
            this.btnEditPassword.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnEditPassword.UseVisualStyleBackColor = true;
            this.btnEditPassword.Click += new System.EventHandler(this.lblEditPassword_Click);
            // 
            // cbBackView
            // 
            this.cbBackView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cbBackView.Checked = true;
            this.cbBackView.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbBackView.ForeColor = System.Drawing.Color.White;
            this.cbBackView.Location = new System.Drawing.Point(203, 36);
            this.cbBackView.Name = "cbBackView";
            this.cbBackView.Size = new System.Drawing.Size(144, 26);
            this.cbBackView.TabIndex = 17;
            this.cbBackView.Text = "车辆进出回到监控界面";
            this.cbBackView.UseVisualStyleBackColor = true;
            this.cbBackView.CheckedChanged += new System.EventHandler(this.cbBackView_CheckedChanged);
            // 
            // lblSurplusPort
            // 
            this.lblSurplusPort.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSurplusPort.Font = new System.Drawing.Font("宋体", 20F);
            this.lblSurplusPort.ForeColor = System.Drawing.Color.White;
            this.lblSurplusPort.Location = new System.Drawing.Point(617, 0);
            this.lblSurplusPort.Name = "lblSurplusPort";
            this.lblSurplusPort.Size = new System.Drawing.Size(258, 65);
            this.lblSurplusPort.TabIndex = 14;
            this.lblSurplusPort.Text = "剩余车位【999】";
            this.lblSurplusPort.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnCanel
            // 
            this.btnCanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnCanel.FlatAppearance.BorderSize = 0;
            this.btnCanel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCanel.Font = new System.Drawing.Font("宋体", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnCanel.ForeColor = System.Drawing.Color.Transparent;
            this.btnCanel.Image = global::CyriNex.Properties.Resources.out_white;
            this.btnCanel.Location = new System.Drawing.Point(1238, 0);
            this.btnCanel.Margin = new System.Windows.Forms.Padding(0);
            this.btnCanel.Name = "btnCanel";
            this.btnCanel.Size = new System.Drawing.Size(50, 65);
            this.btnCanel.TabIndex = 15;
            this.btnCanel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCanel.UseVisualStyleBackColor = true;
            this.btnCanel.Click += new System.EventHandler(this.picClose_Click);
            // 
            // picLogo
            // 
            this.picLogo.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.picLogo.BackgroundImage = global::CyriNex.Properties.Resources.zketec_white;
            this.picLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picLogo.Location = new System.Drawing.Point(25, 0);
            this.picLogo.Margin = new System.Windows.Forms.Padding(0);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new System.Drawing.Size(139, 65);
            this.picLogo.TabIndex = 3;
            this.picLogo.TabStop = false;
            // 
            // pnlLine1
            // 
            this.pnlLine1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.pnlLine1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlLine1.Location = new System.Drawing.Point(193, 7);
            this.pnlLine1.Name = "pnlLine1";
            this.pnlLine1.Size = new System.Drawing.Size(1, 50);
            this.pnlLine1.TabIndex = 11;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.picOutCar, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblInOutCarPartMessageOut, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.picInCar, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblInOutCarPartMessageIn, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(878, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(260, 65);
            this.tableLayoutPanel1.TabIndex = 16;
            // 
            // picOutCar
            // 
            this.picOutCar.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.picOutCar.BackgroundImage = global::CyriNex.Properties.Resources.wrong;
            this.picOutCar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picOutCar.Location = new System.Drawing.Point(0, 36);
            this.picOutCar.Margin = new System.Windows.Forms.Padding(0);
            this.picOutCar.Name = "picOutCar";
            this.picOutCar.Size = new System.Drawing.Size(24, 24);
            this.picOutCar.TabIndex = 1;
            this.picOutCar.TabStop = false;
            this.picOutCar.Visible = false;
            // 
            // lblInOutCarPartMessageOut
            // 
            this.lblInOutCarPartMessageOut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblInOutCarPartMessageOut.Font = new System.Drawing.Font("宋体", 12F);
            this.lblInOutCarPartMessageOut.ForeColor = System.Drawing.Color.White;
            this.lblInOutCarPartMessageOut.Location = new System.Drawing.Point(27, 37);
            this.lblInOutCarPartMessageOut.Name = "lblInOutCarPartMessageOut";
            this.lblInOutCarPartMessageOut.Size = new System.Drawing.Size(230, 23);
            this.lblInOutCarPartMessageOut.TabIndex = 9;
            this.lblInOutCarPartMessageOut.Text = "待出场车辆：0台";
            // 
            // picInCar
            // 
            this.picInCar.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.picInCar.BackgroundImage = global::CyriNex.Properties.Resources.wrong;
            this.picInCar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picInCar.Location = new System.Drawing.Point(0, 4);
            this.picInCar.Margin = new System.Windows.Forms.Padding(0);
            this.picInCar.Name = "picInCar";
            this.picInCar.Size = new System.Drawing.Size(24, 24);
            this.picInCar.TabIndex = 0;
            this.picInCar.TabStop = false;
            this.picInCar.Visible = false;
            // 
            // lblInOutCarPartMessageIn
            // 
            this.lblInOutCarPartMessageIn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblInOutCarPartMessageIn.Font = new System.Drawing.Font("宋体", 12F);
            this.lblInOutCarPartMessageIn.ForeColor = System.Drawing.Color.White;
            this.lblInOutCarPartMessageIn.Location = new System.Drawing.Point(27, 4);
            this.lblInOutCarPartMessageIn.Name = "lblInOutCarPartMessageIn";
            this.lblInOutCarPartMessageIn.Size = new System.Drawing.Size(230, 23);
            this.lblInOutCarPartMessageIn.TabIndex = 8;
            this.lblInOutCarPartMessageIn.Text = "待入场车辆：0台";
            this.lblInOutCarPartMessageIn.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // tmState
            // 
            this.tmState.Interval = 1000;
            this.tmState.Tick += new System.EventHandler(this.tmState_Tick);
            // 
            // timer1
            // 
            this.timer1.Interval = 60000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // timeWaitCar
            // 
            this.timeWaitCar.Interval = 200;
            this.timeWaitCar.Tick += new System.EventHandler(this.timeWaitCar_Tick);
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(66)))), ((int)(((byte)(66)))), ((int)(((byte)(66)))));
            this.ClientSize = new System.Drawing.Size(1292, 732);
            this.Controls.Add(this.pnlBack);
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.pnlHead);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmMain";
            this.Padding = new System.Windows.Forms.Padding(2, 0, 2, 1);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FrmMain";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmMain_FormClosing);
            this.Load += new System.EventHandler(this.FrmMain_Load);
            this.SizeChanged += new System.EventHandler(this.FrmMain_SizeChanged);
            this.MouseEnter += new System.EventHandler(this.FrmMain_MouseEnter);
            this.pnlBack.ResumeLayout(false);
            this.pnlBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picTime)).EndInit();
            this.pnlHead.ResumeLayout(false);
            this.tlpHead.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picOutCar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picInCar)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
