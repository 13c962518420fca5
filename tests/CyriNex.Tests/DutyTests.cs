using System;
using System.Linq;
using System.Windows.Forms;
using CyriNex;
using Xunit;

namespace CyriNex.Tests
{
    /// <summary>Cars that come and go through the program: plate reads at the booth's cameras, the operator's keys.</summary>
    static class Cars
    {
        /// <summary>A temporary car read at the entry camera, confirmed by the operator (F3), on site at the platform.</summary>
        public static void Enter(string plate)
        {
            int from = Booth.ServerLineCount;
            Booth.PlateRead("127.0.0.2", plate);
            // Both the server exchange and the UI's current entry must show the plate before the
            // confirm button is clicked. Otherwise the click could confirm nothing, or confirm a
            // different car.
            Booth.Until(() => Booth.ServerSaidSince(from, "carInfo") && Booth.ServerSaidSince(from, plate)
                && Booth.Ui(() => StaticHelper.m_CurInPart != null && StaticHelper.m_CurInPart.m_Car.m_CarNo == plate));
            // The confirm handler is called directly, with a null sender, on the UI thread.
            Booth.Ui(() => StaticHelper.m_FrmMain.ucMainView.ucInSure.btnSureRun_Click(null, EventArgs.Empty));
            // The plate is matched with spaces on both sides, so a plate that is a prefix of a
            // longer one cannot match.
            Booth.Until(() => Booth.ServerSaidSince(from, "on site: ") && Booth.ServerSaidSince(from, " " + plate + " "));
        }

        /// <summary>A car read at the exit camera; the charge the platform answers is taken (F6), with the shop discount of that choice.</summary>
        public static double Leave(string plate, int discount = 0)
        {
            int from = Booth.ServerLineCount;
            Booth.PlateRead("127.0.0.3", plate);
            // The code waits for both the tempCarCharge exchange and the main view's private
            // m_HasCharge flag before reading the amount.
            Booth.Until(() => Booth.ServerSaidSince(from, "tempCarCharge") && Booth.Ui(() => Booth.Field<bool>(StaticHelper.m_FrmMain.ucMainView, "m_HasCharge")));
            // The receivable is read before the discount is chosen, so Leave returns the
            // undiscounted amount.
            double amount = Booth.Ui(() => Booth.Field<double>(StaticHelper.m_FrmMain.ucMainView, "m_Receivable"));
            Booth.Ui(() =>
            {
                Booth.Field<ComboBox>(StaticHelper.m_FrmMain.ucMainView, "cmbDiscount").SelectedIndex = discount;
                // Setting SelectedIndex in code does not raise SelectionChangeCommitted in
                // WinForms, so the handler is invoked by name.
                Booth.Call(StaticHelper.m_FrmMain.ucMainView, "cmbDiscount_SelectionChangeCommitted", null, EventArgs.Empty);
                StaticHelper.m_FrmMain.ucMainView.btnSure_Click(null, EventArgs.Empty);
            });
            // The server's "left: " line followed by " plate out" marks the exit as done.
            Booth.Until(() => Booth.ServerSaidSince(from, "left: ") && Booth.ServerSaidSince(from, " " + plate + " out"));
            return amount;
        }

        /// <summary>A page through the program's menu (from the monitor page, so a page already shown is loaded again).</summary>
        public static void Menu(string button)
        {
            Booth.Ui(() =>
            {
                // Clicking btnView first makes the next click load the target page afresh, even if
                // that page is already shown.
                Booth.Field<Button>(StaticHelper.m_FrmMain.ucMenu, "btnView").PerformClick();
                Booth.Field<Button>(StaticHelper.m_FrmMain.ucMenu, button).PerformClick();
            });
        }

