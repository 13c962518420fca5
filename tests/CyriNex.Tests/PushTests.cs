/*
 * Sends the platform's setting pushes (car types, shops with discounts, release reasons, booth
 * data, parameters) with Booth.Push. Each test checks that the push reaches the shared lists in
 * StaticHelper and also the combo box or label that shows them. Every add is followed by a del,
 * and the language switch is reversed in a finally block, so the shared state ends as it began for
 * later collections. Items copies a private combo box's entries into an array, so a wait can poll
 * it again and again.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CyriNex;
using Model;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CyriNex.Tests
{
    /// <summary>The platform's setting pushes, from a "push" line of the stand-in to the screen.</summary>
    [Collection("11 pushes")]
    public class PushTests
    {
        static object[] Items(Control owner, string combo)
        {
            return Booth.Ui(() => Booth.Field<ComboBox>(owner, combo).Items.Cast<object>().ToArray());
        }

        [Fact]
        public void A_PushedCarTypeReachesTheListsAndTheRecordsChoice_AndItsDelRemovesIt()
        {
            Booth.LoggedIn();
            UCInOutNoteManage records = Booth.Ui(() => StaticHelper.m_FrmMain.ucInOutNoteManage);

            Booth.Push("carTypeInfo", "{\"opType\":\"add\",\"carTypeId\":\"9\",\"carTypeName\":\"货车\",\"carType\":1}");
            // Waiting on the records page combo first means the push has been handled before the
            // shared lists are checked.
            Booth.Until(() => Items(records, "cmbCarType").Contains("货车"));
            Assert.Contains(StaticHelper.m_CarTypes, t => t.m_ID == "9" && t.m_Name == "货车");
            // The new type must be in both m_CarTypes and m_AllCarTypes, and the del below must
            // remove it from both.
            Assert.Contains(StaticHelper.m_AllCarTypes, t => t.m_ID == "9");

            Booth.Push("carTypeInfo", "{\"opType\":\"del\",\"carTypeId\":\"9\"}");
            Booth.Until(() => !Items(records, "cmbCarType").Contains("货车"));
            Assert.DoesNotContain(StaticHelper.m_CarTypes, t => t.m_ID == "9");
            Assert.DoesNotContain(StaticHelper.m_AllCarTypes, t => t.m_ID == "9");
        }

        [Fact]
        public void B_PushedShopIsInTheDiscountListAndTheExitChoice_AndItsDelRemovesIt()
        {
            Booth.LoggedIn();
            UCMainView view = Booth.Ui(() => StaticHelper.m_FrmMain.ucMainView);

            Booth.Push("shopInfo", "{\"opType\":\"add\",\"shopId\":\"S9\",\"shopName\":\"书店\",\"discount\":[{\"discountId\":\"S9D1\",\"discountName\":\"减免3元\",\"discountType\":\"E_Defualt\",\"content\":\"3\"}]}");
            // A discount is listed as the shop name and the discount name joined by " - ".
            Booth.Until(() => Items(view, "cmbDiscount").Contains("书店 - 减免3元"));
            Assert.Contains(StaticHelper.m_LstDiscount, s => s.shopId == "S9" && s.discount.Single().discountId == "S9D1");

            Booth.Push("shopInfo", "{\"opType\":\"del\",\"shopId\":\"S9\"}");
            Booth.Until(() => !Items(view, "cmbDiscount").Contains("书店 - 减免3元"));
            Assert.DoesNotContain(StaticHelper.m_LstDiscount, s => s.shopId == "S9");
        }

        [Fact]
        public void C_ReleaseReasonAddEditDelReachTheManualOpeningReasons()
        {
            Booth.LoggedIn();
            var manual = Booth.Ui(() => StaticHelper.m_FrmMain.ucMainView.ucManualWorkThrough);

            Booth.Push("releaseInfo", "{\"opType\":\"add\",\"id\":\"R9\",\"value\":\"临时放行\"}");
            Booth.Until(() => Items(manual, "cmbReason").Contains("临时放行"));

            // An edit with the same id replaces the name instead of adding an entry, so the old
            // text must be gone and the single R9 entry renamed.
            Booth.Push("releaseInfo", "{\"opType\":\"edit\",\"id\":\"R9\",\"value\":\"消防车辆\"}");
            Booth.Until(() => Items(manual, "cmbReason").Contains("消防车辆"));
            Assert.DoesNotContain("临时放行", Items(manual, "cmbReason"));
            Assert.Equal("消防车辆", StaticHelper.m_HandMessages.Single(h => h.m_ID == "R9").m_Name);

            Booth.Push("releaseInfo", "{\"opType\":\"del\",\"id\":\"R9\"}");
            Booth.Until(() => !Items(manual, "cmbReason").Contains("消防车辆"));
            Assert.DoesNotContain(StaticHelper.m_HandMessages, h => h.m_ID == "R9");
        }

        [Fact]
        public void D_BoothEditRenamesTheBoothInTheStatusBar()
        {
            Booth.LoggedIn();
            Label booth = Booth.Ui(() => StaticHelper.m_FrmMain.lblWatchhouseInfo);
            // The status bar shows the booth name and then the free-space count in brackets, so
            // the expected text is built from the current m_SurplusSpaceNum.
            int free = StaticHelper.m_Watchhouse.m_SurplusSpaceNum;

            Booth.Push("synchPavilioInfo", "{\"opType\":\"edit\",\"pavilioId\":\"P001\",\"pavilioName\":\"北门岗亭\",\"tempCarFree\":\"0\",\"replacement\":\"0\",\"manualRelease\":\"1\",\"parkingAreaId\":\"A01\",\"parkingAreaName\":\"地面停车场\"}");
            Booth.Until(() => Booth.Ui(() => booth.Text) == "北门岗亭【" + free + "】");
        }

        [Fact]
        public void E_ParamsSettingWithAnotherLanguageSwitchesTheTexts()
        {
            Booth.LoggedIn();
            FrmMain main = StaticHelper.m_FrmMain;
            // Starts from the params object in BoothData.json, so that only the language differs
            // from the settings already in use.
            JObject prm = (JObject)JObject.Parse(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BoothData.json")))["params"];
            // Keeps the current text of one key, so the finally block can tell when the switch
            // back has taken effect.
            string cn = StaticHelper.GetText("btnRefresh");
            try
            {
                prm["language"] = "en_US";
                Booth.Push("paramsSetting", prm.ToString(Newtonsoft.Json.Formatting.None));
                Booth.Until(() => StaticHelper.GetText("btnRefresh") == "Refresh");
                Assert.Equal(E_Nation.en_English, StaticHelper.m_Nation);

                // A page shows the language once its Globalization runs: the duty page runs it when opened.
                Booth.Ui(() => Booth.Field<Button>(main.ucMenu, "btnFeeChargeManage").PerformClick());
                Booth.Ui(() => Assert.Equal("Refresh", Booth.Field<Button>(main.ucFeeChargingManager, "btnRefresh").Text));
            }
            finally
            {
                // Pushes zh_CN back, waits for the first text to return and goes back to the view
                // page, so a failure does not leave later tests in English.
                prm["language"] = "zh_CN";
                Booth.Push("paramsSetting", prm.ToString(Newtonsoft.Json.Formatting.None));
                Booth.Until(() => StaticHelper.GetText("btnRefresh") == cn);
                Booth.Ui(() => main.ucMenu.btnView_Click(null, null));
            }
        }
    }
}
