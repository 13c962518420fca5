/*
 * Exercises exit and charging. ParkedAndAtTheExit enters a car through EntryTests.Enter, has the
 * server move its entry time back, reads the plate at the exit camera, and waits until the exit
 * page holds it with confirm enabled. Takings asks the platform for the current duty's shift
 * summary and parses the turnover from the logged reply, so a test can compare the money before
 * and after an exit. The fee checks depend on the charge rule the server applies and on the marks
 * taken in the server log.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CyriNex;
using Model;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CyriNex.Tests
{
    /// <summary>Vehicle exit and charge: the fee of the platform's rule, take it (F6), free release (F5), cancel, no entry.</summary>
    [Collection("06 exit")]
    public class ExitTests
    {
        static UCMainView View { get { return StaticHelper.m_FrmMain.ucMainView; } }

        static string OutLabel(string name)
        {
            // Reads a main-view label by its private field name, on the UI thread.
            return Booth.Ui(() => Booth.Field<Label>(View, name).Text);
        }

        /// <summary>The takings of the operator's duty, as the platform answers the program's getChangeShift.</summary>
        static double Takings()
        {
            int from = Booth.ServerLineCount;
            // Built from the logged-in operator and the current work number, so it needs a login
            // first.
            ChanageManageVO duty = new ChanageManageVO { dutyId = StaticHelper.m_Manager.m_ID, workRecordId = StaticHelper.m_Manager.m_WorkMessage.m_CurWorkNum };
            AllWebSocketFunctions.GetChangeShift_JSon(duty, "ExitTests");
            // The wait and the pick both look for a changeShift reply containing "ExitTests_",
            // which matches the tag passed above. Last takes the newest reply when there are
            // several.
            Booth.Until(() => Booth.ServerLinesSince(from, ">> ").Any(l => l.Contains("\"funcId\":\"changeShift\"") && l.Contains("ExitTests_")));
            string line = Booth.ServerLinesSince(from, ">> ").Last(l => l.Contains("\"funcId\":\"changeShift\"") && l.Contains("ExitTests_"));
            // Substring(3) drops the ">> " prefix of the logged line before the JSON is parsed and
            // data.turnover is read.
            return (double)JObject.Parse(line.Substring(3))["data"]["turnover"];
        }

        /// <summary>A car entered, parked for minutes (its entry moved back on the platform), read at the exit: the charge shows.</summary>
        static void ParkedAndAtTheExit(string plate, int minutes)
        {
            EntryTests.Enter(plate);
            // With zero minutes no backdate is sent, and the car is read at the exit right after
            // its entry.
            if (minutes > 0)
            {
                int at = Booth.ServerLineCount;
                // A text command to the server moves the entry back by the given minutes. The wait
                // confirms the change before the exit read, or the fee would be computed from the
                // real entry time.
                Booth.ServerCommand("backdate " + plate + " " + minutes);
                Booth.Until(() => Booth.ServerSaidSince(at, "entry of ") && Booth.ServerSaidSince(at, plate + " moved back"));
            }
            EntryTests.Read(EntryTests.ExitCam, plate);
            // Waits until the current exit holds this plate and confirm is enabled, so the fee
            // labels read afterwards belong to this car.
            Booth.Until(() => Booth.Ui(() => View.btnSure.Enabled && StaticHelper.m_CurOutPart.m_Car.m_CarNo == plate));
        }

        [Fact]
        public void A_ParkedCarPaysTheRuleFeeWithF6AndLeaves()
        {
            Booth.LoggedIn();
            const string plate = "京F20001";
            double before = Takings();
            // Adds a shop with a 60-minute time discount through a pushed shopInfo message. The
            // discount list gains its "shop - discount" entry once the push is handled.
            Booth.Push("shopInfo", "{\"opType\":\"add\",\"shopId\":\"S3\",\"shopName\":\"影院\",\"discount\":[{\"discountId\":\"S3D1\",\"discountName\":\"优惠1小时\",\"discountType\":\"E_DiscountTime\",\"content\":\"60\"}]}");
            ComboBox discount = Booth.Field<ComboBox>(View, "cmbDiscount");
            Booth.Until(() => Booth.Ui(() => discount.Items.Contains("影院 - 优惠1小时")));
            int start = Booth.ServerLineCount;

            // 3 h 30 min: 15 free minutes, then 4 started hours at 5
            ParkedAndAtTheExit(plate, 210);
            // beside the exit's capture, the entry photo the platform keeps
            Booth.Until(() => Booth.ServerLinesSince(start, "\"funcId\":\"getPhotoData\"").Any(l => l.Contains("/photo/" + EntryTests.EntryCam + "/")));
            // 210 minutes less 15 free minutes is 195, which starts 4 hours, and 4 × 5 gives
            // 20.00. Substring compares only the amount.
            Assert.Equal("20.00", OutLabel("lblReceivableInfo").Substring(0, 5));
            Assert.Equal("20.00", OutLabel("lblActualMoneyInfo").Substring(0, 5));
            // The parking time is 3 h 30 min, so its label begins with 3.
            Assert.StartsWith("3", OutLabel("lblParkingTimeInfo"));
            // an hour's time discount is recomputed by the platform, and given back when it is left
            foreach (int choice in new[] { discount.Items.IndexOf("影院 - 优惠1小时"), 0 })
            {
                // SelectionChangeCommitted does not fire when SelectedIndex is set in code, so its
                // handler is called by hand.
                Booth.Ui(() => { discount.SelectedIndex = choice; Booth.Call(View, "cmbDiscount_SelectionChangeCommitted", null, EventArgs.Empty); });
                // An hour off leaves 150 minutes, 135 after the free 15, which is 3 started hours
                // and 15.00. Index 0 removes the discount and gives 20.00 again.
                Booth.Until(() => OutLabel("lblActualMoneyInfo").StartsWith(choice == 0 ? "20.00" : "15.00"));
            }
            int from = Booth.ServerLineCount;
            EntryTests.Key(Keys.F6);

            Booth.Until(() => Booth.ServerSaidSince(from, "left: "));
            // The full 20.00 is taken because the discount was set back to index 0 before F6.
            Assert.Single(Booth.ServerLinesSince(from, "left: "), l => l.Contains(" " + plate + " ") && l.Contains("taken 20.00"));
            // The duty's takings rise by exactly the fee charged.
            Assert.Equal(before + 20, Takings());
            Assert.Null(StaticHelper.m_CurOutPart);
            Booth.Ui(() => Assert.False(View.btnSure.Enabled));
        }

        [Fact]
        public void B_FreeReleaseWithF5TakesNothing()
        {
            Booth.LoggedIn();
            const string plate = "京F20002";
            double before = Takings();
            ParkedAndAtTheExit(plate, 120);
            int from = Booth.ServerLineCount;

            EntryTests.Key(Keys.F5);

            Booth.Until(() => Booth.ServerSaidSince(from, "left: "));
            // F5 records 0.00 with the free-release reason, and the takings do not change.
            Assert.Single(Booth.ServerLinesSince(from, "left: "), l => l.Contains(" " + plate + " ") && l.Contains("taken 0.00 (免费放行)"));
            Assert.Equal(before, Takings());
            Assert.Null(StaticHelper.m_CurOutPart);
        }

        [Fact]
        public void C_CancelledExitKeepsTheCarOnSite()
        {
            Booth.LoggedIn();
            const string plate = "京F20003";
            ParkedAndAtTheExit(plate, 60);
            int from = Booth.ServerLineCount;

            // Cancel is clicked by calling its private handler on the UI thread.
            Booth.Ui(() => Booth.Call(View, "btnCancelOut_Click", null, EventArgs.Empty));

            Booth.Until(() => Booth.ServerSaidSince(from, "exit cancelled"));
            Assert.Empty(Booth.ServerLinesSince(from, "left: "));
            Assert.Null(StaticHelper.m_CurOutPart);
            // the platform still lists it among the cars on site
            ListView list = Booth.Field<ListView>(View.ucInPartSearchCar, "lvCars");
            // Searches the plate as the program does; the car still appears exactly once in the
            // list.
            AllWebSocketFunctions.SearchCarNumber_JSon(new SearchCarNumJSon { carNumber = plate }, "ExitTests");
            Booth.Until(() => Booth.Ui(() => list.Items.Count == 1 && list.Items[0].Text == plate));
        }

        [Fact]
        public void D_ExitWithNoEntryShowsTheWarningAndIsReleasedFreeByCorrection()
        {
            Booth.LoggedIn();
            const string plate = "京F20004";
            int from = Booth.ServerLineCount;

            EntryTests.Read(EntryTests.ExitCam, plate);

            // With no entry record, the exit page shows this warning and leaves free release
            // available.
            Booth.Until(() => OutLabel("lblOutMessage") == plate + "无入场记录");
            Booth.Ui(() => Assert.True(View.btnFree.Enabled));
            EntryTests.Key(Keys.F5);
            Booth.Until(() => Booth.ServerSaidSince(from, "left: "));
            // The free release of a car with no entry goes to the platform as manualCorrectFree.
            Assert.True(Booth.ServerSaidSince(from, "\"funcId\":\"manualCorrectFree\""));
            Assert.Single(Booth.ServerLinesSince(from, "left: "), l => l.Contains(" " + plate + " ") && l.Contains("taken 0.00 (无入场记录免费放行)"));
            Assert.Null(StaticHelper.m_CurOutPart);
        }
    }
}
