/*
 * Lets the logged-in manager change their password through three masked boxes for the old, new and
 * confirmed password, and sends a valid new password through AllWebSocketFunctions. UploadPassword
 * runs PasswordVerity, which checks the old password against StaticHelper.m_Manager.m_Password and
 * then checks the new pair for emptiness, length, match and allowed characters. It then sends an
 * EditPasswordJSon with the manager's ID and the new password. The result arrives later through
 * EditPassword(bool), which on success stores the new password in m_Manager, saves it with
 * LoginUsersSetting and clears the boxes. For that reason the new-password box must still hold the
 * sent text when EditPassword is called. InitPage fills in the manager name, Globalization fills
 * in the captions, and every handler catches its own exceptions, writing them to a local note and
 * uploading them.
 */
using Model;
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace CyriNex
{
    /// <summary>
    /// 密码修改界面
    /// </summary>
    public partial class UCPasswordEdit : UserControl
    {
        /// <summary>
        /// 密码中的验证字符
        /// </summary>
        string verificationChar = "0123456789qwertyuiopasdfghjklzxcvbnmQWERTYUIOPASDFGHJKLZXCVBNM";

        public UCPasswordEdit()
        {
            // Builds the designer controls and attaches the click, key-press, mouse, timer and
            // Load handlers; the manager name is not set here but in InitPage, which callers must
            // invoke separately.
            InitializeComponent();
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        public void InitPage()
        {
            try
            {
                // If m_Manager is null, the exception is logged below and the label keeps its
                // designer text "manager".
                lblCurMamagerInfo.Text = StaticHelper.m_Manager.m_Name;

            }
            catch (Exception ex)
            {
                // This catch pattern repeats in every method: the error is written as a local
                // note, an ExceptionNoteVO is uploaded, and the exception never leaves the method.
                NoteOperation.WriteNote("异常"
                  , "问题说明：" + ex.Message
                  , MethodInfo.GetCurrentMethod().DeclaringType.Name
                  , MethodInfo.GetCurrentMethod().Name
                  , NoteOperation.LineNum);
                //日志上传
                AllWebSocketFunctions.ExceNoteUpLoad_JSon
                    (new Model.ExceptionNoteVO
                    ("问题说明:" + MethodInfo.GetCurrentMethod().DeclaringType.Name + ex.Message)
                    , MethodInfo.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 界面多语言 
        /// </summary>
        public void Globalization()
        {
            try
            {
                // Each text key equals the control's name; lblCurMamagerInfo is left alone because
                // it shows the manager's name rather than a caption.
                lblCurManager.Text = StaticHelper.GetText("lblCurManager");
                lblOldPassword.Text = StaticHelper.GetText("lblOldPassword");
                lblNewPassword.Text = StaticHelper.GetText("lblNewPassword");
                lblSurePassword.Text = StaticHelper.GetText("lblSurePassword");

            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常"
                    , "问题说明：" + ex.Message
                    , MethodInfo.GetCurrentMethod().DeclaringType.Name
                    , MethodInfo.GetCurrentMethod().Name
                    , NoteOperation.LineNum);
                //日志上传
                AllWebSocketFunctions.ExceNoteUpLoad_JSon
                    (new Model.ExceptionNoteVO
                    ("问题说明:" + MethodInfo.GetCurrentMethod().DeclaringType.Name + ex.Message)
                    , MethodInfo.GetCurrentMethod().DeclaringType.Name);
            }
        }
        /// <summary>
        /// 密码确认
        /// </summary>
        private bool PasswordVerity()
        {
            try
            {
                // state starts true and turns false at the first failure; the if (state) guard
                // before each Focus makes only the first failing box take focus, while every
                // failing box in the same stage still gets its own message. Example: old and new
                // both empty gives two "inportNotNull" messages, with focus on txtOldPassword.
                bool state = true;
                string oldPassword = txtOldPassword.Text.Trim();
                // The text is trimmed before comparison with "", so a box holding only whitespace
                // counts as empty.
                if ("".Equals(oldPassword))
                {
                    StaticHelper.ShowException(this, txtOldPassword, StaticHelper.GetText("inportNotNull"));
                    if (state)
                    {
                        txtOldPassword.Focus();
                    }
                    state = false;
                }
                else
                {
                    // Plain case-sensitive string comparison with the stored password; a wrong old
                    // password does not return early, so the emptiness checks on the other two
                    // boxes still run in this same stage.
                    if (!StaticHelper.m_Manager.m_Password.Equals(oldPassword))
                    {
                        StaticHelper.ShowException(this, txtOldPassword, StaticHelper.GetText("inportExp"));
                        if (state)
                        {
                            txtOldPassword.Focus();
                        }
                        state = false;
                    }

                }

                string newPassword = txtNewPassword.Text.Trim();
                string surePassword = txtSurePassword.Text.Trim();
                if ("".Equals(newPassword))
                {
                    StaticHelper.ShowException(this, txtNewPassword, StaticHelper.GetText("inportNotNull"));
                    if (state)
                    {
                        txtNewPassword.Focus();
                    }
                    state = false;
                }
                if ("".Equals(surePassword))
                {
                    StaticHelper.ShowException(this, txtSurePassword, StaticHelper.GetText("inportNotNull"));
                    if (state)
                    {
                        txtSurePassword.Focus();
                    }
                    state = false;
                }
                // Validation runs in stages that end with an early return, so a box with an
                // empty-field message never also receives a length or mismatch message.
                if (!state)//出现验证错信息直接返回，防止下面的验证再弹出提示
                {
                    return state;
                }

                // Lengths from 4 to 18 inclusive pass; because the boxes have MaxLength 18, typed
                // input normally trips only the lower bound, e.g. "abc" (3) fails.
                if (newPassword.Length < 4 || newPassword.Length > 18)
                {
                    StaticHelper.ShowException(this, txtNewPassword, StaticHelper.GetText("passwordLength"));
                    if (state)
                    {
                        txtNewPassword.Focus();
                    }
                    state = false;
                }
                if (surePassword.Length < 4 || surePassword.Length > 18)
                {
                    StaticHelper.ShowException(this, txtSurePassword, StaticHelper.GetText("passwordLength"));
                    if (state)
                    {
                        txtSurePassword.Focus();
                    }
                    state = false;
                }
                if (!state)//出现验证错信息直接返回，防止下面的验证再弹出提示
                {
                    return state;
                }


                // Both strings are non-empty here, because the first stage returned otherwise.
                if (!"".Equals(newPassword) && !"".Equals(surePassword))
                {
                    // Case-sensitive ordinal comparison: "Abcd" and "abcd" count as a mismatch.
                    if (!newPassword.Equals(surePassword))
                    {
                        StaticHelper.ShowException(this, txtSurePassword, StaticHelper.GetText("inportPassNoSave"));
                        if (state)
                        {
                            txtSurePassword.Focus();
                        }
                        state = false;
                    }
                }
                if (!state)//出现验证错信息直接返回，防止下面的验证再弹出提示
                {
                    return state;
                }

                // Every character must occur in verificationChar, which holds only ASCII digits
                // and letters; the first disallowed one reports and breaks. Because the two
                // strings are equal by now, both loops fail together. Example: "ab_cd" fails at
                // '_', both boxes get a message, and focus stays on txtNewPassword because state
                // is already false when the second loop runs.
                foreach (char c in newPassword)
                {
                    if (verificationChar.IndexOf(c) == -1)
                    {
                        StaticHelper.ShowException(this, txtNewPassword, StaticHelper.GetText("passwordCharVerification"));
                        if (state)
                        {
                            txtNewPassword.Focus();
                        }
                        state = false;
                        break;
                    }
                }
                foreach (char c in surePassword)
                {
                    if (verificationChar.IndexOf(c) == -1)
                    {
                        StaticHelper.ShowException(this, txtSurePassword, StaticHelper.GetText("passwordCharVerification"));
                        if (state)
                        {
                            txtSurePassword.Focus();
                        }
                        state = false;
                        break;
                    }
                }
                // true only when every stage passed; only then does UploadPassword send anything.
                return state;
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常"
                    , "问题说明：" + ex.Message
                    , MethodInfo.GetCurrentMethod().DeclaringType.Name
                    , MethodInfo.GetCurrentMethod().Name
                    , NoteOperation.LineNum);
                //日志上传
                AllWebSocketFunctions.ExceNoteUpLoad_JSon
                    (new Model.ExceptionNoteVO
                    ("问题说明:" + MethodInfo.GetCurrentMethod().DeclaringType.Name + ex.Message)
                    , MethodInfo.GetCurrentMethod().DeclaringType.Name);
                // Any exception during validation is treated as a failed check, so no request is
                // sent.
                return false;
            }
        }
        /// <summary>
        /// 禁止输入空格
        /// </summary>
        private void NotNull_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // " ".IndexOf returns something other than -1 only for the space character, so
                // setting Handled drops just that keystroke. Text pasted into a box raises no
                // KeyPress, and spaces at either end are removed later by Trim.
                if (!" ".IndexOf(e.KeyChar).Equals(-1))
                {
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常"
                    , "问题说明：" + ex.Message
                    , MethodInfo.GetCurrentMethod().DeclaringType.Name
                    , MethodInfo.GetCurrentMethod().Name
                    , NoteOperation.LineNum);
                //日志上传
                AllWebSocketFunctions.ExceNoteUpLoad_JSon
                    (new Model.ExceptionNoteVO
                    ("问题说明:" + MethodInfo.GetCurrentMethod().DeclaringType.Name + ex.Message)
                    , MethodInfo.GetCurrentMethod().DeclaringType.Name);
            }

        }
        /// <summary>
        /// 上传密码修改
        /// </summary>
        private void btnSure_Click(object sender, EventArgs e)
        {
            // Runs the same path as outside callers of the public UploadPassword.
            UploadPassword();
        }

        /// <summary>
        /// 上传密码修改
        /// </summary>
        public void UploadPassword()
        {
            try
            {
                // The attempt is logged as an operation before any validation, so rejected
                // attempts are recorded too.
                NoteOperation.WriteNote("操作"
                   , "密码修改"
                   , MethodInfo.GetCurrentMethod().DeclaringType.Name
                   , MethodInfo.GetCurrentMethod().Name
                   , NoteOperation.LineNum);
                //日志上传
                AllWebSocketFunctions.OperNoteUpLoad_JSon
                    (new Model.OperationNoteVO(StaticHelper.m_Manager,
                        "密码修改:" + MethodInfo.GetCurrentMethod().DeclaringType.Name),
                        MethodInfo.GetCurrentMethod().DeclaringType.Name);
                lblCurManager.Focus();
                // Called before PasswordVerity, so messages left from an earlier attempt are
                // concealed before new ones can be shown.
                StaticHelper.ConcealException(this);
                if (PasswordVerity())
                {
                    // The payload takes the manager's m_ID and the trimmed new password, in the
                    // field passWrod.
                    EditPasswordJSon data = new EditPasswordJSon();
                    data.dutyId = StaticHelper.m_Manager.m_ID;
                    data.passWrod = txtNewPassword.Text.Trim();
                    // Sending does not change m_Manager.m_Password; until EditPassword(true)
                    // arrives, the old-password check still compares against the previous
                    // password.
                    AllWebSocketFunctions.sendPasswordEdit_JSon(data, MethodInfo.GetCurrentMethod().DeclaringType.Name);//发送上传事件
                    StaticHelper.ConcealException(this);
                    // The timer's interval is set to 3000 ms in InitializeComponent; its Tick
                    // handler only stops it again.
                    timer1.Start();
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常"
                       , "密码修改：" + ex.Message
                       , MethodInfo.GetCurrentMethod().DeclaringType.Name
                       , MethodInfo.GetCurrentMethod().Name
                       , NoteOperation.LineNum);
                //日志上传
                AllWebSocketFunctions.ExceNoteUpLoad_JSon
                    (new Model.ExceptionNoteVO
                    ("密码修改:" + MethodInfo.GetCurrentMethod().DeclaringType.Name + ex.Message)
                    , MethodInfo.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 上传密码修改（修改成功确认）
        /// </summary>
        /// <param name="res">修改是否成功</param>
        public void EditPassword(bool res)
        {
            try
            {
                // On false, the boxes keep their contents so the user can correct them and resend.
                if (res == true)
                {
                    // The new password is read again from the box at reply time, not taken from
                    // the payload that was sent.
                    StaticHelper.m_Manager.m_Password = txtNewPassword.Text.Trim();//密码修改
                    LoginUsersSetting.Set_LoginUser(StaticHelper.m_Manager, false);

                    // The boxes are cleared only after the new password is copied and saved,
                    // because the copy reads txtNewPassword.
                    txtOldPassword.Text = "";
                    txtNewPassword.Text = "";
                    txtSurePassword.Text = "";
                    StaticHelper.m_FrmMain.ForbiddenMainWinCloseOtherWin(E_WinType.e_EditPassword);
                    StaticHelper.m_FrmMain.OpenMessageInfo(StaticHelper.GetText("lblEditPasswordSuccess"), false);//密码修改成功弹出
                }
                else
                {
                    // A failed reply changes no stored data; only a message is opened.
                    StaticHelper.m_FrmMain.OpenMessageInfo(StaticHelper.GetText("lblEditPasswordError"), false);//密码修改失败弹出
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常"
                   , "问题说明：" + ex.Message
                   , MethodInfo.GetCurrentMethod().DeclaringType.Name
                   , MethodInfo.GetCurrentMethod().Name
                   , NoteOperation.LineNum);
                //日志上传
                AllWebSocketFunctions.ExceNoteUpLoad_JSon
                    (new Model.ExceptionNoteVO
                    ("问题说明:" + MethodInfo.GetCurrentMethod().DeclaringType.Name + ex.Message)
                    , MethodInfo.GetCurrentMethod().DeclaringType.Name);
            }
        }

        private void UCPasswordEdit_Load(object sender, EventArgs e)
        {
            try
            {
                NoteOperation.WriteNote("操作"
                    , "加载界面"
                    , MethodInfo.GetCurrentMethod().DeclaringType.Name
                    , MethodInfo.GetCurrentMethod().Name
                    , NoteOperation.LineNum);
                //日志上传
                AllWebSocketFunctions.OperNoteUpLoad_JSon(new Model.OperationNoteVO(StaticHelper.m_Manager,
                    "加载界面:" + MethodInfo.GetCurrentMethod().DeclaringType.Name),
                    MethodInfo.GetCurrentMethod().DeclaringType.Name);
                // Applies the paint styles before Globalization sets any captions; the designer
                // also sets DoubleBuffered to true.
                DoubleRefresh();
                Globalization();
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常"
                           , "加载界面：" + ex.Message
                           , MethodInfo.GetCurrentMethod().DeclaringType.Name
                           , MethodInfo.GetCurrentMethod().Name
                           , NoteOperation.LineNum);
                //日志上传
                AllWebSocketFunctions.ExceNoteUpLoad_JSon
                    (new Model.ExceptionNoteVO
                    ("加载界面:" + MethodInfo.GetCurrentMethod().DeclaringType.Name + ex.Message)
                    , MethodInfo.GetCurrentMethod().DeclaringType.Name);
            }
        }
        /// <summary>
        /// 双缓冲
        /// </summary>
        private void DoubleRefresh()
        {
            // WinForms then paints the whole control during WM_PAINT into an off-screen buffer,
            // which cuts flicker when the dark boxes and labels are redrawn.
            this.SetStyle(ControlStyles.UserPaint |
            ControlStyles.AllPaintingInWmPaint |
            ControlStyles.DoubleBuffer, true);


        }
        /// <summary>
        /// 界面上的控件自适应字体
        /// </summary>
        private void Control_AutoFontSize()
        {
            try
            {
                // The main window's width is divided by primevalWidth in float, not integer,
                // arithmetic. Example: width 1920 with primevalWidth 1280 gives 1.5, so every
                // 14-point font becomes 21 points. An infinite or zero size would make the Font
                // constructor throw, which lands in the catch below.
                float FontScale = StaticHelper.m_FrmMain.Width * 1.0f / StaticHelper.primevalWidth;

                // Unlike the designer fonts, these all use 宋体 at the same base size of 14 points.
                lblCurMamagerInfo.Font = new System.Drawing.Font("宋体", 14f * FontScale, FontStyle.Bold, GraphicsUnit.Point, (byte)(134));
                lblCurManager.Font = new System.Drawing.Font("宋体", 14f * FontScale, FontStyle.Regular, GraphicsUnit.Point, (byte)(134));

                txtOldPassword.Font = new Font("宋体", 14f * FontScale);
                lblOldPassword.Font = new Font("宋体", 14f * FontScale);

                txtNewPassword.Font = new Font("宋体", 14f * FontScale);
                lblNewPassword.Font = new Font("宋体", 14f * FontScale);

                txtSurePassword.Font = new Font("宋体", 14f * FontScale);
                lblSurePassword.Font = new Font("宋体", 14f * FontScale);

                // y = (parent height − box height) / 2 with integer division. Example: parent 137
                // high and box 26 high gives (137 − 26) / 2 = 55. The X position is kept
                // unchanged.
                int tempH = txtOldPassword.Parent.Height;//放大的时候重置y坐标位置
                txtOldPassword.Location = new Point(txtOldPassword.Location.X, (tempH - txtOldPassword.Height) / 2);

                tempH = txtNewPassword.Parent.Height;//放大的时候重置y坐标位置
                txtNewPassword.Location = new Point(txtNewPassword.Location.X, (tempH - txtNewPassword.Height) / 2);

                tempH = txtSurePassword.Parent.Height;//放大的时候重置y坐标位置
                txtSurePassword.Location = new Point(txtSurePassword.Location.X, (tempH - txtSurePassword.Height) / 2);

            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常"
                     , "问题说明：" + ex.Message
                     , MethodInfo.GetCurrentMethod().DeclaringType.Name
                     , MethodInfo.GetCurrentMethod().Name
                    , NoteOperation.LineNum);
                //日志上传
                AllWebSocketFunctions.ExceNoteUpLoad_JSon
                    (new Model.ExceptionNoteVO
                    ("问题说明:" + MethodInfo.GetCurrentMethod().DeclaringType.Name + ex.Message)
                    , MethodInfo.GetCurrentMethod().DeclaringType.Name);
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                // Stopping on the first tick makes the timer fire once per Start in
                // UploadPassword.
                timer1.Stop();//默认停止

            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常"
                     , "问题说明：" + ex.Message
                     , MethodInfo.GetCurrentMethod().DeclaringType.Name
                     , MethodInfo.GetCurrentMethod().Name
                     , NoteOperation.LineNum);
                //日志上传
                AllWebSocketFunctions.ExceNoteUpLoad_JSon
                    (new Model.ExceptionNoteVO
                    ("问题说明:" + MethodInfo.GetCurrentMethod().DeclaringType.Name + ex.Message)
                    , MethodInfo.GetCurrentMethod().DeclaringType.Name);
            }
        }



        /// <summary>
        /// 点击输入框时隐藏该框的验证提示
        /// </summary>
        private void txtOldPassword_Click(object sender, EventArgs e)
        {
            try
            {
                // All three password boxes share this handler, so sender is whichever box was
                // clicked, and only that box's message is concealed.
                StaticHelper.ConcealExceptionByConExc(this, (Control)sender);

            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常"
                     , "问题说明：" + ex.Message
                     , MethodInfo.GetCurrentMethod().DeclaringType.Name
                     , MethodInfo.GetCurrentMethod().Name
                     , NoteOperation.LineNum);
                //日志上传
                AllWebSocketFunctions.ExceNoteUpLoad_JSon
                    (new Model.ExceptionNoteVO
                    ("问题说明:" + MethodInfo.GetCurrentMethod().DeclaringType.Name + ex.Message)
                    , MethodInfo.GetCurrentMethod().DeclaringType.Name);
            }
        }


        private void picPasswordView_MouseDown(object sender, MouseEventArgs e)
        {
            // Pressing on the eye icon sets PasswordChar to '\0', which shows all three boxes as
            // plain text; MouseUp restores '*', so the text is visible only while the button is
            // held.
            picPasswordView.BackgroundImage = CyriNex.Properties.Resources.EyeOpen;
            txtOldPassword.PasswordChar = '\0';
            txtNewPassword.PasswordChar = '\0';
            txtSurePassword.PasswordChar = '\0';
        }

        private void picPasswordView_MouseUp(object sender, MouseEventArgs e)
        {
            // Restores the closed-eye image and the '*' mask that InitializeComponent set at
            // startup.
            picPasswordView.BackgroundImage = CyriNex.Properties.Resources.EyeClose;
            txtOldPassword.PasswordChar = '*';
            txtNewPassword.PasswordChar = '*';
            txtSurePassword.PasswordChar = '*';
        }
    }


}
