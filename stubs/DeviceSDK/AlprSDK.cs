// Stand-in for AlprSDK, the SDK of the all-in-one plate cameras (lprDevType other than 3): the
// static functions, nested structs and callback delegates the program calls. A handle
// (nHandleID, the program's m_ControlHandle) is set up with InitHandle and connected with
// ConnectDev, which opens the camera's plate listener (CameraHost). Plate reads come back through
// the RecogAllInfo callback, stored in/out records through the Record callback, and the link
// state through the DevStatus callback. Video into a window handle draws nothing. The camera's
// tables live in memory (CameraHost). Every function returns a negative value on failure.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace DeviceSDK
{
    public static class AlprSDK
    {
        /// <summary>One plate read as the RecogAllInfo callback delivers it.</summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct RECOG_ALL_INFO
        {
            /// <summary>Plate text, system code page, 0-terminated.</summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] szPlate;
            /// <summary>Recognition time (camera clock).</summary>
            public PSYS_TIME tRecogTime;
            /// <summary>Full picture (JPEG), valid only during the callback.</summary>
            public IntPtr pFullImage;
            public int nFullImageLen;
        }

        /// <summary>Recognition parameters: the lane's direction (1 in, 2 out) and accuracies.</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RECOG_PARAM
        {
            public byte nInOutFlag;
            public byte nRecognitionAccuracy;
            public byte nRecordMatchAccuracy;
        }

        /// <summary>Link and gate state of a camera as the DevStatus callback delivers it.</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct DEV_STATUS_INFO
        {
            /// <summary>DEV_NOTIFY_*</summary>
            public int eNotify;
            /// <summary>DEVICE_STATUS_* of a gate event</summary>
            public int detail;
            public int gateSwitchStatus;
            public int gateRunStatus;
            public int feelStatus;
        }

        public const int DEV_NOTIFY_OFFLINE = 0;
        public const int DEV_NOTIFY_ONLINE = 1;
        public const int DEV_NOTIFY_EVENT = 2;
        public const int DEVICE_STATUS_OPEN = 7;

        public delegate void RecogAllInfoCallback(ref RECOG_ALL_INFO pRecogInfo, IntPtr pUserData);
        public delegate void RecordCallback(ref TRecordInOutLog pRecord, IntPtr pUserData);
        public delegate void DevStatusCallback(ref DEV_STATUS_INFO pStatus, IntPtr pUserData);
        public delegate void SearchDevCallback(CallBack_DeviceInfoVO pDevInfo, IntPtr pUserData);

        private sealed class Session
        {
            public int Handle;
            public IntPtr VideoWnd;
            public CameraHost Host;
            public bool Video;
            public RecogAllInfoCallback Recog;
            public IntPtr RecogUser;
            public RecordCallback Record;
            public IntPtr RecordUser;
            public DevStatusCallback Status;
            public IntPtr StatusUser;
            public Action<PlateReadEvent> Reader;
        }

        private static readonly Dictionary<int, Session> s_Sessions = new Dictionary<int, Session>();

        private static Session Find(int nHandleID)
        {
            lock (s_Sessions)
            {
                Session s;
                return s_Sessions.TryGetValue(nHandleID, out s) ? s : null;
            }
        }

        private static CameraHost Connected(int nHandleID)
        {
            Session s = Find(nHandleID);
            return s == null ? null : s.Host;
        }

        public static int AlprSDK_InitHandle(int nHandleID, IntPtr hVideoWnd)
        {
            lock (s_Sessions)
            {
                if (s_Sessions.ContainsKey(nHandleID))
                    return -1;
                s_Sessions[nHandleID] = new Session { Handle = nHandleID, VideoWnd = hVideoWnd };
                return 0;
            }
        }

        public static int AlprSDK_UnInitHandle(int nHandleID)
        {
            if (Find(nHandleID) == null)
                return -1;
            AlprSDK_DisConnectDev(nHandleID);
            lock (s_Sessions) s_Sessions.Remove(nHandleID);
            return 0;
        }

        public static int AlprSDK_SetConnectTimeout(int nHandleID, int nTimeoutMs)
        {
            return Find(nHandleID) == null ? -1 : 0;
        }

        /// <summary>Connects the handle to the camera at dev.szIP:dev.u16Port. Returns the login ID (the handle) or -1.</summary>
        public static int AlprSDK_ConnectDev(int nHandleID, ref DEVINFO dev, EAPIClientType type)
        {
            Session s = Find(nHandleID);
            if (s == null || s.Host != null)
                return -1;
            CameraHost host = CameraHost.Get(dev.szIP, dev.u16Port);
            if (!host.Acquire())
                return -1;
            s.Host = host;
            s.Reader = ev => Deliver(s, ev);
            host.AddReader(s.Reader);
            host.Print("connected (AlprSDK handle " + nHandleID + ")");
            return nHandleID;
        }

        public static int AlprSDK_DisConnectDev(int nHandleID)
        {
            Session s = Find(nHandleID);
            if (s == null || s.Host == null)
                return -1;
            CameraHost host = s.Host;
            host.RemoveReader(s.Reader);
            s.Host = null;
            s.Video = false;
            host.Print("disconnected (AlprSDK handle " + nHandleID + ")");
            host.Release();
            DEV_STATUS_INFO st = new DEV_STATUS_INFO { eNotify = DEV_NOTIFY_OFFLINE };
            if (s.Status != null)
                s.Status(ref st, s.StatusUser);
            return 0;
        }

        /// <summary>Starts video into the handle's window (the stand-in draws nothing). Returns the play handle.</summary>
        public static int AlprSDK_StartVideo(int nHandleID)
        {
            Session s = Find(nHandleID);
            if (s == null || s.Host == null)
                return -1;
            s.Video = true;
            return nHandleID;
        }

        public static int AlprSDK_StopVideo(int nHandleID)
        {
            Session s = Find(nHandleID);
            if (s == null || s.Host == null)
                return -1;
            s.Video = false;
            return 0;
        }

        public static int AlprSDK_CreateRecogAllInfoTask(int nHandleID, RecogAllInfoCallback cb, IntPtr pUserData)
        {
            Session s = Find(nHandleID);
            if (s == null || s.Host == null)
                return -1;
            s.Recog = cb;
            s.RecogUser = pUserData;
            return 0;
        }

        public static int AlprSDK_CreateRecordCallback(int nHandleID, RecordCallback cb, IntPtr pUserData)
        {
            Session s = Find(nHandleID);
            if (s == null || s.Host == null)
                return -1;
            s.Record = cb;
            s.RecordUser = pUserData;
            return 0;
        }

        /// <summary>Registers the status callback; it is told at once that the camera is online.</summary>
        public static int AlprSDK_CreateDevStatusCallback(int nHandleID, DevStatusCallback cb, IntPtr pUserData)
        {
            Session s = Find(nHandleID);
            if (s == null || s.Host == null)
                return -1;
            s.Status = cb;
            s.StatusUser = pUserData;
            if (cb != null)
            {
                DEV_STATUS_INFO st = new DEV_STATUS_INFO { eNotify = DEV_NOTIFY_ONLINE };
                cb(ref st, pUserData);
            }
            return 0;
        }

        private static void Deliver(Session s, PlateReadEvent ev)
        {
            RecogAllInfoCallback recog = s.Recog;
            if (recog != null)
            {
                RECOG_ALL_INFO info = new RECOG_ALL_INFO();
                info.szPlate = new byte[16];
                byte[] plate = Encoding.Default.GetBytes(ev.Plate);
                Array.Copy(plate, info.szPlate, Math.Min(plate.Length, 15));
                DateTime t = s.Host == null ? ev.Time : s.Host.Now;
                info.tRecogTime = new PSYS_TIME { year = (byte)(t.Year - 2000), month = (byte)t.Month, day = (byte)t.Day, hour = (byte)t.Hour, minute = (byte)t.Minute, second = (byte)t.Second };
                GCHandle img = GCHandle.Alloc(ev.Jpeg, GCHandleType.Pinned);
                try
                {
                    info.pFullImage = img.AddrOfPinnedObject();
                    info.nFullImageLen = ev.Jpeg.Length;
                    recog(ref info, s.RecogUser);
                }
                finally
                {
                    img.Free();
                }
            }
            RecordCallback record = s.Record;
            if (record != null)
            {
                TRecordInOutLog rec = ev.Record;
                record(ref rec, s.RecordUser);
            }
        }

        /// <summary>The functions this camera offers, as text in the buffer.</summary>
        public static int AlprSDK_GetDeviceFunList(int nHandleID, byte[] pBuf, int nLen)
        {
            if (Connected(nHandleID) == null || pBuf == null)
                return -1;
            byte[] text = Encoding.Default.GetBytes("PlateList,ChargeRule,OfflineParam,RecordInOut,ChargeLog,SysTime,Gate,Led,Voice");
            Array.Clear(pBuf, 0, Math.Min(nLen, pBuf.Length));
            int n = Math.Min(text.Length, Math.Min(nLen, pBuf.Length) - 1);
            Array.Copy(text, pBuf, n);
            return n;
        }

        /// <summary>
        /// In this stub the three version strings are this assembly's version with a fixed prefix;
        /// the camera SDK reports them from the connected camera and its own library.
        /// </summary>
        public static int AlprSDK_GetDevVerInfo(int nHandleID, ref DEV_VER_INFO info)
        {
            if (Connected(nHandleID) == null)
                return -1;
            string ver = typeof(AlprSDK).Assembly.GetName().Version.ToString();
            info.Algorithm_Ver = "stand-in " + ver;
            info.Firm_Ver = "stand-in " + ver;
            info.SDK_Ver = "AlprSDK stand-in " + ver;
            return 0;
        }

        public static int AlprSDK_SetSysTime(int nHandleID, ref PSYS_TIME t)
        {
            CameraHost host = Connected(nHandleID);
            if (host == null)
                return -1;
            try
            {
                host.SetClock(new DateTime(2000 + t.year, t.month, t.day, t.hour, t.minute, t.second));
                return 0;
            }
            catch (ArgumentOutOfRangeException)
            {
                return -1;
            }
        }

        #region 离线参数、识别参数
        public static int AlprSDK_GetOfflineParam(int nHandleID, ref POfflineParam param)
        {
            CameraHost host = Connected(nHandleID);
            if (host == null)
                return -1;
            lock (host.Sync) param = host.OfflineParam;
            return 0;
        }

        public static int AlprSDK_SetOfflineParam(int nHandleID, ref POfflineParam param)
        {
            CameraHost host = Connected(nHandleID);
            if (host == null)
                return -1;
            lock (host.Sync) host.OfflineParam = param;
            host.Print("offline parameters set (online flag " + param.nOnlineFlag + ")");
            return 0;
        }

        public static int AlprSDK_SetRecogParam(int nHandleID, ref RECOG_PARAM param)
        {
            CameraHost host = Connected(nHandleID);
            if (host == null)
                return -1;
            lock (host.Sync) host.RecogParam = param;
            host.Print("recognition parameters set (in/out " + param.nInOutFlag + ")");
            return 0;
        }
        #endregion

        #region 名单（白名单、黑名单、月租车）
        private static List<PLATE_INFO> List(CameraHost host, int nListType)
        {
            List<PLATE_INFO> list;
            if (!host.PlateLists.TryGetValue(nListType, out list))
            {
                list = new List<PLATE_INFO>();
                host.PlateLists[nListType] = list;
            }
            return list;
        }

        public static int AlprSDK_GetPlateCount(int nHandleID, int nListType, ref int nCount)
        {
            CameraHost host = Connected(nHandleID);
            if (host == null)
                return -1;
            lock (host.Sync) nCount = List(host, nListType).Count;
            return 0;
        }

        /// <summary>Copies up to nCount entries from nOffset into pPlates; nCount comes back as the number copied.</summary>
        public static int AlprSDK_GetPlateList(int nHandleID, int nListType, int nOffset, [In, Out] PLATE_INFO[] pPlates, ref int nCount)
        {
            CameraHost host = Connected(nHandleID);
            if (host == null || pPlates == null)
                return -1;
            lock (host.Sync)
            {
                List<PLATE_INFO> list = List(host, nListType);
                int n = Math.Max(0, Math.Min(Math.Min(nCount, pPlates.Length), list.Count - nOffset));
                list.CopyTo(nOffset, pPlates, 0, n);
                nCount = n;
            }
            return 0;
        }

        /// <summary>Adds plates to a list; a plate already there is replaced.</summary>
        public static int AlprSDK_AddPlates(int nHandleID, int nListType, PLATE_INFO[] pPlates, int nCount)
        {
            CameraHost host = Connected(nHandleID);
            if (host == null || pPlates == null)
                return -1;
            lock (host.Sync)
            {
                List<PLATE_INFO> list = List(host, nListType);
                for (int i = 0; i < nCount && i < pPlates.Length; i++)
                {
                    list.RemoveAll(p => p.szPlate == pPlates[i].szPlate);
                    list.Add(pPlates[i]);
                }
            }
            host.Print("plate list " + nListType + ": " + nCount + " added");
            return 0;
        }

        public static int AlprSDK_DelPlates(int nHandleID, int nListType, PLATE_INFO[] pPlates, int nCount)
        {
            CameraHost host = Connected(nHandleID);
            if (host == null || pPlates == null)
                return -1;
            int removed = 0;
            lock (host.Sync)
            {
                List<PLATE_INFO> list = List(host, nListType);
                for (int i = 0; i < nCount && i < pPlates.Length; i++)
                    removed += list.RemoveAll(p => p.szPlate == pPlates[i].szPlate);
            }
            host.Print("plate list " + nListType + ": " + removed + " deleted");
            return 0;
        }

        public static int AlprSDK_ClearPlates(int nHandleID, int nListType)
        {
            CameraHost host = Connected(nHandleID);
            if (host == null)
                return -1;
            lock (host.Sync) List(host, nListType).Clear();
            return 0;
        }
        #endregion

        #region 数据表（收费规则、出入记录、收费记录）
        private static int TableCount(CameraHost host, DATA_TABLE_TYPE_E type)
        {
            switch (type)
            {
                case DATA_TABLE_TYPE_E.DATA_TABLE_TYPE_TEMP_CAR_CHARGE_RULE: return host.TempRules.Count;
                case DATA_TABLE_TYPE_E.DATA_TABLE_TYPE_GEN_CHARGE_RULE: return host.GenRules.Count;
                case DATA_TABLE_TYPE_E.DATA_TABLE_TYPE_RECORD_INOUT_HISTORY: return host.Records.Count;
                case DATA_TABLE_TYPE_E.DATA_TABLE_TYPE_CHARGE_HISTORY: return host.ChargeLogs.Count;
                default: return -1;
            }
        }

        /// <summary>Number of entries from nOffset on; nCount goes in as the most wanted and comes back as the number there.</summary>
        public static int AlprSDK_GetDeviceDataCount(int nHandleID, DATA_TABLE_TYPE_E type, int nOffset, ref int nCount)
        {
            CameraHost host = Connected(nHandleID);
            if (host == null)
                return -1;
            lock (host.Sync)
            {
                int total = TableCount(host, type);
                if (total < 0)
                    return -1;
                nCount = Math.Max(0, Math.Min(nCount, total - nOffset));
            }
            return 0;
        }

        private static int Read<T>(CameraHost host, List<T> table, int nOffset, T[] pData, ref int nCount)
        {
            if (host == null || pData == null)
                return -1;
            lock (host.Sync)
            {
                int n = Math.Max(0, Math.Min(Math.Min(nCount, pData.Length), table.Count - nOffset));
                table.CopyTo(nOffset, pData, 0, n);
                nCount = n;
            }
            return 0;
        }

        public static int AlprSDK_GetDeviceData(int nHandleID, DATA_TABLE_TYPE_E type, int nOffset, [In, Out] TRecordInOutLog[] pData, ref int nCount)
        {
            CameraHost host = Connected(nHandleID);
            if (type != DATA_TABLE_TYPE_E.DATA_TABLE_TYPE_RECORD_INOUT_HISTORY || host == null)
                return -1;
            return Read(host, host.Records, nOffset, pData, ref nCount);
        }

        public static int AlprSDK_GetDeviceData(int nHandleID, DATA_TABLE_TYPE_E type, int nOffset, [In, Out] TChargeLog[] pData, ref int nCount)
        {
            CameraHost host = Connected(nHandleID);
            if (type != DATA_TABLE_TYPE_E.DATA_TABLE_TYPE_CHARGE_HISTORY || host == null)
                return -1;
            return Read(host, host.ChargeLogs, nOffset, pData, ref nCount);
        }

        public static int AlprSDK_GetDeviceData(int nHandleID, DATA_TABLE_TYPE_E type, int nOffset, [In, Out] TempCarChargeRule[] pData, ref int nCount)
        {
            CameraHost host = Connected(nHandleID);
            if (type != DATA_TABLE_TYPE_E.DATA_TABLE_TYPE_TEMP_CAR_CHARGE_RULE || host == null)
                return -1;
            return Read(host, host.TempRules, nOffset, pData, ref nCount);
        }

        public static int AlprSDK_GetDeviceData(int nHandleID, DATA_TABLE_TYPE_E type, int nOffset, [In, Out] GenChargeRule[] pData, ref int nCount)
        {
            CameraHost host = Connected(nHandleID);
            if (type != DATA_TABLE_TYPE_E.DATA_TABLE_TYPE_GEN_CHARGE_RULE || host == null)
                return -1;
            return Read(host, host.GenRules, nOffset, pData, ref nCount);
        }

        /// <summary>Appends temporary car charge rules (a rule with an id already there replaces it).</summary>
        public static int AlprSDK_SetDeviceData(int nHandleID, DATA_TABLE_TYPE_E type, TempCarChargeRule[] pData, int nCount)
        {
            CameraHost host = Connected(nHandleID);
            if (type != DATA_TABLE_TYPE_E.DATA_TABLE_TYPE_TEMP_CAR_CHARGE_RULE || host == null || pData == null)
                return -1;
            lock (host.Sync)
            {
                for (int i = 0; i < nCount && i < pData.Length; i++)
                {
                    uint id = pData[i].id;
                    host.TempRules.RemoveAll(r => r.id == id);
                    host.TempRules.Add(pData[i]);
                }
            }
            host.Print("temporary car charge rules set (" + nCount + ")");
            return 0;
        }

        /// <summary>Appends charge kinds (a kind with an id already there replaces it).</summary>
        public static int AlprSDK_SetDeviceData(int nHandleID, DATA_TABLE_TYPE_E type, GenChargeRule[] pData, int nCount)
        {
            CameraHost host = Connected(nHandleID);
            if (type != DATA_TABLE_TYPE_E.DATA_TABLE_TYPE_GEN_CHARGE_RULE || host == null || pData == null)
                return -1;
            lock (host.Sync)
            {
                for (int i = 0; i < nCount && i < pData.Length; i++)
                {
                    uint id = pData[i].id;
                    host.GenRules.RemoveAll(r => r.id == id);
                    host.GenRules.Add(pData[i]);
                }
            }
            host.Print("charge kinds set (" + nCount + ")");
            return 0;
        }

        public static int AlprSDK_ClearDeviceData(int nHandleID, DATA_TABLE_TYPE_E type)
        {
            CameraHost host = Connected(nHandleID);
            if (host == null)
                return -1;
            lock (host.Sync)
            {
                switch (type)
                {
                    case DATA_TABLE_TYPE_E.DATA_TABLE_TYPE_TEMP_CAR_CHARGE_RULE: host.TempRules.Clear(); break;
                    case DATA_TABLE_TYPE_E.DATA_TABLE_TYPE_GEN_CHARGE_RULE: host.GenRules.Clear(); break;
                    case DATA_TABLE_TYPE_E.DATA_TABLE_TYPE_RECORD_INOUT_HISTORY: host.Records.Clear(); break;
                    case DATA_TABLE_TYPE_E.DATA_TABLE_TYPE_CHARGE_HISTORY: host.ChargeLogs.Clear(); break;
                    default: return -1;
                }
            }
            host.Print("table " + type + " cleared");
            return 0;
        }

        public static int AlprSDK_ResetFactory(int nHandleID, int nResetType)
        {
            CameraHost host = Connected(nHandleID);
            if (host == null)
                return -1;
            lock (host.Sync) host.ResetFactory(nResetType);
            return 0;
        }
        #endregion

        #region 道闸、屏显、语音
        public static int AlprSDK_OpenGate(int nHandleID)
        {
            Session s = Find(nHandleID);
            if (s == null || s.Host == null)
                return -1;
            lock (s.Host.Sync) s.Host.OpenGate();
            DevStatusCallback status = s.Status;
            if (status != null)
            {
                DEV_STATUS_INFO st = new DEV_STATUS_INFO { eNotify = DEV_NOTIFY_EVENT, detail = DEVICE_STATUS_OPEN, gateSwitchStatus = 1 };
                status(ref st, s.StatusUser);
            }
            return 0;
        }

        /// <summary>Shows a text on one line of the camera's LED screen.</summary>
        public static int AlprSDK_SendLedText(int nHandleID, int nLine, int nColor, byte[] pText, int nLen)
        {
            CameraHost host = Connected(nHandleID);
            if (host == null || pText == null)
                return -1;
            host.Print("LED line " + nLine + " colour " + nColor + ": " + Encoding.Default.GetString(pText, 0, Math.Min(nLen, pText.Length)));
            return 0;
        }

        /// <summary>Passes screen data (text) through to the camera's LED screen.</summary>
        public static int AlprSDK_Trans2Screen(int nHandleID, byte[] pData, int nLen)
        {
            CameraHost host = Connected(nHandleID);
            if (host == null || pData == null)
                return -1;
            host.Print("LED: " + Encoding.Default.GetString(pData, 0, Math.Min(nLen, pData.Length)));
            return 0;
        }

        /// <summary>Speaks a text on the camera's speaker.</summary>
        public static int AlprSDK_PlayVoice(int nHandleID, byte[] pData, int nLen)
        {
            CameraHost host = Connected(nHandleID);
            if (host == null || pData == null)
                return -1;
            host.Print("voice: " + Encoding.Default.GetString(pData, 0, Math.Min(nLen, pData.Length)));
            return 0;
        }
        #endregion

        #region 设备搜索
        /// <summary>
        /// Searches the network for cameras: the stand-in answers from DeviceSearch.txt beside this
        /// assembly, one camera per line, on a background thread, one callback per camera.
        /// </summary>
        public static int AlprSDK_SearchAllCameras(int nTimeoutMs, SearchDevCallback cb, IntPtr pUserData)
        {
            string path = Path.Combine(Path.GetDirectoryName(typeof(AlprSDK).Assembly.Location), "DeviceSearch.txt");
            if (cb == null || !File.Exists(path))
                return -1;
            List<CallBack_DeviceInfoVO> found = new List<CallBack_DeviceInfoVO>();
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                string[] f = line.Split(',');
                if (f.Length < 9)
                    continue;
                CallBack_DeviceInfoVO dev = new CallBack_DeviceInfoVO();
                dev.pDeviceName = f[0].Trim();
                dev.pIP = f[1].Trim();
                int.TryParse(f[2], out dev.nDeviceType);
                dev.macAddr = f[3].Trim();
                ushort.TryParse(f[4], out dev.wPortWeb);
                ushort.TryParse(f[5], out dev.wPortListen);
                dev.pSubMask = f[6].Trim();
                dev.pGateway = f[7].Trim();
                int.TryParse(f[8], out dev.dwDeviceID);
                dev.pDnsAddr = f.Length > 9 ? f[9].Trim() : "";
                dev.pMultiAddr = "";
                dev.nChannelNum = 1;
                found.Add(dev);
            }
            Thread td = new Thread(() =>
            {
                int n = 0;
                foreach (CallBack_DeviceInfoVO dev in found)
                {
                    dev.nFindCount = ++n;
                    cb(dev, pUserData);
                }
            });
            td.IsBackground = true;
            td.Start();
            return 0;
        }
        #endregion
    }
}
