// Stand-in for VzClientSDK, the SDK of the type-3 plate cameras (lprDevType 3): the static
// functions, nested structs, enum and delegates the program calls. VzLPRClient_Open connects to
// the camera at ip:port, which opens its plate listener (CameraHost); each plate read is handed to
// the callback set with VzLPRClient_SetPlateInfoCallBack as a TH_PlateResult with a blank JPEG.
// Real play into a window handle draws nothing. The serial port 0 of a camera is its LED screen:
// text sent there is printed, and so are voice texts and the IO output that opens the gate.
// Handles are greater than 0; Open returns 0 on failure, the other functions a negative value.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace DeviceSDK
{
    public static class VzClientSDK
    {
        public enum VZ_LPRC_RESULT_TYPE : uint
        {
            /// <summary>实时结果</summary>
            VZ_LPRC_RESULT_REALTIME = 0,
            /// <summary>稳定识别结果</summary>
            VZ_LPRC_RESULT_STABLE = 1,
            /// <summary>强制触发结果</summary>
            VZ_LPRC_RESULT_FORCE_TRIGGER = 2,
            /// <summary>IO触发结果</summary>
            VZ_LPRC_RESULT_IO_TRIGGER = 3
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct TH_RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        /// <summary>One recognised plate.</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TH_PlateResult
        {
            /// <summary>Plate text, system code page, 0-terminated.</summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] license;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] color;
            public int nColor;
            public int nType;
            public int nConfidence;
            public int nDirection;
            /// <summary>Where the plate is in the picture; all 0 for a signal without a plate.</summary>
            public TH_RECT rcLocation;
            public int nTime;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct VZ_LPR_MSG_PLATE_INFO
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string plate;
        }

        public delegate int VZLPRC_PLATE_INFO_CALLBACK(int handle, IntPtr pUserData, IntPtr pResult, uint uNumPlates, VZ_LPRC_RESULT_TYPE eResultType, IntPtr pImgFull, IntPtr pImgPlateClip);

        public delegate void VZDEV_SERIAL_RECV_DATA_CALLBACK(int nSerialHandle, IntPtr pRecvData, int uRecvSize, IntPtr pUserData);

        private sealed class Session
        {
            public int Handle;
            public CameraHost Host;
            public VZLPRC_PLATE_INFO_CALLBACK Callback;
            public IntPtr UserData;
            public int EnableImage;
            public bool OfflineCheck;
            public Action<PlateReadEvent> Reader;
        }

        private static readonly object s_Lock = new object();
        private static readonly Dictionary<int, Session> s_Sessions = new Dictionary<int, Session>();
        /// <summary>play handle → login handle</summary>
        private static readonly Dictionary<int, int> s_Plays = new Dictionary<int, int>();
        /// <summary>serial handle → (login handle, port)</summary>
        private static readonly Dictionary<int, KeyValuePair<int, int>> s_Serials = new Dictionary<int, KeyValuePair<int, int>>();
        private static int s_NextHandle = 0;

        private static Session Find(int handle)
        {
            lock (s_Lock)
            {
                Session s;
                return s_Sessions.TryGetValue(handle, out s) ? s : null;
            }
        }

        /// <summary>Connects to the camera. Returns a handle greater than 0, or 0 on failure.</summary>
        public static int VzLPRClient_Open(string pStrIP, ushort wPort, string pStrUserName, string pStrPassword)
        {
            if (pStrIP == null)
                return 0;
            CameraHost host = CameraHost.Get(pStrIP, wPort);
            if (!host.Acquire())
                return 0;
            Session s = new Session { Host = host };
            lock (s_Lock)
            {
                s.Handle = ++s_NextHandle;
                s_Sessions[s.Handle] = s;
            }
            s.Reader = ev => Deliver(s, ev);
            host.AddReader(s.Reader);
            host.Print("connected (VzClientSDK handle " + s.Handle + ")");
            return s.Handle;
        }

        public static int VzLPRClient_Close(int handle)
        {
            Session s = Find(handle);
            if (s == null)
                return -1;
            lock (s_Lock)
            {
                s_Sessions.Remove(handle);
                List<int> plays = new List<int>();
                foreach (KeyValuePair<int, int> p in s_Plays)
                    if (p.Value == handle) plays.Add(p.Key);
                foreach (int p in plays) s_Plays.Remove(p);
                List<int> serials = new List<int>();
                foreach (KeyValuePair<int, KeyValuePair<int, int>> p in s_Serials)
                    if (p.Value.Key == handle) serials.Add(p.Key);
                foreach (int p in serials) s_Serials.Remove(p);
            }
            s.Host.RemoveReader(s.Reader);
            s.Host.Print("disconnected (VzClientSDK handle " + handle + ")");
            s.Host.Release();
            return 0;
        }

        /// <summary>Starts video into a window (the stand-in draws nothing). Returns a play handle greater than 0.</summary>
        public static int VzLPRClient_StartRealPlay(int handle, IntPtr hWnd)
        {
            if (Find(handle) == null)
                return 0;
            lock (s_Lock)
            {
                int play = ++s_NextHandle;
                s_Plays[play] = handle;
                return play;
            }
        }

        public static int VzLPRClient_StopRealPlay(int hRealHandle)
        {
            lock (s_Lock)
            {
                return s_Plays.Remove(hRealHandle) ? 0 : -1;
            }
        }

        public static int VzLPRClient_SetOfflineCheck(int handle)
        {
            Session s = Find(handle);
            if (s == null)
                return -1;
            s.OfflineCheck = true;
            return 0;
        }

        public static int VzLPRClient_CancelOfflineCheck(int handle)
        {
            Session s = Find(handle);
            if (s == null)
                return -1;
            s.OfflineCheck = false;
            return 0;
        }

        /// <summary>Sets (or with null clears) the callback that receives the plate reads.</summary>
        public static int VzLPRClient_SetPlateInfoCallBack(int handle, VZLPRC_PLATE_INFO_CALLBACK func, IntPtr pUserData, int bEnableImage)
        {
            Session s = Find(handle);
            if (s == null)
                return -1;
            s.Callback = func;
            s.UserData = pUserData;
            s.EnableImage = bEnableImage;
            return 0;
        }

        private static void Deliver(Session s, PlateReadEvent ev)
        {
            VZLPRC_PLATE_INFO_CALLBACK cb = s.Callback;
            if (cb == null)
                return;
            TH_PlateResult result = new TH_PlateResult();
            result.license = new byte[16];
            byte[] plate = Encoding.Default.GetBytes(ev.Plate);
            Array.Copy(plate, result.license, Math.Min(plate.Length, 15));
            result.color = new byte[8];
            result.nConfidence = 100;
            // the plate sits in the middle of the (blank) picture
            result.rcLocation = new TH_RECT { left = 120, top = 150, right = 200, bottom = 175 };
            result.nTime = (int)(ev.Time - ev.Time.Date).TotalMilliseconds;
            IntPtr pResult = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TH_PlateResult)));
            IntPtr pImg = IntPtr.Zero;
            try
            {
                Marshal.StructureToPtr(result, pResult, false);
                if (s.EnableImage != 0)
                {
                    // picture: 4-byte length, then the JPEG bytes
                    pImg = Marshal.AllocHGlobal(4 + ev.Jpeg.Length);
                    Marshal.WriteInt32(pImg, ev.Jpeg.Length);
                    Marshal.Copy(ev.Jpeg, 0, pImg + 4, ev.Jpeg.Length);
                }
                cb(s.Handle, s.UserData, pResult, 1, VZ_LPRC_RESULT_TYPE.VZ_LPRC_RESULT_STABLE, pImg, IntPtr.Zero);
            }
            finally
            {
                Marshal.DestroyStructure(pResult, typeof(TH_PlateResult));
                Marshal.FreeHGlobal(pResult);
                if (pImg != IntPtr.Zero)
                    Marshal.FreeHGlobal(pImg);
            }
        }

        /// <summary>Saves the picture of a plate callback as a JPEG file. 0 on success.</summary>
        public static int VzLPRClient_ImageSaveToJpeg(IntPtr pImgInfo, string pFullPathName, int nQuality)
        {
            if (pImgInfo == IntPtr.Zero || string.IsNullOrEmpty(pFullPathName))
                return -1;
            try
            {
                int len = Marshal.ReadInt32(pImgInfo);
                byte[] jpeg = new byte[len];
                Marshal.Copy(pImgInfo + 4, jpeg, 0, len);
                File.WriteAllBytes(pFullPathName, jpeg);
                return 0;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>Hardware information as JSON text in the buffer. Returns the length written.</summary>
        public static unsafe int VzLPRClient_GetHwInfoData(int handle, ref byte pData, int nDataLen)
        {
            Session s = Find(handle);
            if (s == null)
                return -1;
            string json = "{\"body\":{\"ext_info\":{\"product_type\":\"VzClientSDK stand-in\",\"ip\":\"" + s.Host.Ip + "\"}}}";
            byte[] bytes = Encoding.UTF8.GetBytes(json);
            int n = Math.Min(bytes.Length, nDataLen - 1);
            fixed (byte* p = &pData)
            {
                for (int i = 0; i < n; i++)
                    p[i] = bytes[i];
                p[n] = 0;
            }
            return n;
        }

        /// <summary>
        /// Decrypts plate bytes of an encrypting camera. The stand-in's cameras do not encrypt, so
        /// the bytes are copied as they are. 0 on success.
        /// </summary>
        public static unsafe int VzLPRClient_AesCtrDecrypt(ref byte pHerText, int nTextBits, string pPassword, ref byte pDecryptText, int nDecryptLen)
        {
            int n = Math.Min(nTextBits, nDecryptLen);
            fixed (byte* src = &pHerText)
            fixed (byte* dst = &pDecryptText)
            {
                for (int i = 0; i < n; i++)
                    dst[i] = src[i];
            }
            return 0;
        }

        /// <summary>Opens a serial port of the camera (port 0 drives its LED screen). Returns a serial handle greater than 0.</summary>
        public static int VzLPRClient_SerialStart(int handle, int nSerialPort, VZDEV_SERIAL_RECV_DATA_CALLBACK func, IntPtr pUserData)
        {
            if (Find(handle) == null)
                return 0;
            lock (s_Lock)
            {
                int serial = ++s_NextHandle;
                s_Serials[serial] = new KeyValuePair<int, int>(handle, nSerialPort);
                return serial;
            }
        }

        public static int VzLPRClient_SerialSend(int nSerialHandle, byte[] pData, int uSizeData)
        {
            KeyValuePair<int, int> serial;
            lock (s_Lock)
            {
                if (!s_Serials.TryGetValue(nSerialHandle, out serial))
                    return -1;
            }
            Session s = Find(serial.Key);
            if (s == null || pData == null)
                return -1;
            string text = Encoding.Default.GetString(pData, 0, Math.Min(uSizeData, pData.Length));
            s.Host.Print((serial.Value == 0 ? "LED: " : "serial " + serial.Value + ": ") + text);
            return 0;
        }

        public static int VzLPRClient_SerialStop(int nSerialHandle)
        {
            lock (s_Lock)
            {
                return s_Serials.Remove(nSerialHandle) ? 0 : -1;
            }
        }

        /// <summary>Pulses an IO output of the camera; output 0 opens the gate.</summary>
        public static int VzLPRClient_SetIOOutputAuto(int handle, int uChnId, int nDuration)
        {
            Session s = Find(handle);
            if (s == null)
                return -1;
            if (uChnId == 0)
            {
                lock (s.Host.Sync) s.Host.OpenGate();
            }
            else
            {
                s.Host.Print("IO output " + uChnId + " pulsed");
            }
            return 0;
        }

        /// <summary>Speaks a text on the camera's speaker.</summary>
        public static int VzLPRClient_PlayVoice(int handle, string voice, int interval, int volume, int male)
        {
            Session s = Find(handle);
            if (s == null || voice == null)
                return -1;
            s.Host.Print("voice: " + voice);
            return 0;
        }
    }
}
