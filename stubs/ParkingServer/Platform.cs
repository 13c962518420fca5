// ParkingServer: a plain stand-in for the car-park platform, for development and tests.
// Platform holds the data file and the in-memory state (cars on site, exits, photos, duties,
// manual openings, notes) and turns each message of the booth program into the replies its
// handlers in AllWebSocketFunctions.cs expect. Times on the wire are the "Java milliseconds" of
// StaticHelper.JavaToCSharpTime: milliseconds since 1970-01-01 08:00, so the program shows this
// machine's local wall time.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ParkingServer
{
    /// <summary>One message to send: to the asking client, or to all clients.</summary>
    public class Out
    {
        public JObject Msg;
        public bool ToAll;
    }

    public class Platform
    {
        private class Record
        {
            public string Id, Plate, CarTypeId, Event = "";
            public DateTime In;
            public DateTime? OutTime;
            public string InChannel = "", InIp = "", InPhoto = "", InWork = "";
            public string OutChannel = "", OutIp = "", OutPhoto = "", OutWork = "";
            public double Receivable, Discount, Charge, Relief;
            public bool OnSite = true;
        }

        /// <summary>A plate read waiting for the operator (entry) or a charge waiting (exit).</summary>
        private class Pending
        {
            public string Plate, Photo, CarTypeId;
            public DateTime Time;
            public Record Rec;
            public int FreeMinutes;
            public double Fee;
        }

        private class Duty
        {
            public string WorkRecordId, DutyId, DutyName, Shift;
            public DateTime Start;
            public DateTime? End;
            public int Entries, Exits, Free, Manual;
            public double Turnover, Discount;
        }

        private static readonly DateTime m_Epoch = new DateTime(1970, 1, 1, 8, 0, 0);
        private readonly JObject m_Data;
        private readonly object m_Sync = new object();
        private readonly List<Record> m_Records = new List<Record>();
        private readonly Dictionary<string, string[]> m_Photos = new Dictionary<string, string[]>();
        private readonly Dictionary<string, Pending> m_PendingIn = new Dictionary<string, Pending>();
        private readonly Dictionary<string, Pending> m_PendingOut = new Dictionary<string, Pending>();
        private readonly List<Duty> m_Duties = new List<Duty>();
        private readonly List<JObject> m_Openings = new List<JObject>();
        private readonly List<JToken> m_Notes = new List<JToken>();
        private readonly List<JObject> m_DeviceReplies = new List<JObject>();
        private Duty m_Current, m_Incoming;
        private readonly Dictionary<string, int> m_Seq = new Dictionary<string, int>();

        public Platform(JObject data)
        {
            m_Data = data;
        }

        public static long J(DateTime t) { return (long)(t - m_Epoch).TotalMilliseconds; }

        private static string S(JToken t, string name) { return t?[name] == null || t[name].Type == JTokenType.Null ? "" : t[name].ToString().Trim(); }
        private static double D(JToken t, string name) { double.TryParse(S(t, name), NumberStyles.Any, CultureInfo.InvariantCulture, out double v); return v; }
        private static bool B(JToken t, string name) { return S(t, name).ToLower() == "true" || S(t, name) == "1"; }
        private string Msg(string key) { return S(m_Data["messages"], key); }
        private JObject Booth { get { return (JObject)m_Data["booth"]; } }
        private string NextId(string prefix)
        {
            m_Seq.TryGetValue(prefix, out int n);
            m_Seq[prefix] = ++n;
            return prefix + n.ToString("D4");
        }

        private static JObject Env(string funcId, string ret, string msgId, JToken data)
        {
            // BaseReceiveJSon: ver, key, funcId, ret, msgId, data. key stays empty: nothing is granted.
            return new JObject { ["ver"] = "", ["key"] = "", ["funcId"] = funcId, ["ret"] = ret, ["msgId"] = msgId, ["data"] = data ?? JValue.CreateNull() };
        }

        private static string PushId() { return "ParkingServer_" + DateTime.Now.ToString("yyyyMMddHHmmssfff"); }

        private static string Tag(string msgId)
        {
            int i = msgId.LastIndexOf('_');
            return i > 0 ? msgId.Substring(0, i) : msgId;
        }

        /// <summary>The data of a message as an object (a JSON text in a string is parsed too).</summary>
        private static JObject Obj(JToken data)
        {
            if (data is JObject o) return o;
            if (data != null && data.Type == JTokenType.String)
            {
                string s = data.ToString().Trim();
                if (s.StartsWith("{")) { try { return JObject.Parse(s); } catch { } }
            }
            return new JObject();
        }

        // ---------------------------------------------------------------- server-initiated messages

        /// <summary>A "push funcId data" line from standard input.</summary>
        public JObject Push(string funcId, JToken data)
        {
            lock (m_Sync)
            {
                // CSInfo: the handler re-parses msgContent.ToString(), so it goes out as JSON text.
                if (funcId == "CSInfo" && data is JObject o && o["msgContent"] is JContainer c)
                    o["msgContent"] = c.ToString(Formatting.None);
                return Env(funcId, "0", PushId(), data);
            }
        }

        /// <summary>The booth settings pushed to each client on connect.</summary>
        public List<JObject> SettingsPushes()
        {
            lock (m_Sync)
            {
                JObject prm = (JObject)m_Data["params"].DeepClone();
                prm["serverTime"] = J(DateTime.Now);
                JArray carTypes = new JArray(m_Data["carTypes"].Select(t => new JObject { ["carTypeName"] = t["carTypeName"], ["carTypeId"] = t["carTypeId"], ["carType"] = t["carType"], ["flag"] = t["flag"] }));
                return new List<JObject>
                {
                    Env("synchPavilioInfo", "0", PushId(), BoothInfo()),
                    Env("paramsSetting", "0", PushId(), prm),
                    Env("allCarTypeInfo", "0", PushId(), carTypes),
                    Env("discountInfo", "0", PushId(), m_Data["shops"].DeepClone()),
                };
            }
        }

        private JObject BoothInfo()
        {
            JObject b = Booth;
            return new JObject
            {
                ["opType"] = "", ["opMsg"] = "",
                ["pavilioId"] = b["pavilioId"], ["pavilioName"] = b["pavilioName"],
                ["tempCarFree"] = b["tempCarFree"], ["replacement"] = b["replacement"], ["manualRelease"] = b["manualRelease"],
                ["parkingAreaId"] = b["parkingAreaId"], ["parkingAreaName"] = b["parkingAreaName"], ["parkingAreaLot"] = b["parkingAreaLot"],
                ["parkingChannel"] = m_Data["channels"].DeepClone(),
                ["releaseReason"] = m_Data["releaseReasons"].DeepClone(),
            };
        }

        private JObject ParkingLot()
        {
            int free = Math.Max(0, (int)Booth["freeSpaces"] - m_Records.Count(r => r.OnSite));
            return Env("parkingLot", "0", PushId(), new JObject { ["parkingAreaId"] = Booth["parkingAreaId"], ["count"] = free, ["parkingLot"] = Booth["parkingAreaLot"] });
        }

        // ---------------------------------------------------------------- requests of the program

        public List<Out> Handle(JObject req)
        {
            lock (m_Sync)
            {
                List<Out> outs = new List<Out>();
                string f = S(req, "funcId");
                string msgId = S(req, "msgId");
                JToken data = req["data"];
                JObject o = Obj(data);
                string pav = S(req, "channelId");
                Action<string, string, JToken> reply = (fid, ret, d) => outs.Add(new Out { Msg = Env(fid, ret, msgId, d) });
                switch (f)
                {
                    case "connectionTest":
                        reply("connectionTest", "1", Msg("connectionOk"));
                        break;
                    case "regedit":
                        // 注册（授权激活）一律拒绝
                        reply("regedit", "-1", Msg("regeditRefused"));
                        break;
                    case "getSystemTime":
                        reply("systemTime", "0", J(DateTime.Now));
                        break;
                    case "operNoteUpLoad":
                    case "exceNoteUpLoad":
                        m_Notes.Add(data);
                        Program.Note("note recorded (" + f + ", " + m_Notes.Count + " so far)");
                        break;
                    case "synchPavilioInfo": // sent as " synchPavilioInfo" (leading space); funcId is trimmed
                        reply("synchPavilioInfo", "0", BoothInfo());
                        break;
                    case "csLogin":
                        Login(o, msgId, reply);
                        break;
                    case "csLogout":
                        Program.Note("logout " + S(o, "userName") + (m_Current != null ? ", duty " + m_Current.WorkRecordId + " stays open" : ""));
                        break;
                    case "loginVerification":
                        {
                            JToken op = Operator(S(o, "userName"));
                            reply("loginVerification", op != null && S(op, "passWord") == S(o, "passWord") ? "1" : "0", "");
                            break;
                        }
                    case "modifyPassWord":
                        {
                            JToken op = m_Data["operators"].FirstOrDefault(t => S(t, "dutyId") == S(o, "dutyId"));
                            string pw = S(o, "passWrod") != "" ? S(o, "passWrod") : S(o, "passWord");
                            if (op == null || pw == "")
                                reply("modifyPassWord", "0", "");
                            else
                            {
                                op["passWord"] = pw;
                                Program.Note("password of " + S(op, "userName") + " changed");
                                reply("modifyPassWord", "1", "");
                            }
                            break;
                        }
                    case "limitInMode":
                        LimitInMode(o);
                        reply("limitInMode", "1", data?.DeepClone());
                        break;
                    case "checkinOut":
                        CheckinOut(o, pav, reply);
                        break;
                    case "checkinOk":
                        CheckinOk(o);
                        outs.Add(new Out { Msg = ParkingLot(), ToAll = true });
                        break;
                    case "checkoutOk":
                    case "checkouFree":
                        Checkout(o, f == "checkouFree");
                        outs.Add(new Out { Msg = ParkingLot(), ToAll = true });
                        break;
                    case "checkoutCancel":
                        {
                            Pending p = PendingOutById(S(o, "parkingMeterId"));
                            if (p != null) m_PendingOut.Remove(m_PendingOut.First(kv => kv.Value == p).Key);
                            Program.Note("exit cancelled " + S(o, "parkingMeterId") + ", car stays on site");
                            break;
                        }
                    case "changeCarType":
                        ChangeCarType(o, pav, reply);
                        break;
                    case "freeTime":
                        FreeTime(o, pav, reply);
                        break;
                    case "isWechatPay":
                        // the stand-in takes no online payments: never paid
                        reply("isWechatPay", "0", "");
                        break;
                    case "searchCarNumber":
                        {
                            string plate = S(o, "carNumber").ToUpper();
                            reply("searchCarNumber", "1", new JArray(m_Records.Where(r => r.OnSite && r.Plate.ToUpper().Contains(plate)).OrderByDescending(r => r.In).Select(r => new JObject
                            {
                                ["checkinId"] = r.Id, ["carNumber"] = r.Plate, ["carTypeId"] = r.CarTypeId, ["carTypeName"] = CarTypeName(r.CarTypeId),
                                ["checkinTime"] = J(r.In), ["placeEntry"] = r.InChannel, ["photoPath"] = r.InPhoto,
                            })));
                            break;
                        }
                    case "getPhotoData":
                        {
                            string path = data == null ? "" : data.ToString();
                            m_Photos.TryGetValue(path, out string[] ph);
                            reply("photoData", "1", new JObject { ["photoData"] = ph?[0] ?? "", ["photoDataMsg"] = ph?[1] ?? "" });
                            break;
                        }
                    case "getEntryAndExitDetails":
                        reply("entryAndExitDetails", "1", Details(S(o, "recordId")));
                        break;
                    case "getOnSiteVehicle":
                        reply("onSiteVehicle", "1", new JArray(Query(o, true).Select(PartIn)));
                        break;
                    case "getCheckoutData":
                        reply("checkoutData", "1", new JArray(Query(o, false).Select(PartOut)));
                        break;
                    case "getPagerOnSiteVehicle":
                    case "getPagerCheckoutData":
                        {
                            bool onSite = f == "getPagerOnSiteVehicle";
                            List<Record> all = Query(o, onSite);
                            int page = Math.Max(0, (int)D(o, "page"));
                            int size = (int)(D(o, "size") > 0 ? D(o, "size") : D(o, "pageSize") > 0 ? D(o, "pageSize") : 20);
                            IEnumerable<Record> rows = all.Skip(page * size).Take(size);
                            reply(onSite ? "pagerOnSiteVehicle" : "pagerCheckoutData", "1", new JObject
                            {
                                ["page"] = page, ["size"] = size, ["total"] = all.Count,
                                ["data"] = new JArray(rows.Select(onSite ? (Func<Record, JObject>)PartIn : PartOut)),
                            });
                            break;
                        }
                    case "getChangeShift":
                        {
                            Duty duty = m_Duties.FirstOrDefault(x => x.WorkRecordId == S(o, "workRecordId")) ?? m_Current;
                            reply("changeShift", "1", ShiftInfo(duty));
                            break;
                        }
                    case "saveChangeShift":
                        SaveChangeShift(o);
                        break;
                    case "manualCorrect":
                    case "manualCorrectFree":
                    case "manualCorrectCharge":
                        ManualCorrect(f, o, pav, reply);
                        break;
                    case "getTruckSpace":
                        {
                            JObject lot = ParkingLot();
                            lot["msgId"] = msgId;
                            outs.Add(new Out { Msg = lot });
                            break;
                        }
                    // the program's answers to platform commands (pushed from standard input)
                    case "offlineParam":
                    case "offlinePlateList":
                    case "deviceData":
                    case "deviceDataCount":
                    case "deviceFunList":
                    case "devVerInfo":
                    case "setOfflineParam":
                    case "resetFactoryWithOffline":
                    case "setDateTime":
                    case "setDeviceData":
                    case "clearOfflineDeviceData":
                    case "offlineDeviceData":
                    case "importPlateList":
                    case "addPlateList":
                    case "delPlateList":
                    case "searchDevice":
                        m_DeviceReplies.Add(req);
                        Program.Note("camera command answered: " + f + " ret " + S(req, "ret") + " msgId " + msgId);
                        break;
                    // recorded only: the program expects no answer
                    case "getViewInfo":
                    case "getChargeCurManager":
                    case "upLoadDevices":
                    case "commonNotify":
                    case "onRecordCallback":
                        m_Notes.Add(req);
                        Program.Note("recorded " + f);
                        break;
                    default:
                        Program.Note("unknown funcId '" + f + "' recorded");
                        m_Notes.Add(req);
                        break;
                }
                return outs;
            }
        }

        /// <summary>A "backdate plate minutes" line from standard input: the car on site entered that much earlier.</summary>
        public void Backdate(string plate, int minutes)
        {
            lock (m_Sync)
            {
                Record r = OnSite(plate);
                if (r == null) { Program.Note("backdate: " + plate + " is not on site"); return; }
                r.In = r.In.AddMinutes(-minutes);
                Program.Note("entry of " + r.Id + " " + plate + " moved back to " + r.In.ToString("yyyy-MM-dd HH:mm:ss"));
            }
        }

        // ---------------------------------------------------------------- login and duties

        private JToken Operator(string userName)
        {
            return m_Data["operators"].FirstOrDefault(t => S(t, "userName") == userName);
        }

        private Duty NewDuty(JToken op)
        {
            return new Duty { WorkRecordId = NextId("W"), DutyId = S(op, "dutyId"), DutyName = S(op, "userName"), Shift = S(m_Data, "shiftDefinitionName"), Start = DateTime.Now };
        }

        private static JObject ShiftInfo(Duty d)
        {
            d = d ?? new Duty { WorkRecordId = "", DutyId = "", DutyName = "", Shift = "" };
            return new JObject
            {
                ["dutyId"] = d.DutyId, ["dutyName"] = d.DutyName, ["workRecordId"] = d.WorkRecordId,
                ["dutyStartTime"] = d.Start == DateTime.MinValue ? 0 : J(d.Start), ["dutyEndTime"] = d.End.HasValue ? J(d.End.Value) : 0,
                ["shiftDefinitionName"] = d.Shift, ["openByHandNum"] = d.Manual, ["freeoutCarNum"] = d.Free,
                ["discountAmount"] = d.Discount, ["turnover"] = d.Turnover,
                // figures the program's ChangeShiftJSon does not carry (ignored by it)
                ["entryNum"] = d.Entries, ["exitNum"] = d.Exits,
            };
        }

        private void Login(JObject o, string msgId, Action<string, string, JToken> reply)
        {
            JToken op = Operator(S(o, "userName"));
            if (op == null) { reply("csLogin", "0", new JObject { ["shiftsInfo"] = ShiftInfo(null) }); return; }
            if (S(op, "passWord") != S(o, "passWord")) { reply("csLogin", "2", new JObject { ["shiftsInfo"] = ShiftInfo(null) }); return; }
            if (Tag(msgId) == "UCChangeManager")
            {
                // the incoming operator of a change of shift: its duty starts with saveChangeShift
                m_Incoming = NewDuty(op);
                reply("csLogin", "1", new JObject { ["shiftsInfo"] = ShiftInfo(m_Incoming) });
                return;
            }
            if (m_Current == null || m_Current.DutyId != S(op, "dutyId"))
            {
                if (m_Current != null) m_Current.End = DateTime.Now;
                m_Current = NewDuty(op);
                m_Duties.Add(m_Current);
                Program.Note("duty " + m_Current.WorkRecordId + " started for " + m_Current.DutyName);
            }
            reply("csLogin", "1", new JObject { ["shiftsInfo"] = ShiftInfo(m_Current) });
        }

        private void SaveChangeShift(JObject o)
        {
            Duty old = m_Duties.FirstOrDefault(x => x.WorkRecordId == S(o, "workRecordId")) ?? m_Current;
            if (old != null)
            {
                old.End = DateTime.Now;
                Program.Note("duty " + old.WorkRecordId + " of " + old.DutyName + " ended: entries " + old.Entries + ", exits " + old.Exits + ", free " + old.Free
                    + ", manual " + old.Manual + ", takings " + old.Turnover.ToString("0.00") + " (handed over: actual " + S(o, "actualAmount") + ", total " + S(o, "totalAmount") + ")");
            }
            if (m_Incoming != null)
            {
                m_Incoming.Start = DateTime.Now;
                m_Duties.Add(m_Incoming);
                Program.Note("duty " + m_Incoming.WorkRecordId + " started for " + m_Incoming.DutyName);
            }
            m_Current = m_Incoming;
            m_Incoming = null;
        }

        // ---------------------------------------------------------------- lanes, plates, fees

        private void LimitInMode(JObject o)
        {
            List<string> ids = S(o, "channelIds").Split(';', ',').Select(x => x.Trim()).Where(x => x != "").ToList();
            HashSet<string> limited = new HashSet<string>(S(o, "limitlnChannelIds").Split(';', ',').Select(x => x.Trim()).Where(x => x != ""));
            foreach (JToken ch in m_Data["channels"])
            {
                if (ids.Count > 0 && !ids.Contains(S(ch, "channelId"))) continue;
                ch["limitInMode"] = limited.Contains(S(ch, "channelId")) ? 1 : 0;
                Program.Note("lane " + S(ch, "channelId") + " " + S(ch, "channelName") + " limit mode " + ch["limitInMode"]);
            }
        }

        /// <summary>The lane and camera of a camera address.</summary>
        private JToken Channel(string ip)
        {
            return m_Data["channels"].FirstOrDefault(c => c["devices"].Any(d => S(d, "deviceIp") == ip));
        }

        private static bool IsEntryStatus(int status) { return status == 1 || status == 3; }

        private JToken Monthly(string plate)
        {
            return m_Data["monthlyPlates"].FirstOrDefault(t => S(t, "plate").Equals(plate, StringComparison.OrdinalIgnoreCase)
                && DateTime.TryParse(S(t, "validUntil"), out DateTime until) && until.Date >= DateTime.Today);
        }

        private string CarTypeName(string id)
        {
            return S(m_Data["carTypes"].FirstOrDefault(t => S(t, "carTypeId") == id), "carTypeName");
        }

        private Record OnSite(string plate)
        {
            return m_Records.LastOrDefault(r => r.OnSite && r.Plate.Equals(plate, StringComparison.OrdinalIgnoreCase));
        }

        private Pending PendingOutById(string id)
        {
            return m_PendingOut.Values.FirstOrDefault(p => p.Rec.Id == id);
        }

        /// <summary>Fee of the rule: free minutes, then a price per started hour, at most the daily cap per day.</summary>
        private double Fee(DateTime inTime, DateTime outTime, string carTypeId, int extraFree)
        {
            JToken type = m_Data["carTypes"].FirstOrDefault(t => S(t, "carTypeId") == carTypeId);
            if (type != null && !B(type, "charged")) return 0;
            JToken rule = m_Data["feeRule"];
            int free = (int)D(rule, "freeMinutes") + extraFree;
            double price = D(rule, "pricePerHour"), cap = D(rule, "dailyCap");
            int minutes = (int)Math.Ceiling((outTime - inTime).TotalMinutes);
            if (minutes <= free) return 0;
            int days = minutes / 1440, rest = minutes % 1440;
            int chargeable = rest - (days == 0 ? free : 0);
            double restFee = chargeable <= 0 ? 0 : Math.Min(cap, Math.Ceiling(chargeable / 60.0) * price);
            return days * cap + restFee;
        }

        private string ParkingTime(DateTime inTime, DateTime outTime)
        {
            TimeSpan t = outTime - inTime;
            return string.Format(Msg("parkingTime"), (int)t.TotalHours, t.Minutes);
        }

        private string StorePhoto(string base64, string plate, string ip, DateTime time)
        {
            if (string.IsNullOrEmpty(base64) || base64 == "照片数据") return "";
            string path = "/photo/" + ip + "/" + time.ToString("yyyyMMddHHmmssfff") + "_" + plate + ".jpg";
            m_Photos[path] = new[] { base64, plate + " " + time.ToString("yyyy-MM-dd HH:mm:ss") + " " + S(Channel(ip), "channelName") };
            return path;
        }

        private JObject CsInfo(string msgType, JObject content)
        {
            content["msgType"] = msgType;
            return new JObject { ["msgType"] = msgType, ["msgContent"] = content.ToString(Formatting.None) };
        }

        private JObject Common(string pav, string plate, string ip)
        {
            return new JObject
            {
                ["pavilioIP"] = pav, ["license"] = plate, ["ipAddress"] = ip,
                ["pavilioName"] = Booth["pavilioName"], ["areaName"] = Booth["parkingAreaName"],
            };
        }

        private void CheckinOut(JObject o, string pav, Action<string, string, JToken> reply)
        {
            string ip = S(o, "deviceIp"), plate = S(o, "carNumber");
            DateTime now = DateTime.Now;
            JToken ch = Channel(ip);
            bool entry = IsEntryStatus(ch != null ? (int)ch["status"] : (int)D(o, "channelStatus"));
            string photo = StorePhoto(S(o, "picBase64"), plate, ip, now);

            if (B(o, "isManual"))
            {
                // 手动开闸：记录原因；带车牌时车辆随之进出
                ManualOpening(ip, plate, S(o, "manualId"), now);
                if (plate == "") return;
                if (entry)
                {
                    if (OnSite(plate) == null) AddOnSite(plate, Monthly(plate) != null ? S(m_Data, "monthCarTypeId") : S(m_Data, "tempCarTypeId"), now, ip, photo);
                }
                else
                {
                    Record r = OnSite(plate);
                    if (r != null) Close(r, now, ip, photo, 0, 0, 0, "手动放行");
                }
                return;
            }

            if (entry)
            {
                JToken black = m_Data["blackPlates"].FirstOrDefault(t => S(t, "plate").Equals(plate, StringComparison.OrdinalIgnoreCase));
                JToken month = Monthly(plate);
                if (black != null)
                {
                    JObject w = Common(pav, plate, ip);
                    w["recordinTime"] = J(now); w["msgInfo"] = S(black, "reason") != "" ? S(black, "reason") : Msg("blackList"); w["state"] = "in";
                    reply("CSInfo", "1", CsInfo("warning", w));
                }
                else if (OnSite(plate) != null)
                {
                    Record r = OnSite(plate);
                    m_PendingIn[ip] = new Pending { Plate = plate, Photo = photo, Time = now, CarTypeId = r.CarTypeId };
                    JObject c = Common(pav, plate, ip);
                    c["carNumber"] = plate; c["deviceIp"] = ip; c["msgInfo"] = Msg("alreadyOnSite"); c["state"] = "in";
                    c["recordinId"] = r.Id; c["recordinTime"] = J(r.In); c["carTypeId"] = r.CarTypeId; c["carTypeName"] = CarTypeName(r.CarTypeId);
                    c["photoPath"] = photo; c["channelId"] = S(ch, "channelId");
                    reply("CSInfo", "1", CsInfo("check", c));
                }
                else if (month != null)
                {
                    Record r = AddOnSite(plate, S(m_Data, "monthCarTypeId"), now, ip, photo);
                    JObject c = Common(pav, plate, ip);
                    c["carTypeId"] = r.CarTypeId; c["carTypeName"] = CarTypeName(r.CarTypeId); c["photoPath"] = photo; c["recordinId"] = r.Id;
                    reply("CSInfo", "1", CsInfo("direct", c));
                }
                else
                {
                    string type = S(m_Data, "tempCarTypeId");
                    m_PendingIn[ip] = new Pending { Plate = plate, Photo = photo, Time = now, CarTypeId = type };
                    JObject c = Common(pav, plate, ip);
                    c["recordinTime"] = J(now); c["recordoutTime"] = 0; c["msgInfo"] = Msg("tempCar"); c["eventType"] = "e_GeneralNote";
                    c["carUser"] = ""; c["carTypeId"] = type; c["carTypeName"] = CarTypeName(type); c["event"] = ""; c["state"] = "in";
                    reply("CSInfo", "1", CsInfo("carInfo", c));
                }
                return;
            }

            // 出口
            Record rec = OnSite(plate);
            JToken mon = Monthly(plate);
            if (rec == null && mon == null)
            {
                JObject w = Common(pav, plate, ip);
                w["recordinTime"] = 0; w["msgInfo"] = Msg("noEntry"); w["state"] = "out";
                reply("CSInfo", "1", CsInfo("warning", w));
                return;
            }
            if (rec == null)
                rec = new Record { Id = NextId("R"), Plate = plate, CarTypeId = S(m_Data, "monthCarTypeId"), In = now, OnSite = false };
            Pending p = new Pending { Plate = plate, Photo = photo, Time = now, Rec = rec, CarTypeId = mon != null ? S(m_Data, "monthCarTypeId") : rec.CarTypeId };
            m_PendingOut[ip] = p;
            reply("CSInfo", "1", CsInfo(mon != null ? "fixCarCharge" : "tempCarCharge", Charge(p, pav, ip, mon)));
        }

        /// <summary>TempCarChargeJSon / FixCarChargeJSon content of a waiting exit.</summary>
        private JObject Charge(Pending p, string pav, string ip, JToken month)
        {
            p.Fee = month != null ? 0 : Fee(p.Rec.In, p.Time, p.CarTypeId, p.FreeMinutes);
            JObject c = Common(pav, p.Plate, ip);
            c["recordinTime"] = p.Rec.OnSite ? J(p.Rec.In) : 0; c["recordoutTime"] = J(p.Time);
            c["amountReceivable"] = p.Fee; c["carTypeId"] = p.CarTypeId; c["carTypeName"] = CarTypeName(p.CarTypeId);
            c["authorizeId"] = month != null ? S(month, "owner") : ""; c["state"] = "out"; c["parkingMeterId"] = p.Rec.Id;
            c["payMethod"] = 0; c["isFree"] = 0; c["isReplacement"] = 0; c["releaseReasonId"] = ""; c["photoPath"] = p.Rec.OnSite ? p.Rec.InPhoto : ""; // the entry photo the exit panel shows beside its own capture
            c["operator"] = m_Current?.DutyName ?? ""; c["isDiscount"] = false; c["isManual"] = false; c["isDialog"] = false;
            c["parkingTime"] = p.Rec.OnSite ? ParkingTime(p.Rec.In, p.Time) : ""; c["parkChannelId"] = S(Channel(ip), "channelId");
            if (month == null)
            {
                c["amountDiscount"] = 0; c["amountReceiveble"] = p.Fee; c["lastTime"] = 0; c["haveFees"] = 0; c["event"] = "";
            }
            else
                c["formId"] = "";
            return c;
        }

        private Record AddOnSite(string plate, string carTypeId, DateTime time, string ip, string photo)
        {
            JToken ch = Channel(ip);
            Record r = new Record { Id = NextId("R"), Plate = plate, CarTypeId = carTypeId, In = time, InIp = ip, InChannel = S(ch, "channelName"), InPhoto = photo, InWork = m_Current?.WorkRecordId ?? "" };
            m_Records.Add(r);
            if (m_Current != null) m_Current.Entries++;
            Program.Note("on site: " + r.Id + " " + plate + " " + CarTypeName(carTypeId) + " in " + time.ToString("yyyy-MM-dd HH:mm:ss") + " at " + r.InChannel);
            return r;
        }

        private void Close(Record r, DateTime time, string ip, string photo, double receivable, double discount, double charge, string ev)
        {
            r.OnSite = false;
            r.OutTime = time; r.OutIp = ip; r.OutChannel = S(Channel(ip), "channelName"); r.OutPhoto = photo;
            r.OutWork = m_Current?.WorkRecordId ?? "";
            r.Receivable = receivable; r.Discount = discount; r.Charge = charge; r.Event = ev;
            r.Relief = Math.Max(0, receivable - discount - charge);
            if (!m_Records.Contains(r)) m_Records.Add(r);
            if (m_Current != null) { m_Current.Exits++; m_Current.Turnover += charge; m_Current.Discount += discount; }
            Program.Note("left: " + r.Id + " " + r.Plate + " out " + time.ToString("yyyy-MM-dd HH:mm:ss") + " receivable " + receivable.ToString("0.00")
                + " discount " + discount.ToString("0.00") + " taken " + charge.ToString("0.00") + (ev != "" ? " (" + ev + ")" : "")
                + (m_Current != null ? "; duty " + m_Current.WorkRecordId + " takings " + m_Current.Turnover.ToString("0.00") : ""));
        }

        private void ManualOpening(string ip, string plate, string reasonId, DateTime time)
        {
            string reason = S(m_Data["releaseReasons"].FirstOrDefault(t => S(t, "id") == reasonId), "value");
            m_Openings.Add(new JObject { ["time"] = J(time), ["deviceIp"] = ip, ["channel"] = S(Channel(ip), "channelName"), ["plate"] = plate, ["reasonId"] = reasonId, ["reason"] = reason, ["workRecordId"] = m_Current?.WorkRecordId ?? "" });
            if (m_Current != null) m_Current.Manual++;
            Program.Note("manual opening at " + ip + " " + S(Channel(ip), "channelName") + " plate '" + plate + "' reason " + reasonId + " " + reason);
        }

        private void CheckinOk(JObject o)
        {
            string ip = S(o, "deviceIp"), plate = S(o, "carNumber");
            DateTime now = DateTime.Now;
            m_PendingIn.TryGetValue(ip, out Pending p);
            m_PendingIn.Remove(ip);
            if (plate == "") plate = p?.Plate ?? "";
            string photo = m_Photos.ContainsKey(S(o, "photoPath")) ? S(o, "photoPath") : p?.Photo ?? "";
            if (B(o, "isManual")) ManualOpening(ip, plate, S(o, "manualId"), now);
            Record old = OnSite(plate);
            if (old != null) Close(old, now, "", "", 0, 0, 0, "重复入场");
            AddOnSite(plate, Monthly(plate) != null ? S(m_Data, "monthCarTypeId") : p?.CarTypeId ?? S(m_Data, "tempCarTypeId"), now, ip, photo);
        }

        private void Checkout(JObject o, bool free)
        {
            string id = S(o, "parkingMeterId");
            Pending p = PendingOutById(id);
            string ip = p != null ? m_PendingOut.First(kv => kv.Value == p).Key : S(o, "devIp");
            if (p != null) m_PendingOut.Remove(ip);
            Record r = p?.Rec ?? m_Records.FirstOrDefault(x => x.Id == id && x.OnSite) ?? OnSite(S(o, "carNumber"));
            if (r == null) { Program.Note("checkout for unknown record '" + id + "' " + S(o, "carNumber") + " ignored"); return; }
            if (S(o, "carTypeId") != "") r.CarTypeId = S(o, "carTypeId");
            else if (p != null) r.CarTypeId = p.CarTypeId;
            DateTime outTime = p?.Time ?? DateTime.Now;
            double fee = p?.Fee ?? Fee(r.In, outTime, r.CarTypeId, 0);
            if (free)
            {
                Close(r, outTime, ip, p?.Photo ?? S(o, "photoPath"), fee, 0, 0, "免费放行");
                if (m_Current != null) m_Current.Free++;
                return;
            }
            double receivable = D(o, "receivableAmount") > 0 ? D(o, "receivableAmount") : fee;
            double discount = D(o, "discountAmount") > 0 ? D(o, "discountAmount") : D(o, "amountDiscount");
            double taken = D(o, "receiveAmount") > 0 ? D(o, "receiveAmount") : Math.Max(0, receivable - discount);
            Close(r, outTime, ip, p?.Photo ?? "", receivable, discount, taken, "");
        }

        private void ChangeCarType(JObject o, string pav, Action<string, string, JToken> reply)
        {
            Pending p = PendingOutById(S(o, "parkingMeterId"));
            Record r = p?.Rec ?? OnSite(S(o, "carNumber"));
            string type = S(o, "carTypeId");
            if (r != null && r.OnSite) r.CarTypeId = type;
            DateTime outTime = p?.Time ?? DateTime.Now;
            double fee = r == null ? 0 : Fee(r.In, outTime, type, p?.FreeMinutes ?? 0);
            if (p != null) { p.CarTypeId = type; p.Fee = fee; }
            Program.Note("car type of " + S(o, "carNumber") + " changed to " + type + " " + CarTypeName(type) + ", fee " + fee.ToString("0.00"));
            reply("changeCarType", "1", new JObject
            {
                ["parkingMeterId"] = S(o, "parkingMeterId"), ["pavilioIp"] = pav, ["carNumber"] = S(o, "carNumber"), ["checkinId"] = r?.Id ?? "",
                ["carTypeId"] = type, ["carTypeName"] = CarTypeName(type), ["checkinTime"] = r == null ? 0 : J(r.In), ["checkoutTime"] = J(outTime),
                ["event"] = "", ["amountDiscount"] = 0, ["amountReceiveble"] = fee, ["amountReceivable"] = fee, ["status"] = "out",
                ["lastTime"] = 0, ["haveFees"] = "0", ["devIp"] = S(o, "devIp"),
            });
        }

        private void FreeTime(JObject o, string pav, Action<string, string, JToken> reply)
        {
            Pending p = PendingOutById(S(o, "parkingMeterId"));
            Record r = p?.Rec ?? OnSite(S(o, "carNumber"));
            int minutes = (int)D(o, "freeTime");
            string type = S(o, "carTypeId") != "" ? S(o, "carTypeId") : p?.CarTypeId ?? r?.CarTypeId ?? "";
            DateTime outTime = p?.Time ?? DateTime.Now;
            double fee = r == null ? 0 : Fee(r.In, outTime, type, minutes);
            if (p != null) { p.FreeMinutes = minutes; p.Fee = fee; }
            Program.Note("free time " + minutes + " min for " + S(o, "carNumber") + ", fee " + fee.ToString("0.00"));
            reply("freeMinutes", "1", new JObject
            {
                ["parkingMeterId"] = S(o, "parkingMeterId"), ["pavilioIp"] = pav, ["license"] = S(o, "carNumber"),
                ["carTypeId"] = type, ["carTypeName"] = CarTypeName(type), ["recordinTime"] = r == null ? 0 : J(r.In), ["recordoutTime"] = J(outTime),
                ["amountDiscount"] = 0, ["amountReceiveble"] = fee, ["amountReceivable"] = fee, ["state"] = "out",
                ["lastTime"] = 0, ["haveFees"] = 0, ["ipAddress"] = S(o, "devIp"),
            });
        }

        private void ManualCorrect(string f, JObject o, string pav, Action<string, string, JToken> reply)
        {
            string ip = S(o, "devIp"), plate = S(o, "carNumber");
            DateTime now = DateTime.Now;
            bool entry = IsEntryStatus((int)(Channel(ip)?["status"] ?? 0));
            if (B(o, "isManual")) ManualOpening(ip, plate, S(o, "manualId"), now);
            if (f == "manualCorrect")
            {
                // the operator matched the read plate to the on-site record checkinId
                Record r = m_Records.FirstOrDefault(x => x.Id == S(o, "checkinId") && x.OnSite);
                if (r == null) { Program.Note("manualCorrect: no record " + S(o, "checkinId")); return; }
                if (entry)
                {
                    Close(r, now, "", "", 0, 0, 0, "重复入场");
                    AddOnSite(plate, r.CarTypeId, now, ip, m_Photos.ContainsKey(S(o, "photoPath")) ? S(o, "photoPath") : "");
                    return;
                }
                Program.Note("record " + r.Id + " plate " + r.Plate + " corrected to " + plate);
                r.Plate = plate;
                Pending p = new Pending { Plate = plate, Photo = S(o, "photoPath"), Time = now, Rec = r, CarTypeId = r.CarTypeId };
                m_PendingOut[ip] = p;
                JToken mon = Monthly(plate);
                reply("CSInfo", "1", CsInfo(mon != null ? "fixCarCharge" : "tempCarCharge", Charge(p, pav, ip, mon)));
                return;
            }
            // no entry record: released free, or charged the daily cap
            Record rec = new Record { Id = NextId("R"), Plate = plate, CarTypeId = S(m_Data, "tempCarTypeId"), In = now, OnSite = false };
            if (f == "manualCorrectFree")
            {
                Close(rec, now, ip, S(o, "photoPath"), 0, 0, 0, "无入场记录免费放行");
                if (m_Current != null) m_Current.Free++;
                return;
            }
            Pending pc = new Pending { Plate = plate, Photo = S(o, "photoPath"), Time = now, Rec = rec, CarTypeId = rec.CarTypeId };
            m_PendingOut[ip] = pc;
            JObject c = Charge(pc, pav, ip, null);
            pc.Fee = D(m_Data["feeRule"], "dailyCap");
            c["amountReceivable"] = pc.Fee; c["amountReceiveble"] = pc.Fee;
            reply("CSInfo", "1", CsInfo("tempCarCharge", c));
        }

        // ---------------------------------------------------------------- records

        private static long TimeArg(JObject o, params string[] names)
        {
            foreach (string n in names)
            {
                string v = S(o, n);
                if (v == "" || v == "0") continue;
                if (long.TryParse(v, out long ms)) return ms;
                if (DateTime.TryParse(v, out DateTime t)) return J(t);
            }
            return 0;
        }

        /// <summary>Records matching the criteria of a query: plate (part of it), car type, time range, duty.</summary>
        private List<Record> Query(JObject o, bool onSite)
        {
            string plate = S(o, "carNumber") != "" ? S(o, "carNumber") : S(o, "license") != "" ? S(o, "license") : S(o, "plate");
            string typeId = S(o, "carTypeId"), typeName = S(o, "carTypeName"), work = S(o, "workRecordId");
            long from = TimeArg(o, "startTime", "beginTime", "fromTime"), to = TimeArg(o, "endTime", "toTime");
            return m_Records.Where(r => r.OnSite == onSite)
                .Where(r => plate == "" || r.Plate.ToUpper().Contains(plate.ToUpper()))
                .Where(r => typeId == "" || r.CarTypeId == typeId)
                .Where(r => typeName == "" || CarTypeName(r.CarTypeId) == typeName)
                .Where(r => work == "" || (onSite ? r.InWork : r.OutWork) == work)
                .Where(r => from == 0 || J(onSite ? r.In : r.OutTime.Value) >= from)
                .Where(r => to == 0 || J(onSite ? r.In : r.OutTime.Value) <= to)
                .OrderByDescending(r => onSite ? r.In : r.OutTime.Value).ToList();
        }

        private JObject PartIn(Record r)
        {
            return new JObject
            {
                ["carNumber"] = r.Plate, ["carTypeName"] = CarTypeName(r.CarTypeId), ["checkinTime"] = J(r.In),
                ["channelName"] = r.InChannel, ["photoPath"] = r.InPhoto, ["recordinId"] = r.Id,
            };
        }

        private JObject PartOut(Record r)
        {
            return new JObject
            {
                ["carNumber"] = r.Plate, ["carTypeName"] = CarTypeName(r.CarTypeId), ["checkinTime"] = r.InIp == "" && r.InChannel == "" ? 0 : J(r.In),
                ["checkoutTime"] = J(r.OutTime.Value), ["charge"] = r.Charge, ["eventType"] = "e_GeneralNote",
                ["amountReceivable"] = r.Receivable, ["discountAmount"] = r.Discount, ["reliefAmount"] = r.Relief,
                ["paymentMethod"] = "E_PAYMENT_CASH", ["photoDataIn"] = r.InPhoto, ["photoDataOut"] = r.OutPhoto,
                ["metterId"] = r.Id, ["event"] = r.Event, ["paymentName"] = "现金",
            };
        }

        private JObject Details(string id)
        {
            Record r = m_Records.FirstOrDefault(x => x.Id == id);
            if (r == null) return new JObject { ["carNumber"] = "", ["checkinTime"] = 0, ["checkouTime"] = 0 };
            JToken month = m_Data["monthlyPlates"].FirstOrDefault(t => S(t, "plate").Equals(r.Plate, StringComparison.OrdinalIgnoreCase));
            DateTime.TryParse(S(month, "validUntil"), out DateTime until);
            m_Photos.TryGetValue(r.InPhoto, out string[] pin);
            m_Photos.TryGetValue(r.OutPhoto, out string[] pout);
            return new JObject
            {
                ["isAuth"] = month != null, ["carNumber"] = r.Plate, ["authName"] = S(month, "owner"), ["validityPeriod"] = month != null ? J(until) : 0,
                ["spaceName"] = Booth["parkingAreaName"], ["checkinTime"] = r.InIp == "" && r.InChannel == "" ? 0 : J(r.In), ["pavilioIn"] = r.InChannel,
                ["checkouTime"] = r.OutTime.HasValue ? J(r.OutTime.Value) : 0, ["pavilioOut"] = r.OutChannel, ["charge"] = r.Charge,
                ["photoDataIn"] = pin?[0] ?? "", ["photoDataInMsg"] = pin?[1] ?? "", ["photoDataOut"] = pout?[0] ?? "", ["photoDataOutMsg"] = pout?[1] ?? "",
            };
        }
    }
}