        /// <summary>
        /// Fills the pager's list past one page (cars entered as plate(i)), turns to page two and checks
        /// that the platform was asked for it and that its rows are new; returns the page size.
        /// </summary>
        public static int TurnToPageTwo(string button, UCPaginationPaging pager, ListView lv, Func<int, string> plate)
        {
            Menu(button);
            Booth.Until(() => Plates(lv).Length > 0);
            int size = Booth.Ui(() => pager.EveryNum);
            int total = Booth.Ui(() => Booth.Field<int>(pager, "sumDataNum"));
            // Cars are entered until the total exceeds one page. For example, with size 10 and
            // total 4, i runs from 4 to 10, which enters 7 cars and gives 11. If the total already
            // exceeds size, nothing is entered.
            for (int i = total; i <= size; i++) Enter(plate(i));
            // The page is reopened so the pager reloads its total.
            Menu(button);
            Booth.Until(() => Booth.Ui(() => Booth.Field<int>(pager, "sumDataNum")) > size);
            string[] first = Plates(lv);

            int from = Booth.ServerLineCount;
            // The private next-page handler is invoked by name on the UI thread, with the pager as
            // sender.
            Booth.Ui(() => Booth.Call(pager, "pnlNextPage_Click", pager, EventArgs.Empty));

            // The request numbers pages from zero, so the second page is asked for as "page":1.
            Booth.Until(() => Booth.ServerSaidSince(from, "\"page\":1,"));
            Assert.True(Booth.ServerSaidSince(from, "\"funcId\":\"getPagerOnSiteVehicle\""));
            // The label must show page 2 of sumPage in the localized currPage format before the
            // rows are read.
            Booth.Until(() => Booth.Ui(() => Booth.Field<Label>(pager, "lblPageMessage").Text) == string.Format(StaticHelper.GetText("currPage"), 2, Booth.Field<int>(pager, "sumPage")));
            string[] second = Plates(lv);
            Assert.NotEmpty(second);
            // No plate shown on page two may also appear on page one.
            Assert.Empty(second.Intersect(first));
            return size;
        }

        public static string[] Plates(ListView lv)
        {
            return Booth.Ui(() => lv.Items.Cast<ListViewItem>().Select(i => i.SubItems[0].Text).ToArray());
        }
    }

    /// <summary>The duty details page and the change of shift.</summary>
    [Collection("08 duty")]
    public class DutyTests
    {
        static UCFeeChargingManager Page { get { return StaticHelper.m_FrmMain.ucFeeChargingManager; } }

        /// <summary>
        /// Reads the text of a private label, found by name, on the UI thread.
        /// </summary>
        static string Text(object o, string label) { return Booth.Ui(() => Booth.Field<Label>(o, label).Text); }

        [Fact]
        public void A_PaidExitIsListedUnderCarsOutAndItsAmountInTheTakings()
        {
            Booth.LoggedIn();
            // The label still holds its value from an earlier visit. Clearing it makes the wait
            // below pass only on this opening's answer.
            Booth.Ui(() => Booth.Field<Label>(Page, "lblTurnoverInfo").Text = "");   // shown before: wait for this opening's answer
            Cars.Menu("btnFeeChargeManage");
            Booth.Until(() => Text(Page, "lblTurnoverInfo") != "");
            double before = double.Parse(Text(Page, "lblTurnoverInfo"));

            Cars.Enter("京N10001");
            Cars.Enter("京N10002");
            // The car's entry is moved back on the server so that its exit carries a charge. The
            // receivable is then expected to be 10.
            Booth.ServerCommand("backdate 京N10002 130");
            double amount = Cars.Leave("京N10002", 1);   // 超市 - 减免5元
            Assert.Equal(10, amount);
            Cars.Menu("btnFeeChargeManage");

            ListView lvIn = Booth.Field<ListView>(Page, "lvIn"), lvOut = Booth.Field<ListView>(Page, "lvOut");
            // A car that has left must be listed only in lvOut, and a car still on site only in
            // lvIn.
            Booth.Until(() => Cars.Plates(lvOut).Contains("京N10002") && Cars.Plates(lvIn).Contains("京N10001"));
            Assert.DoesNotContain("京N10002", Cars.Plates(lvIn));
            Assert.DoesNotContain("京N10001", Cars.Plates(lvOut));
            // The takings grow by the amount paid after the discount: 10 - 5 = 5 over before.
            Booth.Until(() => double.Parse(Text(Page, "lblTurnoverInfo")) == before + amount - 5);
            // Column 7 of the exit row holds the paid amount, here 5.00, and column 5 holds the
            // 5.00 discount.
            Booth.Ui(() => Assert.Equal((amount - 5).ToString("0.00"), lvOut.Items.Cast<ListViewItem>().First(i => i.Text == "京N10002").SubItems[7].Text));
            Booth.Ui(() => Assert.Equal("5.00", lvOut.Items.Cast<ListViewItem>().First(i => i.Text == "京N10002").SubItems[5].Text));
        }

