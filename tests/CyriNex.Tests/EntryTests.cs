/*
 * Drives the booth's entry flow through the running program. Read pushes a plate into a camera,
 * and the tests then wait on lines the server has logged and on UI state read on the UI thread.
 * ReadAtEntry and Enter build on each other, and ExitTests uses them as well, so their waits
 * decide when a car counts as read and when it counts as on site. Every test calls Booth.LoggedIn
 * first and takes Booth.ServerLineCount as a mark, so each check looks only at server lines
 * written after that point.
 */
using System;
using System.Linq;
using System.Net.Sockets;
using System.Windows.Forms;
using CyriNex;
using Model;
using Xunit;

namespace CyriNex.Tests
{
    /// <summary>Vehicle entry: plate read at the entry camera, the platform's decision, confirm or refuse, edit the plate, search a car.</summary>
    [Collection("05 entry")]
    public class EntryTests
    {
        /// <summary>
        /// Loopback addresses of the two cameras; the exit tests read plates at ExitCam through
        /// these same strings.
        /// </summary>
        internal const string EntryCam = "127.0.0.2", ExitCam = "127.0.0.3";

        /// <summary>A plate read at a camera, once the camera listens.</summary>
        internal static void Read(string ip, string plate)
        {
            // Retries for up to 30 (Booth.Until's second argument) while the camera refuses the
            // connection with a SocketException; any other exception is not caught and leaves the
            // lambda.
            Booth.Until(() =>
            {
                try { Booth.PlateRead(ip, plate); return true; }
                catch (SocketException) { return false; }
            }, 30);
        }

        /// <summary>A function key as the main window takes it.</summary>
        internal static void Key(Keys key)
        {
            // Invokes the form's ProcessCmdKey by name on the UI thread, so F3, F4 and Enter go
            // through the same handling as a real keystroke.
            Booth.Ui(() => Booth.Call(StaticHelper.m_FrmMain, "ProcessCmdKey", Message.Create(IntPtr.Zero, 0x100, IntPtr.Zero, IntPtr.Zero), key));
        }

        static UCInSure InSure { get { return StaticHelper.m_FrmMain.ucMainView.ucInSure; } }

        static string InMessage()
        {
            return Booth.Ui(() => Booth.Field<Label>(InSure, "lblMessage").Text);
        }

        /// <summary>The plate read at the entry camera, uploaded, and answered "carInfo": F3 can confirm it.</summary>
        internal static void ReadAtEntry(string plate)
        {
            // Taken before the read, so the plate upload and the carInfo answer are looked for
            // only in lines logged afterwards.
            int from = Booth.ServerLineCount;
            Read(EntryCam, plate);
            // Both lines must appear: the upload carrying this exact plate, and the platform's
            // carInfo reply.
            Booth.Until(() => Booth.ServerSaidSince(from, "\"carNumber\":\"" + plate + "\"") && Booth.ServerSaidSince(from, "carInfo"));
            // Also waits for the UI, because the server lines can arrive before the confirm button
            // is enabled and the current entry holds this plate; pressing F3 any earlier would
            // find nothing to confirm.
            Booth.Until(() => Booth.Ui(() => InSure.btnSureRun.Enabled && StaticHelper.m_CurInPart.m_Car.m_CarNo == plate));
        }

        /// <summary>A temporary car read at the entry and confirmed with F3: on site in the platform.</summary>
        internal static void Enter(string plate)
        {
            ReadAtEntry(plate);
            int from = Booth.ServerLineCount;
            Key(Keys.F3);
            // The plate is matched with a space on each side, so a longer plate that contains it
            // does not count.
            Booth.Until(() => Booth.ServerSaidSince(from, "on site: ") && Booth.ServerSaidSince(from, " " + plate + " "));
        }

        [Fact]
        public void A_TemporaryCarConfirmedWithF3IsOnSite()
        {
            Booth.LoggedIn();
            int from = Booth.ServerLineCount;

            Enter("京E10001");

            Assert.True(Booth.ServerSaidSince(from, "\"funcId\":\"checkinOk\""));
            Assert.Single(Booth.ServerLinesSince(from, "on site: "), l => l.Contains(" 京E10001 临时车 "));
            // Once the entry is confirmed, the current entry is cleared and the queue of waiting
            // entries is empty.
            Assert.Null(StaticHelper.m_CurInPart);
            Assert.Empty(StaticHelper.m_WaitInParts);
        }

