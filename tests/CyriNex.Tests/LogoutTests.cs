/*
 * Tests the close prompt and the link to the platform. A and B use the shared logged-in booth, and
 * B stops the server, so the shared session cannot reach the platform afterwards. C logs out,
 * which ends the process, so the test starts a new test runner that runs only C with CYRINEX_CHILD
 * set, then checks that run's output and exit code.
 */
using System;
using System.Diagnostics;
using System.Threading;
using CyriNex;
using Xunit;

namespace CyriNex.Tests
{
    /// <summary>The exit prompt: cancel keeps the session; log out tells the platform and ends the program.</summary>
    [Collection("99 logout")]
    public class LogoutTests
    {
        [Fact]
        public void A_CancelOnTheExitPromptKeepsTheSession()
        {
            Booth.LoggedIn();
            FrmMain main = StaticHelper.m_FrmMain;
            // Clicking the close picture only shows the prompt. Cancel hides it, and no csLogout
            // goes out.
            Booth.Ui(() => main.picClose_Click(null, null));
            Booth.Ui(() => Assert.True(main.ucClose.Visible));

            Booth.Ui(() => main.ucClose.btnCannel_Click(null, null));

            Booth.Ui(() => Assert.False(main.ucClose.Visible));
            Assert.False(Booth.ServerSaid("\"funcId\":\"csLogout\""));
        }

        [Fact]
        public void B_HeartbeatGoesToThePlatformAndItsSilenceShowsTheServerCloseNotice()
        {
            Booth.LoggedIn();
            // Waits up to 25 for the heartbeat from the main window, recognised by its msgId
            // prefix.
            Booth.Until(() => Booth.ServerSaid("\"funcId\":\"connectionTest\",\"ret\":\"\",\"msgId\":\"FrmMain_"), 25);

            Booth.StopServer();

            UCMessage message = StaticHelper.m_FrmMain.ucMessage;
            // After the server stops, the main window's message control shows the serverClose text
            // within 30.
            Booth.Until(() => Booth.Ui(() => message.Visible && Booth.Field<System.Windows.Forms.Label>(message, "lblMessage").Text == StaticHelper.GetText("serverClose")), 30);
        }

        /// <summary>
        /// Log out ends the process (Soft_Close calls Environment.Exit), so it runs in a child run of
        /// this test, with a booth of its own; the child prints its platform stand-in's lines.
        /// </summary>
        [Fact]
        public void C_LogOutSendsCsLogoutAndClosesTheProgram()
        {
            // In the child run, this branch logs out. If the process is still alive after 30
            // seconds, the test fails inside the child.
            if (Environment.GetEnvironmentVariable("CYRINEX_CHILD") == "logout")
            {
                Booth.LoggedIn();
                FrmMain main = StaticHelper.m_FrmMain;
                Booth.Ui(() => main.picClose_Click(null, null));
                Booth.Ui(() => main.ucClose.btnLogout_Click(null, null));
                Thread.Sleep(30000);
                Assert.Fail("the program did not close");
            }
            // -noappdomain keeps the child in a single application domain, and -method limits it
            // to this one test.
            var psi = new ProcessStartInfo("mono", "--debug xunit.console.exe CyriNex.Tests.dll -noappdomain -method " + GetType().FullName + "." + nameof(C_LogOutSendsCsLogoutAndClosesTheProgram))
            {
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory, UseShellExecute = false, RedirectStandardOutput = true,
            };
            psi.EnvironmentVariables["CYRINEX_CHILD"] = "logout";
            using (Process child = Process.Start(psi))
            {
                // The output is read to its end before waiting, so a full pipe cannot block the
                // child.
                string output = child.StandardOutput.ReadToEnd();
                Assert.True(child.WaitForExit(90000));
                Assert.Equal(0, child.ExitCode);
                Assert.Contains("<< {", output);
                // The logout request reaches the server carrying the operator's name.
                Assert.Matches("<< .*\"funcId\":\"csLogout\".*\"userName\":\"admin\"", output);
                // No "Total:" line means the runner never printed its summary, because the
                // program's exit ended the run first.
                Assert.DoesNotContain("Total:", output);
            }
        }
    }
}
