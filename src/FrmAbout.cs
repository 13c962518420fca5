using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Model;

namespace CyriNex
{
    /// <summary>
    /// 关于：软件名称、版本、公司、注册状态
    /// </summary>
    public class FrmAbout : Form
    {
        private Label lblSoftName = new Label();
        private Label lblVersion = new Label();
        private Label lblCompany = new Label();
        private Label lblRegisterState = new Label();
        private Button btnClose = new Button();

        public FrmAbout()
        {
            this.Name = "FrmAbout";
            this.ClientSize = new Size(360, 200);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.BackColor = Color.FromArgb(40, 40, 40);

            Label[] labels = { lblSoftName, lblVersion, lblCompany, lblRegisterState };
            for (int i = 0; i < labels.Length; i++)
            {
                labels[i].Bounds = new Rectangle(20, 16 + i * 34, 320, 28);
                labels[i].ForeColor = Color.White;
                labels[i].Font = new Font("宋体", i == 0 ? 14F : 11F, i == 0 ? FontStyle.Bold : FontStyle.Regular);
                labels[i].TextAlign = ContentAlignment.MiddleLeft;
                this.Controls.Add(labels[i]);
            }

            btnClose.Bounds = new Rectangle(120, 154, 120, 32);
            btnClose.FlatStyle = FlatStyle.Flat;
            btnClose.BackColor = Color.FromArgb(122, 193, 67);
            btnClose.ForeColor = Color.White;
            btnClose.Font = new Font("宋体", 11F);
            btnClose.Click += (s, e) => this.Close();
            this.Controls.Add(btnClose);

            // 关闭只隐藏，FrmLogin 会再次 Show 同一实例
            this.FormClosing += (s, e) =>
            {
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    e.Cancel = true;
                    this.Hide();
                }
            };
            Globalization();
        }

        /// <summary>
        /// 界面多语言
        /// </summary>
        public void Globalization()
        {
            this.Text = StaticHelper.GetText(this.Name);
            btnClose.Text = StaticHelper.GetText("btnClose");
            AboutMessage();
        }

        /// <summary>
        /// 刷新关于信息
        /// </summary>
        public void AboutMessage()
        {
            try
            {
                AssemblyName assembly = Assembly.GetExecutingAssembly().GetName();
                lblSoftName.Text = assembly.Name;
                lblVersion.Text = StaticHelper.GetText("lblVersion") + assembly.Version.ToString();
                lblCompany.Text = StaticHelper.GetText("lblCompany") + StaticHelper.m_CompanyName;
                lblRegisterState.Text = StaticHelper.GetText("lblRegisterState") + (StaticHelper.m_Register == "" ? StaticHelper.GetText("lblNoRegister") : StaticHelper.m_Register);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }
    }
}