        [Fact]
        public void B_NextPageAsksThePlatformForPageTwoAndShowsIt()
        {
            Booth.LoggedIn();
            UCPaginationPaging pager = Booth.Field<UCPaginationPaging>(Page, "ucInPaging");
            // Plates run 京N1 plus 100 + i in four digits; for example, i = 3 gives 京N10103.
            Cars.TurnToPageTwo("btnFeeChargeManage", pager, Booth.Field<ListView>(Page, "lvIn"), i => "京N1" + (100 + i).ToString("D4"));
        }

        [Fact]
        public void C_ShiftChangeWithAWrongPasswordIsRefused()
        {
            Booth.LoggedIn();
            UCChangeManager page = StaticHelper.m_FrmMain.ucChangeManager;
            Cars.Menu("btnChangeManager");
            int from = Booth.ServerLineCount;
            Booth.Ui(() =>
            {
                Booth.Field<TextBox>(page, "txtLoginName").Text = "zhangsan";
                // A wrong password for the incoming operator, with zero entered as the actual
                // money.
                Booth.Field<TextBox>(page, "txtLoginPassword").Text = "000000";
                Booth.Field<TextBox>(page, "txtActualMoney").Text = "0";
                Booth.Call(page, "btnChangeShift_Click", page, EventArgs.Empty);
            });

            // After the localized refusal appears, the same operator must still be logged in and
            // no saveChangeShift may have been sent.
            Booth.Until(() => Text(page, "lblMessage") == StaticHelper.GetText("chanageWorkIsWrong"));
            Assert.Equal("admin", StaticHelper.m_Manager.m_Name);
            Assert.False(Booth.ServerSaidSince(from, "saveChangeShift"));
        }

        [Fact]
        public void D_ShiftChangeHandsTheDutyToTheIncomingOperator()
        {
            Booth.LoggedIn();
            UCChangeManager page = StaticHelper.m_FrmMain.ucChangeManager;
            Cars.Menu("btnChangeManager");
            // The current duty's note number is kept so the test can check that the change of
            // shift starts a new one.
            string oldWork = StaticHelper.m_Manager.m_WorkMessage.m_NoteNum;
            // Waiting for the takings to load ensures lblTotalMoneyInfo holds the total that is
            // copied into the actual money below.
            Booth.Until(() => Text(page, "lblTurnoverInfo") != "");
            int from = Booth.ServerLineCount;
            Booth.Ui(() =>
            {
                Booth.Field<TextBox>(page, "txtLoginName").Text = "zhangsan";
                Booth.Field<TextBox>(page, "txtLoginPassword").Text = "654321";
                // The actual money entered equals the shown total, so the amounts agree.
                Booth.Field<TextBox>(page, "txtActualMoney").Text = Booth.Field<Label>(page, "lblTotalMoneyInfo").Text;
                Booth.Call(page, "btnChangeShift_Click", page, EventArgs.Empty);
            });

            Booth.Until(() => StaticHelper.m_Manager.m_Name == "zhangsan");
            Assert.Equal("1002", StaticHelper.m_Manager.m_ID);
            Assert.NotEqual(oldWork, StaticHelper.m_Manager.m_WorkMessage.m_NoteNum);
            // The server must log that the old duty ended and that a new duty, under the new note
            // number, started for the incoming operator.
            Assert.True(Booth.ServerSaidSince(from, "duty " + oldWork + " of admin ended"));
            Assert.True(Booth.ServerSaidSince(from, "duty " + StaticHelper.m_Manager.m_WorkMessage.m_NoteNum + " started for zhangsan"));
            Booth.Ui(() => Assert.EndsWith("zhangsan", Booth.Field<Label>(StaticHelper.m_FrmMain, "lblManagerInfo").Text));

            // The main form is left on the monitor page after the change of operator.
            Booth.Ui(() => Booth.Field<Button>(StaticHelper.m_FrmMain.ucMenu, "btnView").PerformClick());
        }
    }
}
