/*
 * Tests the login form and the main window's frame by filling fields and calling handlers by their
 * private names on the UI thread. TryLogin fills in the name and password and clicks login, and
 * LoginMessage reads the text of the form's message control. Booth.BehindLicence leaves the
 * program at the login form, and Booth.LoggedIn gets it logged in. B calls neither, so it relies
 * on the login form still being open.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CyriNex;
using Xunit;

namespace CyriNex.Tests
{
    /// <summary>Log in behind the licence, and the main window's frame.</summary>
    [Collection("02 login")]
    public class LoginTests
    {
        static void TryLogin(string name, string password)
        {
            FrmLogin login = StaticHelper.m_FrmLogin;
            Booth.Ui(() =>
            {
                // Controls are reached by their private field names, so renaming one breaks these
                // tests.
                Booth.Field<ComboBox>(login, "cmbLoginName").Text = name;
                Booth.Field<TextBox>(login, "txtLoginPassword").Text = password;
                Booth.Call(login, "btnLogin_Click", login, EventArgs.Empty);
            });
        }

        static string LoginMessage()
        {
            return Booth.Ui(() => Booth.Field<Label>(Booth.Field<UCMessage>(StaticHelper.m_FrmLogin, "ucMessage"), "lblMessage").Text);
        }

        [Fact]
        public void A_EmptyPasswordShowsTheFieldTipAndSendsNothing()
        {
            Booth.BehindLicence();
            int from = Booth.ServerLineCount;

            TryLogin("admin", "");

            // An empty password puts a UCException tip on the form, tied to the password box
            // through its Tag.
            Booth.Ui(() => Assert.Contains(StaticHelper.m_FrmLogin.Controls.OfType<UCException>(), tip => tip.Tag == Booth.Field<TextBox>(StaticHelper.m_FrmLogin, "txtLoginPassword")));
            // Half a second lets any login request reach the server before the check that none was
            // sent.
            System.Threading.Thread.Sleep(500);
            Assert.False(Booth.ServerSaidSince(from, "\"funcId\":\"csLogin\""));
        }

        [Fact]
        public void B_WrongPasswordOrUnknownAccountIsRefusedAndTheLoginStaysOpen()
        {
            TryLogin("admin", "000000");
            // The expected texts come from StaticHelper.GetText, so the checks follow the
            // program's own language strings.
            Booth.Until(() => LoginMessage() == StaticHelper.GetText("passwordWrong"));

            TryLogin("nobody", "123456");
            Booth.Until(() => LoginMessage() == StaticHelper.GetText("noHaveManager"));

            // Neither refused attempt sets an operator, and the form stays visible.
            Assert.Null(StaticHelper.m_Manager);
            Booth.Ui(() => Assert.True(StaticHelper.m_FrmLogin.Visible));
        }

        [Fact]
        public void C_RightLoginSetsTheOperatorAndOpensTheMainWindowOnTheMonitor()
        {
            Booth.LoggedIn();

            Assert.Equal("1001", StaticHelper.m_Manager.m_ID);
            Assert.Equal("admin", StaticHelper.m_Manager.m_Name);
            // The clock-in time is set at login, so it falls within the last five minutes.
            Assert.True((DateTime.Now - StaticHelper.m_Manager.m_WorkMessage.m_ClockInTime).TotalMinutes < 5);
            Booth.Ui(() =>
            {
                Assert.True(StaticHelper.m_FrmMain.Visible);
                Assert.Same(StaticHelper.m_FrmMain.ucMainView, Booth.Field<UserControl>(StaticHelper.m_FrmMain, "curControl"));
            });
            // The account is remembered with its password for the next start.
            var saved = LoginUsersSetting.Get_LoginUsers().Find(m => m.m_Name == "admin");
            // The saved password is the one typed.
            Assert.Equal("123456", saved.m_Password);
        }

        [Fact]
        public void D_MenuButtonsBringEachPageToTheFront()
        {
            Booth.LoggedIn();
            FrmMain main = StaticHelper.m_FrmMain;
            UCMenu menu = main.ucMenu;
            bool offUiThread = false;
            // Records whether any page is invalidated from a thread other than the UI thread; |=
            // keeps a true once it is seen.
            InvalidateEventHandler watch = (s, e) => offUiThread |= ((Control)s).InvokeRequired;
            var pages = new (string button, Func<UserControl> page)[]
            {
                ("btnFeeChargeManage", () => main.ucFeeChargingManager),
                ("btnChangeManager", () => main.ucChangeManager),
                ("btnInOutNote", () => main.ucInOutNoteManage),
                ("btnSetting", () => main.ucSettings),
                ("btnView", () => main.ucMainView),
            };
            foreach (var p in pages)
            {
                p.page().Invalidated += watch;
                Booth.Ui(() =>
                {
                    Button b = Booth.Field<Button>(menu, p.button);
                    // A menu button may be disabled, so each one is enabled before PerformClick.
                    b.Enabled = true;
                    b.PerformClick();
                });
                Booth.Ui(() => Assert.Same(p.page(), Booth.Field<UserControl>(main, "curControl")));
            }
            // Gives the slide-in time to finish painting before the handler is unhooked.
            System.Threading.Thread.Sleep(500);
            foreach (var p in pages) p.page().Invalidated -= watch;
            // Each page slides in on the UI thread, not on the slide timer's own.
            Assert.False(offUiThread);
        }
    }
}
