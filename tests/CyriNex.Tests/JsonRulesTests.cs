/*
 * Checks that the data classes exchanged with the platform and the devices convert between text
 * and binary structures. BlackWhiltMonthPlateJSon turns a Base64 field into fixed-size PLATE_INFO
 * records. SendDeviceDataJSon.GetStringData writes a structure, or an array of them, as text that
 * DeviceSetDataJSon turns back into objects of the table type named in type. No session or server
 * is used.
 */
using System;
using System.Text;
using DeviceSDK;
using Xunit;

namespace CyriNex.Tests
{
    [Collection("00 rules")]
    public class JsonRulesTests
    {
        [Fact]
        public void PlateListInBase64DecodesToItsRecords()
        {
            // Two 64-byte PLATE_INFO records as the platform sends them: plate text, then the start
            // and end dates with their years in network byte order.
            byte[] wire = new byte[128];
            string[] plates = { "京A12345", "沪B88888" };
            for (int i = 0; i < 2; i++)
            {
                // UTF-8 gives 9 bytes for each plate (3 for the leading character, 1 for each of
                // the rest), well inside the 16 bytes before the start date.
                byte[] plate = Encoding.UTF8.GetBytes(plates[i]);
                Array.Copy(plate, 0, wire, i * 64, plate.Length);
                // The start date takes offsets 16–19 and the end date 20–23: a two-byte year, then
                // the month, then the day.
                wire[i * 64 + 16] = 0x07; wire[i * 64 + 17] = 0xE9; // 2025
                wire[i * 64 + 18] = 1; wire[i * 64 + 19] = 2;
                wire[i * 64 + 20] = 0x08; wire[i * 64 + 21] = 0x33; // 2099
                wire[i * 64 + 22] = 12; wire[i * 64 + 23] = 31;
            }
            // Every other byte of each 64-byte record stays zero.
            var json = new BlackWhiltMonthPlateJSon { plateList = Convert.ToBase64String(wire) };

            PLATE_INFO[] list = json.plateLists;

            // 128 bytes at 64 per record give two records.
            Assert.Equal(2, list.Length);
            Assert.Equal("沪B88888", list[1].szPlate);
            Assert.Equal(2025, list[0].tStartDate.nYear);
            Assert.Equal(2099, list[1].tEndDate.nYear);
            Assert.Equal(12, list[1].tEndDate.nMonth);
            // An empty plateList yields null, not an empty array.
            Assert.Null(new BlackWhiltMonthPlateJSon { plateList = "" }.plateLists);
        }

        [Fact]
        public void TempCarChargeRuleWrittenByGetStringDataIsReadBack()
        {
            // GenChargeRuleIDs gets 16 elements before it is written. Only the first two are set,
            // and the third is checked to come back as zero.
            var rule = new TempCarChargeRule { id = 3, FreeMinutes = 15, IncludeFreeMinFlag = 1, CrosstimeSpitFlag = 0, MaxFeePerDay = 50.5f, GenChargeRuleIDs = new uint[16] };
            rule.GenChargeRuleIDs[0] = 1; rule.GenChargeRuleIDs[1] = 2;
            var send = new SendDeviceDataJSon { type = DATA_TABLE_TYPE_E.DATA_TABLE_TYPE_TEMP_CAR_CHARGE_RULE };

            // The same type value tells DeviceSetDataJSon which structure to rebuild from dataBuf,
            // and obj returns that structure boxed.
            var set = new DeviceSetDataJSon { type = send.type, dataBuf = send.GetStringData(rule) };
            var back = (TempCarChargeRule)set.obj;

            Assert.Equal(15u, back.FreeMinutes);
            Assert.Equal(50.5f, back.MaxFeePerDay);
            Assert.Equal(new uint[] { 1, 2, 0 }, new[] { back.GenChargeRuleIDs[0], back.GenChargeRuleIDs[1], back.GenChargeRuleIDs[2] });
        }

        [Fact]
        public void CycleAndPerTimeChargeRulesSurviveTheRoundTrip()
        {
            var zone = new TimezoneRule { StartTime = 480, EndTime = 1200, PayPerViewFlag = 0, UnitTimeMin = 60, UnitTimeCharge = 5, MaxCharge = 30 };
            var period = new PeriodRule { Min = 30, PayPerViewFlag = 1, UnitTimeMin = 30, UnitTimeCharge = 2, MaxCharge = 20 };
            // Each GenChargeRule carries its mode-specific rule as a 64-byte buffer made from the
            // structure.
            var rules = new[]
            {
                new GenChargeRule { id = 1, eMode = ChargeMode.PAYPER_MODE, rule = ToolfunOperation.StructureToByteArray(zone, 64) },
                new GenChargeRule { id = 2, eMode = ChargeMode.CYCLE_MODE, rule = ToolfunOperation.StructureToByteArray(period, 64) },
            };
            var send = new SendDeviceDataJSon { type = DATA_TABLE_TYPE_E.DATA_TABLE_TYPE_GEN_CHARGE_RULE };

            var back = (GenChargeRule[])new DeviceSetDataJSon { type = send.type, dataBuf = send.GetStringData(rules) }.obj;

            Assert.Equal(2, back.Length);
            // After the round trip, each buffer is read back as the structure its mode uses:
            // PeriodRule for the cycle rule, TimezoneRule for the per-time rule.
            var cycle = (PeriodRule)ToolfunOperation.BytesToStuct(back[1].rule, typeof(PeriodRule));
            Assert.Equal(ChargeMode.CYCLE_MODE, back[1].eMode);
            Assert.Equal(30u, cycle.Min);
            Assert.Equal(20f, cycle.MaxCharge);
            var perTime = (TimezoneRule)ToolfunOperation.BytesToStuct(back[0].rule, typeof(TimezoneRule));
            Assert.Equal(1200u, perTime.EndTime);
        }
    }
}
