using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Model;

namespace CyriNex
{
    /// <summary>
    /// 服务器与注册设置：平台地址、注册码、通讯测试
    /// </summary>
    public class FrmUpLoadManage : Form
    {
        private Label lblServerIP = new Label();
        private TextBox txtServerIP = new TextBox();
        private Label lblServerPort = new Label();
        private TextBox txtServerPort = new TextBox();
        private Label lblRegeditNum = new Label();
        private TextBox txtRegeditNum = new TextBox();
        private Label lblLinkInfo = new Label();
        private Button btnLinkTest = new Button();
        private Button btnSure = new Button();
        private Button btnCannel = new Button();

        public FrmUpLoadManage()
        {
            this.Name = "FrmUpLoadManage";
            this.ClientSize = new Size(420, 290);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.BackColor = Color.FromArgb(40, 40, 40);
            this.Font = new Font("宋体", 11F);

            Label[] labels = { lblServerIP, lblServerPort, lblRegeditNum };
            TextBox[] texts = { txtServerIP, txtServerPort, txtRegeditNum };
            for (int i = 0; i < labels.Length; i++)
            {
                labels[i].Bounds = new Rectangle(10, 22 + i * 44, 160, 24);
                labels[i].ForeColor = Color.White;
                labels[i].TextAlign = ContentAlignment.MiddleRight;
                texts[i].Bounds = new Rectangle(180, 20 + i * 44, 220, 26);
                texts[i].BackColor = Color.FromArgb(53, 53, 53);
                texts[i].ForeColor = Color.White;
                texts[i].Click += (s, e) => StaticHelper.ConcealExceptionByConExc(this, (Control)s);
                this.Controls.Add(labels[i]);
                this.Controls.Add(texts[i]);
            }

            lblLinkInfo.Bounds = new Rectangle(20, 150, 380, 76);
            lblLinkInfo.ForeColor = Color.Orange;
            lblLinkInfo.TextAlign = ContentAlignment.MiddleCenter;

            btnLinkTest.Bounds = new Rectangle(20, 238, 115, 34);
            btnLinkTest.Click += btnLinkTest_Click;
            btnSure.Bounds = new Rectangle(152, 238, 115, 34);
            btnSure.Click += btnSure_Click;
            btnCannel.Bounds = new Rectangle(284, 238, 115, 34);
            btnCannel.DialogResult = DialogResult.Cancel;
            foreach (Button btn in new Button[] { btnLinkTest, btnSure, btnCannel })
            {
                btn.FlatStyle = FlatStyle.Flat;
                btn.Font = new Font("宋体", 10F);
                btn.ForeColor = Color.White;
                btn.BackColor = btn == btnCannel ? Color.FromArgb(90, 90, 90) : Color.FromArgb(122, 193, 67);
                this.Controls.Add(btn);
            }
            this.Controls.Add(lblLinkInfo);
            this.AcceptButton = btnSure;
            this.CancelButton = btnCannel;

            Globalization();
            txtServerIP.Text = WebSocketSetting.Get_IP();
            txtServerPort.Text = WebSocketSetting.Get_Port().ToString();
            txtRegeditNum.Text = RegeditSetting.Get_RegeditNum();
        }

        /// <summary>
        /// 注册被拒绝时显示平台的说明
        /// </summary>
        /// <param name="message">平台返回的信息</param>
        public FrmUpLoadManage(string message) : this()
        {
            lblLinkInfo.Text = message;
        }

        /// <summary>
        /// 界面多语言
        /// </summary>
        private void Globalization()
        {
            this.Text = StaticHelper.GetText(this.Name);
            lblServerIP.Text = StaticHelper.GetText("lblServerIP");
            lblServerPort.Text = StaticHelper.GetText("lblServerPort");
            lblRegeditNum.Text = StaticHelper.GetText("lblRegeditNum");
            btnLinkTest.Text = StaticHelper.GetText("btnLinkTest");
            btnSure.Text = StaticHelper.GetText("btnSure");
            btnCannel.Text = StaticHelper.GetText("btnCannel");
        }

        /// <summary>
        /// 校验输入
        /// </summary>
        private bool InputVerity(bool isCheckCode)
        {
            StaticHelper.ConcealException(this);
            int port;
            bool ret = true;
            if (!StaticHelper.IsIPAddress(txtServerIP.Text.Trim()))
            {
                StaticHelper.ShowException(this, txtServerIP, StaticHelper.GetText("inportExp"));
                ret = false;
            }
            if (!int.TryParse(txtServerPort.Text.Trim(), out port) || port <= 0 || port > 65535)
            {
                StaticHelper.ShowException(this, txtServerPort, StaticHelper.GetText("inportExp"));
                ret = false;
            }
            if (isCheckCode && txtRegeditNum.Text.Trim() == string.Empty)
            {
                StaticHelper.ShowException(this, txtRegeditNum, StaticHelper.GetText("inportNotNull"));
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// 保存平台地址并连接
        /// </summary>
        private void SaveServer()
        {
            WebSocketSetting.Set_IP(txtServerIP.Text.Trim());
            WebSocketSetting.Set_Port(int.Parse(txtServerPort.Text.Trim()));
            // 地址改变或未连上时重新连接
            WebSocketSend.Reconnect();
        }

        /// <summary>
        /// 通讯测试：平台回复 connectionTest 后由 regiditSuccess 显示结果
        /// </summary>
        private void btnLinkTest_Click(object sender, EventArgs e)
        {
            try
            {
                NoteOperation.WriteNote("操作", "通讯测试", MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                if (!InputVerity(false))
                    return;
                SaveServer();
                LocalMessageJSon message = new LocalMessageJSon();
                message.code = txtRegeditNum.Text.Trim();
                message.mac = LocalMessageHelper.GetMacAddress();
                lblLinkInfo.ForeColor = Color.Orange;
                lblLinkInfo.Text = "";
                if (!AllWebSocketFunctions.linkTest_JSon(message, MethodBase.GetCurrentMethod().DeclaringType.Name))
                {
                    lblLinkInfo.Text = StaticHelper.GetText("linkFail");
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 通讯测试结果（平台回复 connectionTest）
        /// </summary>
        /// <param name="ret">1 成功</param>
        /// <param name="data">平台信息</param>
        public void regiditSuccess(int ret, string data)
        {
            // 心跳也会收到 connectionTest，窗口关闭后不再显示
            if (this.IsDisposed || !this.Visible)
                return;
            lblLinkInfo.ForeColor = ret == 1 ? Color.LightGreen : Color.Orange;
            lblLinkInfo.Text = StaticHelper.GetText(ret == 1 ? "linkSuccess" : "linkFail") + " " + data;
        }

        /// <summary>
        /// 保存设置
        /// </summary>
        private void btnSure_Click(object sender, EventArgs e)
        {
            try
            {
                NoteOperation.WriteNote("操作", "保存服务器与注册设置", MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                if (!InputVerity(true))
                    return;
                SaveServer();
                RegeditSetting.Set_RegeditNum(txtRegeditNum.Text.Trim());
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }
    }
}
