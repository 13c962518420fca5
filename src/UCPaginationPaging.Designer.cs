using Model;

namespace CyriNex
{
    partial class UCPaginationPaging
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
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.pnlNextPage = new System.Windows.Forms.Panel();
            this.pnlLastPage = new System.Windows.Forms.Panel();
            this.pnlFirstPage = new System.Windows.Forms.Panel();
            this.pnlFrontPage = new System.Windows.Forms.Panel();
            this.lblPageMessage = new System.Windows.Forms.Label();
            this.lblEveryPageNum = new System.Windows.Forms.Label();
            this.lblDataMessage = new System.Windows.Forms.Label();
            this.tlpMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            this.tlpMain.BackColor = System.Drawing.Color.Transparent;
            this.tlpMain.ColumnCount = 8;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 160F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tlpMain.Controls.Add(this.pnlNextPage, 5, 0);
            this.tlpMain.Controls.Add(this.pnlLastPage, 6, 0);
            this.tlpMain.Controls.Add(this.pnlFirstPage, 2, 0);
            this.tlpMain.Controls.Add(this.pnlFrontPage, 3, 0);
            this.tlpMain.Controls.Add(this.lblPageMessage, 4, 0);
            this.tlpMain.Controls.Add(this.lblEveryPageNum, 7, 0);
            this.tlpMain.Controls.Add(this.lblDataMessage, 1, 0);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(0, 0);
            this.tlpMain.Margin = new System.Windows.Forms.Padding(1);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.Padding = new System.Windows.Forms.Padding(1);
            this.tlpMain.RowCount = 1;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.Size = new System.Drawing.Size(600, 28);
            this.tlpMain.TabIndex = 0;
            // 
            // pnlNextPage
            // 
            this.pnlNextPage.BackgroundImage = global::CyriNex.Properties.Resources.NextPage_off;
            this.pnlNextPage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pnlNextPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlNextPage.Location = new System.Drawing.Point(444, 1);
            this.pnlNextPage.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.pnlNextPage.Name = "pnlNextPage";
            this.pnlNextPage.Size = new System.Drawing.Size(26, 26);
            this.pnlNextPage.TabIndex = 1;
            this.pnlNextPage.Click += new System.EventHandler(this.pnlNextPage_Click);
            // 
            // pnlLastPage
            // 
            this.pnlLastPage.BackgroundImage = global::CyriNex.Properties.Resources.LastPage_off;
            this.pnlLastPage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pnlLastPage.Location = new System.Drawing.Point(472, 1);
            this.pnlLastPage.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.pnlLastPage.Name = "pnlLastPage";
            this.pnlLastPage.Size = new System.Drawing.Size(26, 26);
            this.pnlLastPage.TabIndex = 0;
            this.pnlLastPage.Click += new System.EventHandler(this.pnlLastPage_Click);
            // 
            // pnlFirstPage
            // 
            this.pnlFirstPage.BackgroundImage = global::CyriNex.Properties.Resources.FirstPage_off;
            this.pnlFirstPage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pnlFirstPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlFirstPage.Location = new System.Drawing.Point(288, 1);
            this.pnlFirstPage.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.pnlFirstPage.Name = "pnlFirstPage";
            this.pnlFirstPage.Size = new System.Drawing.Size(26, 26);
            this.pnlFirstPage.TabIndex = 2;
            this.pnlFirstPage.Click += new System.EventHandler(this.pnlFirstPage_Click);
            // 
            // pnlFrontPage
            // 
            this.pnlFrontPage.BackgroundImage = global::CyriNex.Properties.Resources.FrontPage_off;
            this.pnlFrontPage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pnlFrontPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlFrontPage.Location = new System.Drawing.Point(316, 1);
            this.pnlFrontPage.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.pnlFrontPage.Name = "pnlFrontPage";
            this.pnlFrontPage.Size = new System.Drawing.Size(26, 26);
            this.pnlFrontPage.TabIndex = 3;
            this.pnlFrontPage.Click += new System.EventHandler(this.pnlFrontPage_Click);
            // 
            // lblPageMessage
            // 
            this.lblPageMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPageMessage.Location = new System.Drawing.Point(346, 1);
            this.lblPageMessage.Name = "lblPageMessage";
            this.lblPageMessage.Size = new System.Drawing.Size(94, 26);
            this.lblPageMessage.TabIndex = 4;
            this.lblPageMessage.Text = "1/1页";
            this.lblPageMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblEveryPageNum
            // 
            this.lblEveryPageNum.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblEveryPageNum.Location = new System.Drawing.Point(502, 1);
            this.lblEveryPageNum.Name = "lblEveryPageNum";
            this.lblEveryPageNum.Size = new System.Drawing.Size(94, 26);
            this.lblEveryPageNum.TabIndex = 5;
            this.lblEveryPageNum.Text = "每页显示20条";
            this.lblEveryPageNum.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblDataMessage
            // 
            this.lblDataMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDataMessage.Location = new System.Drawing.Point(130, 1);
            this.lblDataMessage.Name = "lblDataMessage";
            this.lblDataMessage.Size = new System.Drawing.Size(154, 26);
            this.lblDataMessage.TabIndex = 6;
            this.lblDataMessage.Text = "0~0/0数据";
            this.lblDataMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // UCPagination
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tlpMain);
            this.Name = "UCPagination";
            this.Size = new System.Drawing.Size(600, 28);
            this.tlpMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }


        #endregion

        private System.Collections.Generic.List<object> lstViewData = new System.Collections.Generic.List<object>();
        private System.Windows.Forms.ListView lv;
        private int sumDataNum = 0;
        private int everyNum = 0;
        public int EveryNum
        {
            get { return everyNum; }
            set
            {
                everyNum = value;
                this.lblEveryPageNum.Text = string.Format(StaticHelper.GetText("everyPageDatas"), this.everyNum);
            }
        }
        private int sumPage = 0;
        private int indexPage = 0;
        private int curPageDataSize = 0;

        private string[] columns = null;

        /// <summary>
        /// 唯一表示分页查询表名称
        /// </summary>
        private string searchPageName = "";
        private E_InOrOut eInOut = E_InOrOut.All;
        public DutyPagingJSon dutyPaging = null;
        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.Panel pnlLastPage;
        private System.Windows.Forms.Panel pnlNextPage;
        private System.Windows.Forms.Panel pnlFirstPage;
        private System.Windows.Forms.Panel pnlFrontPage;
        private System.Windows.Forms.Label lblPageMessage;
        private System.Windows.Forms.Label lblEveryPageNum;
        private System.Windows.Forms.Label lblDataMessage;
    }
}
