/*
 * Checks opening gates by hand from a camera tile and by a pushed openChannelGate message. Results
 * are read on two sides: Cameras lines show what each camera did, and server lines show what
 * reached the platform. Each test marks both logs before it acts.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CyriNex;
using CyriNex.VideoWorkThrough;
using Model;
using Xunit;

namespace CyriNex.Tests
{
    /// <summary>Opening a gate by hand with a reason, and the platform's remote opening.</summary>
    [Collection("07 manual gate")]
    public class ManualGateTests
    {
        [Fact]
        public void A_AManualOpeningWithAReasonOpensTheGateAndReachesThePlatform()
        {
            Booth.LoggedIn();
            // Waits until every device reports connected before opening a gate.
            Booth.Until(() => StaticHelper.m_Devices.All(d => d.m_LineState));
            UCManualWorkThrough manual = StaticHelper.m_FrmMain.ucMainView.ucManualWorkThrough;
            int from = Booth.ServerLineCount, mark = Cameras.Mark();
            Booth.Ui(() =>
            {
                // Picks the entry camera's tile by the IP of the device held in its Tag.
                UCView entry = StaticHelper.m_FrmMain.ucMainView.lstMonitorView.First(v => ((LoginDeviceVO)v.Tag).m_Device.szIP == "127.0.0.2");
                Booth.Call(entry, "picHandOpen_Click", entry, EventArgs.Empty);
                Assert.True(manual.Visible);
                ComboBox reasons = Booth.Field<ComboBox>(manual, "cmbReason");
                // The reasons list shows StaticHelper.m_HandMessages' names, in the same order.
                Assert.Equal(StaticHelper.m_HandMessages.Select(h => h.m_Name), reasons.Items.Cast<string>());
                reasons.SelectedIndex = reasons.FindStringExact("特殊车辆");
                // F2 confirms the opening and hides the page.
                MonitorTests.Press(Keys.F2);
                Assert.False(manual.Visible);
            });

            Booth.Until(() => Cameras.SaidSince(mark, "camera 127.0.0.2: gate open"));
            // The server logs both the camera and the reason, with its id and its name.
            Booth.Until(() => Booth.ServerSaidSince(from, "manual opening at 127.0.0.2") && Booth.ServerSaidSince(from, "reason R2 特殊车辆"));
            // Only the chosen camera's gate opens.
            Assert.False(Cameras.SaidSince(mark, "camera 127.0.0.3: gate open"));
        }

        [Fact]
        public void B_APushedOpenChannelGateOpensTheGateOfThatCameraOnly()
        {
            Booth.LoggedIn();
            int mark = Cameras.Mark();

            Booth.Push("openChannelGate", "{\"devIP\":\"127.0.0.9\"}");
            Booth.Push("openChannelGate", "{\"devIP\":\"127.0.0.3\"}");

            // Waiting for the known camera's line first makes the count below cover the earlier
            // push as well.
            Booth.Until(() => Cameras.SaidSince(mark, "camera 127.0.0.3: gate open"));
            // The unknown address, pushed first, opened nothing.
            Assert.Equal(1, Cameras.CountSince(mark, "gate open"));
        }
    }
}
