/*
 * Tests the monitor page against cameras that print what they are asked to do. Cameras replaces
 * Console.Out once with a writer that forwards every character and also collects finished lines,
 * so a test can mark a point and then ask whether a camera line appeared after it. MonitorTests
 * drives the page through private fields and handlers on the UI thread, and checks the tile
 * layout, the enlarged view, the free-space counts, and the LED and clock messages sent to the
 * cameras.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CyriNex;
using Model;
using Xunit;

namespace CyriNex.Tests
{
    /// <summary>
    /// What the camera stand-in prints ("camera &lt;ip&gt;: ..."): it runs inside this process, so its
    /// Console lines are copied here as they pass on to the runner's output.
    /// </summary>
    static class Cameras
    {
        /// <summary>
        /// Passes each character on unchanged and builds lines in a buffer. A newline closes the
        /// line, and a trailing carriage return is dropped so both line endings give the same text.
        /// </summary>
        class Tee : TextWriter
        {
            readonly TextWriter to;
            readonly StringBuilder line = new StringBuilder();
            public Tee(TextWriter to) { this.to = to; }
            public override Encoding Encoding { get { return to.Encoding; } }
            public override void Write(char c)
            {
                to.Write(c);
                // Console output can come from several threads, so both the list and the partial
                // line are changed only under this lock.
                lock (lines)
                {
                    if (c == '\n') { lines.Add(line.ToString().TrimEnd('\r')); line.Clear(); }
                    else line.Append(c);
                }
            }
        }

        static readonly List<string> lines = new List<string>();
        /// <summary>
        /// Lazy runs the hook once, so Console.Out is wrapped only once no matter how often Mark is
        /// called.
        /// </summary>
        static readonly Lazy<bool> hooked = new Lazy<bool>(() => { Console.SetOut(new Tee(Console.Out)); return true; });

        /// <summary>Starts copying; returns the number of lines so far, to look only at later ones.</summary>
        public static int Mark() { _ = hooked.Value; lock (lines) return lines.Count; }

        public static bool SaidSince(int from, string text) { return CountSince(from, text) > 0; }

        public static int CountSince(int from, string text)
        {
            // Counts the finished lines after the mark that contain the text; a line still being
            // written is not counted.
            lock (lines) return lines.Skip(from).Count(x => x.Contains(text));
        }
    }

    /// <summary>The monitor page: one tile per camera, layout, enlarged view, free spaces, LED and clock.</summary>
    [Collection("04 monitor")]
    public class MonitorTests
    {
        static UCMainView View { get { return StaticHelper.m_FrmMain.ucMainView; } }

        /// <summary>A key pressed on the main window (FrmMain.ProcessCmdKey), on the UI thread.</summary>
        internal static void Press(Keys key)
        {
            FrmMain main = StaticHelper.m_FrmMain;
            // Unlike EntryTests.Key, this message carries the form's handle and the key code. It
            // is invoked directly, so callers must already be on the UI thread.
            Message down = Message.Create(main.Handle, 0x100, (IntPtr)key, IntPtr.Zero);
            main.GetType().GetMethod("ProcessCmdKey", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(main, new object[] { down, key });
        }

        [Fact]
        public void A_EachCameraOfTheBoothHasAConnectedTile()
        {
            Booth.LoggedIn();
            Booth.Ui(() => StaticHelper.m_FrmMain.ucMenu.btnView_Click(null, null));
            // Waits for one tile per device, then for every device to connect.
            Booth.Until(() => Booth.Ui(() => View.lstMonitorView != null && View.lstMonitorView.Count == StaticHelper.m_Devices.Count));
            Booth.Until(() => StaticHelper.m_Devices.All(d => d.m_LineState));
            Booth.Ui(() =>
            {
                Assert.Equal(new[] { "127.0.0.2", "127.0.0.3" }, StaticHelper.m_Devices.Select(d => d.m_Device.szIP).OrderBy(x => x));
                // Tiles follow the device list's order, each with its device in Tag.
                Assert.Equal(StaticHelper.m_Devices, View.lstMonitorView.Select(v => (LoginDeviceVO)v.Tag));
                Assert.True(View.lstMonitorView.All(v => v.Visible));
                Assert.Same(View, Booth.Field<UserControl>(StaticHelper.m_FrmMain, "curControl"));
                // the layout icon stays on the page when the window changes size
                StaticHelper.m_FrmMain.Width -= 200;
                Assert.InRange(Booth.Field<UCLayoutMain>(View, "ucLayoutMain").Right, 1, Booth.Field<Panel>(View, "pnlMonitor").ClientSize.Width);
                StaticHelper.m_FrmMain.Width += 200;
            });
        }

        [Fact]
        public void C_TheLayoutMenuLaysTheTilesOut()
        {
            Booth.LoggedIn();
            Booth.Ui(() =>
            {
                UCLayoutMain layout = Booth.Field<UCLayoutMain>(View, "ucLayoutMain");
                Panel monitor = Booth.Field<Panel>(View, "pnlMonitor");
                UCView first = View.lstMonitorView[0], second = View.lstMonitorView[1];

                // With one tile, the first fills the panel to within 10 pixels and the second is
                // hidden.
                Booth.Call(layout, "toolStripMenuItem2_Click", layout, EventArgs.Empty); // 1*1
                Assert.False(second.Visible);
                Assert.True(first.Width > monitor.ClientSize.Width - 10 && first.Height > monitor.ClientSize.Height - 10);

                Booth.Call(layout, "toolStripMenuItem3_Click", layout, EventArgs.Empty); // 2*2
                Assert.True(second.Visible);
                Assert.Equal(first.Top, second.Top);
                // With 2*2, the second tile sits half the panel's width to the right, within 2
                // pixels, and each tile is half the panel's height or up to 3 pixels less.
                Assert.InRange(second.Left - first.Left, monitor.ClientSize.Width / 2 - 2, monitor.ClientSize.Width / 2 + 2);
                Assert.InRange(first.Height, monitor.ClientSize.Height / 2 - 3, monitor.ClientSize.Height / 2);
            });
        }

        [Fact]
        public void D_ATileOpensEnlargedAndEscClosesIt()
        {
            Booth.LoggedIn();
            FrmMain main = StaticHelper.m_FrmMain;
            int mark = Cameras.Mark();
            Booth.Ui(() =>
            {
                // A double-click opens the enlarged view with its own play handle, and the
                // background panel is disabled while it shows.
                Booth.Call(View.lstMonitorView[1], "OnDoubleClick", EventArgs.Empty);
                Assert.True(main.ucMaxView.Visible);
                Assert.NotEqual(-1, main.ucMaxView.playHandel);
                Assert.False(Booth.Field<Panel>(main, "pnlBack").Enabled);

                // Two drag-selects of the top-left quarter (in the picture's own coordinates): each doubles the view.
                UCMaxView max = main.ucMaxView;
                for (int round = 0; round < 2; round++)
                {
                    // Before each zoom, sets the drag corners from (0,0) to half the view's size,
                    // as a drag would.
                    foreach (var f in new[] { ("downRight_X", 0), ("downRight_Y", 0), ("moveRight_X", max.Width / 2), ("moveRight_Y", max.Height / 2) })
                        typeof(UCMaxView).GetField(f.Item1, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(max, f.Item2);
                    Booth.Call(max, "AmplificationView");
                }
                // Two doublings give a picture four times the view's width; the range from 3.9 to
                // 4.1 allows for rounding.
                Assert.InRange(Booth.Field<PictureBox>(max, "pnlMax").Width / (double)max.Width, 3.9, 4.1);

                // Esc closes the enlarged view, enables the background again and clears the open
                // window type.
                Press(Keys.Escape);
                Assert.False(main.ucMaxView.Visible);
                Assert.True(Booth.Field<Panel>(main, "pnlBack").Enabled);
                Assert.Equal(E_WinType.e_None, Booth.Field<E_WinType>(main, "cur_WinType"));
            });
            // The enlarged view's own connection to the camera is closed again; the tile's stays.
            Booth.Until(() => Cameras.SaidSince(mark, "camera 127.0.0.3: disconnected"));
            // The tile's device, second in the list, stays connected.
            Assert.True(StaticHelper.m_Devices[1].m_LineState);
        }

        [Fact]
        public void E_AParkingLotPushOfThisAreaChangesTheFreeSpaces()
        {
            Booth.LoggedIn();
            FrmMain main = StaticHelper.m_FrmMain;
            // asked of the platform when the main window opened: no car on site yet
            Assert.Contains("【150/200】", Booth.Ui(() => main.lblSurplusPort.Text));
            // The B99 push belongs to another area and changes nothing; only the A01 push turns
            // the label to 77/200.
            Booth.Push("parkingLot", "{\"parkingAreaId\":\"B99\",\"count\":55,\"parkingLot\":300}");
            Booth.Push("parkingLot", "{\"parkingAreaId\":\"A01\",\"count\":77,\"parkingLot\":200}");

            Booth.Until(() => Booth.Ui(() => main.lblSurplusPort.Text.Contains("77/200")));
            Booth.Ui(() =>
            {
                Assert.True(main.lblSurplusPort.Visible);
                // The info label shows the new free count as well.
                Assert.Contains("【77】", main.lblWatchhouseInfo.Text);
            });
        }

        [Fact]
        public void F_TheLedCountdownAndTheClockReachTheCameras()
        {
            Booth.LoggedIn();
            int mark = Cameras.Mark();
            // Setting every device's LED countdown to 2 sends the LED text soon, instead of after
            // the booth's full interval.
            foreach (LoginDeviceVO d in StaticHelper.m_Devices) d.m_LedTimeIntervalMax = 2;
            DateTime other = DateTime.Now.AddDays(-2);
            // The platform's time is pushed as a Java time value two days off, so the camera's
            // clock line cannot be mistaken for the current time.
            Booth.Push("systemTime", StaticHelper.CSharpToJavaTime(other).ToString());

            Booth.Until(() => Cameras.SaidSince(mark, "camera 127.0.0.2: LED: " + StaticHelper.m_Watchhouse.m_DisplayContentIn)
                && Cameras.SaidSince(mark, "camera 127.0.0.3: LED line 0 colour " + (int)StaticHelper.m_Watchhouse.m_FirstLineColor + ": " + StaticHelper.m_Watchhouse.m_DisplayContentOut));
            // The countdown starts again from the booth's interval.
            Assert.True(StaticHelper.m_Devices.All(d => d.m_LedTimeIntervalMax > 2));
            // The platform's clock is set on the online (AlprSDK) camera; then the booth goes back to now.
            Booth.Until(() => Cameras.SaidSince(mark, "camera 127.0.0.3: clock set to " + other.ToString("yyyy-MM-dd HH:mm")));
            // Pushing the current time sets the program's clock back for later tests; the wait
            // checks that getCurTime is within a minute of now.
            Booth.Push("systemTime", StaticHelper.CSharpToJavaTime(DateTime.Now).ToString());
            Booth.Until(() => Math.Abs((StaticHelper.getCurTime() - DateTime.Now).TotalMinutes) < 1);
        }
    }
}
