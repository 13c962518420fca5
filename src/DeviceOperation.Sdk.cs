/*
 * Puts two camera SDKs behind one set of static calls. Each method checks dev.m_Device.lprDevType.
 * Type 3 goes through VzClientSDK, mostly inside the isThreadLockRun lock, and every other type
 * goes through AlprSDK using dev.m_ControlHandle. Once a login ID is known, RefreshDeviceSetting
 * marks the device online, starts a background thread that pushes the platform's settings to it,
 * and uploads device-held records when the matching flags are set. AlprSDK callbacks find their
 * device by the IP string in pUserData, then hand plates to the main view or send data to the
 * platform through AllWebSocketFunctions. The shared static collections are guarded by locking the
 * collection itself.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using DeviceSDK;
using Model;

namespace CyriNex
{
    /// <summary>
    /// 摄像机操作管理：连接、断开、搜索、开闸、屏显语音、离线参数、名单、收费规则、离线记录
    /// 类型3的相机走 VzClientSDK，其它类型走 AlprSDK（离线数据表只有 AlprSDK 的一体机有）
    /// </summary>
    public partial class DeviceOperation
    {
        #region 成员
        /// <summary>
        /// VzClientSDK 调用的串行锁（重连、视频开关、断开）
        /// </summary>
        private static readonly object isThreadLockRun = new object();
        /// <summary>
        /// C3 相机车牌解密密码（模拟相机不加密车牌）
        /// </summary>
        private static string Decryptpassword = "";
        /// <summary>
        /// 搜索到的设备，SearchDevices 之后由搜索回调填入
        /// </summary>
        public static List<CallBack_DeviceInfoVO> LisDevices = null;
        /// <summary>
        /// 搜索回调，保存起来以免被回收
        /// </summary>
        private static AlprSDK.SearchDevCallback m_SearchDevCallback = null;
        /// <summary>
        /// Vz 相机的串口句柄（串口0接屏显）
        /// </summary>
        private static Dictionary<LoginDeviceVO, int> m_SerialHandles = new Dictionary<LoginDeviceVO, int>();
        /// <summary>
        /// 放大视频的连接：LoginDeviceMax 返回的句柄 → {设备类型, 登录句柄}
        /// </summary>
        private static Dictionary<int, int[]> m_MaxViews = new Dictionary<int, int[]>();
        /// <summary>
        /// 放大视频使用的 AlprSDK 句柄编号（与设备的 m_ControlHandle 1..n 分开）
        /// </summary>
        private static int m_MaxControlHandle = 1000;
        #endregion

        #region 连接、断开
        /// <summary>
        /// 搜索设备，结果由回调写入 LisDevices
        /// </summary>
        /// <returns>搜索是否已开始</returns>
        public static bool SearchDevices()
        {
            try
            {
                // A new list is made on every search, so results from an earlier search are
                // dropped. Callbacks that arrive later add to whichever list LisDevices refers to
                // at that moment.
                LisDevices = new List<CallBack_DeviceInfoVO>();
                // The delegate is kept in a static field so the garbage collector cannot reclaim
                // it while native code still holds its function pointer. A delegate held only in a
                // local could be collected once this method returns.
                m_SearchDevCallback = new AlprSDK.SearchDevCallback(SearchDevCallback);
                int res = AlprSDK.AlprSDK_SearchAllCameras(3000, m_SearchDevCallback, IntPtr.Zero);
                // Only a negative SDK result counts as failure. Zero or more means the search
                // started, not that any device was found; devices arrive later through
                // SearchDevCallback.
                return res >= 0;
            }
            catch (Exception ex)
            {
                // Exceptions are written to the local note log and also uploaded to the platform,
                // and then the method returns false instead of throwing. The same pattern repeats
                // in the other methods here.
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
                return false;
            }
        }

        /// <summary>
        /// Native callback, called once per device found. LisDevices is read once into a local, so
        /// a SearchDevices call running at the same time cannot make this callback lock one list
        /// and add to another.
        /// </summary>
        private static void SearchDevCallback(CallBack_DeviceInfoVO pDevInfo, IntPtr pUserData)
        {
            List<CallBack_DeviceInfoVO> list = LisDevices;
            if (list == null || pDevInfo == null)
            {
                return;
            }
            // The lock is on the list instance itself, so code that enumerates LisDevices while a
            // search runs needs to lock the same list.
            lock (list)
            {
                list.Add(pDevInfo);
            }
        }

        /// <summary>
        /// 连接监控窗口（UCView，Tag 为 LoginDeviceVO）的摄像机，视频显示在该窗口
        /// </summary>
        public static bool ConnectDevice(UCView view)
        {
            // A view with no Tag has no device bound to it, so no connection is attempted and
            // false is returned.
            if (view == null || view.Tag == null)
            {
                return false;
            }
            // Tag must hold a LoginDeviceVO for this cast to succeed. The view's own window handle
            // becomes the video target.
            return LoginDevice((LoginDeviceVO)view.Tag, view.Handle);
        }

        /// <summary>
        /// 连接摄像机
        /// </summary>
        /// <param name="dev">摄像机</param>
        /// <param name="playerHandle">视频显示句柄</param>
        /// <returns>是否连接成功</returns>
        public static bool LoginDevice(LoginDeviceVO dev, IntPtr playerHandle)
        {
            try
            {
                // Again_LoginDevice does the actual connection. The outcome is written to the note
                // log together with the device IP, whether it succeeded or failed.
                bool res = Again_LoginDevice(dev, playerHandle);
                NoteOperation.WriteNote("操作", "连接设备:" + dev.m_Device.szIP + (res ? " 成功" : " 失败"), MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                return res;
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
                return false;
            }
        }

        /// <summary>
        /// 连接成功后刷新设备：标记在线，把平台设置过的离线数据写入设备，上传平台要的离线记录
        /// </summary>
        private static void RefreshDeviceSetting(LoginDeviceVO dev)
        {
            // The two SDKs use different valid ranges for the login ID. A type 3 login ID is valid
            // only when positive, while AlprSDK accepts zero or more. For example, a login ID of 0
            // counts as online for an AlprSDK device but offline for type 3, and -1 is offline for
            // both.
            dev.m_LineState = (dev.m_Device.lprDevType == 3) ? dev.m_dwLoginID > 0 : dev.m_dwLoginID >= 0;
            if (!dev.m_LineState)
            {
                // An offline device gets no settings pushed and no records uploaded.
                return;
            }
            // Settings are written on a separate thread so the caller is not blocked. The thread
            // receives an object array holding the device and the thread itself, and reports back
            // through UpdateUIDelegate, which SetObjectInitMessage handles.
            ConnectDeviceOperation CODprocess = new ConnectDeviceOperation();
            CODprocess.UpdateUIDelegate += new ConnectDeviceOperation.UpdateUI(SetObjectInitMessage);
            System.Threading.Thread td = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(CODprocess.AsynchronousDelegate));
            // Being a background thread, it does not keep the process alive when the application
            // exits.
            td.IsBackground = true;
            td.Start(new object[] { dev, td });

            // These uploads run on the calling thread, at the same time as the settings thread
            // started above.
            if (dev.is_RecordNoteID)
            {
                SendRecordInOut(dev);
            }
            if (dev.is_ChargeNoteID)
            {
                SendChargeLog(dev);
            }
        }

        /// <summary>
        /// Receives the same object array that was passed to the thread. Element 0 must be the
        /// LoginDeviceVO, or the cast throws.
        /// </summary>
        private static void SetObjectInitMessage(object obj)
        {
            object[] array = (object[])obj;
            SetInitMessage((LoginDeviceVO)array[0]);
        }

        /// <summary>
        /// 断开摄像机（设备保留在 StaticHelper.m_Devices 中，可再次连接）
        /// </summary>
        public static void LogoutDevice(LoginDeviceVO dev)
        {
            try
            {
                // A null device is ignored, so the method can be called on empty slots.
                if (dev == null)
                {
                    return;
                }
                // Type 3 teardown order: stop the live video, then detach the plate callback and
                // close serial port 0, then cancel the offline check, and only then close the
                // login.
                if (dev.m_Device.lprDevType == 3)
                {
                    lock (isThreadLockRun)
                    {
                        // The play handle is set to 0 after stopping, so a second logout does not
                        // stop the same handle again.
                        if (dev.m_nPlayHandle > 0)
                        {
                            VzClientSDK.VzLPRClient_StopRealPlay(dev.m_nPlayHandle);
                            dev.m_nPlayHandle = 0;
                        }
                        // A login ID of zero or less means no Vz session is open, so none of the
                        // login-based calls are made.
                        if (dev.m_dwLoginID > 0)
                        {
                            VzClientSDK.VzLPRClient_SetPlateInfoCallBack(dev.m_dwLoginID, null, IntPtr.Zero, 0);
                            SerialStop(dev, 0);
                            VzClientSDK.VzLPRClient_CancelOfflineCheck(dev.m_dwLoginID);
                            VzClientSDK.VzLPRClient_Close(dev.m_dwLoginID);
                        }
                    }
                }
                else
                {
                    // AlprSDK teardown runs in reverse of setup: stop video, disconnect, then
                    // release the handle. m_ControlHandle itself is left unchanged, so the same
                    // handle number can be set up again on the next connect.
                    AlprSDK.AlprSDK_StopVideo(dev.m_ControlHandle);
                    AlprSDK.AlprSDK_DisConnectDev(dev.m_ControlHandle);
                    AlprSDK.AlprSDK_UnInitHandle(dev.m_ControlHandle);
                    dev.m_nPlayHandle = 0;
                }
                // -1 is the not-connected value for both paths, because it fails the type 3 test
                // (greater than 0) and the AlprSDK test (0 or more) in RefreshDeviceSetting.
                dev.m_dwLoginID = -1;
                dev.m_LineState = false;
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 程序关闭前通知设备：岗亭下线，一体机转为离线模式（在线标记置0）
        /// </summary>
        public static void SendCloseMessage(LoginDeviceVO dev)
        {
            try
            {
                // Only an AlprSDK device that is currently marked online has offline parameters to
                // change. Type 3 and offline devices return at once.
                if (dev == null || dev.m_Device.lprDevType == 3 || !dev.m_LineState)
                {
                    return;
                }
                POfflineParam param = new POfflineParam();
                // Read-modify-write: the device's other offline parameters are written back
                // unchanged and only nOnlineFlag is cleared. If the read fails, nothing is
                // written.
                if (AlprSDK.AlprSDK_GetOfflineParam(dev.m_ControlHandle, ref param) >= 0)
                {
                    param.nOnlineFlag = 0;
                    AlprSDK.AlprSDK_SetOfflineParam(dev.m_ControlHandle, ref param);
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 放大视频：单独连接一次摄像机，视频显示在 hWnd
        /// </summary>
        /// <returns>放大视频句柄，-1 为失败</returns>
        public static int LoginDeviceMax(string devSerial, string devName, string ip, ushort port, string user, string pwd, int lprDevType, string devUid, ushort useP2PConn, IntPtr hWnd)
        {
            try
            {
                // Opens a second Vz login of its own for the enlarged window, separate from the
                // device's main login, inside the same lock as the other Vz calls.
                if (lprDevType == 3)
                {
                    lock (isThreadLockRun)
                    {
                        int loginID = VzClientSDK.VzLPRClient_Open(ip, port, user, pwd);
                        // A Vz login ID of zero or less means the open failed, and nothing needs
                        // undoing yet.
                        if (loginID <= 0)
                        {
                            return -1;
                        }
                        int playHandle = VzClientSDK.VzLPRClient_StartRealPlay(loginID, hWnd);
                        // If video cannot start, the login just opened is closed before returning
                        // -1.
                        if (playHandle <= 0)
                        {
                            VzClientSDK.VzLPRClient_Close(loginID);
                            return -1;
                        }
                        lock (m_MaxViews)
                        {
                            // Keyed by play handle, and storing the type and login ID, so
                            // LogoutDeviceMax knows which SDK to use and which login to close.
                            m_MaxViews[playHandle] = new int[] { lprDevType, loginID };
                        }
                        return playHandle;
                    }
                }
                else
                {
                    // Each enlarged view takes the next number after the current counter value,
                    // done atomically. Starting from 1000, the first call gets 1001 and the next
                    // 1002, so calls running at the same time never get the same handle from this
                    // counter.
                    int handle = System.Threading.Interlocked.Increment(ref m_MaxControlHandle);
                    DEVINFO devTemp = new DEVINFO();
                    devTemp.Init(devName, ip, port, user, pwd, lprDevType, devUid, useP2PConn);
                    // If init fails, nothing has been set up yet, so -1 is returned without
                    // cleanup.
                    if (AlprSDK.AlprSDK_InitHandle(handle, hWnd) < 0)
                    {
                        return -1;
                    }
                    AlprSDK.AlprSDK_SetConnectTimeout(handle, 5000);
                    // If either the connect or the video start fails, both the connection and the
                    // handle are released. The handle number is simply skipped and not reused.
                    if (AlprSDK.AlprSDK_ConnectDev(handle, ref devTemp, EAPIClientType.EAPI_TYPE_DEV_DEFAULT) < 0 || AlprSDK.AlprSDK_StartVideo(handle) < 0)
                    {
                        AlprSDK.AlprSDK_DisConnectDev(handle);
                        AlprSDK.AlprSDK_UnInitHandle(handle);
                        return -1;
                    }
                    lock (m_MaxViews)
                    {
                        // For AlprSDK the dictionary key and the stored handle are the same
                        // number.
                        m_MaxViews[handle] = new int[] { lprDevType, handle };
                    }
                    return handle;
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
                return -1;
            }
        }

        /// <summary>
        /// 关闭放大视频的连接
        /// </summary>
        public static void LogoutDeviceMax(int playHandle)
        {
            try
            {
                int[] view;
                lock (m_MaxViews)
                {
                    // An unknown handle, or one already closed, returns at once, so a second call
                    // for the same handle does nothing.
                    if (!m_MaxViews.TryGetValue(playHandle, out view))
                    {
                        return;
                    }
                    // The entry is removed under the lock before any SDK call, so only one caller
                    // goes on to tear down a given view.
                    m_MaxViews.Remove(playHandle);
                }
                // view[0] is the device type. view[1] is the Vz login ID for type 3, or the
                // AlprSDK handle otherwise.
                if (view[0] == 3)
                {
                    lock (isThreadLockRun)
                    {
                        VzClientSDK.VzLPRClient_StopRealPlay(playHandle);
                        VzClientSDK.VzLPRClient_Close(view[1]);
                    }
                }
                else
                {
                    AlprSDK.AlprSDK_StopVideo(view[1]);
                    AlprSDK.AlprSDK_DisConnectDev(view[1]);
                    AlprSDK.AlprSDK_UnInitHandle(view[1]);
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 打开/关闭摄像机视频（关闭时不需要句柄；打开时视频显示到连接时的窗口）
        /// </summary>
        public static bool OpenCloseView(LoginDeviceVO dev, bool isOpen)
        {
            // Passes IntPtr.Zero as the window handle to the three-argument overload.
            return OpenCloseView(dev, isOpen, IntPtr.Zero);
        }
        #endregion

        #region AlprSDK 回调
        /// <summary>
        /// 根据回调的 pUserData（设备IP）找到设备
        /// </summary>
        private static LoginDeviceVO FindDevice(IntPtr pUserData)
        {
            // A null pointer, or no device list, gives null straight away.
            if (pUserData == IntPtr.Zero || StaticHelper.m_Devices == null)
            {
                return null;
            }
            // pUserData is read as an ANSI string and compared with each device's szIP. The first
            // match wins, and no match gives null.
            string ip = Marshal.PtrToStringAnsi(pUserData);
            foreach (LoginDeviceVO device in StaticHelper.m_Devices)
            {
                if (ip.Equals(device.m_Device.szIP))
                {
                    return device;
                }
            }
            return null;
        }

        /// <summary>
        /// Alpr 识别结果：车牌和图片交给主界面，与 Vz 的 OnPlateResultCallBack 相同
        /// </summary>
        private static void RecogResultCallback(ref AlprSDK.RECOG_ALL_INFO pRecogInfo, IntPtr pUserData)
        {
            try
            {
                LoginDeviceVO dev = FindDevice(pUserData);
                if (dev == null || pRecogInfo.szPlate == null)
                {
                    return;
                }
                // szPlate is a fixed byte buffer, and the text ends at the first zero byte. If
                // there is no zero byte the whole buffer is used. For example, plate bytes
                // followed by 0 and padding decode to just the plate bytes.
                int nlength = Array.IndexOf(pRecogInfo.szPlate, (byte)0);
                if (nlength < 0)
                {
                    nlength = pRecogInfo.szPlate.Length;
                }
                // Decoded with the system's default code page and trimmed. Anything
                // StaticHelper.IsCarNum rejects is dropped without going to the UI.
                string plate = Encoding.Default.GetString(pRecogInfo.szPlate, 0, nlength).Trim();
                if (!StaticHelper.IsCarNum(plate))
                {
                    return;
                }
                string pictureBase64 = "";
                // The full image is copied out of native memory into a managed array before Base64
                // encoding. With no image the plate is still handed over, with an empty picture
                // string.
                if (pRecogInfo.pFullImage != IntPtr.Zero && pRecogInfo.nFullImageLen > 0)
                {
                    byte[] image = new byte[pRecogInfo.nFullImageLen];
                    Marshal.Copy(pRecogInfo.pFullImage, image, 0, image.Length);
                    pictureBase64 = Convert.ToBase64String(image);
                }
                // The time used is the local clock when the callback runs, not a time supplied by
                // the device.
                PlateResultHandOver(dev, plate, pictureBase64, DateTime.Now);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, ex.StackTrace);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 识别到的车牌按设备的进出方向交给主界面（去重后进场 InPartMessageInfo，出场 OutPartMessageInfo）
        /// </summary>
        private static void PlateResultHandOver(LoginDeviceVO dev, string plate, string pictureBase64, DateTime dt)
        {
            // Devices set neither to entry nor to exit return early, which also skips the view
            // switch at the end.
            switch (dev.e_InOrOut)
            {
                case E_InOrOut.进场:
                    InOutCarMessageVO newInCar = new InOutCarMessageVO();
                    newInCar.carNum = plate;
                    newInCar.devIP = dev.m_Device.szIP;
                    // Plate, IP and tick count let StaticHelper.RepetitiveInCar check whether this
                    // read repeats an earlier one. A repeat returns before any UI object is built.
                    newInCar.recognitionTime = dt.Ticks;
                    if (StaticHelper.RepetitiveInCar(newInCar))
                    {
                        return;
                    }
                    InPartVO tPart = new InPartVO();
                    // m_Car is created here only if the constructor left it null.
                    if (tPart.m_Car == null)
                    {
                        tPart.m_Car = new CarVO();
                    }
                    tPart.m_Car.m_CarNo = plate;
                    tPart.m_InTime = dt;
                    tPart.m_InImgBase64 = pictureBase64;
                    tPart.m_InDevice = dev;
                    StaticHelper.m_FrmMain.ucMainView.InPartMessageInfo(tPart);
                    break;
                case E_InOrOut.出场:
                    InOutCarMessageVO newOutCar = new InOutCarMessageVO();
                    newOutCar.carNum = plate;
                    newOutCar.devIP = dev.m_Device.szIP;
                    newOutCar.recognitionTime = dt.Ticks;
                    // Exit reads are checked for repeats by RepetitiveOutCar, in the same way as
                    // entry reads.
                    if (StaticHelper.RepetitiveOutCar(newOutCar))
                    {
                        return;
                    }
                    OutPartVO newPart = new OutPartVO();
                    if (newPart.m_Car == null)
                    {
                        newPart.m_Car = new CarVO();
                    }
                    newPart.m_Car.m_CarNo = plate;
                    newPart.m_OutTime = dt;
                    newPart.m_OutImgBase64 = pictureBase64;
                    newPart.m_OutDevice = dev;
                    // Marks the exit as coming from the camera rather than a manual entry, with an
                    // empty manual message.
                    newPart.isHand = false;
                    newPart.handMessage = "";
                    StaticHelper.m_FrmMain.ucMainView.OutPartMessageInfo(newPart);
                    break;
                default:
                    return;
            }
            //如果在后台视频显示界面，跳转到主界面操作区
            if (StaticHelper.isBackView)
            {
                StaticHelper.m_FrmMain.ucMenu.btnView_Click(null, null);
            }
        }

        /// <summary>
        /// Alpr 设备保存了一条出入记录：上传平台（onRecordCallback）
        /// </summary>
        private static void RecordCallback(ref TRecordInOutLog pRecord, IntPtr pUserData)
        {
            try
            {
                LoginDeviceVO dev = FindDevice(pUserData);
                if (dev == null)
                {
                    return;
                }
                // Builds one line of comma-separated fields ending in a semicolon, in this fixed
                // order: id, time, plate, card, in/out state, event address, event type, photo
                // path, upload flag, leave flag, in ID, in address. Reordering these lines changes
                // what the platform receives.
                StringBuilder tString = new StringBuilder("");
                tString.Append(pRecord.id);
                // TimeSecond is converted with StaticHelper.OldDecodeTime and formatted as
                // yyyy-MM-dd HH:mm:ss.
                tString.Append("," + StaticHelper.OldDecodeTime((int)pRecord.TimeSecond).ToString("yyyy-MM-dd HH:mm:ss"));
                // The ?? "" lets Trim run on a null string field, which then adds an empty value
                // rather than throwing.
                tString.Append("," + (pRecord.CarNumber ?? "").Trim());
                tString.Append("," + pRecord.CardNo);
                tString.Append("," + pRecord.InOutState);
                tString.Append("," + (pRecord.EventAddr ?? "").Trim());
                tString.Append("," + pRecord.EventType);
                tString.Append("," + (pRecord.PhotoPath ?? "").Trim());
                tString.Append("," + pRecord.IsUploadFlag);
                tString.Append("," + pRecord.IsLeave);
                tString.Append("," + pRecord.InID);
                tString.Append("," + (pRecord.InAddr ?? "").Trim());
                tString.Append(";");

                OffLineDataJSon data = new OffLineDataJSon();
                // The type tag tells the receiver which kind of device table the line came from.
                data.type = (int)DATA_TABLE_TYPE_E.DATA_TABLE_TYPE_RECORD_INOUT_HISTORY;
                data.data = tString.ToString();
                AllWebSocketFunctions.getOnRecordCallback_JSon(data, MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, ex.StackTrace);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// Alpr 设备状态：在线/离线写入 m_LineState，并上报平台（commonNotify）
        /// </summary>
        private static void StatusCallback(ref AlprSDK.DEV_STATUS_INFO pStatus, IntPtr pUserData)
        {
            try
            {
                LoginDeviceVO dev = FindDevice(pUserData);
                if (dev == null)
                {
                    return;
                }
                // Notify values other than online and offline leave m_LineState unchanged but are
                // still reported to the platform.
                if (pStatus.eNotify == AlprSDK.DEV_NOTIFY_ONLINE)
                {
                    dev.m_LineState = true;
                }
                else if (pStatus.eNotify == AlprSDK.DEV_NOTIFY_OFFLINE)
                {
                    dev.m_LineState = false;
                }
                // Every status field, the handle included, is sent as its string form.
                DeviceStateInfoJSon data = new DeviceStateInfoJSon();
                data.deviceIp = dev.m_Device.szIP;
                data.handle = dev.m_ControlHandle.ToString();
                data.eNotify = pStatus.eNotify.ToString();
                data.detail = pStatus.detail.ToString();
                data.gateSwitchStatus = pStatus.gateSwitchStatus.ToString();
                data.gateRunStatus = pStatus.gateRunStatus.ToString();
                data.feelStatus = pStatus.feelStatus.ToString();
                AllWebSocketFunctions.commonNotify_JSon(data, MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, ex.StackTrace);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }
        #endregion

        #region 道闸、屏显、语音、串口
        /// <summary>
        /// 开闸
        /// </summary>
        /// <returns>是否成功</returns>
        public static bool OpenDoorDevice(LoginDeviceVO dev)
        {
            try
            {
                int res = -1;
                // Type 3 opens the gate through IO output 0 under the Vz lock. AlprSDK has a
                // dedicated open-gate call.
                if (dev.m_Device.lprDevType == 3)
                {
                    lock (isThreadLockRun)
                    {
                        //IO输出0接道闸
                        res = VzClientSDK.VzLPRClient_SetIOOutputAuto(dev.m_dwLoginID, 0, 500);
                    }
                }
                else
                {
                    res = AlprSDK.AlprSDK_OpenGate(dev.m_ControlHandle);
                }
                // Both SDKs report success as zero or more, and the log line uses the same test.
                NoteOperation.WriteNote("操作", "开闸:" + dev.m_Device.szIP + (res >= 0 ? " 成功" : " 失败"), MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                return res >= 0;
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
                return false;
            }
        }

        /// <summary>
        /// 屏显抬头（平台下发的屏显数据）
        /// </summary>
        public static void DefaultViewHeadMessage(LoginDeviceVO dev, byte[] content)
        {
            try
            {
                if (content == null)
                {
                    return;
                }
                // Type 3 screen data goes out through the serial handle stored for this device. If
                // no serial port is open for it, the content is dropped without error.
                if (dev.m_Device.lprDevType == 3)
                {
                    int serialHandle;
                    if (m_SerialHandles.TryGetValue(dev, out serialHandle))
                    {
                        VzClientSDK.VzLPRClient_SerialSend(serialHandle, content, content.Length);
                    }
                }
                else
                {
                    AlprSDK.AlprSDK_Trans2Screen(dev.m_ControlHandle, content, content.Length);
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 屏显抬头：一行文字
        /// </summary>
        /// <param name="content">文字</param>
        /// <param name="color">颜色</param>
        /// <param name="pos">第几行</param>
        public static void DefaultViewHeadMessage(LoginDeviceVO dev, string content, E_ViewColor color, E_UpOrDown pos)
        {
            try
            {
                // Null text becomes an empty byte array. The text is encoded with the system's
                // default code page.
                byte[] text = Encoding.Default.GetBytes(content ?? "");
                if (dev.m_Device.lprDevType == 3)
                {
                    // For type 3, pos and color are not used: the encoded text goes to the same
                    // serial screen path as the raw-byte overload.
                    DefaultViewHeadMessage(dev, text);
                }
                else
                {
                    // pos and color are passed to the SDK as their enum integer values.
                    AlprSDK.AlprSDK_SendLedText(dev.m_ControlHandle, (int)pos, (int)color, text, text.Length);
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 语音播报
        /// </summary>
        public static void SoundMessage(LoginDeviceVO dev, byte[] song)
        {
            try
            {
                if (song == null)
                {
                    return;
                }
                if (dev.m_Device.lprDevType == 3)
                {
                    // The Vz call takes a string, so the bytes are decoded with the default code
                    // page. AlprSDK takes the raw bytes and their length.
                    VzClientSDK.VzLPRClient_PlayVoice(dev.m_dwLoginID, Encoding.Default.GetString(song), 0, 100, 0);
                }
                else
                {
                    AlprSDK.AlprSDK_PlayVoice(dev.m_ControlHandle, song, song.Length);
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 打开 Vz 相机的串口（串口0接屏显）
        /// </summary>
        private static void SerialStart(LoginDeviceVO dev, int serialPort)
        {
            // The handle is stored only when positive. A failed start removes any older entry, so
            // DefaultViewHeadMessage never sends to a handle from an earlier session.
            int serialHandle = VzClientSDK.VzLPRClient_SerialStart(dev.m_dwLoginID, serialPort, null, IntPtr.Zero);
            lock (m_SerialHandles)
            {
                if (serialHandle > 0)
                {
                    m_SerialHandles[dev] = serialHandle;
                }
                else
                {
                    m_SerialHandles.Remove(dev);
                }
            }
        }

        /// <summary>
        /// 关闭 Vz 相机的串口
        /// </summary>
        private static void SerialStop(LoginDeviceVO dev, int serialPort)
        {
            // Stops the stored serial handle and removes it under the lock. If no handle is stored
            // for the device, nothing happens.
            lock (m_SerialHandles)
            {
                int serialHandle;
                if (m_SerialHandles.TryGetValue(dev, out serialHandle))
                {
                    VzClientSDK.VzLPRClient_SerialStop(serialHandle);
                    m_SerialHandles.Remove(dev);
                }
            }
        }
        #endregion

        #region 离线参数、识别参数、版本
        /// <summary>
        /// 读取设备的离线参数
        /// </summary>
        /// <returns>0 成功，负数失败</returns>
        public static int GetOfflineParam(LoginDeviceVO dev, ref POfflineParam param)
        {
            // Type 3 has no offline parameters, so it reports -1, the same as an SDK failure.
            if (dev.m_Device.lprDevType == 3)
            {
                return -1;
            }
            return AlprSDK.AlprSDK_GetOfflineParam(dev.m_ControlHandle, ref param);
        }

        /// <summary>
        /// 把平台设置的离线参数写入设备
        /// </summary>
        public static void AfreshSetOfflineParam(LoginDeviceVO dev)
        {
            // Writes only after the platform has supplied parameters, as marked by
            // is_POfflineParam. Otherwise the device keeps its own values.
            if (dev.m_Device.lprDevType == 3 || !dev.is_POfflineParam)
            {
                return;
            }
            // The stored parameters are passed by ref from a local variable.
            POfflineParam param = dev.m_POfflineParam;
            AlprSDK.AlprSDK_SetOfflineParam(dev.m_ControlHandle, ref param);
        }

        /// <summary>
        /// 初始化离线参数：岗亭在线（在线标记置1），平台设置过的参数一并写入
        /// </summary>
        private static void AfreshSetInitOfflineParamOnLine(LoginDeviceVO dev)
        {
            if (dev.m_Device.lprDevType == 3)
            {
                return;
            }
            // Starts from the platform's stored values. If the platform has not supplied any, the
            // device's current values are read instead, and a failed read aborts. In both cases
            // the online flag is forced to 1 before writing.
            POfflineParam param = dev.m_POfflineParam;
            if (!dev.is_POfflineParam && AlprSDK.AlprSDK_GetOfflineParam(dev.m_ControlHandle, ref param) < 0)
            {
                return;
            }
            param.nOnlineFlag = 1;
            AlprSDK.AlprSDK_SetOfflineParam(dev.m_ControlHandle, ref param);
        }

        /// <summary>
        /// 设置识别参数：通道方向（1 入口，2 出口）和平台设置的识别精度
        /// </summary>
        public static void SetDiscernParam(LoginDeviceVO dev)
        {
            if (dev.m_Device.lprDevType == 3)
            {
                return;
            }
            AlprSDK.RECOG_PARAM param = new AlprSDK.RECOG_PARAM();
            // Entry maps to 1, exit to 2 and anything else to 0. For example, an exit device sends
            // 2.
            param.nInOutFlag = (byte)(dev.e_InOrOut == E_InOrOut.进场 ? 1 : (dev.e_InOrOut == E_InOrOut.出场 ? 2 : 0));
            // Without platform parameters, both accuracy fields keep the values the new struct was
            // created with.
            if (dev.is_POfflineParam)
            {
                param.nRecognitionAccuracy = dev.m_POfflineParam.nRecognitionAccuracy;
                param.nRecordMatchAccuracy = dev.m_POfflineParam.nRecordMatchAccuracy;
            }
            AlprSDK.AlprSDK_SetRecogParam(dev.m_ControlHandle, ref param);
        }

        /// <summary>
        /// 初始化识别参数
        /// </summary>
        private static void SetInitDiscernParam(LoginDeviceVO dev)
        {
            SetDiscernParam(dev);
        }

        /// <summary>
        /// 读取设备版本
        /// </summary>
        private static bool GetSDKVer(LoginDeviceVO dev)
        {
            if (dev.m_Device.lprDevType == 3)
            {
                // Success depends only on the SDK result: zero or more for Vz, exactly zero for
                // AlprSDK. The version data read into the buffers is not returned.
                byte[] HwInfoData = new byte[800];
                return VzClientSDK.VzLPRClient_GetHwInfoData(dev.m_dwLoginID, ref HwInfoData[0], HwInfoData.Length) >= 0;
            }
            DEV_VER_INFO ver = new DEV_VER_INFO();
            return AlprSDK.AlprSDK_GetDevVerInfo(dev.m_ControlHandle, ref ver) == 0;
        }

        /// <summary>
        /// 恢复出厂设置（清除设备的离线数据）
        /// </summary>
        /// <returns>0 成功，-1 失败</returns>
        public static int ResetFactoryWithOffline(LoginDeviceVO dev, E_ResetType type)
        {
            if (dev.m_Device.lprDevType == 3)
            {
                return -1;
            }
            // Any non-negative SDK result becomes 0 and any negative result -1. Type 3 always
            // gives -1.
            return AlprSDK.AlprSDK_ResetFactory(dev.m_ControlHandle, (int)type) >= 0 ? 0 : -1;
        }
        #endregion

        #region 名单
        /// <summary>
        /// 读取设备的某个名单
        /// </summary>
        /// <returns>名单，失败为 null</returns>
        public static PLATE_INFO[] GetAllRecord(LoginDeviceVO dev, E_PlateType type)
        {
            if (dev.m_Device.lprDevType == 3)
            {
                return null;
            }
            int count = 0;
            // Two-step read: get the count first, allocate that many entries, then fetch. Failure
            // at either step gives null.
            if (AlprSDK.AlprSDK_GetPlateCount(dev.m_ControlHandle, (int)type, ref count) < 0)
            {
                return null;
            }
            PLATE_INFO[] plates = new PLATE_INFO[count];
            if (AlprSDK.AlprSDK_GetPlateList(dev.m_ControlHandle, (int)type, 0, plates, ref count) < 0)
            {
                return null;
            }
            // The fetch may return fewer entries than counted, so the array is cut to the returned
            // count. For example, a count of 50 with 48 fetched gives 48 entries.
            Array.Resize(ref plates, count);
            return plates;
        }

        /// <summary>
        /// 名单中添加车牌
        /// </summary>
        public static void AddRecords(LoginDeviceVO dev, PLATE_INFO[] plates, E_PlateType type)
        {
            if (dev.m_Device.lprDevType == 3 || plates == null)
            {
                return;
            }
            // The SDK result is ignored, so the caller gets no feedback on whether the plates were
            // added.
            AlprSDK.AlprSDK_AddPlates(dev.m_ControlHandle, (int)type, plates, plates.Length);
        }

        /// <summary>
        /// 名单中删除车牌
        /// </summary>
        public static void DelRecord(LoginDeviceVO dev, PLATE_INFO[] plates, E_PlateType type)
        {
            if (dev.m_Device.lprDevType == 3 || plates == null)
            {
                return;
            }
            AlprSDK.AlprSDK_DelPlates(dev.m_ControlHandle, (int)type, plates, plates.Length);
        }

        /// <summary>
        /// 用平台下发的白名单替换设备的白名单
        /// </summary>
        public static void AfreshSetInitAllRecordWhite(LoginDeviceVO dev)
        {
            SetAllRecord(dev, E_PlateType.WHITE, dev.m_BlackWhiltMonthPlate.is_LstWhiltPlate, dev.m_BlackWhiltMonthPlate.m_LstWhiltPlate);
        }

        /// <summary>
        /// 用平台下发的黑名单替换设备的黑名单
        /// </summary>
        public static void AfreshSetInitAllRecordBlack(LoginDeviceVO dev)
        {
            SetAllRecord(dev, E_PlateType.BLACK, dev.m_BlackWhiltMonthPlate.is_LstBlackPlate, dev.m_BlackWhiltMonthPlate.m_LstBlackPlate);
        }

        /// <summary>
        /// 用平台下发的月租车名单替换设备的月租车名单
        /// </summary>
        public static void AfreshSetInitAllRecordMonth(LoginDeviceVO dev)
        {
            SetAllRecord(dev, E_PlateType.MONTH, dev.m_BlackWhiltMonthPlate.is_LstMonthPlate, dev.m_BlackWhiltMonthPlate.m_LstMonthPlate);
        }

        private static void SetAllRecord(LoginDeviceVO dev, E_PlateType type, bool isSet, PLATE_INFO[] plates)
        {
            // 平台没有下发过的名单不动设备上的
            if (dev.m_Device.lprDevType == 3 || !isSet)
            {
                return;
            }
            // Clearing first makes this a replacement, not a merge. If the platform's list is null
            // the clear still happens, leaving the device's list empty, because AddRecords returns
            // on null.
            AlprSDK.AlprSDK_ClearPlates(dev.m_ControlHandle, (int)type);
            AddRecords(dev, plates, type);
        }
        #endregion

        #region 数据表（收费规则、出入记录、收费记录）
        /// <summary>
        /// 设备数据表从 offset 起的条数
        /// </summary>
        /// <returns>条数，-1 为失败</returns>
        public static int GetDeviceDataCount(LoginDeviceVO dev, DATA_TABLE_TYPE_E type, int offset)
        {
            if (dev.m_Device.lprDevType == 3)
            {
                return -1;
            }
            // The SDK overwrites count, and the value returned is what it reports from offset
            // onward.
            int count = 10000; //最大读取数量
            if (AlprSDK.AlprSDK_GetDeviceDataCount(dev.m_ControlHandle, type, offset, ref count) < 0)
            {
                return -1;
            }
            return count;
        }

        /// <summary>
        /// 读取设备的收费规则：临时车收费规则返回 TempCarChargeRule（第一条），收费种类返回 GenChargeRule[]，没有为 null
        /// </summary>
        public static object GetDeviceData(LoginDeviceVO dev, DATA_TABLE_TYPE_E type, int offset)
        {
            // A zero count, a failed count read and a type 3 device all give null here, before the
            // type is checked.
            int count = GetDeviceDataCount(dev, type, offset);
            if (count <= 0)
            {
                return null;
            }
            switch (type)
            {
                case DATA_TABLE_TYPE_E.DATA_TABLE_TYPE_TEMP_CAR_CHARGE_RULE:
                    TempCarChargeRule[] tmpRules = new TempCarChargeRule[count];
                    // Only the first temporary-vehicle rule is returned, even if more were read. A
                    // read that returns no rows gives null.
                    if (AlprSDK.AlprSDK_GetDeviceData(dev.m_ControlHandle, type, offset, tmpRules, ref count) < 0 || count < 1)
                    {
                        return null;
                    }
                    return tmpRules[0];
                case DATA_TABLE_TYPE_E.DATA_TABLE_TYPE_GEN_CHARGE_RULE:
                    GenChargeRule[] genRules = new GenChargeRule[count];
                    if (AlprSDK.AlprSDK_GetDeviceData(dev.m_ControlHandle, type, offset, genRules, ref count) < 0 || count < 1)
                    {
                        return null;
                    }
                    // The array is cut to the number of rows the SDK actually returned.
                    Array.Resize(ref genRules, count);
                    return genRules;
                default:
                    return null;
            }
        }

        /// <summary>
        /// 用平台下发的临时车收费规则替换设备的
        /// </summary>
        public static void AfreshSetStandardTmpCar(LoginDeviceVO dev)
        {
            // Runs only after the platform has sent a rule. The table is cleared and exactly one
            // rule is written.
            if (dev.m_Device.lprDevType == 3 || !dev.m_ChargeRule.is_TempCarChargeRules)
            {
                return;
            }
            AlprSDK.AlprSDK_ClearDeviceData(dev.m_ControlHandle, DATA_TABLE_TYPE_E.DATA_TABLE_TYPE_TEMP_CAR_CHARGE_RULE);
            AlprSDK.AlprSDK_SetDeviceData(dev.m_ControlHandle, DATA_TABLE_TYPE_E.DATA_TABLE_TYPE_TEMP_CAR_CHARGE_RULE, new TempCarChargeRule[] { dev.m_ChargeRule.m_TempCarChargeRule }, 1);
        }

        /// <summary>
        /// 用平台下发的收费种类替换设备的
        /// </summary>
        public static void AfreshSetStandardGenCharge(LoginDeviceVO dev)
        {
            // Needs both the flag and a non-null array. The table is then cleared and every
            // platform rule written in one call.
            if (dev.m_Device.lprDevType == 3 || !dev.m_ChargeRule.is_GenChargeRule || dev.m_ChargeRule.m_GenChargeRule == null)
            {
                return;
            }
            AlprSDK.AlprSDK_ClearDeviceData(dev.m_ControlHandle, DATA_TABLE_TYPE_E.DATA_TABLE_TYPE_GEN_CHARGE_RULE);
            AlprSDK.AlprSDK_SetDeviceData(dev.m_ControlHandle, DATA_TABLE_TYPE_E.DATA_TABLE_TYPE_GEN_CHARGE_RULE, dev.m_ChargeRule.m_GenChargeRule, dev.m_ChargeRule.m_GenChargeRule.Length);
        }

        /// <summary>
        /// 清空设备的一种收费数据，岗亭保存的同类规则也不再下发
        /// </summary>
        public static void ClearChargeStandard(LoginDeviceVO dev, DATA_TABLE_TYPE_E type)
        {
            if (dev.m_Device.lprDevType == 3)
            {
                return;
            }
            // The device table is cleared first, then the matching flag. With the flag false,
            // AfreshSetStandardTmpCar or AfreshSetStandardGenCharge stop re-sending the saved
            // rules, so the device stays empty until the flag is set again.
            AlprSDK.AlprSDK_ClearDeviceData(dev.m_ControlHandle, type);
            switch (type)
            {
                case DATA_TABLE_TYPE_E.DATA_TABLE_TYPE_TEMP_CAR_CHARGE_RULE:
                    dev.m_ChargeRule.is_TempCarChargeRules = false;
                    break;
                case DATA_TABLE_TYPE_E.DATA_TABLE_TYPE_GEN_CHARGE_RULE:
                    dev.m_ChargeRule.is_GenChargeRule = false;
                    break;
            }
        }

        /// <summary>
        /// 读取设备从 m_RecordNoteID 起的出入记录（没有为空数组）
        /// </summary>
        public static void GetInOutNote(LoginDeviceVO dev, out TRecordInOutLog[] notes)
        {
            // notes is set to an empty array first, so every early return still gives a non-null
            // result.
            notes = new TRecordInOutLog[0];
            // m_RecordNoteID is used as the offset, so only records from that ID onward are read.
            int count = GetDeviceDataCount(dev, DATA_TABLE_TYPE_E.DATA_TABLE_TYPE_RECORD_INOUT_HISTORY, dev.m_RecordNoteID);
            if (count <= 0)
            {
                return;
            }
            TRecordInOutLog[] datas = new TRecordInOutLog[count];
            if (AlprSDK.AlprSDK_GetDeviceData(dev.m_ControlHandle, DATA_TABLE_TYPE_E.DATA_TABLE_TYPE_RECORD_INOUT_HISTORY, dev.m_RecordNoteID, datas, ref count) < 0)
            {
                return;
            }
            // The SDK may return fewer rows than counted, so the array is cut to match.
            Array.Resize(ref datas, count);
            notes = datas;
        }

        /// <summary>
        /// 读取设备从 m_ChargeNoteID 起的收费记录（没有为空数组）
        /// </summary>
        public static void GetChargeNote(LoginDeviceVO dev, out TChargeLog[] notes)
        {
            notes = new TChargeLog[0];
            // Same two-step read as the in-out records, using the charge table and m_ChargeNoteID
            // as the offset.
            int count = GetDeviceDataCount(dev, DATA_TABLE_TYPE_E.DATA_TABLE_TYPE_CHARGE_HISTORY, dev.m_ChargeNoteID);
            if (count <= 0)
            {
                return;
            }
            TChargeLog[] datas = new TChargeLog[count];
            if (AlprSDK.AlprSDK_GetDeviceData(dev.m_ControlHandle, DATA_TABLE_TYPE_E.DATA_TABLE_TYPE_CHARGE_HISTORY, dev.m_ChargeNoteID, datas, ref count) < 0)
            {
                return;
            }
            Array.Resize(ref datas, count);
            notes = datas;
        }

        /// <summary>
        /// 重连后上传设备断线期间保存的出入记录和收费记录
        /// </summary>
        /// <param name="lastTime">上次读取的时间</param>
        private static void GetRecordCharge(DateTime lastTime, LoginDeviceVO dev)
        {
            // Calls SendRecordInOut and then SendChargeLog every time, without checking the
            // is_RecordNoteID and is_ChargeNoteID flags that RefreshDeviceSetting checks.
            SendRecordInOut(dev);
            SendChargeLog(dev);
        }
        #endregion
    }
}
