/*
 * Follows the program's start-up in order. The login window appears locked, registration is
 * refused and the upload settings dialog opens with the server's message, and a connection test
 * succeeds. Once past the licence, the booth settings pushed on connect build the cameras and the
 * release reasons. C uses the dialog that B waited for, and C, D and E call BehindLicence, so each
 * test relies on the state the ones before it reached.
 */
using System.Linq;
using System.Windows.Forms;
using CyriNex;
using Xunit;

namespace CyriNex.Tests
{
    /// <summary>The start to the login window, the registration (refused), the booth settings pushed on connect.</summary>
    [Collection("01 start")]
    public class StartTests
    {
        [Fact]
        public void A_LoginWindowLoadsWithItsTextsAndItsPanelLocked()
        {
            Booth.EnsureStarted();
            FrmLogin login = StaticHelper.m_FrmLogin;
            // Waits until the login button has its text, which shows the texts were applied,
            // before the other checks.
            Booth.Until(() => Booth.Ui(() => login.Visible && Booth.Field<Control>(login, "btnLogin").Text == "登录"));

            Booth.Ui(() =>
            {
                Assert.StartsWith("岗亭", Booth.Field<Label>(login, "lblWatchhouse").Text);
                Assert.Equal(StaticHelper.GetText("FrmLogin"), login.Text);
                // The main panel is still disabled here, and B checks that it stays disabled after
                // the refusal.
                Assert.False(Booth.Field<Panel>(login, "pnlMain").Enabled);
            });
        }

        [Fact]
        public void B_RefusedRegistrationOpensTheSettingsWithThePlatformMessage()
        {
            Booth.EnsureStarted();
            // The dialog opens some time after start-up, so this wait is given the larger limit of
            // 20.
            Booth.Until(() => Booth.OpenForm<FrmUpLoadManage>() != null, 20);
            FrmUpLoadManage dialog = Booth.OpenForm<FrmUpLoadManage>();

            Assert.True(Booth.ServerSaid("\"funcId\":\"regedit\",\"ret\":\"-1\""));
            Booth.Ui(() =>
            {
                Assert.Contains("注册未通过", Booth.Field<Label>(dialog, "lblLinkInfo").Text);
                Assert.False(Booth.Field<Panel>(StaticHelper.m_FrmLogin, "pnlMain").Enabled);
            });
        }

        [Fact]
        public void C_ConnectionTestReportsThePlatformAnswer()
        {
            FrmUpLoadManage dialog = Booth.OpenForm<FrmUpLoadManage>();

            Booth.Ui(() => Booth.Call(dialog, "btnLinkTest_Click", dialog, System.EventArgs.Empty));

            Booth.Until(() => Booth.Ui(() => Booth.Field<Label>(dialog, "lblLinkInfo").Text.Contains("连接成功")));
            // Called at the end so that the later tests start past the licence step.
            Booth.BehindLicence();
        }

        [Fact]
        public void D_PushedBoothBuildsCamerasAndReleaseReasons()
        {
            Booth.BehindLicence();

            Booth.Until(() => StaticHelper.m_Devices != null && StaticHelper.m_Devices.Count == 2);
            // The IPs are sorted before comparing, so the order the devices were built in does not
            // matter.
            Assert.Equal(new[] { "127.0.0.2", "127.0.0.3" }, StaticHelper.m_Devices.Select(d => d.m_Device.szIP).OrderBy(x => x));
            // The release reasons are not sorted, so they must keep the order in which they were
            // pushed.
            Assert.Equal(new[] { "设备故障", "特殊车辆", "其他原因" }, StaticHelper.m_HandMessages.Select(h => h.m_Name));
            Booth.Ui(() => Assert.Equal("东门岗亭", Booth.Field<Label>(StaticHelper.m_FrmLogin, "lblWatchhouseInfo").Text));
            Assert.True(Booth.ServerSaid("== note recorded"));
        }

        [Fact]
        public void E_AboutShowsTheProgramVersionCompanyAndThatItIsNotRegistered()
        {
            Booth.BehindLicence();
            FrmLogin login = StaticHelper.m_FrmLogin;

            Booth.Ui(() => Booth.Call(login, "picAbout_Click", login, System.EventArgs.Empty));

            FrmAbout about = StaticHelper.m_FrmAbout;
            Booth.Ui(() =>
            {
                Assert.True(about.Visible);
                Assert.Equal("CyriNex", Booth.Field<Label>(about, "lblSoftName").Text);
                // The version label must end with the assembly's own version, and the company and
                // registration labels with their texts.
                Assert.EndsWith(typeof(FrmAbout).Assembly.GetName().Version.ToString(), Booth.Field<Label>(about, "lblVersion").Text);
                Assert.EndsWith(StaticHelper.m_CompanyName, Booth.Field<Label>(about, "lblCompany").Text);
                Assert.EndsWith(StaticHelper.GetText("lblNoRegister"), Booth.Field<Label>(about, "lblRegisterState").Text);
                about.Hide();
            });
        }
    }
}