        [Fact]
        public void B_BadPlateIsNotUploadedAndARefusedEntryLeavesNothingOnSite()
        {
            Booth.LoggedIn();
            int from = Booth.ServerLineCount;

            Read(EntryCam, "京E1234");      // six characters: not a plate (StaticHelper.IsCarNum)
            ReadAtEntry("京E10002");
            Key(Keys.F4);

            // F4 refuses the entry. Waiting until the current entry is cleared and the cancel
            // button is disabled shows the refusal was fully handled before the server log is
            // checked.
            Booth.Until(() => Booth.Ui(() => StaticHelper.m_CurInPart == null && !InSure.btnCannelRun.Enabled));
            // The closing quote ties the match to a carNumber value that ends right there.
            Assert.False(Booth.ServerSaidSince(from, "京E1234\""));
            Assert.False(Booth.ServerSaidSince(from, "\"funcId\":\"checkinOk\""));
            Assert.Empty(Booth.ServerLinesSince(from, "on site: "));
        }

        [Fact]
        public void C_BlackListedPlateShowsThePlatformWarning()
        {
            Booth.LoggedIn();

            Read(EntryCam, "京C99999");

            // The exact warning text comes from the platform's reply. The confirm button stays
            // disabled, so F3 cannot let the car in, and F4 then clears the entry.
            Booth.Until(() => InMessage() == "京C99999黑名单车辆，禁止入场");
            Booth.Ui(() => Assert.False(InSure.btnSureRun.Enabled));
            Key(Keys.F4);
            Booth.Until(() => StaticHelper.m_CurInPart == null);
        }

        [Fact]
        public void D_EditedPlateIsCheckedThenUploadedAndEntersUnderTheNewPlate()
        {
            Booth.LoggedIn();
            ReadAtEntry("京E10003");
            FrmMain main = StaticHelper.m_FrmMain;
            // Opens the plate-editing page with the current plate; its text box is reached through
            // the private field name.
            Booth.Ui(() => main.ForbiddenMainWinOpenOtherWin(E_WinType.e_EditCarNum, false, StaticHelper.m_CurInPart.m_Car.m_CarNo));
            TextBox txt = Booth.Field<TextBox>(main.ucEditCarNum, "txtCarNum");
            int from = Booth.ServerLineCount;

            // A seven-character plate fails the plate check. The edit page stays open with an
            // exception tip shown, and the current entry keeps its old plate.
            Booth.Ui(() => { txt.Text = "京E1000"; });
            Key(Keys.Enter);
            Booth.Ui(() =>
            {
                Assert.True(main.ucEditCarNum.Visible);
                Assert.Contains(main.ucEditCarNum.Controls.OfType<UCException>(), tip => tip.Visible);
                Assert.Equal("京E10003", StaticHelper.m_CurInPart.m_Car.m_CarNo);
            });

            // A valid plate closes the page and is uploaded, and the new carInfo answer enables F3
            // again.
            Booth.Ui(() => { txt.Text = "京E10004"; });
            Key(Keys.Enter);
            Booth.Ui(() => Assert.False(main.ucEditCarNum.Visible));
            Booth.Until(() => Booth.Ui(() => InSure.btnSureRun.Enabled) && Booth.ServerSaidSince(from, "carInfo"));
            Key(Keys.F3);

            Booth.Until(() => Booth.ServerSaidSince(from, "on site: "));
            Assert.Single(Booth.ServerLinesSince(from, "on site: "), l => l.Contains(" 京E10004 "));
            // The rejected plate never reached the server.
            Assert.False(Booth.ServerSaidSince(from, "\"carNumber\":\"京E1000\""));
        }

        [Fact]
        public void E_ACarAlreadyOnSiteIsMatchedToItsRecordThroughTheSearch()
        {
            Booth.LoggedIn();
            const string plate = "京E10005";
            Enter(plate);
            // a second read of the same plate counts only after the booth's wait window
            System.Threading.Thread.Sleep((StaticHelper.m_Watchhouse.m_NormalModelWaitTime + 1) * 1000);
            UCInPartSearchCar search = StaticHelper.m_FrmMain.ucMainView.ucInPartSearchCar;
            ListView list = Booth.Field<ListView>(search, "lvCars");
            int from = Booth.ServerLineCount;

            Read(EntryCam, plate);

            // A plate that is already on site opens the search page, listing exactly that one car.
            Booth.Until(() => Booth.Ui(() => search.Visible && list.Items.Count == 1 && list.Items[0].Text == plate));
            Booth.Ui(() => Booth.Call(search, "btnCorrect_Click", null, EventArgs.Empty));
            Booth.Until(() => Booth.ServerSaidSince(from, "on site: "));
            // Confirming the match makes the server log the old record as left, with the
            // repeat-entry reason, and then the car as on site again.
            Assert.Single(Booth.ServerLinesSince(from, "left: "), l => l.Contains(plate) && l.Contains("重复入场"));
            Booth.Ui(() => Assert.False(search.Visible));
            Assert.Null(StaticHelper.m_CurInPart);
        }
    }
}
