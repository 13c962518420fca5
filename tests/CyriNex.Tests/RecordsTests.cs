/*
 * Exercises the in/out records page. Cars are driven in and out with the Cars helpers, the page is
 * searched or paged through its private controls, and the rows it shows are compared with the
 * requests the server logged. Page and List are read again from the main window each time they are
 * used. D and E go back to the view page when they finish.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CyriNex;
using Xunit;

namespace CyriNex.Tests
{
    /// <summary>The in/out records page: search, car-type choice, paging, a record's details.</summary>
    [Collection("09 records")]
    public class RecordsTests
    {
        static UCInOutNoteManage Page { get { return StaticHelper.m_FrmMain.ucInOutNoteManage; } }
        /// <summary>
        /// As a property, List fetches the private "lv" field again on every access.
        /// </summary>
        static ListView List { get { return Booth.Field<ListView>(Page, "lv"); } }

        /// <summary>Searches the left cars of today whose plate holds the text.</summary>
        static void SearchLeft(string plate)
        {
            Booth.Ui(() =>
            {
                Booth.Field<TextBox>(Page, "txtCarNum").Text = plate;
                // Selecting rbLeft limits the search to cars that have left, which is why test A
                // makes each car leave before searching.
                Booth.Field<RadioButton>(Page, "rbLeft").Checked = true;
                Page.btnSearch_Click(null, EventArgs.Empty);
            });
        }

        [Fact]
        public void A_SearchByPlateListsOnlyThatCarsRecords()
        {
            Booth.LoggedIn();
            Cars.Enter("京N20001");
            Cars.Leave("京N20001");
            Cars.Enter("京N20002");
            Cars.Leave("京N20002");
            // Counted after the cars have moved, so the lines they caused are not taken as lines
            // from the search.
            int from = Booth.ServerLineCount;
            Cars.Menu("btnInOutNote");

            SearchLeft("京N20001");

            Booth.Until(() => Cars.Plates(List).Contains("京N20001"));
            // Every row must carry the searched plate, so the other car entered above must not be
            // listed.
            Assert.All(Cars.Plates(List), p => Assert.Equal("京N20001", p));
            Assert.True(Booth.ServerSaidSince(from, "\"funcId\":\"getPagerCheckoutData\""));
            Assert.False(Booth.ServerSaidSince(from, "exceNoteUpLoad"));
        }

        [Fact]
        public void B_ASearchByCarTypeAsksThePlatformForThatType()
        {
            Booth.LoggedIn();
            Cars.Menu("btnInOutNote");
            ComboBox choice = Booth.Field<ComboBox>(Page, "cmbCarType");
            // The car-type choices are filled after the page opens, so the wait makes sure the
            // item exists before it is selected.
            Booth.Until(() => Booth.Ui(() => choice.Items.Contains("月租车")));
            int from = Booth.ServerLineCount;

            Booth.Ui(() =>
            {
                choice.SelectedItem = "月租车";
                Page.btnSearch_Click(null, EventArgs.Empty);
            });

            // The search request must carry carTypeId 2, the ID sent for the type chosen above.
            Booth.Until(() => Booth.ServerSaidSince(from, "\"carTypeId\":\"2\""));
        }

        [Fact]
        public void C_PagingAsksThePlatformForThePageAndShowsItsRows()
        {
            Booth.LoggedIn();
            UCPaginationPaging pager = Booth.Field<UCPaginationPaging>(Page, "ucPaging");
            // TurnToPageTwo returns the page size it used. Plates follow the pattern given here: i
            // = 7 gives "京N30007".
            int size = Cars.TurnToPageTwo("btnInOutNote", pager, List, i => "京N3" + i.ToString("D4"));

            // A page whose record has a field the platform left null still shows its rows.
            BaseReceiveJSon page = FilesHelper.JsonHelper.DeserializeJsonToObject<BaseReceiveJSon>("{\"funcId\":\"pagerOnSiteVehicle\",\"ret\":\"1\",\"msgId\":\"UCInOutNoteManage_1\","
                + "\"data\":{\"page\":0,\"size\":" + size + ",\"total\":1,\"data\":[{\"carNumber\":\"京N39999\",\"carTypeName\":null}]}}");
            // The reply is handed straight to DisposeResData. Its one row, whose carTypeName is
            // null, must be the only plate left in the list.
            Booth.Ui(() => AllWebSocketFunctions.DisposeResData(page));
            Assert.Equal(new[] { "京N39999" }, Cars.Plates(List));
        }

        [Fact]
        public void D_ARecordsDetailsShowItsEntryAndExitAndItsPhoto()
        {
            Booth.LoggedIn();
            Cars.Menu("btnInOutNote");
            SearchLeft("京N20001");
            Booth.Until(() => Cars.Plates(List).Contains("京N20001"));
            int from = Booth.ServerLineCount;

            string[] row = Booth.Ui(() =>
            {
                ListViewItem item = List.Items[0];
                // Selecting a row should ask the server for its details. The entry and exit times
                // in sub-items 2 and 3 are kept to compare with the labels.
                item.Selected = true;
                return new[] { item.SubItems[2].Text, item.SubItems[3].Text };
            });

            // The out-channel label stays empty until the details are shown, so its change marks
            // the point when the labels can be checked.
            Booth.Until(() => Booth.Ui(() => Booth.Field<Label>(Page, "lblOutChannelInfo").Text) != "");
            Assert.True(Booth.ServerSaidSince(from, "\"funcId\":\"getEntryAndExitDetails\""));
            Booth.Ui(() =>
            {
                Assert.Equal(row[0], Booth.Field<Label>(Page, "lblInTimeInfo").Text);
                Assert.Equal(row[1], Booth.Field<Label>(Page, "lblOutTimeInfo").Text);
                Assert.Equal("东门入口", Booth.Field<Label>(Page, "lblInChannelInfo").Text);
                Assert.Equal("东门出口", Booth.Field<Label>(Page, "lblOutChannelInfo").Text);
            });
            // The photos may be set after the labels, so they get their own wait.
            Booth.Until(() => Booth.Ui(() => Booth.Field<PictureBox>(Page, "picIn").Image != null && Booth.Field<PictureBox>(Page, "picOut").Image != null));

            Booth.Ui(() => Booth.Field<Button>(StaticHelper.m_FrmMain.ucMenu, "btnView").PerformClick());
        }

        [Fact]
        public void E_SettingsPageShowsTheBoothAndItsCamerasWithTheirLanes()
        {
            Booth.LoggedIn();
            Cars.Menu("btnSetting");
            UCSettings page = StaticHelper.m_FrmMain.ucSettings;

            ListView lv = Booth.Field<ListView>(page, "lvDevices");
            // The booth has two devices, so two rows mean the list is complete.
            Booth.Until(() => Booth.Ui(() => lv.Items.Count) == 2);
            Booth.Ui(() =>
            {
                Assert.Equal(StaticHelper.m_Watchhouse.m_Name, Booth.Field<Label>(page, "lblWatchhouseInfo").Text);
                string rows = string.Join("|", lv.Items.Cast<ListViewItem>().Select(i => string.Join(",", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(x => x.Text))));
                Assert.Contains("东门入口", rows);
                Assert.Contains("127.0.0.3", rows);
            });
            // A parkingLot push with count 88 of 200 must show as "88/200" in the status bar.
            // After the settings page is opened again, its own label must show the same.
            Booth.Push("parkingLot", "{\"parkingAreaId\":\"A01\",\"count\":88,\"parkingLot\":200}");
            Booth.Until(() => Booth.Ui(() => StaticHelper.m_FrmMain.lblSurplusPort.Text.Contains("88/200")));
            Cars.Menu("btnSetting");
            Booth.Ui(() => Assert.Equal("88/200", Booth.Field<Label>(page, "lblSurplusPortInfo").Text));
            Booth.Ui(() => Booth.Field<Button>(StaticHelper.m_FrmMain.ucMenu, "btnView").PerformClick());
        }
    }
}
