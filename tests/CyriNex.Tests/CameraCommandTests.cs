/*
 * Exercises the path from a platform command to the camera and back. Each test pushes a funcId
 * with a JSON argument, or a bare IP, through Booth. It then finds the booth's reply in the server
 * log and checks the reply's ret and data. All the tests go through Command and share the tables
 * of one camera. xUnit runs the tests of one collection one at a time, so their commands never
 * interleave on that camera.
 */
using System;
using System.Linq;
using System.Text;
using DeviceSDK;
using Model;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CyriNex.Tests
{
    /// <summary>
    /// The platform's commands to the cameras, pushed on the stand-in's standard input; the booth
    /// carries them out on the AlprSDK camera 127.0.0.3 (the camera that keeps the tables) and
    /// answers.
    /// </summary>
    [Collection("10 camera commands")]
    public class CameraCommandTests
    {
        const string Cam = "127.0.0.3";

        /// <summary>Pushes a command and returns the data of the booth's reply funcId (ret in ret).</summary>
        static JToken Command(string funcId, string json, string replyFuncId, out string ret)
        {
            // The command is pushed only after login and after every device reports its line up,
            // so it is not answered against a camera that is still connecting.
            Booth.LoggedIn();
            Booth.Until(() => StaticHelper.m_Devices.All(d => d.m_LineState));
            // Only server lines logged after this mark are searched, so an earlier reply with the
            // same funcId cannot match.
            int from = Booth.ServerLineCount;
            Booth.Push(funcId, json);
            string line = null;
            // The reply funcId can differ from the command's: getOfflinePlateList is answered by
            // offlinePlateList. Only lines starting with "<< " count as the booth's reply.
            Booth.Until(() => (line = Booth.ServerLinesSince(from, "\"funcId\":\"" + replyFuncId + "\"").FirstOrDefault(x => x.StartsWith("<< "))) != null, 20);
            // Substring(3) strips the three-character "<< " prefix, leaving the JSON message.
            JObject msg = JObject.Parse(line.Substring(3));
            ret = (string)msg["ret"];
            return msg["data"];
        }

        /// <summary>
        /// This overload is for commands that must succeed: it fails the test unless ret is "0",
        /// then returns data.
        /// </summary>
        static JToken Command(string funcId, string json, string replyFuncId)
        {
            string ret;
            JToken data = Command(funcId, json, replyFuncId, out ret);
            Assert.Equal("0", ret);
            return data;
        }

        [Fact]
        public void A_APlateListImportedToACameraIsReadBackByGetOfflinePlateList()
        {
            // The list's plateList value is embedded in the import command as a JSON string field.
            var list = new BlackWhiltMonthPlateJSon();
            list.plateLists = new[]
            {
                new PLATE_INFO { szPlate = "京A10001", szRemark = "" },
                new PLATE_INFO { szPlate = "沪B20002", szRemark = "" },
            };

            // Type 1 is used for both the import and the read-back, so the same table is written
            // and then read.
            Command("importPlateList", "{\"deviceIp\":\"" + Cam + "\",\"type\":1,\"count\":2,\"plateList\":\"" + list.plateList + "\"}", "importPlateList");
            JToken back = Command("getOfflinePlateList", "{\"deviceIp\":\"" + Cam + "\",\"type\":1}", "offlinePlateList");

            Assert.Equal(2, (int)back["count"]);
            // The plates are sorted before comparing, so the check does not depend on the order
            // the camera returns them in.
            Assert.Equal(new[] { "京A10001", "沪B20002" }, back["plateList"].Select(p => (string)p["szPlate"]).OrderBy(p => p));
        }

        [Fact]
        public void B_AChargeRuleSetWithSetDeviceDataComesBackFromGetDeviceData()
        {
            // A type 0 buffer with one record and a type 1 buffer with two semicolon-separated
            // records go into the same camera.
            Command("setDeviceData", "{\"deviceIp\":\"" + Cam + "\",\"type\":0,\"count\":1,\"dataBuf\":\"3,15,1,0,50,1,2;\"}", "setDeviceData");
            Command("setDeviceData", "{\"deviceIp\":\"" + Cam + "\",\"type\":1,\"count\":2,\"dataBuf\":\"1,1,0800,2000,0,60,5,30;2,2,30,1,30,2,20;\"}", "setDeviceData");

            // The reply is an array: back[0] carries the type 0 record and back[1] the type 1
            // buffer.
            JToken back = Command("getDeviceData", "{\"deviceIp\":\"" + Cam + "\",\"offset\":0,\"count\":1,\"type\":0}", "deviceData");

            // The type 0 record comes back as the seven fields sent, followed by fourteen ",0"
            // fields and the closing ";".
            Assert.Equal("3,15,1,0,50,1,2" + string.Concat(Enumerable.Repeat(",0", 14)) + ";", (string)back[0]["dataBuf"]);
            Assert.Equal("1,1,0800,2000,0,60,5,30;2,2,30,1,30,2,20;", (string)back[1]["dataBuf"]);
        }

        [Fact]
        public void C_OfflineParametersSetAreReadBack()
        {
            Command("setOfflineParam", "{\"deviceIp\":\"" + Cam + "\",\"params\":{\"ServerIP\":\"127.0.0.1\",\"ServerPort\":9000,\"RecognitionAccuracy\":80,\"MinCharge\":5.5,\"OnlineFlag\":1,\"PropertyLogo\":\"CyriNex\",\"ScreenType\":2}}", "setOfflineParam");

            // getOfflineParam takes the bare IP as its argument, and the parameters come back
            // under "_params".
            JToken back = Command("getOfflineParam", Cam, "offlineParam")["_params"];

            Assert.Equal("127.0.0.1", (string)back["ServerIP"]);
            Assert.Equal(9000, (int)back["ServerPort"]);
            Assert.Equal(80, (int)back["RecognitionAccuracy"]);
            Assert.Equal(5.5, (double)back["MinCharge"]);
            Assert.Equal("CyriNex", (string)back["PropertyLogo"]);
            Assert.Equal(2, (int)back["ScreenType"]);
        }

        [Fact]
        public void D_ACommandForAnUnknownCameraAnswersMinusOne()
        {
            string ret;
            // Each triple holds the funcId, its argument, and the funcId of the expected reply.
            foreach (string[] c in new[]
            {
                new[] { "getOfflineParam", "127.0.0.9", "offlineParam" },
                new[] { "getOfflinePlateList", "{\"deviceIp\":\"127.0.0.9\",\"type\":1}", "offlinePlateList" },
                new[] { "importPlateList", "{\"deviceIp\":\"127.0.0.9\",\"type\":1,\"plateList\":\"\"}", "importPlateList" },
                new[] { "setDeviceData", "{\"deviceIp\":\"127.0.0.9\",\"type\":0,\"dataBuf\":\"3,15,1,0,50;\"}", "setDeviceData" },
                new[] { "getDeviceData", "{\"deviceIp\":\"127.0.0.9\",\"offset\":0}", "deviceData" },
                new[] { "resetFactoryWithOffline", "{\"deviceIp\":\"127.0.0.9\",\"type\":0}", "resetFactoryWithOffline" },
                new[] { "setDateTime", "{\"deviceIp\":\"127.0.0.9\"}", "setDateTime" },
                new[] { "getDevVerInfo", "127.0.0.9", "devVerInfo" },
            })
            {
                // The out overload is used because the asserting overload would fail on ret "-1".
                Command(c[0], c[1], c[2], out ret);
                Assert.True(ret == "-1", c[0] + " answered " + ret);
            }
        }

        [Fact]
        public void E_AResetAnswersZeroAndEmptiesTheCamerasTables()
        {
            // A type 0 reset is expected to clear the type 1 plate table as well, which test A
            // filled with two plates.
            Command("resetFactoryWithOffline", "{\"deviceIp\":\"" + Cam + "\",\"type\":0}", "resetFactoryWithOffline");

            Assert.Equal(0, (int)Command("getOfflinePlateList", "{\"deviceIp\":\"" + Cam + "\",\"type\":1}", "offlinePlateList")["count"]);
        }

        [Fact]
        public void F_AVoiceDisplayShowsItsTextOnTheCamerasLed()
        {
            Booth.LoggedIn();
            // Only camera output after this mark is searched for the LED line.
            int mark = Cameras.Mark();
            // The content travels as Base64 of the text's bytes in Encoding.Default, the system
            // ANSI code page on .NET Framework.
            string text = Convert.ToBase64String(Encoding.Default.GetBytes("欢迎光临 京A10001"));

            // This command names its camera in devIP rather than deviceIp, and it sends opType as
            // the enum's integer value.
            Booth.Push("voiceDisplay", "{\"devIP\":\"" + Cam + "\",\"opType\":" + (int)E_ScreenCommand.DefaultViewHeadMessage + ",\"content\":\"" + text + "\"}");

            // No ret is checked here; the test passes when the camera prints the decoded text on
            // its LED.
            Booth.Until(() => Cameras.SaidSince(mark, "camera " + Cam + ": LED: 欢迎光临 京A10001"));
        }
    }
}
