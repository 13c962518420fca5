/*
 * Drives the password-change dialog and the entry-restriction dialog of the main window through
 * their private handlers and fields, then checks both the screen and the lines the server logged.
 * ChangePassword fills the three text boxes and presses confirm, and Message reads the message box
 * only while it is shown. The tests expect the operator to start with password 123456 and leave it
 * that way, because later collections log in as admin/123456. B changes it and changes it back,
 * and C restores the duty ID in a finally block.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CyriNex;
using Model;
using Xunit;

namespace CyriNex.Tests
{
    /// <summary>Change password (key icon) and entry restriction mode (limit icon).</summary>
    [Collection("03 password")]
    public class PasswordTests
    {
        static FrmMain Main { get { return StaticHelper.m_FrmMain; } }

        /// <summary>Opens the dialog with the key icon, types the three fields and confirms (Enter).</summary>
        static void ChangePassword(string oldPassword, string newPassword, string surePassword)
        {
            Booth.Ui(() =>
            {
                // The click handler is private, so it is invoked by name. It must run first
                // because it shows the dialog whose inner control is read on the next line.
                Booth.Call(Main, "lblEditPassword_Click", Main, EventArgs.Empty);
                UCPasswordEdit edit = Main.ucEditPassword.ucPasswordEdit;
                Booth.Field<TextBox>(edit, "txtOldPassword").Text = oldPassword;
                Booth.Field<TextBox>(edit, "txtNewPassword").Text = newPassword;
                Booth.Field<TextBox>(edit, "txtSurePassword").Text = surePassword;
                // Confirming runs the validation that test A checks, before anything is sent to
                // the server.
                Main.ucEditPassword.btnSure_Click(null, EventArgs.Empty);
            });
        }

        static string Message()
        {
            // Gives null while the message box is hidden, so a wait for a given text cannot match
            // a label left behind in a closed box.
            return Booth.Ui(() => Main.ucMessage.Visible ? Booth.Field<Label>(Main.ucMessage, "lblMessage").Text : null);
        }

        [Fact]
        public void A_ANewPasswordBreakingTheRulesIsNotSent()
        {
            Booth.LoggedIn();
            // ServerSaidSince ignores server lines logged before this count, so only requests made
            // by this test are seen.
            int from = Booth.ServerLineCount;
            // Each case breaks one rule and names the box that should be flagged and the text key
            // expected: a wrong old password, a new one of 3 or of 19 characters, a forbidden
            // character, and a confirmation that differs from the new password.
            var cases = new[]
            {
                new { old = "654321", now = "abcd12", sure = "abcd12", field = "txtOldPassword", tip = "inportExp" },
                new { old = "123456", now = "ab1", sure = "ab1", field = "txtNewPassword", tip = "passwordLength" },
                new { old = "123456", now = "abcdefghij123456789", sure = "abcdefghij123456789", field = "txtNewPassword", tip = "passwordLength" },
                new { old = "123456", now = "abc#12", sure = "abc#12", field = "txtNewPassword", tip = "passwordCharVerification" },
                new { old = "123456", now = "abcd12", sure = "abcd13", field = "txtSurePassword", tip = "inportPassNoSave" },
            };
            foreach (var c in cases)
            {
                ChangePassword(c.old, c.now, c.sure);
                Booth.Ui(() =>
                {
                    UCPasswordEdit edit = Main.ucEditPassword.ucPasswordEdit;
                    // An error shows as a UCException child whose Tag is the offending text box,
                    // so this checks which field was flagged as well as which message it got.
                    Assert.Contains(edit.Controls.OfType<UCException>(), t => t.Tag == Booth.Field<TextBox>(edit, c.field) && t.Text == StaticHelper.GetText(c.tip));
                });
            }
            // Leaves time for any request that did go out to reach the log before asserting that
            // none did.
            System.Threading.Thread.Sleep(500);
            // None of the five cases may send modifyPassWord, and the stored password must still
            // be 123456.
            Assert.False(Booth.ServerSaidSince(from, "\"funcId\":\"modifyPassWord\""));
            Assert.Equal("123456", StaticHelper.m_Manager.m_Password);

            Booth.Ui(() => Main.ucEditPassword.picClose_Click(null, EventArgs.Empty));
            Booth.Ui(() => Assert.False(Main.ucEditPassword.Visible));
        }

        [Fact]
        public void B_AValidChangeIsSentAndThePlatformsOneUpdatesTheOperator()
        {
            Booth.LoggedIn();
            int from = Booth.ServerLineCount;

            // 123456 is the password every login in these tests uses.
            ChangePassword("123456", "abc123", "abc123");
            // The success message is shown only after the server has answered, so the assertions
            // below run after the change is done.
            Booth.Until(() => Message() == StaticHelper.GetText("lblEditPasswordSuccess"));

            Assert.Equal("abc123", StaticHelper.m_Manager.m_Password);
            Assert.True(Booth.ServerSaidSince(from, "password of admin changed"));
            // The remembered password is no longer the old one (the dialog does not keep the new one).
            Assert.Equal("", LoginUsersSetting.Get_LoginUsers().Find(m => m.m_Name == "admin").m_Password);
            Booth.Ui(() => Assert.False(Main.ucEditPassword.Visible));
            Booth.Ui(() => Main.ucMessage.picClose_Click(null, EventArgs.Empty));

            // and back, the same way: the later collections log in as admin/123456
            ChangePassword("abc123", "123456", "123456");
            Booth.Until(() => Message() == StaticHelper.GetText("lblEditPasswordSuccess"));
            Assert.Equal("123456", StaticHelper.m_Manager.m_Password);
            Booth.Ui(() => Main.ucMessage.picClose_Click(null, EventArgs.Empty));
        }

        [Fact]
        public void C_AChangeForAnUnknownDutyIsRefusedAndKeepsThePassword()
        {
            Booth.LoggedIn();
            // The duty ID is swapped for one the server does not know, so the change is refused.
            // The finally restores it even if the wait times out, so later tests keep a valid ID.
            string duty = StaticHelper.m_Manager.m_ID;
            StaticHelper.m_Manager.m_ID = "9999";
            try
            {
                ChangePassword("123456", "abc123", "abc123");
                Booth.Until(() => Message() == StaticHelper.GetText("lblEditPasswordError"));
            }
            finally
            {
                StaticHelper.m_Manager.m_ID = duty;
            }
            Assert.Equal("123456", StaticHelper.m_Manager.m_Password);
            Booth.Ui(() =>
            {
                // After a refusal the dialog stays open, so the message box and the dialog are
                // both closed here.
                Assert.True(Main.ucEditPassword.Visible);
                Main.ucMessage.picClose_Click(null, EventArgs.Empty);
                Main.ucEditPassword.picClose_Click(null, EventArgs.Empty);
                Assert.False(Main.ucEditPassword.Visible);
            });
        }

        [Fact]
        public void D_ARestrictionChangeReachesThePlatform()
        {
            Booth.LoggedIn();
            // Uses the first entry-side device; its channel ID is the Tag of that lane's checkbox
            // in the restriction dialog.
            LoginDeviceVO entry = StaticHelper.m_Devices.First(d => d.e_InOrOut == E_InOrOut.进场);
            string lane = entry.m_Cannel.m_ChannelID;

            // Turns the limit on and then off, so the lane ends as it started. Each round expects
            // the box to show the opposite of the new value: it is unchecked before being set to
            // true.
            foreach (bool limit in new[] { true, false })
            {
                int from = Booth.ServerLineCount;
                Booth.Ui(() =>
                {
                    Booth.Call(Main, "lblLimitInMode_Click", Main, EventArgs.Empty);
                    FlowLayoutPanel channels = Booth.Field<FlowLayoutPanel>(Main.ucTrafficRestrictionMode, "flpChannels");
                    CheckBox box = channels.Controls.OfType<CheckBox>().Single(b => (string)b.Tag == lane);
                    Assert.Equal(!limit, box.Checked);
                    box.Checked = limit;
                    Main.ucTrafficRestrictionMode.btnSure_Click(null, EventArgs.Empty);
                    Assert.False(Main.ucTrafficRestrictionMode.Visible);
                });
                // Waits for a server line such as "lane <id> <name> limit mode 1" for true, then
                // checks that the channel object holds the same 1 or 0.
                Booth.Until(() => Booth.ServerSaidSince(from, "lane " + lane + " " + entry.m_Cannel.m_ChannelName + " limit mode " + (limit ? 1 : 0)));
                Assert.Equal(limit ? 1 : 0, entry.m_Cannel.m_LimitInMode);
            }
        }
    }
}
