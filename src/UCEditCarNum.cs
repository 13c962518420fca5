/*
 * Small fixed-size dialog for correcting the plate of StaticHelper.m_CurInPart. InitCarNum must be
 * called each time it opens, to load captions and the old plate. Confirm validates with
 * StaticHelper.IsCarNum, applies a changed plate, logs it and resends the entry through the main
 * view's ReportImport. Both confirm and cancel then ask the main form to close the e_EditCarNum
 * window.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Model;

namespace CyriNex
{
    /// <summary>
    /// 修改当前入场车辆的车牌（识别错误时），改后重新上传平台
    /// </summary>
    public class UCEditCarNum : UserControl
    {
        private Label lblTitle = new Label();
        private Label lblCarNum = new Label();
        private TextBox txtCarNum = new TextBox();
        private Button btnSure = new Button();
        private Button btnCannel = new Button();

        public UCEditCarNum()
        {
            this.Size = new Size(380, 170);
            this.BackColor = Color.FromArgb(40, 40, 40);
            this.ForeColor = Color.White;
            this.BorderStyle = BorderStyle.FixedSingle;
            lblTitle.Bounds = new Rectangle(16, 8, 340, 26);
            lblTitle.Font = new Font("宋体", 14F, FontStyle.Bold);
            lblCarNum.Bounds = new Rectangle(16, 56, 100, 28);
            lblCarNum.TextAlign = ContentAlignment.MiddleLeft;
            txtCarNum.Bounds = new Rectangle(120, 56, 220, 28);
            txtCarNum.Font = new Font("宋体", 14F);
            // Typed letters are upper-cased here and again with ToUpper on confirm, so the
            // comparison with the stored m_CarNo is done in upper case.
            txtCarNum.CharacterCasing = CharacterCasing.Upper;
            // MaxLength limits what the operator types or pastes; a longer plate assigned through
            // Text in InitCarNum is not cut.
            txtCarNum.MaxLength = 8;
            btnSure.Bounds = new Rectangle(60, 116, 120, 34);
            btnCannel.Bounds = new Rectangle(200, 116, 120, 34);
            foreach (Button b in new Button[] { btnSure, btnCannel })
            {
                b.FlatStyle = FlatStyle.Flat;
                b.Font = new Font("宋体", 12F);
            }
            btnSure.BackColor = Color.FromArgb(122, 193, 67);
            btnSure.Click += btnSure_Click;
            btnCannel.Click += btnCannel_Click;
            this.Controls.AddRange(new Control[] { lblTitle, lblCarNum, txtCarNum, btnSure, btnCannel });
        }

        /// <summary>
        /// 打开时填入原车牌
        /// </summary>
        public void InitCarNum(string carNum)
        {
            // Captions are loaded on each opening rather than in the constructor, so the current
            // language is used.
            lblTitle.Text = StaticHelper.GetText("btnEditCarNum");
            lblCarNum.Text = StaticHelper.GetText("lblCarNum");
            btnSure.Text = StaticHelper.GetText("btnSure");
            btnCannel.Text = StaticHelper.GetText("btnCannel");
            // Markers left by a previous failed confirm are cleared before the old plate is shown.
            StaticHelper.ConcealException(this);
            txtCarNum.Text = carNum;
            // With the whole plate selected, typing replaces it immediately.
            txtCarNum.SelectAll();
            txtCarNum.Focus();
        }

        /// <summary>
        /// 确认（Enter）：车牌符合 StaticHelper.IsCarNum 才用到当前入场车辆并重新上传
        /// </summary>
        public void btnSure_Click(object sender, EventArgs e)
        {
            try
            {
                // Trimmed so stray spaces around the plate do not fail IsCarNum.
                string carNum = txtCarNum.Text.Trim().ToUpper();
                StaticHelper.ConcealException(this);
                // An invalid plate keeps the dialog open with a marker on the box; nothing is
                // changed.
                if (!StaticHelper.IsCarNum(carNum))
                {
                    StaticHelper.ShowException(this, txtCarNum, StaticHelper.GetText("carNumError"));
                    return;
                }
                InPartVO inPart = StaticHelper.m_CurInPart;
                // Nothing is changed or resent when there is no current entry or the plate is
                // unchanged. The dialog still closes below.
                if (inPart != null && !carNum.Equals(inPart.m_Car.m_CarNo))
                {
                    // Logged before the assignment, so the old plate is still available for the
                    // note.
                    NoteOperation.WriteNote("操作", "修改车牌:" + inPart.m_Car.m_CarNo + "->" + carNum, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                    AllWebSocketFunctions.OperNoteUpLoad_JSon(new OperationNoteVO(StaticHelper.m_Manager, "修改车牌:" + inPart.m_Car.m_CarNo + "->" + carNum), MethodBase.GetCurrentMethod().DeclaringType.Name);
                    // Modifies the shared InPartVO in place, then resends the same object.
                    inPart.m_Car.m_CarNo = carNum;
                    StaticHelper.m_FrmMain.ucMainView.ReportImport(inPart);
                }
                // Every accepted confirm closes the dialog, whether or not the plate changed.
                StaticHelper.m_FrmMain.ForbiddenMainWinCloseOtherWin(E_WinType.e_EditCarNum);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 取消（Esc）
        /// </summary>
        public void btnCannel_Click(object sender, EventArgs e)
        {
            // Cancel only clears markers and closes; the current entry is left untouched.
            StaticHelper.ConcealException(this);
            StaticHelper.m_FrmMain.ForbiddenMainWinCloseOtherWin(E_WinType.e_EditCarNum);
        }
    }
}
