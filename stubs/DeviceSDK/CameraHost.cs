// Stand-in for the camera itself (the plate-reading camera on the network that AlprSDK and
// VzClientSDK talk to). One CameraHost per camera address: while at least one SDK connection is
// open it listens on the camera's own address and port (127.0.0.x from the booth settings);
// each text line received there is one plate read. It keeps the camera's tables in memory
// (plate lists, charge rules, offline and recognition parameters, in/out records, charge logs,
// clock) and prints what a real camera would show: gate openings, LED and voice texts.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace DeviceSDK
{
    /// <summary>A plate read as the camera delivers it to its connections.</summary>
    internal sealed class PlateReadEvent
    {
        public string Plate;
        public DateTime Time;
        public byte[] Jpeg;
        /// <summary>The in/out record the camera stored for this read.</summary>
        public TRecordInOutLog Record;
    }

    internal sealed class CameraHost
    {
        private static readonly Dictionary<string, CameraHost> s_Hosts = new Dictionary<string, CameraHost>();
        private static byte[] s_BlankJpeg;

        public readonly string Ip;
        public readonly ushort Port;
        public readonly object Sync = new object();

        private TcpListener m_Listener;
        private int m_Users;
        private readonly List<Action<PlateReadEvent>> m_Readers = new List<Action<PlateReadEvent>>();

        // 设备内保存的数据
        public readonly Dictionary<int, List<PLATE_INFO>> PlateLists = new Dictionary<int, List<PLATE_INFO>>();
        public readonly List<TempCarChargeRule> TempRules = new List<TempCarChargeRule>();
        public readonly List<GenChargeRule> GenRules = new List<GenChargeRule>();
        public readonly List<TRecordInOutLog> Records = new List<TRecordInOutLog>();
        public readonly List<TChargeLog> ChargeLogs = new List<TChargeLog>();
        public POfflineParam OfflineParam = new POfflineParam { sServerIP = "", sPropertyLogo = "", nReserve = "" };
        public AlprSDK.RECOG_PARAM RecogParam;
        private TimeSpan m_ClockOffset = TimeSpan.Zero;
        public int GateOpenCount;

        private CameraHost(string ip, ushort port)
        {
            Ip = ip;
            Port = port;
        }

        /// <summary>The camera at this address (created on first use, kept for the process).</summary>
        public static CameraHost Get(string ip, ushort port)
        {
            lock (s_Hosts)
            {
                string key = ip + ":" + port;
                CameraHost host;
                if (!s_Hosts.TryGetValue(key, out host))
                {
                    host = new CameraHost(ip, port);
                    s_Hosts[key] = host;
                }
                return host;
            }
        }

        /// <summary>Opens a connection: the first one starts the listener. False if the address cannot be used.</summary>
        public bool Acquire()
        {
            lock (Sync)
            {
                if (m_Users == 0)
                {
                    try
                    {
                        IPAddress address;
                        if (!IPAddress.TryParse(Ip ?? "", out address))
                            return false;
                        TcpListener listener = new TcpListener(address, Port);
                        listener.Start();
                        m_Listener = listener;
                        Thread td = new Thread(() => AcceptLoop(listener));
                        td.IsBackground = true;
                        td.Name = "camera " + Ip;
                        td.Start();
                        Print("listening for plate reads on " + Ip + ":" + Port);
                    }
                    catch (Exception ex)
                    {
                        Print("cannot listen on " + Ip + ":" + Port + ": " + ex.Message);
                        return false;
                    }
                }
                m_Users++;
                return true;
            }
        }

        /// <summary>Closes a connection: the last one stops the listener.</summary>
        public void Release()
        {
            lock (Sync)
            {
                if (m_Users <= 0)
                    return;
                m_Users--;
                if (m_Users == 0 && m_Listener != null)
                {
                    try { m_Listener.Stop(); } catch { }
                    m_Listener = null;
                    Print("stopped listening");
                }
            }
        }

        public void AddReader(Action<PlateReadEvent> reader)
        {
            lock (m_Readers) m_Readers.Add(reader);
        }

        public void RemoveReader(Action<PlateReadEvent> reader)
        {
            lock (m_Readers) m_Readers.Remove(reader);
        }

        private void AcceptLoop(TcpListener listener)
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch
                {
                    return;
                }
                Thread td = new Thread(() => ReadLines(client));
                td.IsBackground = true;
                td.Start();
            }
        }

        private void ReadLines(TcpClient client)
        {
            try
            {
                using (client)
                using (StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8))
                {
                    string line;
                    // Each non-empty text line received on the listener counts as one plate read,
                    // and its trimmed text becomes the plate number; the stub performs no image
                    // recognition.
                    while ((line = reader.ReadLine()) != null)
                    {
                        line = line.Trim();
                        if (line.Length > 0)
                            OnPlateRead(line);
                    }
                }
            }
            catch (Exception ex)
            {
                Print("plate input closed: " + ex.Message);
            }
        }

        /// <summary>One plate read: stored as an in/out record (and a charge log on a paid exit), then delivered.</summary>
        public void OnPlateRead(string plate)
        {
            DateTime now = DateTime.Now;
            // Every read carries the same cached blank 320×240 white JPEG, not a picture of the
            // vehicle; if that image cannot be built, the array is empty.
            PlateReadEvent ev = new PlateReadEvent { Plate = plate, Time = now, Jpeg = BlankJpeg() };
            lock (Sync)
            {
                ev.Record = AddRecord(plate);
            }
            Print("plate read " + plate);
            Action<PlateReadEvent>[] readers;
            lock (m_Readers) readers = m_Readers.ToArray();
            foreach (Action<PlateReadEvent> reader in readers)
            {
                try
                {
                    reader(ev);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("camera " + Ip + ": plate callback failed: " + ex);
                }
            }
        }

        /// <summary>Camera clock (as last set with SetSysTime, running on).</summary>
        public DateTime Now
        {
            get { return DateTime.Now + m_ClockOffset; }
        }

        public void SetClock(DateTime time)
        {
            m_ClockOffset = time - DateTime.Now;
            Print("clock set to " + time.ToString("yyyy-MM-dd HH:mm:ss"));
        }

        /// <summary>Seconds since 2000-01-01 with 31-day months and 12-month years.</summary>
        public static uint EncodeTime(DateTime t)
        {
            long days = ((long)(t.Year - 2000) * 12 + (t.Month - 1)) * 31 + (t.Day - 1);
            return (uint)(((days * 24 + t.Hour) * 60 + t.Minute) * 60 + t.Second);
        }

        private static DateTime DecodeTime(uint v)
        {
            long t = v;
            int second = (int)(t % 60); t /= 60;
            int minute = (int)(t % 60); t /= 60;
            int hour = (int)(t % 24); t /= 24;
            int day = (int)(t % 31) + 1; t /= 31;
            int month = (int)(t % 12) + 1; t /= 12;
            int year = (int)t + 2000;
            return new DateTime(year, month, Math.Min(day, DateTime.DaysInMonth(year, month)), hour, minute, second);
        }

        private int ListOf(string plate)
        {
            foreach (KeyValuePair<int, List<PLATE_INFO>> list in PlateLists)
            {
                foreach (PLATE_INFO p in list.Value)
                {
                    if (plate.Equals(p.szPlate))
                        return list.Key;
                }
            }
            return -1;
        }

        private TRecordInOutLog AddRecord(string plate)
        {
            DateTime now = Now;
            TRecordInOutLog rec = new TRecordInOutLog();
            rec.id = (uint)(Records.Count + 1);
            rec.TimeSecond = EncodeTime(now);
            rec.CarNumber = plate;
            rec.CardNo = 0;
            rec.InOutState = RecogParam.nInOutFlag;
            rec.EventAddr = Ip;
            // 名单：2 黑名单（非法车），其它名单为合法车，不在名单中为未知车
            int list = ListOf(plate);
            rec.EventType = (byte)(list == 2 ? 2 : (list >= 0 ? 1 : 3));
            rec.PhotoPath = "";
            rec.IsUploadFlag = 0;
            rec.IsLeave = (byte)(list == 2 ? 0 : 1);
            rec.InID = 0;
            rec.InAddr = "";
            if (rec.InOutState == 2)
            {
                // 出场：找该车最近一条还没有出场记录对应的进场记录
                HashSet<uint> matched = new HashSet<uint>();
                foreach (TRecordInOutLog r in Records)
                {
                    if (r.InOutState == 2 && r.InID != 0)
                        matched.Add(r.InID);
                }
                for (int i = Records.Count - 1; i >= 0; i--)
                {
                    TRecordInOutLog r = Records[i];
                    if (r.InOutState == 1 && plate.Equals(r.CarNumber) && !matched.Contains(r.id))
                    {
                        rec.InID = r.id;
                        rec.InAddr = r.EventAddr;
                        AddChargeLog(r, rec, now);
                        break;
                    }
                }
            }
            Records.Add(rec);
            return rec;
        }

        /// <summary>A charge log for an exit, computed from the charge rules the camera holds.</summary>
        private void AddChargeLog(TRecordInOutLog inRec, TRecordInOutLog outRec, DateTime outTime)
        {
            if (TempRules.Count == 0)
                return;
            TempCarChargeRule temp = TempRules[0];
            double minutes = Math.Max(0, (outTime - DecodeTime(inRec.TimeSecond)).TotalMinutes);
            float fee = 0;
            if (minutes > temp.FreeMinutes)
            {
                double chargeable = temp.IncludeFreeMinFlag == 1 ? minutes : minutes - temp.FreeMinutes;
                foreach (GenChargeRule gen in GenRules)
                {
                    if (temp.GenChargeRuleIDs != null && Array.IndexOf(temp.GenChargeRuleIDs, gen.id) < 0)
                        continue;
                    uint unitMin; float unitCharge, maxCharge;
                    if (!UnitOf(gen, out unitMin, out unitCharge, out maxCharge) || unitMin == 0)
                        continue;
                    fee = (float)Math.Ceiling(chargeable / unitMin) * unitCharge;
                    if (maxCharge > 0 && fee > maxCharge)
                        fee = maxCharge;
                    break;
                }
                if (temp.MaxFeePerDay > 0)
                {
                    int days = (int)(minutes / 1440);
                    fee = Math.Min(fee, temp.MaxFeePerDay * (days + 1));
                }
            }
            TChargeLog log = new TChargeLog();
            log.id = (uint)(ChargeLogs.Count + 1);
            log.InID = inRec.id;
            log.OutID = outRec.id;
            log.ReceivableAmount = fee;
            log.DiscountAmount = 0;
            log.ActualAmount = fee;
            log.CarTypeID = 0;
            log.ChargeTime = EncodeTime(outTime);
            log.InSrcID = inRec.id;
            log.InAddr = inRec.EventAddr;
            ChargeLogs.Add(log);
            Print("charge " + fee.ToString("0.00") + " for " + outRec.CarNumber);
        }

        private static bool UnitOf(GenChargeRule gen, out uint unitMin, out float unitCharge, out float maxCharge)
        {
            unitMin = 0; unitCharge = 0; maxCharge = 0;
            if (gen.rule == null)
                return false;
            System.Runtime.InteropServices.GCHandle h = System.Runtime.InteropServices.GCHandle.Alloc(gen.rule, System.Runtime.InteropServices.GCHandleType.Pinned);
            try
            {
                IntPtr p = h.AddrOfPinnedObject();
                if (gen.eMode == ChargeMode.PAYPER_MODE)
                {
                    TimezoneRule r = (TimezoneRule)System.Runtime.InteropServices.Marshal.PtrToStructure(p, typeof(TimezoneRule));
                    unitMin = r.UnitTimeMin; unitCharge = r.UnitTimeCharge; maxCharge = r.MaxCharge;
                    return true;
                }
                if (gen.eMode == ChargeMode.CYCLE_MODE)
                {
                    PeriodRule r = (PeriodRule)System.Runtime.InteropServices.Marshal.PtrToStructure(p, typeof(PeriodRule));
                    unitMin = r.UnitTimeMin; unitCharge = r.UnitTimeCharge; maxCharge = r.MaxCharge;
                    return true;
                }
                return false;
            }
            finally
            {
                h.Free();
            }
        }

        /// <summary>Clears everything the camera stored (factory reset).</summary>
        public void ResetFactory(int type)
        {
            // The type argument is only printed. Type 1, which E_ResetType describes as keeping
            // network parameters, clears exactly the same data as type 0 here.
            PlateLists.Clear();
            TempRules.Clear();
            GenRules.Clear();
            Records.Clear();
            ChargeLogs.Clear();
            OfflineParam = new POfflineParam { sServerIP = "", sPropertyLogo = "", nReserve = "" };
            RecogParam = new AlprSDK.RECOG_PARAM();
            m_ClockOffset = TimeSpan.Zero;
            Print("factory reset (type " + type + ")");
        }

        public void OpenGate()
        {
            GateOpenCount++;
            Print("gate open");
        }

        public void Print(string text)
        {
            Console.WriteLine("camera " + Ip + ": " + text);
        }

        /// <summary>A small blank JPEG, the picture of every plate read.</summary>
        public static byte[] BlankJpeg()
        {
            if (s_BlankJpeg == null)
            {
                try
                {
                    using (Bitmap bmp = new Bitmap(320, 240))
                    using (Graphics g = Graphics.FromImage(bmp))
                    using (MemoryStream ms = new MemoryStream())
                    {
                        g.Clear(Color.White);
                        bmp.Save(ms, ImageFormat.Jpeg);
                        s_BlankJpeg = ms.ToArray();
                    }
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("DeviceSDK: no blank image: " + ex.Message);
                    s_BlankJpeg = new byte[0];
                }
            }
            return s_BlankJpeg;
        }
    }
}
