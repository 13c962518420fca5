/*
 * Connects, watches and disconnects licence-plate cameras, and every public entry point branches
 * on lprDevType: devices of type 3 go through VzClientSDK with a login handle, and all others go
 * through AlprSDK on their m_ControlHandle. Reconnecting tears down the old video, callbacks and
 * connection, then reopens them. The device IP is passed to the plate callback as unmanaged user
 * data, and the callback uses it to find the device again in StaticHelper.m_Devices, turn the
 * result into a plate string and a base64 JPEG, and pass an entry or exit record to the main view.
 * Offline setup pushes the clock, parameters and lists in a fixed order with pauses between them.
 * The clock sync and the two record uploads run on background threads. Each thread claims the
 * device's isUse flag under lock(dev) and retries until its SDK calls succeed or
 * StaticHelper.softRunState turns false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using DeviceSDK;
using Model;
using FilesHelper;

namespace CyriNex
{
    /// <summary>
    /// 摄像机操作管理
    /// </summary>
    public partial class DeviceOperation
    {
        /// <summary>
        /// 重连设备
        /// </summary>
        /// <param name="dev"></param>
        /// <param name="playerHandle">视频显示句柄，这里就是缩略图句柄</param>
        /// <returns></returns>
        public static bool Again_LoginDevice(LoginDeviceVO dev, IntPtr playerHandle)
        {
            // Any exception in either branch is written to the note log, reported over the web
            // socket, and makes the method return false.
            try
            {
                // Type 3 devices use VzClientSDK, where a positive m_dwLoginID means logged in.
                // Every other type uses AlprSDK on the existing m_ControlHandle.
                if (dev.m_Device.lprDevType == 3)
                {

                    // OpenCloseView and RemoveLoginDevice take the same isThreadLockRun lock, so
                    // VzClientSDK open, play and close calls for these paths never overlap.
                    lock (isThreadLockRun)
                    {
                        IntPtr pUserData = IntPtr.Zero;

                        // The IP is copied into unmanaged ANSI memory and registered as the plate
                        // callback's user data, and OnPlateResultCallBack reads it back to find
                        // this device. A null IP leaves the user data as IntPtr.Zero.
                        if (dev.m_Device.szIP != null)
                        {
                            pUserData = Marshal.StringToHGlobalAnsi(dev.m_Device.szIP);
                        }

                        // The old session is taken down in reverse of how it is set up: video
                        // first, then the callback, serial thread, offline check and login. The
                        // handles are zeroed so later checks see nothing open.
                        if (dev.m_nPlayHandle > 0)
                        {
                            VzClientSDK.VzLPRClient_StopRealPlay(dev.m_nPlayHandle);
                            dev.m_nPlayHandle = 0;
                        }

                        // The plate callback is set to null before closing, so no results for the
                        // old login arrive while it is being closed.
                        if (dev.m_dwLoginID > 0)
                        {
                            //停止离线检查
                            VzClientSDK.VzLPRClient_SetPlateInfoCallBack(dev.m_dwLoginID, null, IntPtr.Zero, 0);
                            SerialStop(dev, 0);
                            VzClientSDK.VzLPRClient_CancelOfflineCheck(dev.m_dwLoginID);
                            VzClientSDK.VzLPRClient_Close(dev.m_dwLoginID);
                            dev.m_dwLoginID = 0;
                        }

                        // A positive handle from VzLPRClient_Open counts as success. Zero or a
                        // negative value falls to the failure branch.
                        dev.m_dwLoginID = VzClientSDK.VzLPRClient_Open(dev.m_Device.szIP, dev.m_Device.u16Port, dev.m_Device.szUser, dev.m_Device.szPwd);
                        if (dev.m_dwLoginID > 0)
                        {
                            //将缩略图的句柄传入视频中去
                            dev.m_nPlayHandle = VzClientSDK.VzLPRClient_StartRealPlay(dev.m_dwLoginID, playerHandle);
                            // 启动离线检查
                            VzClientSDK.VzLPRClient_SetOfflineCheck(dev.m_dwLoginID);
                            // DateTime.MinValue marks lastTime as never set. Otherwise
                            // GetRecordCharge is called with that time right after the login
                            // succeeds.
                            if (!dev.lastTime.Equals(DateTime.MinValue))
                            {
                                GetRecordCharge(dev.lastTime, dev);
                            }
                        }
                        else
                        {
                            // On a failed open, both handles are reset to 0 and the method returns
                            // false before any callback or serial thread is registered. Leaving
                            // the block releases the lock.
                            dev.m_nPlayHandle = 0;
                            dev.m_dwLoginID = 0; return false;

                        }
                        //回调函数关联摄像机实时信息
                        dev.OnVzlprcPlateInfoCallBack = new VzClientSDK.VZLPRC_PLATE_INFO_CALLBACK(OnPlateResultCallBack);
                        // The delegate is stored on dev so that a managed reference lives as long
                        // as the device object. A delegate held only by native code could be
                        // garbage-collected while the SDK still calls it.
                        VzClientSDK.VzLPRClient_SetPlateInfoCallBack(dev.m_dwLoginID, dev.OnVzlprcPlateInfoCallBack, pUserData, 1);
                        //启动串口识别采集线程
                        SerialStart(dev, 0);
                    }
                }
                else
                {
                    //断开设备
                    int i = AlprSDK.AlprSDK_StopVideo(dev.m_ControlHandle);
                    // The AlprSDK teardown runs whatever state the handle is in, and each result
                    // in i is overwritten by the next call.
                    i = AlprSDK.AlprSDK_DisConnectDev(dev.m_ControlHandle);
                    i = AlprSDK.AlprSDK_UnInitHandle(dev.m_ControlHandle);

                    // devTemp is passed by ref to AlprSDK_ConnectDev and written back to m_Device
                    // at the end of this branch, so anything the connect call fills in lands on
                    // the device.
                    DEVINFO devTemp = dev.m_Device;
                    IntPtr pUserData = IntPtr.Zero;

                    // InitHandle runs only when the IP is set. Without an IP, i still holds the
                    // UnInitHandle result, and that result decides whether a connect is tried.
                    if (dev.m_Device.szIP != null)
                    {
                        pUserData = Marshal.StringToHGlobalAnsi(dev.m_Device.szIP);
                        i = AlprSDK.AlprSDK_InitHandle(dev.m_ControlHandle, playerHandle);
                    }

                    // A negative result from init, or from uninit when no IP is set, skips
                    // connecting. The method then goes on to RefreshDeviceSetting and returns
                    // true.
                    if (i >= 0)
                    {
                        // The connect timeout is set on the handle before AlprSDK_ConnectDev, so
                        // it applies to this connect.
                        i = AlprSDK.AlprSDK_SetConnectTimeout(dev.m_ControlHandle, 5000);
                        //连接设备
                        dev.m_dwLoginID = AlprSDK.AlprSDK_ConnectDev(dev.m_ControlHandle, ref devTemp, EAPIClientType.EAPI_TYPE_DEV_DEFAULT);

                        // Unlike the VzClientSDK path, a login ID of 0 counts as success here.
                        // Failure stores -1, and OpenCloseView's >= 0 check then refuses this
                        // device.
                        if (dev.m_dwLoginID >= 0)
                        {
                            //连接成功，则挂载回调函数
                            dev.recogAllInfoCallback = new AlprSDK.RecogAllInfoCallback(RecogResultCallback);
                            dev.delegateRecordCallback = new AlprSDK.RecordCallback(RecordCallback);
                            dev.delegateStatusCallback = new AlprSDK.DevStatusCallback(StatusCallback);

                            // The results of the three registration calls go unchecked, and the
                            // video starts even if a registration returned an error.
                            i = AlprSDK.AlprSDK_CreateRecogAllInfoTask(dev.m_ControlHandle, dev.recogAllInfoCallback, pUserData);
                            i = AlprSDK.AlprSDK_CreateRecordCallback(dev.m_ControlHandle, dev.delegateRecordCallback, pUserData);
                            i = AlprSDK.AlprSDK_CreateDevStatusCallback(dev.m_ControlHandle, dev.delegateStatusCallback, pUserData);

                            dev.m_nPlayHandle = AlprSDK.AlprSDK_StartVideo(dev.m_ControlHandle);

                            // The SDK fills a 256-byte buffer with the function list. The bytes
                            // are stored on dev, and if the device is online they are sent as text
                            // in the system default code page.
                            byte[] FunList = new byte[256];
                            i = AlprSDK.AlprSDK_GetDeviceFunList(dev.m_ControlHandle, FunList, FunList.Length);
                            if (i >= 0)
                            {
                                dev.FunList = FunList;
                                DeviceFun DEvFuntemp = new DeviceFun();
                                DEvFuntemp.deviceIp = dev.m_Device.szIP;
                                if (dev.m_LineState)
                                {
                                    if (dev.FunList != null)
                                    {
                                        DEvFuntemp.fun = Encoding.Default.GetString(dev.FunList);
                                        AllWebSocketFunctions.deviceFunList_JSon(0, DEvFuntemp, "");
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A failed connect releases the initialised handle before returning
                            // false, so the next reconnect starts from an uninitialised handle.
                            AlprSDK.AlprSDK_DisConnectDev(dev.m_ControlHandle);
                            AlprSDK.AlprSDK_UnInitHandle(dev.m_ControlHandle);
                            dev.m_dwLoginID = -1;

                            return false;
                        }
                    }

                    // This write-back also happens when init failed. In that case devTemp still
                    // holds the value copied from m_Device at the start of the branch.
                    dev.m_Device = devTemp;
                }
                // Both device types reach RefreshDeviceSetting only after a successful login or a
                // skipped AlprSDK connect. Failed opens returned earlier.
                RefreshDeviceSetting(dev);
                return true;
            }
            catch (Exception ex)
            {
                // The message and stack trace go to the local note log, and a shorter text with
                // the class name is uploaded.
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, ex.StackTrace);//保存日志  
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
                return false;
            }
        }
        /// <summary>
        /// 保存识别信息
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="pUserData">设备IP地址指针</param>
        /// <param name="pResult">识别结果</param>
        /// <param name="uNumPlates">识别总数</param>
        /// <param name="eResultType">回调函数状态值</param>
        /// <param name="pImgFull">图片</param>
        /// <param name="pImgPlateClip">裂变图片</param>
        /// <returns></returns>
        static int OnPlateResultCallBack(int handle, IntPtr pUserData, IntPtr pResult, uint uNumPlates, VzClientSDK.VZ_LPRC_RESULT_TYPE eResultType, IntPtr pImgFull, IntPtr pImgPlateClip)
        {
            // Realtime results are ignored. Only other result types are processed, and they return
            // 0 unless the device lookup or the duplicate checks end the call early.
            if (eResultType != VzClientSDK.VZ_LPRC_RESULT_TYPE.VZ_LPRC_RESULT_REALTIME)
            {
                // pUserData is the ANSI IP string registered in Again_LoginDevice. The first
                // device whose szIP matches exactly is used.
                string ip = Marshal.PtrToStringAnsi(pUserData);//转换IP指针
                LoginDeviceVO dev = null;
                if (StaticHelper.m_Devices != null)
                {
                    foreach (LoginDeviceVO device in StaticHelper.m_Devices)
                    {
                        if (ip.Equals(device.m_Device.szIP))
                        {
                            dev = device;
                            break;
                        }
                    }
                }
                // Returning -1 when no device matches, or when m_Devices is null, ends the call
                // before any image or UI work.
                if (dev == null)
                {
                    return -1;
                }
                //判断是否为质通相机
                bool isZtemp = false;
                try
                {
                    // The hardware info is read into an 800-byte buffer, decoded as UTF-8,
                    // stripped of NULs and parsed as JSON. A product_type containing "C3" switches
                    // plate decoding to the decrypting branch.
                    byte[] HwInfoData = new byte[800];
                    VzClientSDK.VzLPRClient_GetHwInfoData(dev.m_dwLoginID, ref HwInfoData[0], HwInfoData.Length);
                    string hwInfoData = Encoding.UTF8.GetString(HwInfoData);
                    //删除未知字符
                    if (!string.IsNullOrEmpty(hwInfoData))
                    {
                        hwInfoData = hwInfoData.Replace("\0", "");
                        HwInfoDataModel hwInfoModel = JsonHelper.DeserializeJsonToObject<HwInfoDataModel>(hwInfoData);
                        if (hwInfoModel.body.ext_info.product_type.Contains("C3"))
                            isZtemp = true;
                    }
                    else
                    {
                        AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:GetHwInfoData ——没有获取到设备信息"), MethodBase.GetCurrentMethod().DeclaringType.Name);
                    }
                }
                catch (Exception ex)
                {

                    // A failure while reading or parsing the hardware info is logged and reported,
                    // but processing goes on with isZtemp false.
                    NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, ex.StackTrace);//保存日志  
                    AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
                }
                //获取识别结果
                VzClientSDK.TH_PlateResult plateResult = (VzClientSDK.TH_PlateResult)Marshal.PtrToStructure(pResult, typeof(VzClientSDK.TH_PlateResult));

                string license = "";
                //解析为信号车牌时不取车牌
                if (plateResult.rcLocation.left != 0 || plateResult.rcLocation.right != 0 || plateResult.rcLocation.top != 0 || plateResult.rcLocation.bottom != 0)
                {
                    if (isZtemp)
                    {
                        byte[] licensePlate_d = new byte[16];
                        // The first 16 bytes of plateResult.license are decrypted with
                        // Decryptpassword into a 16-byte buffer.
                        VzClientSDK.VzLPRClient_AesCtrDecrypt(ref plateResult.license[0], 16, Decryptpassword, ref licensePlate_d[0], licensePlate_d.Length);
                        int nlength = 0;
                        //去掉字符中无用的字符
                        for (int i = 0; i < licensePlate_d.Length; i++)
                        {
                            byte b = licensePlate_d[i];
                            if (b == 0)
                            {
                                nlength = i;
                                break;
                            }
                        }
                        license = System.Text.Encoding.Default.GetString(licensePlate_d, 0, nlength);
                    }
                    else
                    {
                        // The unencrypted path decodes the whole license array with the system
                        // default code page. The NUL padding is removed next.
                        license = System.Text.Encoding.Default.GetString(plateResult.license);
                    }
                }

                VzClientSDK.VZ_LPR_MSG_PLATE_INFO plateInfo = new VzClientSDK.VZ_LPR_MSG_PLATE_INFO();
                plateInfo.plate = license.Replace("\0", "").Trim();
                // Results that IsCarNum rejects return 0 before any file is written or the UI is
                // touched.
                if (!StaticHelper.IsCarNum(plateInfo.plate))
                {
                    return 0;
                }

                #region 处理图片数据为base64
                // This one timestamp serves as the image file name, the entry or exit time and the
                // duplicate-check ticks.
                DateTime dt = DateTime.Now;//图片的名称为时间
                // With four fractional digits, the names differ unless two results are saved
                // within the same ten-thousandth of a second.
                string tfileName = dt.ToString("yyyyMMddHHmmssffff") + ".jpg";
                //图片全路径保存到程序所在目录
                string tFilePath = Application.StartupPath + "\\" + tfileName;
                // The full image is written as a JPEG in the program's startup directory, then
                // read back as base64 and deleted. If the save reports an error or the file is
                // missing, the base64 stays empty and the record still goes ahead.
                int ret = VzClientSDK.VzLPRClient_ImageSaveToJpeg(pImgFull, tFilePath, 40);
                try
                {
                    string pictureBase64 = "";
                    if (File.Exists(tFilePath) && ret >= 0)
                    {
                        //将图片转为Base64
                        pictureBase64 = Convert.ToBase64String(File.ReadAllBytes(tFilePath));
                        File.Delete(tFilePath);
                    }
                    // e_InOrOut picks the entry or exit flow. Any other value builds no record,
                    // but the background-view switch below still runs.
                    switch (dev.e_InOrOut)
                    {
                        case E_InOrOut.进场:
                            InOutCarMessageVO newInCar = new InOutCarMessageVO();
                            newInCar.carNum = plateInfo.plate;
                            newInCar.devIP = dev.m_Device.szIP;
                            newInCar.recognitionTime = dt.Ticks;
                            // RepetitiveInCar gets the plate, device IP and ticks. A true result
                            // returns -1, and the main view is not called.
                            if (StaticHelper.RepetitiveInCar(newInCar))
                            {
                                return -1;
                            }
                            InPartVO tPart = new InPartVO();
                            // The new InPartVO's m_Car is checked for null before the plate is set
                            // on a fresh CarVO.
                            if (tPart.m_Car == null)
                            {
                                tPart.m_Car = new CarVO();
                                tPart.m_Car.m_CarNo = plateInfo.plate;
                            }

                            tPart.m_InTime = dt;
                            List<string> tfuodanList = new List<string>();
                            //识别时间
                            tfuodanList.Add(LangeHelper.GetText("recognitionTime") + tPart.m_InTime.ToString("yyyy/MM/dd HH:mm:ss"));
                            tfuodanList.Add(LangeHelper.GetText("recognitionArea") + dev.m_Device.szDevName); ;
                            tfuodanList.Add(LangeHelper.GetText("lblCarNum") + plateInfo.plate);
                            tfuodanList.Add(LangeHelper.GetText("lblManager") + StaticHelper.m_Manager.m_Name);

                            tPart.m_InImgBase64 = pictureBase64;

                            tPart.m_InDevice = dev;

                            // The assembled entry record, carrying the image and source device, is
                            // handed to the main view.
                            StaticHelper.m_FrmMain.ucMainView.InPartMessageInfo(tPart);

                            break;
                        case E_InOrOut.出场:
                            InOutCarMessageVO newOutCar = new InOutCarMessageVO();
                            newOutCar.carNum = plateInfo.plate;
                            newOutCar.devIP = dev.m_Device.szIP;
                            newOutCar.recognitionTime = dt.Ticks;
                            // The exit flow mirrors the entry flow: a duplicate found by
                            // RepetitiveOutCar returns -1 before any record reaches the view.
                            if (StaticHelper.RepetitiveOutCar(newOutCar))
                            {
                                return -1;
                            }
                            OutPartVO newPart = new OutPartVO();
                            if (newPart.m_Car == null)
                            {
                                newPart.m_Car = new CarVO();
                                newPart.m_Car.m_CarNo = plateInfo.plate;
                            }

                            newPart.m_OutTime = dt;
                            List<string> tfuodansList = new List<string>();
                            //识别时间
                            tfuodansList.Add(LangeHelper.GetText("recognitionTime") + newPart.m_OutTime.ToString("yyyy/MM/dd HH:mm:ss"));//"识别时间："
                            tfuodansList.Add(LangeHelper.GetText("recognitionArea") + dev.m_Device.szDevName); ;
                            tfuodansList.Add(LangeHelper.GetText("lblCarNum") + plateInfo.plate);
                            tfuodansList.Add(LangeHelper.GetText("lblManager") + StaticHelper.m_Manager.m_Name);

                            newPart.m_OutImgBase64 = pictureBase64;

                            newPart.m_OutDevice = dev;

                            newPart.isHand = false;
                            newPart.handMessage = "";

                            // The exit record, with isHand false and an empty handMessage, is
                            // handed to the main view.
                            StaticHelper.m_FrmMain.ucMainView.OutPartMessageInfo(newPart);
                            break;
                        default:

                            break;
                    }
                    //如果在后台视频显示界面，跳转到主界面操作区
                    if (StaticHelper.isBackView)
                    {
                        StaticHelper.m_FrmMain.ucMenu.btnView_Click(null, null);
                    }
                }
                catch (Exception ex)
                {
                    // Failures in the image or UI step are logged and reported, then followed by a
                    // forced garbage collection. The method still returns 0.
                    NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, ex.StackTrace);//保存日志  
                    AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
                    //强制垃圾回收
                    GC.Collect();
                }
                #endregion
            }
            return 0;
        }
        /// <summary>
        /// 打开/关闭摄像机视频
        /// </summary>
        /// <param name="dev">摄像机</param>
        /// <param name="isOpen">是否打开</param>
        /// <param name="winHandle">视频句柄，如果是关闭视频，传入空值</param>
        /// <returns></returns>
        public static bool OpenCloseView(LoginDeviceVO dev, bool isOpen, IntPtr winHandle)
        {
            // The video can be opened or closed only when the login ID is zero or more, otherwise
            // the method returns false. On the VzClientSDK path a closed login, which is stored as
            // 0, still passes this check.
            if (dev.m_dwLoginID >= 0)
            {
                if (dev.m_Device.lprDevType == 3)
                {
                    lock (isThreadLockRun)
                    {
                        // Opening stores whatever StartRealPlay returns and reports true without
                        // checking that value.
                        if (isOpen)
                        {
                            //将缩略图的句柄传入视频中去
                            dev.m_nPlayHandle = VzClientSDK.VzLPRClient_StartRealPlay(dev.m_dwLoginID, winHandle);
                            return true;
                        }
                        else
                        {
                            // Closing stops playback only when a positive play handle is stored,
                            // so repeated closes are harmless no-ops that still return true.
                            if (dev.m_nPlayHandle > 0)
                            {
                                VzClientSDK.VzLPRClient_StopRealPlay(dev.m_nPlayHandle);
                                dev.m_nPlayHandle = 0;
                            }
                            return true;
                        }
                    }
                }
                else
                {
                    if (isOpen)
                    {
                        dev.m_nPlayHandle = AlprSDK.AlprSDK_StartVideo(dev.m_ControlHandle);
                        return true;
                    }
                    else
                    {
                        // The AlprSDK close path stores StopVideo's return value in m_nPlayHandle.
                        dev.m_nPlayHandle = AlprSDK.AlprSDK_StopVideo(dev.m_ControlHandle);
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// 初始化设置离线模式
        /// </summary>
        /// <param name="dev">摄像机</param>
        /// <returns></returns>
        public static bool SetInitMessage(LoginDeviceVO dev)
        {
            // The steps run in a fixed order with a 1000 ms pause after the clock step and 200 ms
            // after each of the others. SetSysTime only starts a background thread, so the pause
            // does not wait for the clock to be set. Any exception returns false.
            try
            {
                //设置系统时间
                SetSysTime(dev);

                System.Threading.Thread.Sleep(1000);
                //设置离线参数
                AfreshSetInitOfflineParamOnLine(dev);
                System.Threading.Thread.Sleep(200);
                //设置识别参数
                SetInitDiscernParam(dev);
                System.Threading.Thread.Sleep(200);
                //下载黑名单
                AfreshSetInitAllRecordBlack(dev);
                System.Threading.Thread.Sleep(200);
                //下载白名单
                AfreshSetInitAllRecordWhite(dev);
                System.Threading.Thread.Sleep(200);
                //下载月卡
                AfreshSetInitAllRecordMonth(dev);
                System.Threading.Thread.Sleep(200);
                //下载临时车类型
                AfreshSetStandardTmpCar(dev);
                System.Threading.Thread.Sleep(200);
                //下载收费标准
                AfreshSetStandardGenCharge(dev);
                System.Threading.Thread.Sleep(200);

                // A false result from GetSDKVer is only logged. The method still returns true.
                if (!GetSDKVer(dev))
                {
                    NoteOperation.WriteNote("异常", "时间同步：未更改", MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                }
                return true;
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, ex.StackTrace);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
                return false;
            }
        }
        /// <summary>
        /// 设置系统时间
        /// </summary>
        public static void SetSysTime(LoginDeviceVO dev)
        {
            // Type 3 devices skip the clock sync.
            if (dev.m_Device.lprDevType == 3)
            {
                return;
            }
            else
            {
                // The thread runs ConnectDeviceOperation.AsynchronousDelegate with an object[]
                // holding the device and the thread itself. SetObjectSysTime is attached as the
                // handler and expects that array. As a background thread, it does not keep the
                // process alive.
                ConnectDeviceOperation CODprocess = new ConnectDeviceOperation();
                CODprocess.UpdateUIDelegate += new ConnectDeviceOperation.UpdateUI(SetObjectSysTime);
                System.Threading.Thread td = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(CODprocess.AsynchronousDelegate));
                td.IsBackground = true;
                object[] obj = new object[] { dev, td };
                td.Start(obj);
            }

        }
        /// <summary>
        /// Runs on the background thread and retries until the device clock is set or softRunState
        /// goes false. isUse is the per-device busy flag shared with the record upload threads.
        /// </summary>
        public static void SetObjectSysTime(object obj)
        {
            object[] array = (object[])obj;
            //设置参数
            LoginDeviceVO dev = (LoginDeviceVO)array[0];
            while (StaticHelper.softRunState)
            {
                // While another thread holds the device, this one polls every 100 ms.
                if (dev.isUse)
                {
                    System.Threading.Thread.Sleep(100);
                    continue;
                }
                // isUse is checked again under lock(dev), so only one of two threads that both saw
                // it false can claim the device. The cheap check outside avoids taking the lock
                // while polling.
                lock (dev)
                {
                    if (dev.isUse) continue;
                    dev.isUse = true;
                }

                //获取时间
                DateTime tTime = StaticHelper.getCurTime();
                //设置系统时间
                PSYS_TIME sTime = new PSYS_TIME();
                // The year is stored as an offset from 2000 in a byte, so Convert.ToByte throws
                // for years before 2000 or after 2255. The other fields fit in a byte as they are.
                sTime.year = Convert.ToByte(tTime.Year - 2000);
                sTime.month = Convert.ToByte(tTime.Month);
                sTime.day = Convert.ToByte(tTime.Day);
                sTime.hour = Convert.ToByte(tTime.Hour);
                sTime.minute = Convert.ToByte(tTime.Minute);
                sTime.second = Convert.ToByte(tTime.Second);

                int nRet = -1;
                nRet = AlprSDK.AlprSDK_SetSysTime(dev.m_ControlHandle, ref sTime);
                // A failed set releases the device and retries at once, without a pause.
                if (nRet < 0)
                {
                    dev.isUse = false;
                    continue;
                }

                dev.isUse = false;
                break;
            }
        }
        /// <summary>
        /// 发送在线记录
        /// </summary>
        /// <param name="dev"></param>
        private static void SendRecordInOut(LoginDeviceVO dev)
        {
            // As with the clock sync, type 3 devices are skipped and the upload runs on a
            // background thread fed the same object[] shape.
            if (dev.m_Device.lprDevType == 3)
            {
                return;
            }
            else
            {
                ConnectDeviceOperation CODprocess = new ConnectDeviceOperation();
                CODprocess.UpdateUIDelegate += new ConnectDeviceOperation.UpdateUI(SendObjectRecordInOut);
                System.Threading.Thread td = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(CODprocess.AsynchronousDelegate));
                td.IsBackground = true;
                object[] obj = new object[] { dev, td };
                td.Start(obj);
            }
        }
        private static void SendObjectRecordInOut(object obj)
        {
            object[] array = (object[])obj;
            //设置参数
            LoginDeviceVO dev = (LoginDeviceVO)array[0];

            // The starting offset is read once from m_RecordNoteID, so each retry asks for the
            // same range.
            int offset = dev.m_RecordNoteID;

            while (StaticHelper.softRunState)
            {
                // This upload polls the busy flag every 1000 ms, not every 100 ms like the clock
                // sync.
                if (dev.isUse)
                {
                    System.Threading.Thread.Sleep(1000);
                    continue;
                }
                lock (dev)
                {
                    if (dev.isUse) continue;
                    dev.isUse = true;
                }

                int nRet = -1;
                // LogNum starts at 10000, and the count call may replace it through ref. Its new
                // value sizes the array that receives the records.
                int LogNum = 10000; //最大缓存记录数量

                //获取存储记录数
                nRet = AlprSDK.AlprSDK_GetDeviceDataCount(dev.m_ControlHandle, DATA_TABLE_TYPE_E.DATA_TABLE_TYPE_RECORD_INOUT_HISTORY, offset, ref LogNum);
                if (nRet < 0)
                {
                    dev.isUse = false;
                    continue;
                }
                else
                {
                    // The array is sized from the count the device reported, then cut to the
                    // number the data call filled; a failed read is retried before anything is sent.
                    TRecordInOutLog[] Datas = new TRecordInOutLog[LogNum];
                    //获取记录数据
                    nRet = AlprSDK.AlprSDK_GetDeviceData(dev.m_ControlHandle, DATA_TABLE_TYPE_E.DATA_TABLE_TYPE_RECORD_INOUT_HISTORY, offset, Datas, ref LogNum);
                    if (nRet < 0)
                    {
                        dev.isUse = false;
                        continue;
                    }
                    // The array is trimmed to the number of records the data call reports.
                    Array.Resize(ref Datas, LogNum);

                    // Each plate is encoded with the system default code page and the bytes are
                    // decoded again as UTF-8.
                    for (int i = 0; i < Datas.Length; i++)
                    {
                        byte[] bytesTemp = Encoding.Default.GetBytes(Datas[i].CarNumber);
                        //转为char型
                        Datas[i].CarNumber = Encoding.UTF8.GetString(bytesTemp);
                    }
                    if (Datas != null)
                    {
                        //处理数据
                        int ydataCount = Datas.Length % StaticHelper.m_SendDataMax;
                        int countTemp = Datas.Length / StaticHelper.m_SendDataMax + (ydataCount == 0 ? 0 : 1);
                        for (int i = 0; i < countTemp; i++)
                        {
                            TRecordInOutLog[] nums;
                            if (i + 1 == countTemp)
                            {
                                if (ydataCount != 0)
                                {
                                    nums = new TRecordInOutLog[ydataCount];
                                }
                                else
                                {
                                    nums = new TRecordInOutLog[StaticHelper.m_SendDataMax];
                                }

                            }
                            else
                            {
                                nums = new TRecordInOutLog[StaticHelper.m_SendDataMax];
                            }
                            // Chunk i copies from index i * m_SendDataMax. The last chunk gets the
                            // remainder length whenever the remainder is nonzero.
                            Array.Copy(Datas, i * StaticHelper.m_SendDataMax, nums, 0, nums.Length);

                            OfflineDeviceDataJSon tOfflineDevData = new OfflineDeviceDataJSon();
                            tOfflineDevData.deviceIp = dev.m_Device.szIP;
                            tOfflineDevData.type = DATA_TABLE_TYPE_E.DATA_TABLE_TYPE_RECORD_INOUT_HISTORY;
                            StringBuilder tString = new StringBuilder("");

                            foreach (var item in nums)
                            {
                                // Records with an id below m_MaxLogId are left out. A chunk whose
                                // records are all left out is still sent, with empty _params.
                                if (item.id < dev.m_MaxLogId)
                                {
                                    continue;
                                }
                                //记录ID
                                tString.Append(item.id);

                                //识别时间
                                DateTime dtData = StaticHelper.OldDecodeTime((int)item.TimeSecond);
                                tString.Append("," + dtData.ToString("yyyy-MM-dd HH:mm:ss"));

                                //识别到的车牌
                                tString.Append("," + item.CarNumber.Trim());
                                //卡号
                                tString.Append("," + item.CardNo);
                                //进场记录=1 出场记录=2
                                tString.Append("," + item.InOutState);
                                //事件所属通道或区域地址
                                tString.Append("," + item.EventAddr.Trim());
                                //事件类型   //1：合法车，2：非法车，3:未知车，4：无卡，5：格式错误，6：无位置，7：非年，月，时，8：非本通道 9 ：未读取 10：月卡满位拒绝
                                tString.Append("," + item.EventType);
                                //存储图片路径
                                tString.Append("," + item.PhotoPath.Trim());
                                //是否已上传服务器标志  1：已上传   0:未上传
                                tString.Append("," + item.IsUploadFlag);
                                //是否能够进出标志  1：能进出  0：不能进出
                                tString.Append("," + item.IsLeave);
                                //如果是出场记录，对应的进场记录ID，如果是进场记录则为0 
                                tString.Append("," + item.InID);
                                //如果是出场记录，对应的进场所属通道或区域地址
                                tString.Append("," + item.InAddr.Trim());

                                // Each record becomes one group of comma-separated fields ended by
                                // ';'. Changing the field order or count changes what the web
                                // socket message carries.
                                tString.Append(";");
                            }
                            tOfflineDevData._params = tString.ToString();
                            AllWebSocketFunctions.OfflineDeviceData_JSon(0, tOfflineDevData, MethodBase.GetCurrentMethod().DeclaringType.Name);
                            // A 100 ms pause separates consecutive chunk uploads.
                            System.Threading.Thread.Sleep(100);
                        }

                    }
                    // The device is released only after every chunk has been sent, and the loop
                    // ends.
                    dev.isUse = false;
                    break;
                }
            }
        }
        /// <summary>
        /// 发送记费记录
        /// </summary>
        /// <param name="dev"></param>
        private static void SendChargeLog(LoginDeviceVO dev)
        {
            // Same launch pattern as the in/out upload, with SendObjectChargeLog as the handler.
            if (dev.m_Device.lprDevType == 3)
            {
                return;
            }
            else
            {
                ConnectDeviceOperation CODprocess = new ConnectDeviceOperation();
                CODprocess.UpdateUIDelegate += new ConnectDeviceOperation.UpdateUI(SendObjectChargeLog);
                System.Threading.Thread td = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(CODprocess.AsynchronousDelegate));
                td.IsBackground = true;
                object[] obj = new object[] { dev, td };
                td.Start(obj);
            }
        }
        private static void SendObjectChargeLog(object obj)
        {
            object[] array = (object[])obj;
            //设置参数
            LoginDeviceVO dev = (LoginDeviceVO)array[0];

            // The charge upload starts from m_ChargeNoteID. Like the in/out upload, it uses this
            // same offset on every retry.
            int offset = dev.m_ChargeNoteID;

            while (StaticHelper.softRunState)
            {
                if (dev.isUse)
                {
                    System.Threading.Thread.Sleep(1000);
                    continue;
                }
                lock (dev)
                {
                    if (dev.isUse) continue;
                    dev.isUse = true;
                }

                int nRet = -1;
                int LogNum = 10000; //最大缓存记录数量

                //获取存储记录数
                nRet = AlprSDK.AlprSDK_GetDeviceDataCount(dev.m_ControlHandle, DATA_TABLE_TYPE_E.DATA_TABLE_TYPE_CHARGE_HISTORY, offset, ref LogNum);
                if (nRet < 0)
                {
                    dev.isUse = false;
                    continue;
                }
                else
                {
                    // Here the array keeps the length from the count call. The chunking below
                    // works from that length.
                    TChargeLog[] Datas = new TChargeLog[LogNum];
                    //获取记录数据
                    nRet = AlprSDK.AlprSDK_GetDeviceData(dev.m_ControlHandle, DATA_TABLE_TYPE_E.DATA_TABLE_TYPE_CHARGE_HISTORY, offset, Datas, ref LogNum);

                    // As in the in/out upload, a failed data read is retried before anything is
                    // sent.
                    if (nRet < 0)
                    {
                        dev.isUse = false;
                        continue;
                    }
                    else
                    {
                        if (Datas != null)
                        {
                            //处理数据
                            int ydataCount = Datas.Length % StaticHelper.m_SendDataMax;
                            // The chunk arithmetic matches the in/out upload: full chunks of
                            // m_SendDataMax, plus one more for any remainder.
                            int countTemp = Datas.Length / StaticHelper.m_SendDataMax + (ydataCount == 0 ? 0 : 1);
                            for (int i = 0; i < countTemp; i++)
                            {
                                TChargeLog[] nums;
                                if (i + 1 == countTemp)
                                {
                                    if (ydataCount != 0)
                                    {
                                        nums = new TChargeLog[ydataCount];
                                    }
                                    else
                                    {
                                        nums = new TChargeLog[StaticHelper.m_SendDataMax];
                                    }

                                }
                                else
                                {
                                    nums = new TChargeLog[StaticHelper.m_SendDataMax];
                                }
                                Array.Copy(Datas, i * StaticHelper.m_SendDataMax, nums, 0, nums.Length);

                                OfflineDeviceDataJSon tOfflineDevData = new OfflineDeviceDataJSon();
                                tOfflineDevData.deviceIp = dev.m_Device.szIP;
                                tOfflineDevData.type = DATA_TABLE_TYPE_E.DATA_TABLE_TYPE_CHARGE_HISTORY;
                                StringBuilder tString = new StringBuilder("");

                                foreach (var item in nums)
                                {
                                    // The charge time is decoded before the id filter, so records
                                    // that are skipped are decoded as well.
                                    DateTime dtData = StaticHelper.OldDecodeTime((int)item.ChargeTime);
                                    if (item.id < dev.m_MaxLogId)
                                    {
                                        continue;
                                    }
                                    // Field order: record id, in and out ids, the receivable,
                                    // discount and actual amounts with two decimals, car type,
                                    // charge time, in source id and in address.
                                    tString.Append(item.id);
                                            tString.Append("," + item.InID);
                                            tString.Append("," + item.OutID);
                                    tString.Append("," + item.ReceivableAmount.ToString("0.00"));
                                    tString.Append("," + item.DiscountAmount.ToString("0.00"));
                                    tString.Append("," + item.ActualAmount.ToString("0.00"));
                                    tString.Append("," + item.CarTypeID);
                                    tString.Append("," + dtData.ToString("yyyy-MM-dd HH:mm:ss"));
                                    tString.Append("," + item.InSrcID);
                                    tString.Append("," + item.InAddr.ToString());
                                    tString.Append(";");
                                }
                                tOfflineDevData._params = tString.ToString();
                                // Each chunk is sent as a charge-history message for this device
                                // IP, then the thread pauses 100 ms.
                                AllWebSocketFunctions.OfflineDeviceData_JSon(0, tOfflineDevData, MethodBase.GetCurrentMethod().DeclaringType.Name);
                                System.Threading.Thread.Sleep(100);
                            }

                        }
                        // The device is released after the last chunk, and the thread ends.
                        dev.isUse = false;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// 删除摄像机
        /// </summary>
        /// <param name="dev">摄像机</param>
        /// <returns></returns>
        public static bool RemoveLoginDevice(LoginDeviceVO dev)
        {
            try
            {
                // The type 3 path closes under isThreadLockRun in the same order as a reconnect's
                // teardown and returns true. It does not remove the device from
                // StaticHelper.m_Devices.
                if (dev.m_Device.lprDevType == 3)
                {
                    lock (isThreadLockRun)
                    {
                        if (dev.m_nPlayHandle > 0)
                        {
                            VzClientSDK.VzLPRClient_StopRealPlay(dev.m_nPlayHandle);
                            dev.m_nPlayHandle = 0;
                        }

                        if (dev.m_dwLoginID > 0)
                        {
                            //停止离线检查
                            VzClientSDK.VzLPRClient_SetPlateInfoCallBack(dev.m_dwLoginID, null, IntPtr.Zero, 0);
                            SerialStop(dev, 0);

                            VzClientSDK.VzLPRClient_CancelOfflineCheck(dev.m_dwLoginID);
                            VzClientSDK.VzLPRClient_Close(dev.m_dwLoginID);
                            dev.m_dwLoginID = 0;
                        }
                    }
                    return true;
                }
                // Only the UnInitHandle result, the last value of i, decides the outcome. On
                // success the device is removed from StaticHelper.m_Devices. Otherwise it stays in
                // the list and the method returns false.
                int i = AlprSDK.AlprSDK_StopVideo(dev.m_ControlHandle);
                i = AlprSDK.AlprSDK_DisConnectDev(dev.m_ControlHandle);
                i = AlprSDK.AlprSDK_UnInitHandle(dev.m_ControlHandle);

                //断开连接
                if (i >= 0)
                {
                    StaticHelper.m_Devices.Remove(dev);
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                // Exceptions are logged and reported the same way as in the other methods, and
                // removal returns false.
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, ex.StackTrace);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
                return false;
            }
        }
    }
}
