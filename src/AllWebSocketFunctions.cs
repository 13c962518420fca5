/*
 * Builds and dispatches the JSON messages this client exchanges with its server over a WebSocket
 * connection. Each outgoing call fills a BaseSendJSon envelope and hands it to WebSocketSend. The
 * envelope holds a function id, the local IPv4 address as channel, a message id, the version and
 * key returned by RegeditSetting, and a payload. DisposeResData takes an incoming BaseReceiveJSon,
 * switches on its funcId and deserializes the data payload into a model type. It then updates
 * shared state held in StaticHelper (watchhouse settings, car types, discounts, release reasons,
 * devices) or forwards the result to forms and user controls. Requests aimed at devices look up a
 * LoginDeviceVO in StaticHelper.m_Devices by IP, act through DeviceOperation or the AlprSDK, and
 * answer with a ret of 0 or -1 that echoes the incoming msgId. Replies to UI requests are routed
 * by the caller tag carried in the msgId prefix.
 */
using System;
using System.Text;
using WebSocketSharp;
using FilesHelper;
using Model;
using System.IO;
using DeviceSDK;
using System.Threading;
using System.Collections.Generic;
using System.Windows.Forms;


namespace CyriNex
{
    /// <summary>
    /// 所有的WebSocket通信方法
    /// </summary>
    public class AllWebSocketFunctions
    {
        /// <summary>
        /// 用于调试数据用
        /// </summary>
        public static void DebugReplayTestData() { 
            // Replays one captured server message from a fixed local file through the normal
            // receive path, so a handler can be run without a live connection. File.ReadAllText
            // sits outside any try block, so a missing or locked file throws straight to the
            // caller before any dispatch happens.
            string json=File.ReadAllText(@"D:\test.data");
            // The file must hold a single BaseReceiveJSon object with funcId, ret, msgId and data.
            // It is parsed with the same JsonHelper that DisposeResData uses on the inner
            // payloads.
            BaseReceiveJSon rec = JsonHelper.DeserializeJsonToObject<BaseReceiveJSon>(json);
            // The normal switch handles the replayed message in full. A replayed device request
            // such as getDeviceData therefore really queries the device and really sends its reply
            // over the socket.
            DisposeResData(rec);
        }


        /// <summary>
        /// 班长登录验证
        /// </summary>
        /// <param name="manager"></param>
        /// <param name="userParam"></param>
        public static void getChargeCurManager_JSon(ManagerVO manager, string userParam)
        {
            // Every sender in this class builds a fresh envelope in the same order: funcId,
            // channelId, msgId, ver, key, and then data. The envelopes are never reused between
            // calls, so concurrent senders do not share a mutable object.
            BaseSendJSon base_send = new BaseSendJSon();
            // funcId is the operation name placed on the wire. DisposeResData switches on the same
            // field in incoming messages.
            base_send.funcId = "getChargeCurManager";
            // channelId is read from LocalMessageHelper on every send rather than cached, so a
            // change of local address shows up in the next message.
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            // The msgId is the caller tag, an underscore, and the current time down to
            // milliseconds as 17 digits. For example, tag UCChangeManager produces
            // UCChangeManager_ followed by those 17 digits. Receive handlers cut at the last
            // underscore to recover the tag. The timestamp holds no underscore, so a tag that
            // contains one survives intact. Two sends with the same tag in the same millisecond
            // get identical ids.
            base_send.msgId = userParam + "_" + StaticHelper.getCurTime().ToString("yyyyMMddHHmmssfff");
            // Version and key are fetched from RegeditSetting on each call instead of being
            // cached, so every message carries the values current at send time.
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            // The ManagerVO object is stored as is. Whatever its serializer emits becomes the data
            // field on the wire.
            base_send.data = manager;
            // Nothing is returned here. Any response is processed separately when DisposeResData
            // receives it.
            WebSocketSend.SendMessage(base_send);
        }

        /// <summary>
        /// 获取剩余车位
        /// </summary>
        /// <param name="manager"></param>
        /// <param name="userParam"></param>
        public static void getTruckSpace_JSon(WatchhouseVO m_Watchhouse, string userParam)
        {
            BaseSendJSon base_send = new BaseSendJSon();
            // Asks for free parking space. The whole WatchhouseVO is the payload, not just its
            // identifier.
            base_send.funcId = "getTruckSpace";
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            base_send.msgId = userParam + "_" + StaticHelper.getCurTime().ToString("yyyyMMddHHmmssfff");
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.data = m_Watchhouse;
            WebSocketSend.SendMessage(base_send);
        }

        /// <summary>
        /// 获取入场记录信息
        /// </summary>
        /// <param name="duty"></param>
        /// <param name="userParam"></param>
        public static void getOnSiteVehicle_JSon(DutyJSon duty, string userParam)
        {
            BaseSendJSon base_send = new BaseSendJSon();
            // Requests on-site vehicle records. DisposeResData answers under the onSiteVehicle
            // case, and PartInNote_JSon delivers the list only when the tag is
            // UCFeeChargingManager or UCInOutNoteManage. Any other tag means the result is
            // dropped.
            base_send.funcId = "getOnSiteVehicle";
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            base_send.msgId = userParam + "_" + StaticHelper.getCurTime().ToString("yyyyMMddHHmmssfff");
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.data = duty;
            WebSocketSend.SendMessage(base_send);
        }

        /// <summary>
        /// 获取出场记录信息
        /// </summary>
        /// <param name="duty"></param>
        /// <param name="userParam"></param>
        public static void getCheckoutData_JSon(DutyJSon duty, string userParam)
        {
            BaseSendJSon base_send = new BaseSendJSon();
            // Requests exit records. They come back under checkoutData, after the event key is
            // renamed, and reach a view only for the tags UCFeeChargingManager or
            // UCInOutNoteManage.
            base_send.funcId = "getCheckoutData";
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            base_send.msgId = userParam + "_" + StaticHelper.getCurTime().ToString("yyyyMMddHHmmssfff");
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.data = duty;
            WebSocketSend.SendMessage(base_send);
        }

        /// <summary>
        /// 获取入场记录分页信息
        /// </summary>
        /// <param name="duty"></param>
        /// <param name="userParam"></param>
        public static void getOnSiteVehiclePaging_JSon(DutyPagingJSon duty,string userParam) {
            BaseSendJSon base_send = new BaseSendJSon();
            // The wire name getPagerOnSiteVehicle differs from the method name. The paged result
            // is handled under pagerOnSiteVehicle and is routed by the same two tags as the
            // unpaged one.
            base_send.funcId = "getPagerOnSiteVehicle";
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            base_send.msgId = userParam + "_" + StaticHelper.getCurTime().ToString("yyyyMMddHHmmssfff");
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.data = duty;
            WebSocketSend.SendMessage(base_send);
        }

        /// <summary>
        /// 获取出场记录分页信息
        /// </summary>
        /// <param name="duty"></param>
        /// <param name="userParam"></param>
        public static void getCheckoutDataPaging_JSon(DutyPagingJSon duty, string userParam) {
            BaseSendJSon base_send = new BaseSendJSon();
            // The wire name getPagerCheckoutData differs from the method name. The paged result
            // arrives under pagerCheckoutData and is deserialized into PartOutHeadNoteJSon.
            base_send.funcId = "getPagerCheckoutData";
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            base_send.msgId = userParam + "_" + StaticHelper.getCurTime().ToString("yyyyMMddHHmmssfff");
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.data = duty;
            WebSocketSend.SendMessage(base_send);
        }

        /// <summary>
        /// 发送修改密码信息
        /// </summary>
        public static void sendPasswordEdit_JSon(EditPasswordJSon editPassword,string userParam)
        {
            BaseSendJSon base_send = new BaseSendJSon();
            // The modifyPassWord reply is turned into a bool: true only when ret is exactly "1".
            // It goes to the edit-password control whatever tag was sent.
            base_send.funcId = "modifyPassWord";
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            base_send.msgId = userParam + "_" + StaticHelper.getCurTime().ToString("yyyyMMddHHmmssfff");
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.data = editPassword;
            WebSocketSend.SendMessage(base_send);
        }

        /// <summary>
        /// 搜索设备上传
        /// </summary>
        public static void SearchDevUpload_JSon(List<CallBack_DeviceInfoVO> lstSearchDev,string userParam)
        {
            BaseSendJSon base_send = new BaseSendJSon();
            // Sends the raw callback device list unchanged. searchDevice_JSon, by contrast, first
            // converts each entry into UpLoadDeviceJSon.
            base_send.funcId = "upLoadDevices";
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            base_send.msgId = userParam + "_" + StaticHelper.getCurTime().ToString("yyyyMMddHHmmssfff");
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.data = lstSearchDev;
            WebSocketSend.SendMessage(base_send);
        }

        /// <summary>
        /// 上传操作记录
        /// </summary>
        /// <param name="operationNote"></param>
        public static void OperNoteUpLoad_JSon(OperationNoteVO operationNote,string userParam)
        { 
            BaseSendJSon base_send = new BaseSendJSon();
            // Uploads one operation-note record per call, with the caller tag as the msgId prefix.
            base_send.funcId = "operNoteUpLoad";
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            base_send.msgId = userParam + "_" + StaticHelper.getCurTime().ToString("yyyyMMddHHmmssfff");
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.data = operationNote;
            WebSocketSend.SendMessage(base_send);
        }

        /// <summary>
        /// 上传异常记录
        /// </summary>
        /// <param name="exceptionNote"></param>
        public static void ExceNoteUpLoad_JSon(ExceptionNoteVO exceptionNote,string userParam)
        { 
            BaseSendJSon base_send = new BaseSendJSon();
            // Every catch block in this class calls this sender with the class name as tag. Their
            // msgIds therefore start with AllWebSocketFunctions_ followed by the 17-digit time. A
            // failure inside this send is not caught here.
            base_send.funcId = "exceNoteUpLoad";
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            base_send.msgId = userParam + "_" + StaticHelper.getCurTime().ToString("yyyyMMddHHmmssfff");
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.data = exceptionNote;
            WebSocketSend.SendMessage(base_send);
        }

        /// <summary>
        /// 认证信息
        /// </summary>
        public static void LocalhostRegedit_JSon(string userParam)
        {
            // Builds the registration payload from the number held by RegeditSetting and the local
            // MAC address. It then delegates to regedit_JSon, so the message goes out under funcId
            // regedit.
            LocalMessageJSon devmei=new LocalMessageJSon(); 
            devmei.code = RegeditSetting.Get_RegeditNum();
            devmei.mac = LocalMessageHelper.GetMacAddress();
            regedit_JSon(devmei, userParam);
        }

        /// <summary>
        /// 更换班长JSON
        /// </summary>
        public static void GetChangeShift_JSon(ChanageManageVO data, string userParam)
        {
            BaseSendJSon base_send = new BaseSendJSon();
            // Requests shift data. The changeShift reply goes to UCChangeManager or
            // UCFeeChargingManager depending on the tag.
            base_send.funcId = "getChangeShift";
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            base_send.msgId = userParam + "_" + StaticHelper.getCurTime().ToString("yyyyMMddHHmmssfff");
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.data = data;
            WebSocketSend.SendMessage(base_send);
        }

        /// <summary>
        /// 保存班长JSON
        /// </summary>
        public static void SaveChangeShift_JSon(SaveChangeShiftJSon data, string userParam)
        {
            BaseSendJSon base_send = new BaseSendJSon();
            // Submits a shift save. The payload is a SaveChangeShiftJSon, which is distinct from
            // the ChanageManageVO used by GetChangeShift_JSon.
            base_send.funcId = "saveChangeShift";
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            base_send.msgId = userParam + "_" + StaticHelper.getCurTime().ToString("yyyyMMddHHmmssfff");
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.data = data;
            WebSocketSend.SendMessage(base_send);
        }

        /// <summary>
        /// 免费放行JSON
        /// </summary>
        public static void CheckouFree_JSon(CheckouFreeJSon data, string userParam)
        {
            BaseSendJSon base_send = new BaseSendJSon();
            // The function id checkouFree is spelled as shown and must match exactly on the wire.
            base_send.funcId = "checkouFree";
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            base_send.msgId = userParam + "_" + StaticHelper.getCurTime().ToString("yyyyMMddHHmmssfff");
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.data = data;
            WebSocketSend.SendMessage(base_send);
        }


        /// <summary>
        /// 注册JSON
        /// </summary>
        public static void regedit_JSon(LocalMessageJSon data, string userParam)
        {
            BaseSendJSon base_send = new BaseSendJSon();
            // A regedit reply is passed to the login form only when StaticHelper.loginIndex is 0.
            // Otherwise it is ignored.
            base_send.funcId = "regedit";
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            base_send.msgId = userParam + "_" + StaticHelper.getCurTime().ToString("yyyyMMddHHmmssfff");
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.data = data;
            WebSocketSend.SendMessage(base_send);
        }

        /// <summary>
        /// 通讯测试JSON
        /// </summary>
        public static bool linkTest_JSon(LocalMessageJSon data, string userParam)
        {
            BaseSendJSon base_send = new BaseSendJSon();
            // Unlike the other senders, this one reports a result. It goes through
            // WebSocketSend.SendMessageTmp and returns that call's bool.
            base_send.funcId = "connectionTest";
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            base_send.msgId = userParam + "_" + StaticHelper.getCurTime().ToString("yyyyMMddHHmmssfff");
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            // Only the code string is sent, not the whole LocalMessageJSon. The MAC field is not
            // transmitted here.
            base_send.data = data.code;
            return WebSocketSend.SendMessageTmp(base_send);
        }

        /// <summary>
        /// 搜索设备
        /// </summary>
        public static void searchDevice_JSon(List<UpLoadDeviceJSon> lstUpLoadDevice)
        {
            BaseSendJSon base_send = new BaseSendJSon();
            // No msgId is assigned, so the envelope keeps whatever BaseSendJSon starts with. This
            // is the only sender in the class without one. GetSearchDevice calls it with no tag.
            base_send.funcId = "searchDevice";
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.data = lstUpLoadDevice;
            WebSocketSend.SendMessage(base_send);
        }


        /// <summary>
        /// 获取通道信息JSON
        /// </summary>
        public static void GetWatchhouse_JSon(WatchhouseUploadJSon watchhouseUpload,string userParam)
        {
            BaseSendJSon base_send = new BaseSendJSon();
            // The reply to synchPavilioInfo is split on opType. edit goes to
            // SetWatchhouseEdit_JSon, del shows a message and closes the program, and an empty
            // opType goes to SetWatchhouse_JSon.
            base_send.funcId = "synchPavilioInfo";
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            base_send.msgId = userParam + "_" + StaticHelper.getCurTime().ToString("yyyyMMddHHmmssfff");
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.data = watchhouseUpload;
            WebSocketSend.SendMessage(base_send);
        }

        /// <summary>
        /// 限制进出JSON
        /// </summary>
        public static void LimitInMode_JSon(LimitInModeJSon data, string userParam)
        {
            BaseSendJSon base_send = new BaseSendJSon();
            // Sends an entry-restriction mode. The payload is the LimitInModeJSon object as passed
            // in.
            base_send.funcId = "limitInMode";
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            base_send.msgId = userParam + "_" + StaticHelper.getCurTime().ToString("yyyyMMddHHmmssfff");
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.data = data;
            WebSocketSend.SendMessage(base_send);
        }


        /// <summary>
        /// 设备状态上报
        /// </summary>
        public static void commonNotify_JSon(DeviceStateInfoJSon data, string userParam)
        {
            BaseSendJSon base_send = new BaseSendJSon();
            // Reports device state with a timestamped msgId, like the other client-initiated
            // sends.
            base_send.funcId = "commonNotify";
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            base_send.msgId = userParam + "_" + StaticHelper.getCurTime().ToString("yyyyMMddHHmmssfff");
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.data = data;
            WebSocketSend.SendMessage(base_send);
        }


        /// <summary>
        /// 设备支持功能列表
        /// </summary>
        /// <param name="res"></param>
        /// <param name="Data"></param>
        public static void deviceFunList_JSon(int res, DeviceFun data, string userParam)
        {
            BaseSendJSon base_send = new BaseSendJSon();
            // From here on, a group of senders answer server requests about devices. Each carries
            // a ret string and copies the incoming msgId unchanged, with no timestamp.
            base_send.funcId = "deviceFunList";
            // ret is the decimal text of res. This class passes 0 for success and -1 when the
            // device was not found or the call failed.
            base_send.ret = res.ToString();
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            // The msgId is the request's own id. A reply therefore carries the same msgId as the
            // request that triggered it.
            base_send.msgId = userParam;
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.data = data;
            WebSocketSend.SendMessage(base_send);
        }

        /// <summary>
        /// 设备固件信息版本
        /// </summary>
        /// <param name="res"></param>
        /// <param name="data"></param>
        public static void deviceVerInfo_JSon(int res, DevVerInfoJSon data, string userParam)
        {
            BaseSendJSon base_send = new BaseSendJSon();
            // Answers getDevVerInfo. SendDevVerInfo fills deviceIp and, on success, the three
            // version strings.
            base_send.funcId = "devVerInfo";
             base_send.ret = res.ToString();
             base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            base_send.msgId = userParam;
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.data = data;
            WebSocketSend.SendMessage(base_send);
        }

        /// <summary>
        /// 设置离线参数
        /// </summary>
        /// <param name="res"></param>
        /// <param name="data"></param>
        public static void SetOfflineParam_JSon(int res, POfflineParamJSon data, string userParam)
        {
            BaseSendJSon base_send = new BaseSendJSon();
            // Answers setOfflineParam and shares its name with the receive-side overload. Passing
            // an int as the first argument selects this sender.
            base_send.funcId = "setOfflineParam";
            base_send.ret = res.ToString();
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            base_send.msgId = userParam;
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.data = data;
            WebSocketSend.SendMessage(base_send);
        }

        /// <summary>
        /// 重设设备数据
        /// </summary>
        /// <param name="res"></param>
        /// <param name="data"></param>
        public static void ResetFactoryWithOffline_JSon(int res, DeviceResetJSon data, string userParam)
        {
            BaseSendJSon base_send = new BaseSendJSon();
            // Answers resetFactoryWithOffline. The ret passed in can be the raw return value of
            // DeviceOperation.ResetFactoryWithOffline, not only 0 or -1.
            base_send.funcId = "resetFactoryWithOffline";
            base_send.ret = res.ToString();
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            base_send.msgId = userParam;
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.data = data;
            WebSocketSend.SendMessage(base_send);
        }


        /// <summary>
        /// 设备时间设置
        /// </summary>
        /// <param name="res"></param>
        /// <param name="data"></param>
        public static void SetDateTime_JSon(int res, SynchronizationTimeJSon data, string userParam)
        {
            BaseSendJSon base_send = new BaseSendJSon();
            // Named SetDateTime, whereas the receive handler is SetDataTime_JSon. It answers
            // setDateTime with 0 only when the device was found and online.
            base_send.funcId = "setDateTime";
            base_send.ret = res.ToString();
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            base_send.msgId = userParam;
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.data = data;
            WebSocketSend.SendMessage(base_send);
        }

        /// <summary>
        /// 设备数据设置
        /// </summary>
        /// <param name="res"></param>
        /// <param name="data"></param>
        public static void SetDeviceData_JSon(int res, DeviceSetDataJSon data, string userParam)
        {
            BaseSendJSon base_send = new BaseSendJSon();
            // Answers setDeviceData with the same DeviceSetDataJSon that arrived, so the server
            // gets back the deviceIp, type and object it sent.
            base_send.funcId = "setDeviceData";
            base_send.ret = res.ToString();
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            base_send.msgId = userParam;
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.data = data;
            WebSocketSend.SendMessage(base_send);
        }

        /// <summary>
        /// 清空设备离线数据
        /// </summary>
        /// <param name="res"></param>
        /// <param name="data"></param>
        public static void ClearDeviceData_JSon(int res, DeviceSetDataJSon data, string userParam)
        {
            BaseSendJSon base_send = new BaseSendJSon();
            // The wire name clearOfflineDeviceData matches the request case of the same name in
            // DisposeResData.
            base_send.funcId = "clearOfflineDeviceData";
            base_send.ret = res.ToString();
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            base_send.msgId = userParam;
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.data = data;
            WebSocketSend.SendMessage(base_send);
        }

        /// <summary>
        /// 设备离线数据
        /// </summary>
        /// <param name="res"></param>
        /// <param name="data"></param>
        public static void OfflineDeviceData_JSon(int res, OfflineDeviceDataJSon data, string userParam)
        {
            BaseSendJSon base_send = new BaseSendJSon();
            // Carries device history as OfflineDeviceDataJSon, where _params holds records
            // separated by semicolons and built by GetOfflineDeviceData_JSon.
            base_send.funcId = "offlineDeviceData";
            base_send.ret = res.ToString();
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            base_send.msgId = userParam;
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.data = data;
            WebSocketSend.SendMessage(base_send);
        }

        /// <summary>
        /// 导入黑白名单数据
        /// </summary>
        /// <param name="res"></param>
        /// <param name="data"></param>
        public static void ImportPlateList_JSon(int res, BlackWhiltMonthPlateJSon data,string userParam)
        {
            BaseSendJSon base_send = new BaseSendJSon();
            // Here ret is assigned after msgId. The order of field assignment does not affect the
            // envelope content.
            base_send.funcId = "importPlateList";
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            base_send.msgId = userParam;
            base_send.ret = res.ToString();
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.data = data;
            WebSocketSend.SendMessage(base_send);
        }
         
        /// <summary>
        /// 添加黑白名单数据
        /// </summary>
        public static void AddPlateList_JSon(int res, BlackWhiltMonthPlateJSon data, string userParam)
        {
            BaseSendJSon base_send = new BaseSendJSon();
            // Answers addPlateList. AddPlateList_JSon sends 0 whenever the device IP was found,
            // whatever DeviceOperation.AddRecords did.
            base_send.funcId = "addPlateList";
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            base_send.msgId = userParam;
            base_send.ret = res.ToString();
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.data = data;
            WebSocketSend.SendMessage(base_send);
        }

        /// <summary>
        /// 删除黑白名单数据
        /// </summary>
        public static void DelPlateList_JSon(int res, BlackWhiltMonthPlateJSon data, string userParam)
        {
            BaseSendJSon base_send = new BaseSendJSon();
            // Answers delPlateList. The plate list sent back is the one from the request.
            base_send.funcId = "delPlateList";
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            base_send.msgId = userParam;
            base_send.ret = res.ToString();
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.data = data;
            WebSocketSend.SendMessage(base_send);
        }

        /// <summary>
        /// 入场JSON
        /// </summary>
        public static string checkinOut_JSon(CarInOutPartInfoJSon data, string userParam)
        {
            BaseSendJSon base_send = new BaseSendJSon();
            // Reports a vehicle entry or exit. The generated msgId is returned so the caller can
            // keep the exact id that went out.
            base_send.funcId = "checkinOut";
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            base_send.msgId = userParam + "_" + StaticHelper.getCurTime().ToString("yyyyMMddHHmmssfff");
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.data = data;
            WebSocketSend.SendMessage(base_send);

            // The id is read from the envelope after SendMessage, so it is the same string that
            // was transmitted.
            return base_send.msgId;
        }

        /// <summary>
        /// 保存临时图片
        /// </summary>
        public static void SaveTmpImage(CarInOutPartInfoJSon data)
        {
            // dTime names the file, while a separate time call names the folder. Files go into one
            // folder per day under SoftPath, named by hour, minute and second.
            DateTime dTime = StaticHelper.getCurTime();
            string sFileDir = StaticHelper.SoftPath + "临时截图用于对照\\" + StaticHelper.getCurTime().ToString("yyyy年MM月dd日");
            // The directory is created on first use each day. CreateDirectory also creates any
            // missing parent folders.
            if (!Directory.Exists(sFileDir))
            {
                Directory.CreateDirectory(sFileDir);
            }

            // picBase64 must be valid Base64 image data for ImageMutualBase64 to produce a Bitmap.
            System.Drawing.Bitmap bitmap = ImageMutualBase64.Base64StringToImage(data.picBase64);
            // The name has one-second resolution. File.WriteAllBytes replaces an existing file, so
            // a second image in the same second replaces the first.
            string sFile = sFileDir + "\\" + dTime.ToString("HHmmss") + ".jpg";
            
            //以JPG格式保存
            using (MemoryStream ms = new MemoryStream())
            {
                // The image is re-encoded as JPEG into memory and then written in one call,
                // whatever format the Base64 data held.
                bitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                File.WriteAllBytes(sFile, ms.ToArray());
            }

            // Releases the GDI+ resources held by the Bitmap straight away instead of waiting for
            // garbage collection.
            bitmap.Dispose();
            bitmap = null;
        }

        /// <summary>
        /// 确认放行JSON
        /// </summary>
        public static void checkinOk_JSon(CarInOutPartSureInfoJSon data, string userParam)
        {
            BaseSendJSon base_send = new BaseSendJSon();
            // Confirms an entry release with a CarInOutPartSureInfoJSon payload and a timestamped
            // msgId.
            base_send.funcId = "checkinOk";
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            base_send.msgId = userParam + "_" + StaticHelper.getCurTime().ToString("yyyyMMddHHmmssfff");
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.data = data;
            WebSocketSend.SendMessage(base_send);
        }

        /// <summary>
        /// 出场JSON
        /// </summary>
        public static void checkoutOk_JSon(CarOutPartSureInfoJSon data, string userParam)
        {
            BaseSendJSon base_send = new BaseSendJSon();
            // Confirms an exit with a CarOutPartSureInfoJSon. It uses a different payload type
            // from checkinOk.
            base_send.funcId = "checkoutOk";
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            base_send.msgId = userParam + "_" + StaticHelper.getCurTime().ToString("yyyyMMddHHmmssfff");
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.data = data;
            WebSocketSend.SendMessage(base_send);
        }

        /// <summary>
        /// 离场车辆取消
        /// </summary>
        public static void checkoutCancel_JSon(PartOutCannelJSon data, string userParam)
        {
            BaseSendJSon base_send = new BaseSendJSon();
            // Cancels a pending exit. The msgId follows the standard tag_timestamp form.
            base_send.funcId = "checkoutCancel";
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            base_send.msgId = userParam + "_" + StaticHelper.getCurTime().ToString("yyyyMMddHHmmssfff");
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.data = data;
            WebSocketSend.SendMessage(base_send);
        }

        /// <summary>
        /// 更换车辆类型JSON
        /// </summary>
        public static void ChangeCarType_JSon(ChangeCarTypeJSon data, string userParam)
        {
            BaseSendJSon base_send = new BaseSendJSon();
            // The changeCarType reply is deserialized into ChangeCarTypeReturnJSon and shown on
            // the main view whatever tag was sent.
            base_send.funcId = "changeCarType";
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            base_send.msgId = userParam + "_" + StaticHelper.getCurTime().ToString("yyyyMMddHHmmssfff");
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.data = data;
            WebSocketSend.SendMessage(base_send);
        }

        /// <summary>
        /// 广告信息发送JSON
        /// </summary>
        public static void GetViewInfo_JSon(GetViewInfoJSon data, string userParam)
        {
            BaseSendJSon base_send = new BaseSendJSon();
            // Sends getViewInfo with the GetViewInfoJSon payload as given.
            base_send.funcId = "getViewInfo";
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            base_send.msgId = userParam + "_" + StaticHelper.getCurTime().ToString("yyyyMMddHHmmssfff");
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.data = data;
            WebSocketSend.SendMessage(base_send);
        }

        /// <summary>
        /// 免费时间JSON
        /// </summary>
        public static void FreeTime_JSon(FreeTimeJSon data, string userParam)
        {
            BaseSendJSon base_send = new BaseSendJSon();
            // Sends a free-time request under funcId freeTime. DisposeResData has a freeMinutes
            // case that renames the event and operator keys and feeds TimeFreeMoneyReturm.
            base_send.funcId = "freeTime";
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            base_send.msgId = userParam + "_" + StaticHelper.getCurTime().ToString("yyyyMMddHHmmssfff");
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.data = data;
            WebSocketSend.SendMessage(base_send);
        }

        /// <summary>
        /// 搜索车牌号JSON
        /// </summary>
        public static void SearchCarNumber_JSon(SearchCarNumJSon data, string userParam)
        {
            BaseSendJSon base_send = new BaseSendJSon();
            // The searchCarNumber reply reaches the search-car control as null when the server
            // sends no data, not as an empty list.
            base_send.funcId = "searchCarNumber";
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            base_send.msgId = userParam + "_" + StaticHelper.getCurTime().ToString("yyyyMMddHHmmssfff");
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.data = data;
            WebSocketSend.SendMessage(base_send);
        }

        /// <summary>
        /// 手工免费放行
        /// </summary>
        public static void ManualCorrectFree_JSon(ManualCorrectFreeJSon data, string userParam)
        {
            BaseSendJSon base_send = new BaseSendJSon();
            // Manual free release, sent as manualCorrectFree with a timestamped msgId.
            base_send.funcId = "manualCorrectFree";
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            base_send.msgId = userParam + "_" + StaticHelper.getCurTime().ToString("yyyyMMddHHmmssfff");
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.data = data;
            WebSocketSend.SendMessage(base_send);
        }

        /// <summary>
        /// 手工修正收费
        /// </summary>
        public static void ManualCorrectCharge_JSon(ManualCorrectChargeJSon data, string userParam)
        {
            BaseSendJSon base_send = new BaseSendJSon();
            // Manual charge correction, sent as manualCorrectCharge.
            base_send.funcId = "manualCorrectCharge";
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            base_send.msgId = userParam + "_" + StaticHelper.getCurTime().ToString("yyyyMMddHHmmssfff");
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.data = data;
            WebSocketSend.SendMessage(base_send);
        }

        /// <summary>
        /// 手工修正
        /// </summary>
        public static string ManualCorrect_JSon(ManualCorrectJSon data, string userParam)
        {
            BaseSendJSon base_send = new BaseSendJSon();
            // The general manual correction. Like checkinOut_JSon, it returns the generated msgId.
            base_send.funcId = "manualCorrect";
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            base_send.msgId = userParam + "_" + StaticHelper.getCurTime().ToString("yyyyMMddHHmmssfff");
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.data = data;
            WebSocketSend.SendMessage(base_send);
            return base_send.msgId;
        }

        /// <summary>
        /// 发送微信JSON
        /// </summary>
        public static void IsWechatPay_JSon(SendWeixinJSon data, string userParam)
        {
            BaseSendJSon base_send = new BaseSendJSon();
            // The isWechatPay reply passes ret through int.Parse into MoneyState. A non-numeric
            // ret throws inside InWeiXinRet_JSon's own catch.
            base_send.funcId = "isWechatPay";
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            base_send.msgId = userParam + "_" + StaticHelper.getCurTime().ToString("yyyyMMddHHmmssfff");
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.data = data;
            WebSocketSend.SendMessage(base_send);
        }

        /// <summary>
        /// 登录验证JSON
        /// </summary>
        public static void LoginVerification_JSon(WatchhouseLoginInfoJSon data,string userParam)
        {
            BaseSendJSon base_send = new BaseSendJSon();
            // The loginVerification reply treats ret 1 as success and anything else as a
            // wrong-credentials message on the change-manager control.
            base_send.funcId = "loginVerification";
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            base_send.msgId = userParam + "_" + StaticHelper.getCurTime().ToString("yyyyMMddHHmmssfff");
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.data = data;
            WebSocketSend.SendMessage(base_send);
        }

        /// <summary>
        /// 发送交接班登录信息
        /// </summary>
        public static void csLogin_JSon(WatchhouseLoginInfoJSon data, string userParam)
        {
            BaseSendJSon base_send = new BaseSendJSon();
            // The csLogin reply is routed by tag. FrmLogin goes to the login form and
            // UCChangeManager to the change-manager control.
            base_send.funcId = "csLogin";
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            base_send.msgId = userParam + "_" + StaticHelper.getCurTime().ToString("yyyyMMddHHmmssfff");
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.data = data;
            WebSocketSend.SendMessage(base_send);
        }

        /// <summary>
        /// 发送注销登录信息
        /// </summary>
        public static void csLogout_JSon(WatchhouseLoginInfoJSon data, string userParam)
        {
            BaseSendJSon base_send = new BaseSendJSon();
            // Logout uses the same WatchhouseLoginInfoJSon shape as the two login senders.
            base_send.funcId = "csLogout";
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            base_send.msgId = userParam + "_" + StaticHelper.getCurTime().ToString("yyyyMMddHHmmssfff");
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.data = data;
            WebSocketSend.SendMessage(base_send);
        }

        /// <summary>
        /// 获得图片
        /// </summary>
        public static void getPhotoData_JSon(string path, string userParam)
        {
            BaseSendJSon base_send = new BaseSendJSon();
            // The payload is a bare path string, not an object.
            base_send.funcId = "getPhotoData";
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            // userParam is used as the msgId without a timestamp. GetImageInfo_JSon still cuts at
            // the last underscore, so a tag such as UCInOutImage_42 routes as UCInOutImage, and a
            // tag without an underscore routes as itself.
            base_send.msgId = userParam;
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.data = path;
            WebSocketSend.SendMessage(base_send);
        }

        /// <summary>
        /// 获得出入记录
        /// </summary>
        public static void getEntryAndExitDetails_JSon(GetEntryAndExitDetailsJSon data, string userParam)
        {
            BaseSendJSon base_send = new BaseSendJSon();
            // Requests entry and exit details. The reply entryAndExitDetails goes to the in/out
            // note control whatever tag was sent.
            base_send.funcId = "getEntryAndExitDetails";
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            base_send.msgId = userParam + "_" + StaticHelper.getCurTime().ToString("yyyyMMddHHmmssfff");
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.data = data;
            WebSocketSend.SendMessage(base_send);
        }


        /// <summary>
        /// 获得离线记录
        /// </summary>
        public static void getOnRecordCallback_JSon(OffLineDataJSon data, string userParam)
        {
            BaseSendJSon base_send = new BaseSendJSon();
            // Sends offline data under funcId onRecordCallback with a timestamped msgId.
            base_send.funcId = "onRecordCallback";
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            base_send.msgId = userParam + "_" + StaticHelper.getCurTime().ToString("yyyyMMddHHmmssfff");
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.data = data;
            WebSocketSend.SendMessage(base_send);
        }

        /// <summary>
        /// 获得离线参数
        /// </summary>
        /// <param name="ret"></param>
        /// <param name="data"></param>
        /// <param name="userParam"></param>
        public static void GetOfflineParam_JSon(int ret, POfflineParamJSon data, string userParam)
        {
            BaseSendJSon base_send = new BaseSendJSon();
            // The request arrives as getOfflineParam, while the answer goes out as offlineParam.
            // ReadOfflineParam_JSon supplies ret and the filled parameters.
            base_send.funcId = "offlineParam";
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            base_send.msgId = userParam;
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.ret = ret.ToString();
            base_send.data = data;
            WebSocketSend.SendMessage(base_send);
        }

        /// <summary>
        /// 获取黑白名单照片
        /// </summary>
        /// <param name="ret"></param>
        /// <param name="blackWhiltMonthPlate"></param>
        /// <param name="userParam"></param>
        public static void ExportPlateList_JSon(int ret, BlackWhiltMonthPlateSendJSon data,string userParam)
        {
            BaseSendJSon base_send = new BaseSendJSon();
            // Answers getOfflinePlateList under the name offlinePlateList. The payload holds the
            // plate array and its count.
            base_send.funcId = "offlinePlateList";
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            base_send.msgId = userParam;
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.ret = ret.ToString();
            base_send.data = data;
            WebSocketSend.SendMessage(base_send);
        }

        /// <summary>
        /// 获取设备数据
        /// </summary>
        /// <param name="ret"></param>
        /// <param name="blackWhiltMonthPlate"></param>
        /// <param name="userParam"></param>
        public static void GetDeviceData_JSon(int ret, SendDeviceDataJSon data, string userParam)
        {
            BaseSendJSon base_send = new BaseSendJSon();
            // The single-item overload. The list overload below sends under the same funcId
            // deviceData.
            base_send.funcId = "deviceData";
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            base_send.msgId = userParam;
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.ret = ret.ToString();
            base_send.data = data;
            WebSocketSend.SendMessage(base_send);
        }

        /// <summary>
        /// 获取设备数据
        /// </summary>
        /// <param name="ret"></param>
        /// <param name="blackWhiltMonthPlate"></param>
        /// <param name="userParam"></param>
        public static void GetDeviceData_JSon(int ret, List<SendDeviceDataJSon> data, string userParam)
        {
            BaseSendJSon base_send = new BaseSendJSon();
            // Used by ReadDeviceData_JSon, which always sends two entries, the temporary-car rule
            // and then the general rule, or an empty list with ret -1.
            base_send.funcId = "deviceData";
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            base_send.msgId = userParam;
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.ret = ret.ToString();
            base_send.data = data;
            WebSocketSend.SendMessage(base_send);
        }

        /// <summary>
        /// 获取数据的个数
        /// </summary>
        /// <param name="ret"></param>
        /// <param name="blackWhiltMonthPlate"></param>
        /// <param name="userParam"></param>
        public static void GetDeviceDataCount_JSon(int ret, SendDeviceDataJSon data, string userParam)
        {
            BaseSendJSon base_send = new BaseSendJSon();
            // Answers getDeviceDataCount under the name deviceDataCount.
            base_send.funcId = "deviceDataCount";
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            base_send.msgId = userParam;
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.ret = ret.ToString();
            // Only the count goes on the wire. The deviceIp and type set on the object are not
            // sent.
            base_send.data = data.count;
            WebSocketSend.SendMessage(base_send);
        }

        /// <summary>
        /// 获取服务器时间
        /// </summary>
        /// <param name="ret"></param>
        /// <param name="blackWhiltMonthPlate"></param>
        /// <param name="userParam"></param>
        public static void GetSystemTime_JSon(int ret, string userParam)
        {
            BaseSendJSon base_send = new BaseSendJSon();
            // Sends getSystemTime with the supplied ret and the caller's msgId as is.
            base_send.funcId = "getSystemTime";
            base_send.channelId = LocalMessageHelper.GetClientLocalIPv4Address();
            base_send.msgId = userParam;
            base_send.ver = RegeditSetting.Get_RegeditVer();
            base_send.key = RegeditSetting.Get_RegeditKey();
            base_send.ret = ret.ToString();
            // The payload is an empty string, so ret and msgId are the only values the caller
            // supplies.
            base_send.data = "";
            WebSocketSend.SendMessage(base_send);
        }

        /// <summary>
        /// 处理接收发过来的数据
        /// </summary>
        /// <param name="rec"></param>
        public static void DisposeResData(BaseReceiveJSon rec)
        {
            // Any exception from parsing, deserialization or a missing form is logged and uploaded
            // by the catch below. An unrecognised funcId falls to the default branch and is
            // ignored.
            try
            {
                switch (rec.funcId)
                {
                    case "modifyPassWord":
                        // Only the exact string "1" counts as success. Any other ret, including
                        // null, becomes false.
                        bool res = rec.ret == "1" ? true : false;
                        receivePasswordEdit_JSon(res,rec.msgId);
                        break;
                    case "changeCarType":
                        // The data field is turned back into text with ToString and parsed again
                        // into the target type. Most cases below follow this pattern.
                        ChangeCarTypeReturnJSon changeCarTypeReturn = FilesHelper.JsonHelper.DeserializeJsonToObject<ChangeCarTypeReturnJSon>(rec.data.ToString());
                        changeCarTypeReturn_JSon(changeCarTypeReturn, rec.msgId);
                        break;
                    case "freeMinutes":
                        string freeTJson = rec.data.ToString();
                        // event and operator are C# keywords, so the model names these properties
                        // _event and _operator. The keys are renamed textually first: {"event":1}
                        // becomes {"_event":1}. A quoted string value equal to event would be
                        // renamed too.
                        freeTJson = freeTJson.Replace("\"event\"", "\"_event\"").Replace("\"operator\"", "\"_operator\"");
                        FreeTimeReturnJSon freeTimeReturn = FilesHelper.JsonHelper.DeserializeJsonToObject<FreeTimeReturnJSon>(freeTJson);
                        freeTimeReturn_JSon(freeTimeReturn,rec.msgId);
                        break;
                    case "regedit":
                        // int.Parse throws on an empty or non-numeric ret, and the outer catch
                        // then logs it.
                        int reg = int.Parse(rec.ret);
                        regedit_JSon(reg,rec,rec.msgId);
                        break;
                    case "connectionTest":
                        // The parsed ret is passed to the upload-manage form together with the
                        // data text. The main form is marked as linked whatever the ret value was.
                        int connectionTest = int.Parse(rec.ret);

                        // Each form is checked separately, so the message can reach both forms,
                        // either one, or neither.
                        if (StaticHelper.frmUpLoadManage != null)
                        {
                            StaticHelper.frmUpLoadManage.regiditSuccess(connectionTest,rec.data.ToString());
                        }

                        if (StaticHelper.m_FrmMain != null)
                        {
                            // Setting isServerLink does not depend on ret. Any connectionTest
                            // reply counts as a live link.
                            StaticHelper.m_FrmMain.isServerLink = true;

                            Console.WriteLine("重新刷新时间");
                        }
                        break;
                    case "searchDevice":
                        // GetSearchDevice runs on this thread and sleeps three seconds. Message
                        // handling on this path pauses for that time.
                        GetSearchDevice();
                        break;
                    case "synchPavilioInfo":
                        // opType chooses among three actions. Any value other than edit, del or
                        // the empty string is ignored.
                        ReceiveSettingMessageJSon receiveSettingMessage = FilesHelper.JsonHelper.DeserializeJsonToObject<ReceiveSettingMessageJSon>(rec.data.ToString());
                        
                        switch(receiveSettingMessage.opType)
                        {
                        case "edit":
                                // The edit case hands the setting to the login form through
                                // SetWatchhouseEdit_JSon, which acts only while loginIndex is 0.
                                SetWatchhouseEdit_JSon(receiveSettingMessage,rec.msgId);
                                break;
                        // The message is shown first, on the main form if it exists and otherwise
                        // on the login form, and then the program is closed.
                        case"del":
                                if(StaticHelper.m_FrmMain==null)
                                {
                                    // When neither form exists, no message is shown, but the close
                                    // still follows.
                                    if(StaticHelper.m_FrmLogin!=null)
                                    {
                                        //前台消息提示
                                        StaticHelper.m_FrmLogin.ucMessage.SetMessageInfo(receiveSettingMessage.opMsg, false);
                                    }
                                }
                                else
                                {
                                    // The second argument false is passed to the main form's
                                    // message display. The same value is used for the login form
                                    // above.
                                    StaticHelper.m_FrmMain.OpenMessageInfo(receiveSettingMessage.opMsg, false);
                                }

                                // Soft_Close(true) runs after the message call in both branches,
                                // so the close is the last step of the del case.
                                StaticHelper.Soft_Close(true);

                                break;
                        case "":
                                // An empty opType goes to SetWatchhouse_JSon, which forwards to
                                // the login form only while loginIndex is 0.
                                SetWatchhouse_JSon(receiveSettingMessage,rec.msgId);
                                break;
                        }
                        
                        break;
                    // This case updates the shared watchhouse in place instead of replacing the
                    // object.
                    case "pavilioInfo":
                        ReceiveSettingManageJSon receiveSettingManage = FilesHelper.JsonHelper.DeserializeJsonToObject<ReceiveSettingManageJSon>(rec.data.ToString());
                        switch (receiveSettingManage.opType)
                        {
                            case "edit":
                                StaticHelper.m_Watchhouse.m_ID = receiveSettingManage.pavilioId;
                                StaticHelper.m_Watchhouse.m_Name = receiveSettingManage.pavilioName;
                                // The three flags go through int.Parse. If one fails, fields
                                // assigned before it keep their new values and the rest keep the
                                // old ones.
                                StaticHelper.m_Watchhouse.m_TempCarFree = int.Parse(receiveSettingManage.tempCarFree);
                                StaticHelper.m_Watchhouse.m_Replacement = int.Parse(receiveSettingManage.replacement);
                                StaticHelper.m_Watchhouse.m_ManualRelease = int.Parse(receiveSettingManage.manualRelease);
                                StaticHelper.m_Watchhouse.m_ParkingAreaId = receiveSettingManage.parkingAreaId;
                                StaticHelper.m_Watchhouse.m_ParkingAreaName = receiveSettingManage.parkingAreaName;
                                break;
                            case "del":
                                // Deletion takes no action on this path.
                                break;
                        }
                        break;
                    case "paramsSetting":
                        DownloadSettingInfoJSon downloadSettingInfo = FilesHelper.JsonHelper.DeserializeJsonToObject<DownloadSettingInfoJSon>(rec.data.ToString());
                        // countryCode is stored before the full settings are applied. It stays set
                        // even if paramsSetting_JSon later fails part way.
                        StaticHelper.m_DownCode = downloadSettingInfo.countryCode;
                        paramsSetting_JSon(downloadSettingInfo,rec.msgId);
                        break;
                    case "allCarTypeInfo":
                        // The full car-type list replaces both cached lists inside
                        // carTypeSetting_JSon.
                        List<CarTypeJSon> carTypes = FilesHelper.JsonHelper.DeserializeJsonToList<CarTypeJSon>(rec.data.ToString());
                        carTypeSetting_JSon(carTypes,rec.msgId);
                        break;
                    case "carTypeInfo":
                        CarTypeManageJSon carTypeManage = FilesHelper.JsonHelper.DeserializeJsonToObject<CarTypeManageJSon>(rec.data.ToString());
                        switch (carTypeManage.opType)
                        {
                            // An added type always goes into m_AllCarTypes. It goes into
                            // m_CarTypes only when carType is 1. The in/out note control then
                            // reloads its types.
                            case "add":
                                CarTypeVO carType = new CarTypeVO();
                                carType.m_ID = carTypeManage.carTypeId;
                                carType.m_Name = carTypeManage.carTypeName;
                                // For example, carType 1 adds to both lists, while carType 0 adds
                                // only to the full list.
                                if (carTypeManage.carType == 1)
                                {
                                    StaticHelper.m_CarTypes.Add(carType);
                                }
                                StaticHelper.m_AllCarTypes.Add(carType);
                                if ((StaticHelper.m_FrmMain != null) && (StaticHelper.m_FrmMain.ucInOutNoteManage != null))
                                {
                                    StaticHelper.m_FrmMain.ucInOutNoteManage.CarTypeLoad();
                                }
                                break;
                            // Only the first entry with a matching id is removed from each list. A
                            // duplicate id would leave a second copy in place.
                            case "del":
                                if (StaticHelper.m_CarTypes != null)
                                {
                                    for (int i = 0; i < StaticHelper.m_CarTypes.Count; i++)
                                    {
                                        if (StaticHelper.m_CarTypes[i].m_ID.Equals(carTypeManage.carTypeId))
                                        {
                                            StaticHelper.m_CarTypes.RemoveAt(i);
                                            break;
                                        }
                                    }
                                }

                                if (StaticHelper.m_AllCarTypes != null)
                                {
                                    for (int i = 0; i < StaticHelper.m_AllCarTypes.Count; i++)
                                    {
                                        if (StaticHelper.m_AllCarTypes[i].m_ID.Equals(carTypeManage.carTypeId))
                                        {
                                            StaticHelper.m_AllCarTypes.RemoveAt(i);
                                            break;
                                        }
                                    }
                                    // The reload sits inside the m_AllCarTypes null check, so it
                                    // runs only when that list exists.
                                    if ((StaticHelper.m_FrmMain != null) && (StaticHelper.m_FrmMain.ucInOutNoteManage != null))
                                    {
                                        StaticHelper.m_FrmMain.ucInOutNoteManage.CarTypeLoad();
                                    }
                                }
                                break;
                        }
                        break;
                    case "discountInfo":
                        // The full discount list replaces StaticHelper.m_LstDiscount through
                        // Discount_JSon.
                        List<DiscountInfoJSon> data = FilesHelper.JsonHelper.DeserializeJsonToList<DiscountInfoJSon>(rec.data.ToString());
                        Discount_JSon(data, rec.msgId);
                        break;
                    case "shopInfo":
                        DiscountInfoManageJSon shopInfoManage = FilesHelper.JsonHelper.DeserializeJsonToObject<DiscountInfoManageJSon>(rec.data.ToString());

                        // return leaves DisposeResData entirely, so no view refresh follows for an
                        // empty payload.
                        if (shopInfoManage == null) return;

                        switch (shopInfoManage.opType)
                        {
                            case "add":
                                DiscountInfoJSon info = new DiscountInfoJSon();
                                info.shopId = shopInfoManage.shopId;
                                info.shopName = shopInfoManage.shopName;
                                // The shop's discount entries are copied into the new object's own
                                // discount list.
                                info.discount.AddRange(shopInfoManage.discount);
                                StaticHelper.m_LstDiscount.Add(info);
                                break;
                            case "del":
                                if (StaticHelper.m_LstDiscount != null)
                                {
                                    for (int i = 0; i < StaticHelper.m_LstDiscount.Count; i++)
                                    {
                                        // The first shop with a matching shopId is removed. Later
                                        // duplicates stay.
                                        if (StaticHelper.m_LstDiscount[i].shopId.Equals(shopInfoManage.shopId))
                                        {
                                            StaticHelper.m_LstDiscount.RemoveAt(i);
                                            break;
                                        }
                                    }
                                }
                                break;
                        }

                        // The main view reloads shop discounts after add, delete and any unmatched
                        // opType. This needs m_FrmMain to exist.
                        StaticHelper.m_FrmMain.ucMainView.LoadShopDiscount();
                        break;
                    case "channelInfo":
                        // The device result is deserialized and passed on, and ResultDevice_JSon
                        // shows a fixed notice text.
                        ResultDeviceJSon resultDevice = FilesHelper.JsonHelper.DeserializeJsonToObject<ResultDeviceJSon>(rec.data.ToString());
                        ResultDevice_JSon(resultDevice, rec.msgId);
                        break;
                    case "releaseInfo":
                        ReleaseReasonManageJSon releaseReasonManage = FilesHelper.JsonHelper.DeserializeJsonToObject<ReleaseReasonManageJSon>(rec.data.ToString());
                        // Release reasons are kept in m_HandMessages and matched by id. del
                        // removes the first match, add appends, and edit renames the first match.
                        switch (releaseReasonManage.opType)
                        {
                            case "del":
                                if (StaticHelper.m_HandMessages != null)
                                {
                                    for (int i = 0; i < StaticHelper.m_HandMessages.Count; i++)
                                    {
                                        if (StaticHelper.m_HandMessages[i].m_ID.Equals(releaseReasonManage.id))
                                        {
                                            StaticHelper.m_HandMessages.RemoveAt(i);
                                            break;
                                        }
                                    }
                                }
                                break;
                            case "add":
                                HandMessageVO hand = new HandMessageVO();
                                hand.m_ID = releaseReasonManage.id;
                                hand.m_Name = releaseReasonManage.value;
                                // add does not check for an existing id, so a repeated add creates
                                // a duplicate entry.
                                StaticHelper.m_HandMessages.Add(hand);
                                break;
                            case "edit":
                                if (StaticHelper.m_HandMessages != null)
                                {
                                    for (int i = 0; i < StaticHelper.m_HandMessages.Count; i++)
                                    {
                                        if (StaticHelper.m_HandMessages[i].m_ID.Equals(releaseReasonManage.id))
                                        {
                                            StaticHelper.m_HandMessages[i].m_Name = releaseReasonManage.value;
                                            break;
                                        }
                                    }
                                }
                                break;
                        }

                        // The manual-release control refreshes its descriptions after every
                        // releaseInfo message, whatever opType was.
                        StaticHelper.m_FrmMain.ucMainView.ucManualWorkThrough.SetDesc();
                        break;
                    case "parkingLot":
                        // The raw data text is passed on, and ParkingLotArea_JSon deserializes it
                        // itself.
                        ParkingLotArea_JSon(rec.data.ToString());
                        break;
                    case "setOfflineParam":
                        // params is a C# keyword, so the model uses _params. The Replace has no
                        // quotes around the word, so any occurrence of params in the text is
                        // renamed, keys and values alike.
                        string str1 = rec.data.ToString().Replace("params", "_params");
                        POfflineParamJSon offlineParam = FilesHelper.JsonHelper.DeserializeJsonToObject<POfflineParamJSon>(str1);
                        // The two-argument overload is the receive handler. It applies the
                        // parameters to the device and sends the reply.
                        SetOfflineParam_JSon(offlineParam,rec.msgId);
                        break;
                    case "resetFactoryWithOffline":
                        DeviceResetJSon reset = FilesHelper.JsonHelper.DeserializeJsonToObject<DeviceResetJSon>(rec.data.ToString());
                        ResetFactoryWithOffline_JSon(reset,rec.msgId);
                        break;
                    case "setDateTime":
                        SynchronizationTimeJSon synchronizationTime = FilesHelper.JsonHelper.DeserializeJsonToObject<SynchronizationTimeJSon>(rec.data.ToString());
                        // The handler is named SetDataTime_JSon, and the sender it replies through
                        // is named SetDateTime_JSon.
                        SetDataTime_JSon(synchronizationTime,rec.msgId);
                        break;
                    case "setDeviceData":
                        DeviceSetDataJSon deviceSetData = FilesHelper.JsonHelper.DeserializeJsonToObject<DeviceSetDataJSon>(rec.data.ToString());
                        SetDeviceData_JSon(deviceSetData,rec.msgId);
                        break;
                    case "clearOfflineDeviceData":
                        DeviceSetDataJSon deviceClearData = FilesHelper.JsonHelper.DeserializeJsonToObject<DeviceSetDataJSon>(rec.data.ToString());
                        ClearDeviceData_JSon(deviceClearData,rec.msgId);
                        break;
                    case "getOfflineDeviceData":
                        GetOfflineDeviceDataJSon offlineDeviceData = FilesHelper.JsonHelper.DeserializeJsonToObject<GetOfflineDeviceDataJSon>(rec.data.ToString());
                        GetOfflineDeviceData_JSon(offlineDeviceData, rec.msgId);
                        break;
                    case "onSiteVehicle":
                        // The list starts empty, so a message with null data still reaches the
                        // view as an empty list instead of null.
                        List<PartInNoteJSon> partInNote = new List<PartInNoteJSon>();
                        if (rec.data != null)
                        {
                            partInNote = FilesHelper.JsonHelper.DeserializeJsonToList<PartInNoteJSon>(rec.data.ToString());
                        }
                        PartInNote_JSon(partInNote,rec.msgId);
                        break;
                    case "checkoutData":
                        List<PartOutNoteJSon> partOutNote = new List<PartOutNoteJSon>();
                        if (rec.data != null)
                        {
                            string tmp = rec.data.ToString();
                            // Exit records carry an event key, which is renamed to _event for the
                            // same keyword reason as above.
                            tmp = tmp.Replace("\"event\"", "\"_event\"");
                            partOutNote = FilesHelper.JsonHelper.DeserializeJsonToList<PartOutNoteJSon>(tmp);
                        }
                        PartOutNote_JSon(partOutNote,rec.msgId);
                        break;
                    case "pagerOnSiteVehicle":
                        // A default PartInHeadNoteJSon is passed on when data is null, so the view
                        // always receives an object.
                        PartInHeadNoteJSon partInPagingNote = new PartInHeadNoteJSon();
                        if (rec.data != null)
                        {
                            partInPagingNote = FilesHelper.JsonHelper.DeserializeJsonToObject<PartInHeadNoteJSon>(rec.data.ToString());
                        }
                        PartInPagingNote_JSon(partInPagingNote,rec.msgId);
                        break;
                    case "pagerCheckoutData":
                        PartOutHeadNoteJSon partOutPagingNote = new PartOutHeadNoteJSon();
                        if (rec.data != null)
                        {
                            string tmp = rec.data.ToString();
                            tmp = tmp.Replace("\"event\"", "\"_event\"");
                            partOutPagingNote = FilesHelper.JsonHelper.DeserializeJsonToObject<PartOutHeadNoteJSon>(tmp);
                        }
                        PartOutPagingNote_JSon(partOutPagingNote,rec.msgId);
                        break;
                    case "voiceDisplay":
                        DownLoadInSoundViewInfoJSon downLoadInSoundViewInfo = FilesHelper.JsonHelper.DeserializeJsonToObject<DownLoadInSoundViewInfoJSon>(rec.data.ToString());
                        voiceDisplay_JSon(downLoadInSoundViewInfo,rec.msgId);
                        break;
                    case "CSInfo":
                        DownLoadInPartInfoJSon downLoadInPartInfo = FilesHelper.JsonHelper.DeserializeJsonToObject<DownLoadInPartInfoJSon>(rec.data.ToString());
                        CSInfo_JSon(downLoadInPartInfo, rec.msgId);
                        break;
                    case "isWechatPay":
                        InWeiXinRet_JSon(rec.ret, rec.msgId);
                        break;
                    case "openChannelGate":
                        DownLoadInOpenDoorInfoJSon downLoadInOpenDoorInfo = FilesHelper.JsonHelper.DeserializeJsonToObject<DownLoadInOpenDoorInfoJSon>(rec.data.ToString());
                        OpenChannelGate_JSon(downLoadInOpenDoorInfo,rec.msgId);
                        break;
                    case "searchCarNumber":
                        // Here the list starts as null. With no data the search control receives
                        // null, not an empty list.
                        List<SearchCarNumReturnJSon> lstSearchCarNumReturn = null;
                        if (rec.data != null)
                        {
                            lstSearchCarNumReturn = FilesHelper.JsonHelper.DeserializeJsonToList<SearchCarNumReturnJSon>(rec.data.ToString());
                        }
                        SearchCarNumReturn_JSon(lstSearchCarNumReturn, rec.msgId);
                        break;
                    case "deviceEdit":
                        DeviceEditJSon deviceEdit = FilesHelper.JsonHelper.DeserializeJsonToObject<DeviceEditJSon>(rec.data.ToString());
                        DeviceEdit_JSon(deviceEdit,rec.msgId);
                        break;
                    case "channelEdit":
                        // channelEdit is accepted and needs no action here.
                        break;
                    case "loginVerification":
                        int verifyRet = int.Parse(rec.ret);

                        // 1 means verified, and the change-manager control continues the login.
                        // Any other value shows the localized chanageWorkIsWrong text.
                        if (verifyRet == 1)
                        {
                            StaticHelper.m_FrmMain.ucChangeManager.loginVerification();
                        }
                        else
                        {
                            StaticHelper.m_FrmMain.ucChangeManager.LoginMessage(StaticHelper.GetText("chanageWorkIsWrong"));
                        }
                        break;
                    case "csLogin":
                        // ret is parsed before data is deserialized, so a non-numeric ret stops
                        // the case before any routing.
                        int loginRet = int.Parse(rec.ret);
                        WatchhouseLoginReturnJSon watchhouseLoginReturn = FilesHelper.JsonHelper.DeserializeJsonToObject<WatchhouseLoginReturnJSon>(rec.data.ToString());
                        recLogin_JSon(loginRet, watchhouseLoginReturn,rec.msgId);
                        break;
                    case "importPlateList":
                        // Import, add and delete all deserialize into BlackWhiltMonthPlateJSon and
                        // differ only in the handler they call.
                        BlackWhiltMonthPlateJSon importPlateList = FilesHelper.JsonHelper.DeserializeJsonToObject<BlackWhiltMonthPlateJSon>(rec.data.ToString());
                        ImportPlateList_JSon(importPlateList,rec.msgId);
                        break;
                    case "addPlateList":
                        BlackWhiltMonthPlateJSon addPlateList = FilesHelper.JsonHelper.DeserializeJsonToObject<BlackWhiltMonthPlateJSon>(rec.data.ToString());
                        AddPlateList_JSon(addPlateList,rec.msgId);
                        break;
                    case "delPlateList":
                        BlackWhiltMonthPlateJSon delPlateList = FilesHelper.JsonHelper.DeserializeJsonToObject<BlackWhiltMonthPlateJSon>(rec.data.ToString());
                        DelPlateList_JSon(delPlateList,rec.msgId);
                        break;
                    case "changeShift":
                        ChangeShiftJSon changeShift = FilesHelper.JsonHelper.DeserializeJsonToObject<ChangeShiftJSon>(rec.data.ToString());
                        ChangeShift_JSon(changeShift,rec.msgId);
                        break;

                    case "photoData":
                        // A photoData message without data ends processing with no reply and no
                        // view update.
                        if (rec.data == null)
                        {
                            return;
                        }

                        if (rec.data == null)
                        {
                            return;
                        }
                        // The photo payload is copied into GetImageInfoJSon along with the
                        // request's msgId, so the receiving view can match the image to the record
                        // it asked for.
                        ImageInfoJSon ImageInfo = FilesHelper.JsonHelper.DeserializeJsonToObject<ImageInfoJSon>(rec.data.ToString());
                        GetImageInfoJSon getImageInfo = new GetImageInfoJSon();
                        getImageInfo.msgId = rec.msgId;
                        getImageInfo.imageBase64 = ImageInfo.photoData;
                        getImageInfo.msg = ImageInfo.photoDataMsg;
                        GetImageInfo_JSon(getImageInfo,rec.msgId);
                        break;
                    case "entryAndExitDetails":
                        EntryAndExitDetailsJSon entryAndExitDetailsJSon = FilesHelper.JsonHelper.DeserializeJsonToObject<EntryAndExitDetailsJSon>(rec.data.ToString());
                        EntryAndExitDetails_JSon(entryAndExitDetailsJSon,rec.msgId);
                        break;
                    case "getOfflineParam":
                        // The payload here is a bare device IP string, not a JSON object.
                        string offlineParamDevIP=rec.data.ToString();
                        ReadOfflineParam_JSon(offlineParamDevIP,rec.msgId);
                        break;
                    case "getOfflinePlateList":
                        BlackWhiltMonthPlateSendJSon blackWhiltMonthPlate = FilesHelper.JsonHelper.DeserializeJsonToObject<BlackWhiltMonthPlateSendJSon>(rec.data.ToString());
                        ReadOfflinePlateList_JSon(blackWhiltMonthPlate,rec.msgId);
                        break;
                    case "getDeviceData":
                        DeviceDataJSon deviceData = FilesHelper.JsonHelper.DeserializeJsonToObject<DeviceDataJSon>(rec.data.ToString());
                        ReadDeviceData_JSon(deviceData,rec.msgId);
                        break;
                    case "getDeviceDataCount":
                        DeviceDataJSon deviceDataCount = FilesHelper.JsonHelper.DeserializeJsonToObject<DeviceDataJSon>(rec.data.ToString());
                        ReadDeviceDataCount_JSon(deviceDataCount,rec.msgId);
                        break;
                    case "systemTime":
                        // long.Parse throws on a non-numeric payload. The value is turned into a
                        // DateTime by StaticHelper.JavaToCSharpTime.
                        long sysTime = long.Parse(rec.data.ToString());//将时间戳变成时间
                        DateTime time=StaticHelper.JavaToCSharpTime(sysTime);
                         //每次收到服务器时间，自动同步本地时间
                        StaticHelper.SyncServerTime(time);
                        break;
                    case "onRecordCallback":
                        break;
                    case "getDeviceFunList":
                        // The device IP arrives as plain text and is matched against szIP in
                        // SendDeviceFun.
                        string DevIP = rec.data.ToString();
                        SendDeviceFun(DevIP,rec.msgId);
                        break;
                    case "getDevVerInfo":
                        string DevIP2 = rec.data.ToString();
                        SendDevVerInfo(DevIP2, rec.msgId);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // The log entry takes the class and method names by reflection. The upload that
                // follows goes through ExceNoteUpLoad_JSon with the class name as tag.
                NoteOperation.WriteNote("异常", "回传数据：" + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                ExceNoteUpLoad_JSon(new ExceptionNoteVO("回传数据:" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

       
        #region 接收数据处理
        /// <summary>
        /// 读取离线参数
        /// </summary>
        /// <param name="Data"></param>
        private static void ReadOfflineParam_JSon(string devIP, string userParam)
        {
            // Reads a device's stored offline parameters and answers with ret 0 and the values, or
            // ret -1 with only deviceIp set.
            try
            {
                POfflineParamJSon offlineParam = new POfflineParamJSon();
                offlineParam.deviceIp = devIP;

                // A null device list skips the search and leads straight to the -1 reply.
                if (StaticHelper.m_Devices != null)
                {
                    int Count = StaticHelper.m_Devices.Count;
                    for (int i = 0; i < Count; i++)
                    {
                        // Devices are matched by exact, case-sensitive IP string comparison. The
                        // first match wins.
                        if (StaticHelper.m_Devices[i].m_Device.szIP.Equals(devIP))
                        {
                            LoginDeviceVO dev = StaticHelper.m_Devices[i];
                            POfflineParam pOfflineParam=new POfflineParam();
                            // The SDK fills the struct passed by ref. The fields are then copied
                            // one by one into the JSON model.
                            DeviceOperation.GetOfflineParam(dev, ref pOfflineParam);

                            offlineParam._params.ServerIP= pOfflineParam.sServerIP;
                            offlineParam._params.ServerPort = pOfflineParam.nServerPort;
                            // ParkID travels as text in the JSON model but is numeric in the
                            // device struct.
                            offlineParam._params.ParkID = pOfflineParam.nParkID.ToString();
                            offlineParam._params.RecordIsCover = pOfflineParam.nRecordIsCover;
                            offlineParam._params.ParkInOutFlag = pOfflineParam.nParkInOutFlag;
                            offlineParam._params.MonthcarAlarmDays = pOfflineParam.nMonthcarAlarmDays;
                            offlineParam._params.RecognitionAccuracy = pOfflineParam.nRecognitionAccuracy;
                            offlineParam._params.RecordMatchAccuracy = pOfflineParam.nRecordMatchAccuracy;
                            offlineParam._params.MonthCarToTempcarFlag = pOfflineParam.nMonthCarToTempcarFlag;
                            offlineParam._params.MonthCarOpenType = pOfflineParam.nMonthCarOpenType;
                            offlineParam._params.TempCarOpenType = pOfflineParam.nTempCarOpenType;
                            offlineParam._params.MinCharge = pOfflineParam.fMinCharge;
                            offlineParam._params.TempCarForbiddenFlag = pOfflineParam.nTempCarEnterFlag;
                            offlineParam._params.SyncTimeFromMaster = pOfflineParam.nSyncTimeFromMaster;
                            offlineParam._params.OnlineFlag = pOfflineParam.nOnlineFlag;
                            // Reading the parameters also updates the shared link flag. Any
                            // nonzero OnlineFlag counts as linked, so 2 gives true and 0 gives
                            // false.
                            StaticHelper.m_IsLinkServer=(pOfflineParam.nOnlineFlag==0)? false:true;
                            offlineParam._params.OneChannelMode = pOfflineParam.nOneChannelMode;
                            offlineParam._params.OneChannelWaitTime = pOfflineParam.nOneChannelWaitTime;
                            offlineParam._params.NormalModeWaitTime = pOfflineParam.nNormalModeWaitTime;
                            offlineParam._params.MinChargeFlag = pOfflineParam.nMinChargeFlag;
                            offlineParam._params.DisplayRefreshInterval = pOfflineParam.nDisplayRefreshInterval;
                            offlineParam._params.PropertyLogo = pOfflineParam.sPropertyLogo;
                            offlineParam._params.ScreenType = pOfflineParam.nScreenType;
                            offlineParam._params.ZeroQuickOut = pOfflineParam.nZeroQuickOut;
                            offlineParam._params.Reserve = pOfflineParam.nReserve;
                            
                            // Replies and returns on the first matching device, so a later device
                            // with the same IP is never read.
                            GetOfflineParam_JSon(0, offlineParam,userParam);
                            return;
                        }
                    }
                }
                // Reached when no device matched or the list was null. deviceIp is still filled so
                // the server can tell which request failed.
                GetOfflineParam_JSon(-1, offlineParam,userParam);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                ExceNoteUpLoad_JSon(new ExceptionNoteVO("回传数据:" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 查询历史纪录
        /// </summary>
        /// <param name="blackWhiltMonthPlate"></param>
        private static void ReadOfflinePlateList_JSon(BlackWhiltMonthPlateSendJSon blackWhiltMonthPlate,string userParam)
        {
            // Reads every plate record of the requested type from the device and sends them back
            // in the request object itself.
            try
            {
                if (StaticHelper.m_Devices != null)
                {
                    int Count = StaticHelper.m_Devices.Count;
                    for (int i = 0; i < Count; i++)
                    {
                        if (StaticHelper.m_Devices[i].m_Device.szIP.Equals(blackWhiltMonthPlate.deviceIp))
                        {
                            LoginDeviceVO dev = StaticHelper.m_Devices[i];
                            // The type field selects which stored list is read, such as white,
                            // black or monthly.
                            DeviceSDK.PLATE_INFO[] allplate = DeviceOperation.GetAllRecord(dev, blackWhiltMonthPlate.type);
                            if (allplate != null)
                            {
                                // The returned array is cloned. The reply holds its own array,
                                // while the elements are copied only as Array.Clone copies them.
                                blackWhiltMonthPlate.plateList = (DeviceSDK.PLATE_INFO[])allplate.Clone();
                            }
                            // count follows plateList. Three plates give 3. When the device
                            // returns null and the request had no list, count is 0.
                            blackWhiltMonthPlate.count = (blackWhiltMonthPlate.plateList == null) ? 0 : blackWhiltMonthPlate.plateList.Length;

                            ExportPlateList_JSon(0, blackWhiltMonthPlate,userParam);
                            return;
                        }
                    }
                }
                // Sent when no device matched. The request object goes back unchanged apart from
                // ret.
                ExportPlateList_JSon(-1, blackWhiltMonthPlate,userParam);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 读设备数据
        /// </summary>
        /// <param name="deviceData"></param>
        private static void ReadDeviceData_JSon(DeviceDataJSon deviceData,string userParam)
        {
            // Always reads two tables at the same offset, the temporary-car charge rule and then
            // the general charge rule, and replies with both in that order.
            try
            {
                List<SendDeviceDataJSon> lists = new List<SendDeviceDataJSon>();
                SendDeviceDataJSon data1 = new SendDeviceDataJSon();
                data1.deviceIp = deviceData.deviceIp;
                data1.type = DATA_TABLE_TYPE_E.DATA_TABLE_TYPE_TEMP_CAR_CHARGE_RULE;
                SendDeviceDataJSon data2 = new SendDeviceDataJSon();
                data2.deviceIp = deviceData.deviceIp;
                data2.type = DATA_TABLE_TYPE_E.DATA_TABLE_TYPE_GEN_CHARGE_RULE;
                if (StaticHelper.m_Devices != null)
                {
                    int Count = StaticHelper.m_Devices.Count;
                    for (int i = 0; i < Count; i++)
                    {
                        if (StaticHelper.m_Devices[i].m_Device.szIP.Equals(deviceData.deviceIp))
                        {
                            LoginDeviceVO _LoginDevice = StaticHelper.m_Devices[i];
                            object tmpData1 = DeviceOperation.GetDeviceData(_LoginDevice, data1.type, deviceData.offset);
                            // An empty buffer string stands for no data in this table, so the list
                            // still holds two entries.
                            if (tmpData1 == null)
                            {
                                data1.dataBuf = "";
                            }
                            else
                            {
                                // The table type fixes the object type. The temporary-car rule is
                                // a single TempCarChargeRule, while the general rule below is an
                                // array.
                                TempCarChargeRule chargeRule = (TempCarChargeRule)tmpData1;
                                data1.dataBuf = data1.GetStringData(chargeRule);
                            }

                            object tmpData2 = DeviceOperation.GetDeviceData(_LoginDevice, data2.type, deviceData.offset);
                            if (tmpData2 == null)
                            {
                                data2.dataBuf = "";
                            }
                            else
                            {
                                GenChargeRule[] genChargeRules = (GenChargeRule[])tmpData2;
                                data2.dataBuf = data2.GetStringData(genChargeRules);
                            }
                            // The order is fixed: the temporary-car rule first, then the general
                            // rule.
                            lists.Add(data1);
                            lists.Add(data2);

                            GetDeviceData_JSon(0, lists,userParam);
                            return;
                        }
                    }
                }
                // With no matching device the list is empty and ret is -1.
                GetDeviceData_JSon(-1, lists,userParam);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 读设备数据个数
        /// </summary>
        /// <param name="deviceData"></param>
        private static void ReadDeviceDataCount_JSon(DeviceDataJSon deviceData,string userParam)
        {
            // Counts the records in one device table and answers with the count alone.
            try
            {
                SendDeviceDataJSon devicedata = new SendDeviceDataJSon();
                devicedata.deviceIp = deviceData.deviceIp;
                devicedata.type = deviceData.type;
                if (StaticHelper.m_Devices != null)
                {
                    int Count = StaticHelper.m_Devices.Count;
                    for (int i = 0; i < Count; i++)
                    {
                        if (StaticHelper.m_Devices[i].m_Device.szIP.Equals(deviceData.deviceIp))
                        {
                            LoginDeviceVO _LoginDevice = StaticHelper.m_Devices[i];
                            // The offset from the request is passed straight to the SDK wrapper
                            // together with the table type.
                            devicedata.count = DeviceOperation.GetDeviceDataCount(_LoginDevice, deviceData.type, deviceData.offset);
                            GetDeviceDataCount_JSon(0, devicedata,userParam);
                            return;
                        }
                    }
                }
                GetDeviceDataCount_JSon(-1, devicedata,userParam);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 返回设备功能列表
        /// </summary>
        /// <param name="DevIP"></param>
        private static void SendDeviceFun(string deviceIP, string msgId)
        {
            // This method has no try block. A null device list or null IP raises an exception that
            // DisposeResData's catch handles.
            LoginDeviceVO login = null;
            foreach (LoginDeviceVO dev in StaticHelper.m_Devices)
            {

                if (deviceIP.Equals(dev.m_Device.szIP))
                {
                    login = dev;
                    break;
                }
            }

            DeviceFun fun = new DeviceFun();
            fun.deviceIp = deviceIP;
            if (login == null)
            {
                deviceFunList_JSon(-1, fun,msgId);
            }
            else
            {
                // The SDK writes its function list into a fixed 256-byte buffer.
                byte[] funListBuf = new byte[256];
                int ret = DeviceSDK.AlprSDK.AlprSDK_GetDeviceFunList(login.m_ControlHandle, funListBuf, funListBuf.Length);
                // A negative return means failure. Zero or more is success.
                if (ret >= 0)
                {
                    // The buffer is kept on the device object before the line-state check, even
                    // when no reply follows.
                    login.FunList = funListBuf;
                    // If the call succeeded but the device is marked offline, no reply is sent for
                    // this request.
                    if (login.m_LineState)
                    {
                        if (login.FunList != null)
                        {
                            // Encoding.Default decodes the whole 256-byte buffer, so any unused
                            // tail bytes also become characters in the string.
                            fun.fun = System.Text.Encoding.Default.GetString(login.FunList);
                            deviceFunList_JSon(0, fun,msgId);
                        }
                    }
                }
                else
                {
                    // On failure the buffer is still decoded and sent with ret -1, whatever the
                    // SDK left in it.
                    fun.fun = System.Text.Encoding.Default.GetString(funListBuf);
                    deviceFunList_JSon(-1, fun,msgId);
                }
            }
        }


        /// <summary>
        /// 返回设备版本
        /// </summary>
        /// <param name="DevIP"></param>
        private static void SendDevVerInfo(string deviceIP, string msgID)
        { 
            // Same lookup as SendDeviceFun, and likewise no try block, so exceptions fall to
            // DisposeResData.
            LoginDeviceVO login = null;
            foreach (LoginDeviceVO dev in StaticHelper.m_Devices)
            {

                if (deviceIP.Equals(dev.m_Device.szIP))
                {
                    login = dev;
                    break;
                }
            }
            DevVerInfoJSon results = new DevVerInfoJSon();
            results.deviceIp = deviceIP; 
            if (login != null)
            {
                // A device that is found but offline gets no reply. Only an unknown IP or a failed
                // SDK call produces -1.
                if (login.m_LineState)
                {
                    DeviceSDK.DEV_VER_INFO verInfo = new DeviceSDK.DEV_VER_INFO();
                    int result = DeviceSDK.AlprSDK.AlprSDK_GetDevVerInfo(login.m_ControlHandle, ref verInfo);
                    // The SDK returns 0 for success. Any other value, positive or negative, leads
                    // to ret -1 with the versions left empty.
                    if (result == 0)
                    {
                        results.devVerinfo.Algorithm_Ver = verInfo.Algorithm_Ver;
                        results.devVerinfo.Firm_Ver = verInfo.Firm_Ver;
                        results.devVerinfo.SDK_Ver = verInfo.SDK_Ver;
                        deviceVerInfo_JSon(0, results, msgID);
                    }
                    else
                    {
                        deviceVerInfo_JSon(-1, results, msgID);
                    }
                }
            }
            else
            {
                deviceVerInfo_JSon(-1, results, msgID);
            }



        }

        /// <summary>
        /// 密码修改
        /// </summary>
        public static void receivePasswordEdit_JSon(bool res, string userParam)
        {
            try
            {
                string id = "";
                int index = userParam.LastIndexOf('_');
                if (index > 0)
                {
                    id = userParam.Substring(0, index);
                }
                else
                {
                    id = userParam;
                }

                // The bool from DisposeResData is passed to the password control. This needs the
                // main form and its edit-password control to exist.
                StaticHelper.m_FrmMain.ucEditPassword.ucPasswordEdit.EditPassword(res);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 注册
        /// </summary>
        public static void regedit_JSon(int res, BaseReceiveJSon data, string userParam)
        {
            try
            {
                string id = "";
                int index = userParam.LastIndexOf('_');
                if (index > 0)
                {
                    id = userParam.Substring(0, index);
                }
                else
                {
                    id = userParam;
                }
                // The register result is forwarded only while StaticHelper.loginIndex is 0.
                // Otherwise nothing happens.
                if (StaticHelper.loginIndex == 0)
                {
                    StaticHelper.m_FrmLogin.GetRegisterInfo(res, data);
                }
               
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 搜索设备上报JSON
        /// </summary>
        public static void GetSearchDevice()
        {
            try
            {
                // Starts a device search and continues only when DeviceOperation.SearchDevices
                // reports true.
                bool res = DeviceOperation.SearchDevices();
                if (res)
                {
                    //暂停3S
                    Thread.Sleep(3000);
                    // Blocks the calling thread for three seconds between starting the search and
                    // reading the list. Devices found after that are not included.
                    List<UpLoadDeviceJSon> listUpLoadDevice = new List<UpLoadDeviceJSon>();
                    // A null list means nothing is sent at all. An empty list still sends
                    // searchDevice with no entries.
                    if (DeviceOperation.LisDevices != null)
                    {
                        foreach (CallBack_DeviceInfoVO templateDevice in DeviceOperation.LisDevices)
                        {
                            UpLoadDeviceJSon search = new UpLoadDeviceJSon();
                            search.deviceName = templateDevice.pDeviceName;
                            search.ip = templateDevice.pIP;
                            search.lprDevType = templateDevice.nDeviceType;
                            // The MAC field is sent as the text form of macAddr.
                            search.macAddr = templateDevice.macAddr.ToString();
                            search.portWeb = templateDevice.wPortWeb;
                            search.portListen = templateDevice.wPortListen;
                            search.subMask = templateDevice.pSubMask;
                            search.gateway = templateDevice.pGateway;
                            search.multiAddr = templateDevice.pMultiAddr;
                            search.dnsAddr = templateDevice.pDnsAddr;
                            search.multiPort = templateDevice.wMultiPort;
                            search.channelNum = templateDevice.nChannelNum;
                            search.findCount = templateDevice.nFindCount;
                            search.deviceID = templateDevice.dwDeviceID;

                            listUpLoadDevice.Add(search);
                        }

                        // One message carries every device found, converted to UpLoadDeviceJSon.
                        searchDevice_JSon(listUpLoadDevice);

                    }
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 设置通道
        /// </summary>
        /// <param name="receiveSettingMessage">设置信息</param>
        public static void SetWatchhouse_JSon(ReceiveSettingMessageJSon receiveSettingMessage,string userParam)
        {
            try
            {
                string id = "";
                int index = userParam.LastIndexOf('_');
                if (index > 0)
                {
                    id = userParam.Substring(0, index);
                }
                else
                {
                    id = userParam;
                }
                // The watchhouse settings go to the login form only while loginIndex is 0. In any
                // other state the message is dropped.
                if (StaticHelper.loginIndex == 0)
                { 
                    StaticHelper.m_FrmLogin.WatchhouseMessage(receiveSettingMessage);
                }
                
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
         
            }
        }

        /// <summary>
        /// 编辑通道
        /// </summary>
        /// <param name="receiveSettingMessage"></param>
        public static void SetWatchhouseEdit_JSon(ReceiveSettingMessageJSon receiveSettingMessage,string userParam)
        {
            try
            {
                string id = "";
                int index = userParam.LastIndexOf('_');
                if (index > 0)
                {
                    id = userParam.Substring(0, index);
                }
                else
                {
                    id = userParam;
                }

                // Same gate as SetWatchhouse_JSon, but the edit form of the handler on the login
                // form is called.
                if (StaticHelper.loginIndex == 0)
                {
                    StaticHelper.m_FrmLogin.WatchhouseMessageEdit(receiveSettingMessage);
                }
               

            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);

            }
        }

        /// <summary>
        /// 服务器返回的车辆类型
        /// </summary>
        /// <param name="data"></param>
        public static void carTypeSetting_JSon(List<CarTypeJSon> data,string userParam)
        {
            try
            {
                string id = "";
                int index = userParam.LastIndexOf('_');
                if (index > 0)
                {
                    id = userParam.Substring(0, index);
                }
                else
                {
                    id = userParam;
                }
                // Both caches are emptied first, so the incoming list fully replaces them. An
                // empty or null list leaves both empty.
                if (StaticHelper.m_CarTypes.Count > 0)
                {
                    StaticHelper.m_CarTypes.Clear();
                }
                if (StaticHelper.m_AllCarTypes.Count > 0)
                {
                    StaticHelper.m_AllCarTypes.Clear();
                }

                if (data != null)
                {
                    foreach (CarTypeJSon ctinfo in data)
                    {
                        CarTypeVO cType = new CarTypeVO();
                        cType.m_ID = ctinfo.carTypeId;
                        cType.m_Name = ctinfo.carTypeName;
                        // flag 1 marks a type as selectable. It goes into m_CarTypes as well as
                        // the full list, while other flags go only into m_AllCarTypes.
                        if (ctinfo.flag == 1)
                        {
                            StaticHelper.m_CarTypes.Add(cType);
                        }
                        StaticHelper.m_AllCarTypes.Add(cType);

                        // The reload runs once per car type, so three types mean three CarTypeLoad
                        // calls.
                        if ((StaticHelper.m_FrmMain != null) && (StaticHelper.m_FrmMain.ucInOutNoteManage != null))
                        {
                            StaticHelper.m_FrmMain.ucInOutNoteManage.CarTypeLoad();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
       
            }
        }

        /// <summary>
        /// 通道控制JSON
        /// </summary>
        /// <param name="data"></param>
        public static void ResultDevice_JSon(ResultDeviceJSon data,string userParam)
        {
            try
            {
                string id = "";
                int index = userParam.LastIndexOf('_');
                if (index > 0)
                {
                    id = userParam.Substring(0, index);
                }
                else
                {
                    id = userParam;
                }
                // The main form is preferred. The login form shows the lblZhuyi text only when no
                // main form exists.
                if (StaticHelper.m_FrmMain != null)
                {
                    StaticHelper.m_FrmMain.OpenMessageInfo(StaticHelper.GetText("lblZhuyi"), true);
                }
                else if (StaticHelper.m_FrmLogin != null)
                {
                    StaticHelper.m_FrmLogin.ucMessage.SetMessageInfo(StaticHelper.GetText("lblZhuyi"), true);
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);

            }
        }

        /// <summary>
        /// 服务器返回的设置信息
        /// </summary>
        /// <param name="data"></param>
        public static void paramsSetting_JSon(DownloadSettingInfoJSon data,string userParam)
        {
            try
            {
                // Creates an empty watchhouse if none exists yet, so the settings have somewhere
                // to go.
                if (StaticHelper.m_Watchhouse == null)
                {
                    StaticHelper.m_Watchhouse = new WatchhouseVO();
                }
                if (data != null)
                {
                    // Boolean.Parse accepts only true or false, in any case, with optional
                    // surrounding whitespace. A value such as 1 throws and stops every later
                    // setting.
                    StaticHelper.m_Watchhouse.m_ConsDiscount = Boolean.Parse(data.consDiscount);
                    if (StaticHelper.m_FrmMain != null)
                    {
                        if (StaticHelper.m_FrmMain.ucMainView != null)
                        {
                            // Each UI refresh runs straight after its own setting, so a failure
                            // further down leaves earlier settings applied and shown.
                            StaticHelper.m_FrmMain.ucMainView.EventPlanning();
                        }
                    }

                    StaticHelper.m_Watchhouse.m_PringReceipts = Boolean.Parse(data.pringReceipts);
                    if (StaticHelper.m_FrmMain != null)
                    {
                        if (StaticHelper.m_FrmMain.ucMainView != null)
                        {
                            StaticHelper.m_FrmMain.ucMainView.OpenPrint();
                        }
                    }
                    StaticHelper.m_Watchhouse.m_Shift = Boolean.Parse(data.shift);
                    if (StaticHelper.m_FrmMain != null)
                    {
                        if (StaticHelper.m_FrmMain.ucChangeManager != null)
                        {
                            // The change-manager control is enabled or disabled directly from the
                            // shift flag.
                            StaticHelper.m_FrmMain.ucChangeManager.Enabled = StaticHelper.m_Watchhouse.m_Shift;
                        }
                    }
                    StaticHelper.m_Watchhouse.m_Pass = data.pass;
                    StaticHelper.m_Watchhouse.m_ManualProcess = data.manualProcess;
                    StaticHelper.m_Watchhouse.m_ChargeOpen = Convert.ToDouble(data.chargeOpen);
                    StaticHelper.m_Watchhouse.m_ShowParkingLot = Boolean.Parse(data.showParkingLot);
                    StaticHelper.m_Watchhouse.m_LedTimeInterval = long.Parse(data.ledTimeInterval);


                    // The LED interval just parsed is copied to every known device.
                    if (StaticHelper.m_Devices != null)
                    {
                        for (int i = 0; i < StaticHelper.m_Devices.Count; i++)
                        {
                            StaticHelper.m_Devices[i].m_LedTimeIntervalMax = StaticHelper.m_Watchhouse.m_LedTimeInterval;
                        }
                    }

                    StaticHelper.m_Watchhouse.m_Province = data.lstProvince;
                    // An empty defaultPlate keeps the previous value. A null defaultPlate is not
                    // equal to the empty string, so it replaces the stored value with null.
                    if (!"".Equals(data.defaultPlate))
                    {
                        StaticHelper.m_Watchhouse.m_DefaultPlate = data.defaultPlate;
                    }
                    // customCurrency follows the same rule: an empty string keeps the previous
                    // unit, and null overwrites it.
                    if (!"".Equals(data.customCurrency))
                    {
                        StaticHelper.m_Watchhouse.m_MoneyUnit = data.customCurrency;
                    }
                    StaticHelper.m_Watchhouse.m_DisplayContentIn = data.displayContentIn;
                    StaticHelper.m_Watchhouse.m_DisplayContentOut = data.displayContentOut;

                    // int.Parse throws on a non-numeric weChatPay. The icon then shows the payment
                    // option only for exactly 1.
                    StaticHelper.m_Watchhouse.m_WeChatPay = int.Parse(data.weChatPay);

                    if (StaticHelper.m_FrmMain != null)
                    {
                        if (StaticHelper.m_Watchhouse.m_WeChatPay == 1)
                        {
                            StaticHelper.m_FrmMain.ucMainView.changeWeixinPayImg(true);
                        }
                        else
                        {
                            StaticHelper.m_FrmMain.ucMainView.changeWeixinPayImg(false);
                        }
                    }


                    StaticHelper.m_Watchhouse.m_VioceProvince = Boolean.Parse(data.vioceProvince);
                    StaticHelper.m_Watchhouse.m_VioceCarNumber = Boolean.Parse(data.vioceCarNumber);
                    StaticHelper.m_Watchhouse.m_FirstLineColor = data.firstLineColor;
                    StaticHelper.m_Watchhouse.m_SecondLineColor = data.secondLineColor;
                    StaticHelper.m_Watchhouse.m_Language = data.language;


                    // Maps the language code to the program's language enum. An unknown code
                    // leaves m_Nation unchanged, although the raw code was already stored in
                    // m_Language.
                    switch (data.language)
                    {
                        case "en_US":
                            StaticHelper.m_Nation = E_Nation.en_English;
                            break;
                        case "es":
                            StaticHelper.m_Nation = E_Nation.en_Spanish;
                            break;
                        case "in_ID":
                            StaticHelper.m_Nation = E_Nation.en_Indonesian;
                            break;
                        case "th":
                            StaticHelper.m_Nation = E_Nation.en_Thai;
                            break;
                        case "vi":
                            StaticHelper.m_Nation = E_Nation.en_Vietnamese;
                            break;
                        case "zh_CN":
                            StaticHelper.m_Nation = E_Nation.en_Chinese;
                            break;
                        case "zh_TW":
                            StaticHelper.m_Nation = E_Nation.en_TraditionalChinese;
                            break;
                    }
                    StaticHelper.m_Watchhouse.m_OneChanWaitTime = data.oneChanWaitTime;
                    StaticHelper.m_Watchhouse.m_NormalModelWaitTime = data.normalModelWaitTime;
                    // Set only after every earlier step succeeded, so it marks that a full
                    // settings message has been applied.
                    StaticHelper.m_Watchhouse.is_CarmeraConfig = true;
                    // The province list is shared with LanguageSetting, which receives the same
                    // reference as m_Province.
                    LanguageSetting.CarTops = data.lstProvince;



                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);

            }
        }

        /// <summary>
        /// 获得本值入场记录
        /// </summary>
        /// <param name="data"></param>
        public static void PartInNote_JSon(List<PartInNoteJSon> lstPartInNote, string userParam)
        {
            try
            {
                string id = "";
                // Recovers the caller tag from the msgId. For example, UCInOutNoteManage_ followed
                // by 17 digits gives UCInOutNoteManage. With no underscore, or one only at
                // position 0, the whole msgId is used.
                int index = userParam.LastIndexOf('_');
                if (index > 0)
                {
                    id = userParam.Substring(0, index);
                }
                else
                {
                    id = userParam;
                }
                // Only these two tags receive the records. Any other tag means the list is dropped
                // without notice.
                if (id.Equals("UCFeeChargingManager"))
                {
                    StaticHelper.m_FrmMain.ucFeeChargingManager.PartInNoteData(lstPartInNote);
                }
                else if (id.Equals("UCInOutNoteManage"))
                {
                    StaticHelper.m_FrmMain.ucInOutNoteManage.PartInNoteData(lstPartInNote);
                }

            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);

            }
        }

        /// <summary>
        /// 获得本值出场记录
        /// </summary>
        /// <param name="data"></param>
        public static void PartOutNote_JSon(List<PartOutNoteJSon> lstPartOutNote, string userParam)
        {
            try
            {
                string id = "";
                int index = userParam.LastIndexOf('_');
                if (index > 0)
                {
                    id = userParam.Substring(0, index);
                }
                else
                {
                    id = userParam;
                }
                // Same routing as PartInNote_JSon, but for exit records.
                if (id.Equals("UCFeeChargingManager"))
                {
                    StaticHelper.m_FrmMain.ucFeeChargingManager.PartOutNoteData(lstPartOutNote);
                }
                else if (id.Equals("UCInOutNoteManage"))
                {
                    StaticHelper.m_FrmMain.ucInOutNoteManage.PartOutNoteData(lstPartOutNote);
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);

            }
        }

        /// <summary>
        /// 获得本工作班入场记录（分页）
        /// </summary>
        /// <param name="partInNote"></param>
        public static void PartInPagingNote_JSon(PartInHeadNoteJSon partInNote,string userParam)
        {
            try
            {
                string id = "";
                int index = userParam.LastIndexOf('_');
                if (index > 0)
                {
                    id = userParam.Substring(0, index);
                }
                else
                {
                    id = userParam;
                }
                // The paged header object is routed to the same two controls by tag.
                if (id.Equals("UCFeeChargingManager"))
                {
                    StaticHelper.m_FrmMain.ucFeeChargingManager.PartInPagingNoteData(partInNote);
                }
                else if (id.Equals("UCInOutNoteManage"))
                {
                    StaticHelper.m_FrmMain.ucInOutNoteManage.PartInPagingNoteData(partInNote);
                }

            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);

            }
        }

        /// <summary>
        /// 获得本工作班出场记录（分页）
        /// </summary>
        /// <param name="partOutNote"></param>
        public static void PartOutPagingNote_JSon(PartOutHeadNoteJSon partOutNote,string userParam)
        {
            try
            {
                string id = "";
                int index = userParam.LastIndexOf('_');
                if (index > 0)
                {
                    id = userParam.Substring(0, index);
                }
                else
                {
                    id = userParam;
                }
                // Paged exit records reach the fee-charging or in/out note control, depending on
                // the tag.
                if (id.Equals("UCFeeChargingManager"))
                {
                    StaticHelper.m_FrmMain.ucFeeChargingManager.PartOutPagingNoteData(partOutNote);
                }
                else if (id.Equals("UCInOutNoteManage"))
                {
                    StaticHelper.m_FrmMain.ucInOutNoteManage.PartOutPagingNoteData(partOutNote);
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);

            }
        }

        /// <summary>
        /// 设置离线参数
        /// </summary>
        /// <param name="data"></param>
        public static void SetOfflineParam_JSon(POfflineParamJSon data,string userParam)
        {
            try
            {
                string id = "";
                int index = userParam.LastIndexOf('_');
                if (index > 0)
                {
                    id = userParam.Substring(0, index);
                }
                else
                {
                    id = userParam;
                }
                // A payload that failed to deserialize is answered with -1 and a null data field.
                if (data == null)
                {
                    SetOfflineParam_JSon(-1, data, userParam);
                    return;
                }

                POfflineParam pOfflineParam = new POfflineParam();
                pOfflineParam.sServerIP = data._params.ServerIP;//服务器IP
                pOfflineParam.nServerPort = data._params.ServerPort;//服务器端口
                // The device struct always gets ParkID 0. The ParkID in the request is not used
                // here.
                pOfflineParam.nParkID = 0;   //停车场ID
                pOfflineParam.nRecordIsCover = data._params.RecordIsCover;//记录是否覆盖
                pOfflineParam.nParkInOutFlag = data._params.ParkInOutFlag;//停车场出入口标记
                pOfflineParam.nMonthcarAlarmDays = data._params.MonthcarAlarmDays;//月租车告警天数
                pOfflineParam.nRecognitionAccuracy = data._params.RecognitionAccuracy;//识别精准度
                pOfflineParam.nRecordMatchAccuracy = data._params.RecordMatchAccuracy;//记录匹对精准度
                pOfflineParam.nMonthCarToTempcarFlag = data._params.MonthCarToTempcarFlag;//月租车转临时车标记
                pOfflineParam.nMonthCarOpenType = data._params.MonthCarOpenType;//月租车开闸类型
                pOfflineParam.nTempCarOpenType = data._params.TempCarOpenType;//临时车开闸类型
                pOfflineParam.fMinCharge = data._params.MinCharge;//最低消费
                pOfflineParam.nTempCarEnterFlag = data._params.TempCarForbiddenFlag;//临时车车辆禁入标记
                pOfflineParam.nSyncTimeFromMaster = data._params.SyncTimeFromMaster;//与主服器同步时间
                pOfflineParam.nOnlineFlag = data._params.OnlineFlag;//在线标记
                // The shared link flag is updated before the device lookup, so it changes even
                // when no device matches.
                StaticHelper.m_IsLinkServer=(pOfflineParam.nOnlineFlag == 0) ? false : true;
                pOfflineParam.nOneChannelMode = data._params.OneChannelMode;//一体机通道模式
                pOfflineParam.nOneChannelWaitTime = data._params.OneChannelWaitTime;//一体机通道等待时间
                pOfflineParam.nNormalModeWaitTime = data._params.NormalModeWaitTime;//普通模式等待时间
                pOfflineParam.nMinChargeFlag = data._params.MinChargeFlag;//最低收费标记
                pOfflineParam.nDisplayRefreshInterval = data._params.DisplayRefreshInterval;//显示刷新间隔
                pOfflineParam.sPropertyLogo = data._params.PropertyLogo;//自定义logo
                pOfflineParam.nScreenType = data._params.ScreenType;//屏幕类型
                pOfflineParam.nZeroQuickOut = data._params.ZeroQuickOut;//0元快速出场
                pOfflineParam.nReserve = data._params.Reserve;//保留字段

                if (StaticHelper.m_Devices != null)
                {
                    int Count = StaticHelper.m_Devices.Count;
                    for (int i = 0; i < Count; i++)
                    {
                        if (StaticHelper.m_Devices[i].m_Device.szIP.Equals(data.deviceIp))
                        {
                            // The parameters are stored on the device and flagged with
                            // is_POfflineParam whether or not the device is online.
                            StaticHelper.m_Devices[i].m_POfflineParam = pOfflineParam;
                            StaticHelper.m_Devices[i].is_POfflineParam = true;

                            if (StaticHelper.m_Devices[i].m_LineState)
                            {
                                // For an online device there is a 500 ms pause, then the offline
                                // and recognition parameters are pushed. An offline device still
                                // gets ret 0 with the values stored.
                                Thread.Sleep(500);

                                DeviceOperation.AfreshSetOfflineParam(StaticHelper.m_Devices[i]);
                                DeviceOperation.SetDiscernParam(StaticHelper.m_Devices[i]);
                            }
                            // Returns after the first matching device, as the other device
                            // handlers do.
                            SetOfflineParam_JSon(0, data,userParam);
                            return;
                        }
                    }
                }
                SetOfflineParam_JSon(-1, data,userParam);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);

            }
        }

        /// <summary>
        /// 重置设备
        /// </summary>
        /// <param name="data"></param>
        public static void ResetFactoryWithOffline_JSon(DeviceResetJSon data,string userParam)
        {
            try
            {
                string id = "";
                int index = userParam.LastIndexOf('_');
                if (index > 0)
                {
                    id = userParam.Substring(0, index);
                }
                else
                {
                    id = userParam;
                }
                if (StaticHelper.m_Devices != null)
                {
                    int Count = StaticHelper.m_Devices.Count;
                    for (int i = 0; i < Count; i++)
                    {
                        if (StaticHelper.m_Devices[i].m_Device.szIP.Equals(data.deviceIp))
                        {
                            LoginDeviceVO loginDevice = StaticHelper.m_Devices[i];

                            // The int result of DeviceOperation.ResetFactoryWithOffline selects
                            // the three-argument sender overload and goes out as ret unchanged.
                            ResetFactoryWithOffline_JSon(DeviceOperation.ResetFactoryWithOffline(loginDevice, data.type), data, userParam);
                            return;
                        }
                    }
                }
                ResetFactoryWithOffline_JSon(-1, data,userParam);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);

            }
        }

        /// <summary>
        /// 重设系统时间
        /// </summary>
        /// <param name="data"></param>
        public static void SetDataTime_JSon(SynchronizationTimeJSon data,string userParam)
        {
            try
            {
                string id = "";
                int index = userParam.LastIndexOf('_');
                if (index > 0)
                {
                    id = userParam.Substring(0, index);
                }
                else
                {
                    id = userParam;
                }
                if (StaticHelper.m_Devices != null)
                {
                    // The lookup stops at the first device whose IP matches data.deviceIp.
                    LoginDeviceVO login = null;
                    foreach (LoginDeviceVO dev in StaticHelper.m_Devices)
                    {

                        if (dev.m_Device.szIP.Equals(data.deviceIp))
                        {
                            login = dev;
                            break;
                        }
                    }

                    // Three different causes lead to -1: no device list, no matching IP, or the
                    // device is offline.
                    if (login != null)
                    {
                        if (login.m_LineState)
                        {
                            // The device clock is set through DeviceOperation.SetSysTime, and ret
                            // 0 follows that call.
                            DeviceOperation.SetSysTime(login);
                            SetDateTime_JSon(0, data,userParam);
                        }
                        else
                        {
                            SetDateTime_JSon(-1, data,userParam);
                        }
                    }
                    else
                    {
                        SetDateTime_JSon(-1, data,userParam);
                    }
                }
                else
                {
                    SetDateTime_JSon(-1, data,userParam);
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);

            }
        }

        /// <summary>
        /// 设备下标数据
        /// </summary>
        /// <param name="data"></param>
        public static void SetDeviceData_JSon(DeviceSetDataJSon data,string userParam)
        {
            try
            {
                string id = "";
                int index = userParam.LastIndexOf('_');
                if (index > 0)
                {
                    id = userParam.Substring(0, index);
                }
                else
                {
                    id = userParam;
                }
                if (StaticHelper.m_Devices != null)
                {
                    int Count = StaticHelper.m_Devices.Count;
                    for (int i = 0; i < Count; i++)
                    {
                        if (StaticHelper.m_Devices[i].m_Device.szIP.Equals(data.deviceIp))
                        {
                            LoginDeviceVO loginDevice = StaticHelper.m_Devices[i];
                            // The table type decides how data.obj is cast. A wrong object type
                            // throws, is caught and logged, and no reply is sent.
                            switch (data.type)
                            {
                                //设置临时车收费规则
                                case DeviceSDK.DATA_TABLE_TYPE_E.DATA_TABLE_TYPE_TEMP_CAR_CHARGE_RULE:

                                    // The temporary-car rule is stored on the device and flagged.
                                    // It is pushed at once only when the device is online.
                                    loginDevice.m_ChargeRule.m_TempCarChargeRule= (TempCarChargeRule)data.obj;
                                    loginDevice.m_ChargeRule.is_TempCarChargeRules = true;
                                    if (loginDevice.m_LineState)
                                    {
                                        DeviceOperation.AfreshSetStandardTmpCar(loginDevice);
                                    }
                                    SetDeviceData_JSon(0, data,userParam);
                                    return;

                                //设置临时车收费种类
                                case DeviceSDK.DATA_TABLE_TYPE_E.DATA_TABLE_TYPE_GEN_CHARGE_RULE:

                                    // The general charge rules are an array and are pushed through
                                    // AfreshSetStandardGenCharge when the device is online.
                                    loginDevice.m_ChargeRule.m_GenChargeRule = (GenChargeRule[])data.obj;
                                    loginDevice.m_ChargeRule.is_GenChargeRule = true;
                                    if (loginDevice.m_LineState)
                                    {
                                        DeviceOperation.AfreshSetStandardGenCharge(loginDevice);
                                    }
                                    SetDeviceData_JSon(0, data,userParam);
                                    return;

                            }
                        }
                    }
                }
                // Reached when no device matched, or when a matching device got a type outside
                // these two cases after the loop finished.
                SetDeviceData_JSon(-1, data,userParam);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);

            }
        }

        /// <summary>
        /// 清空设备下标数据
        /// </summary>
        /// <param name="data"></param>
        public static void ClearDeviceData_JSon(DeviceSetDataJSon data,string userParam)
        {
            try
            {
                string id = "";
                int index = userParam.LastIndexOf('_');
                if (index > 0)
                {
                    id = userParam.Substring(0, index);
                }
                else
                {
                    id = userParam;
                }
                // The device is found first and acted on after the loop. The first match is the
                // one used.
                LoginDeviceVO loginDevice = null;
                if (StaticHelper.m_Devices != null)
                {
                    int Count = StaticHelper.m_Devices.Count;
                    for (int i = 0; i < Count; i++)
                    {
                        if (StaticHelper.m_Devices[i].m_Device.szIP.Equals(data.deviceIp))
                        {
                            loginDevice = StaticHelper.m_Devices[i];
                            break;
                        }
                    }
                }
                if (loginDevice != null)
                {
                    // ret 0 follows the clear call. The reply says only that the device was found.
                    DeviceOperation.ClearChargeStandard(loginDevice, data.type);
                    ClearDeviceData_JSon(0, data,userParam);
                }
                else
                {
                    ClearDeviceData_JSon(-1, data,userParam);

                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);

            }
        }

        /// <summary>
        /// 获得设备离线数据
        /// </summary>
        /// <param name="data"></param>
        public static void GetOfflineDeviceData_JSon(GetOfflineDeviceDataJSon data,string userParam)
        {
            try
            {
                string id = "";
                int index = userParam.LastIndexOf('_');
                if (index > 0)
                {
                    id = userParam.Substring(0, index);
                }
                else
                {
                    id = userParam;
                }
                if (StaticHelper.m_Devices != null)
                {
                    int Count = StaticHelper.m_Devices.Count;
                    for (int i = 0; i < Count; i++)
                    {
                        if (StaticHelper.m_Devices[i].m_Device.szIP.Equals(data.deviceIp))
                        {
                            LoginDeviceVO loginDevice = StaticHelper.m_Devices[i];
                            // Only the in/out history and charge history tables are handled. Any
                            // other type, or no matching device, produces no reply at all.
                            switch (data.type)
                            {

                                case DeviceSDK.DATA_TABLE_TYPE_E.DATA_TABLE_TYPE_RECORD_INOUT_HISTORY://入出场记录

                                    // Waits two seconds, then stores the requested offset as the
                                    // next in/out record id and flags it, before reading the
                                    // records.
                                    Thread.Sleep(2000);
                                    loginDevice.m_RecordNoteID = data.offset;
                                    loginDevice.is_RecordNoteID = true;
                                    if (loginDevice.m_LineState)
                                    {
                                        TRecordInOutLog[] inOutNote;
                                        DeviceOperation.GetInOutNote(loginDevice, out inOutNote);

                                        OfflineDeviceDataJSon offlineData = new OfflineDeviceDataJSon();
                                        offlineData.deviceIp = loginDevice.m_Device.szIP;
                                        offlineData.type = data.type;
                                        StringBuilder builder = new StringBuilder("");
                                        // Each record becomes one comma-separated line ended by a
                                        // semicolon: id, time as yyyy-MM-dd HH:mm:ss, plate, card,
                                        // state, address, event type, photo path, upload flag,
                                        // leave flag, entry id, entry address or 0, and the device
                                        // IP.
                                        foreach (TRecordInOutLog inOut in inOutNote)
                                        {
                                            builder.Append(inOut.id.ToString());
                                            // TimeSecond is cast to int and decoded with
                                            // StaticHelper.OldDecodeTime before formatting.
                                            DateTime tmpTime = StaticHelper.OldDecodeTime((int)inOut.TimeSecond);
                                            builder.Append("," + tmpTime.ToString("yyyy-MM-dd HH:mm:ss"));
                                            builder.Append("," + inOut.CarNumber.Trim());
                                            builder.Append("," + inOut.CardNo.ToString());
                                            builder.Append("," + inOut.InOutState.ToString());
                                            builder.Append("," + inOut.EventAddr.Trim());
                                            builder.Append("," + inOut.EventType.ToString());
                                            builder.Append("," + inOut.PhotoPath.Trim());
                                            builder.Append("," + inOut.IsUploadFlag.ToString());
                                            builder.Append("," + inOut.IsLeave.ToString());
                                            builder.Append("," + inOut.InID.ToString());
                                            // A null or empty entry address is written as 0. The
                                            // record then ends with ,0, followed by the device IP
                                            // and the semicolon.
                                            if (inOut.InAddr == null || inOut.InAddr.ToString().Equals(""))
                                            {
                                                builder.Append(",0," + loginDevice.m_Device.szIP);
                                            }
                                            else
                                            {
                                                builder.Append("," + inOut.InAddr.ToString()+","+loginDevice.m_Device.szIP);
                                            }
                                            builder.Append(";");
                                        }
                                        offlineData._params = builder.ToString();

                                        OfflineDeviceData_JSon(0, offlineData,userParam);
                                    }
                                    else
                                    {
                                        // An offline device answers with ret 0 and no record text
                                        // here, while the charge history case below answers
                                        // offline with -1.
                                        OfflineDeviceDataJSon offlineData = new OfflineDeviceDataJSon();
                                        offlineData.deviceIp = loginDevice.m_Device.szIP;
                                        offlineData.type = data.type;

                                        OfflineDeviceData_JSon(0, offlineData, userParam);
                                    }
                                    return;

                                case DeviceSDK.DATA_TABLE_TYPE_E.DATA_TABLE_TYPE_CHARGE_HISTORY://收费记录
                                    // Waits one second, then stores the offset as the next charge
                                    // record id and flags it.
                                    Thread.Sleep(1000);
                                    loginDevice.m_ChargeNoteID = data.offset;
                                    loginDevice.is_ChargeNoteID = true;
                                    if (loginDevice.m_LineState)
                                    {
                                        TChargeLog[] chargeNote;
                                        DeviceOperation.GetChargeNote(loginDevice, out chargeNote);
                                        OfflineDeviceDataJSon offlineData = new OfflineDeviceDataJSon();
                                        offlineData.deviceIp = loginDevice.m_Device.szIP;
                                        offlineData.type = data.type;
                                        StringBuilder builder = new StringBuilder("");
                                        // Charge records use the same layout rules: id, entry id,
                                        // exit id, three amounts, car type id, time, source id,
                                        // entry address or 0, and the device IP, ended by a
                                        // semicolon.
                                        foreach (TChargeLog charge in chargeNote)
                                        {
                                            DateTime tmpTime = StaticHelper.OldDecodeTime((int)charge.ChargeTime);
                                            builder.Append(charge.id.ToString());
                                            builder.Append("," + charge.InID.ToString());
                                            builder.Append("," + charge.OutID.ToString());
                                            // The amounts are formatted with two decimals, so 12.5
                                            // becomes 12.50 and 3 becomes 3.00.
                                            builder.Append("," + charge.ReceivableAmount.ToString("0.00"));
                                            builder.Append("," + charge.DiscountAmount.ToString("0.00"));
                                            builder.Append("," + charge.ActualAmount.ToString("0.00"));
                                            builder.Append("," + charge.CarTypeID.ToString());
                                            builder.Append("," + tmpTime.ToString("yyyy-MM-dd HH:mm:ss"));
                                            builder.Append("," + charge.InSrcID.ToString());
                                            if (charge.InAddr == null || charge.InAddr.ToString().Equals(""))
                                            {
                                                builder.Append(",0," + loginDevice.m_Device.szIP);
                                            }
                                            else
                                            {
                                                builder.Append("," + charge.InAddr.ToString()+","+loginDevice.m_Device.szIP);
                                            }
                                            builder.Append(";");
                                        }
                                        offlineData._params = builder.ToString();

                                        OfflineDeviceData_JSon(0, offlineData,userParam);
                                    }
                                    else
                                    {
                                        OfflineDeviceDataJSon offlineData = new OfflineDeviceDataJSon();
                                        offlineData.deviceIp = loginDevice.m_Device.szIP;
                                        offlineData.type = data.type;

                                        OfflineDeviceData_JSon(-1, offlineData,userParam);
                                    }
                                    return;

                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);

            }
        }

        /// <summary>
        /// 导入黑白名单
        /// </summary>
        /// <param name="data"></param>
        public static void ImportPlateList_JSon(BlackWhiltMonthPlateJSon data,string userParam)
        {
            try
            {
                string id = "";
                int index = userParam.LastIndexOf('_');
                if (index > 0)
                {
                    id = userParam.Substring(0, index);
                }
                else
                {
                    id = userParam;
                }
                if (StaticHelper.m_Devices != null)
                {
                    int Count = StaticHelper.m_Devices.Count;
                    for (int i = 0; i < Count; i++)
                    {
                        if (StaticHelper.m_Devices[i].m_Device.szIP.Equals(data.deviceIp))
                        {
                            LoginDeviceVO loginDevice = StaticHelper.m_Devices[i];
                            // Each list type replaces the matching stored list on the device, sets
                            // its flag, and pushes the whole list when the device is online.
                            switch (data.type)
                            {
                                case E_PlateType.WHITE:
                                    loginDevice.m_BlackWhiltMonthPlate.m_LstWhiltPlate = data.plateLists;
                                    loginDevice.m_BlackWhiltMonthPlate.is_LstWhiltPlate = true;
                                    if (loginDevice.m_LineState)
                                    {
                                        DeviceOperation.AfreshSetInitAllRecordWhite(loginDevice);
                                    }
                                    ImportPlateList_JSon(0, data,userParam);
                                    return;
                                case E_PlateType.BLACK:
                                    loginDevice.m_BlackWhiltMonthPlate.m_LstBlackPlate = data.plateLists;
                                    loginDevice.m_BlackWhiltMonthPlate.is_LstBlackPlate = true;
                                    if (loginDevice.m_LineState)
                                    {
                                        DeviceOperation.AfreshSetInitAllRecordBlack(loginDevice);
                                    }
                                    ImportPlateList_JSon(0, data,userParam);
                                    return;
                                case E_PlateType.MONTH:
                                    loginDevice.m_BlackWhiltMonthPlate.m_LstMonthPlate = data.plateLists;
                                    loginDevice.m_BlackWhiltMonthPlate.is_LstMonthPlate = true;
                                    if (loginDevice.m_LineState)
                                    {
                                        DeviceOperation.AfreshSetInitAllRecordMonth(loginDevice);
                                    }
                                    ImportPlateList_JSon(0, data,userParam);
                                    return;
                            }
                        }
                    }
                }
                // Reached when no device matched, or when the device matched but the type was none
                // of white, black or monthly.
                ImportPlateList_JSon(-1, data,userParam);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);

            }
        }

        /// <summary>
        /// 添加黑白名单
        /// </summary>
        /// <param name="data"></param>
        public static void AddPlateList_JSon(BlackWhiltMonthPlateJSon data,string userParam)
        {
            try
            {
                string id = "";
                int index = userParam.LastIndexOf('_');
                if (index > 0)
                {
                    id = userParam.Substring(0, index);
                }
                else
                {
                    id = userParam;
                }
                if (StaticHelper.m_Devices != null)
                {
                    int Count = StaticHelper.m_Devices.Count;
                    for (int i = 0; i < Count; i++)
                    {
                        if (StaticHelper.m_Devices[i].m_Device.szIP.Equals(data.deviceIp))
                        {
                            LoginDeviceVO loginDevice = StaticHelper.m_Devices[i];
                            // Adding goes straight through DeviceOperation.AddRecords without
                            // checking line state. Nothing is stored for later.
                            PLATE_INFO[] plates = data.plateLists;
                            DeviceOperation.AddRecords(loginDevice, plates, data.type);
                            AddPlateList_JSon(0, data,userParam);
                            return;
                        }
                    }
                }
                AddPlateList_JSon(-1, data,userParam);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);

            }
        }

        /// <summary>
        /// 删除黑白名单
        /// </summary>
        /// <param name="data"></param>
        public static void DelPlateList_JSon(BlackWhiltMonthPlateJSon data,string userParam)
        {
            try
            {
                string id = "";
                int index = userParam.LastIndexOf('_');
                if (index > 0)
                {
                    id = userParam.Substring(0, index);
                }
                else
                {
                    id = userParam;
                }
                if (StaticHelper.m_Devices != null)
                {
                    int Count = StaticHelper.m_Devices.Count;
                    for (int i = 0; i < Count; i++)
                    {
                        if (StaticHelper.m_Devices[i].m_Device.szIP.Equals(data.deviceIp))
                        {
                            LoginDeviceVO loginDevice = StaticHelper.m_Devices[i];
                            PLATE_INFO[] plates = data.plateLists;

                            // Deletion follows the same pattern as adding: a direct call, and ret
                            // 0 whenever the device was found.
                            DeviceOperation.DelRecord(loginDevice, plates, data.type);
                            DelPlateList_JSon(0, data,userParam);
                            return;
                        }
                    }
                }
                DelPlateList_JSon(-1, data,userParam);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);

            }
        }

        /// <summary>
        /// 语音显示屏器件
        /// </summary>
        /// <param name="downLoadInSoundViewInfo"></param>
        public static void voiceDisplay_JSon(DownLoadInSoundViewInfoJSon downLoadInSoundViewInfo,string userParam)
        {
            try
            {
                string id = "";
                int index = userParam.LastIndexOf('_');
                if (index > 0)
                {
                    id = userParam.Substring(0, index);
                }
                else
                {
                    id = userParam;
                }
                LoginDeviceVO loginDevice = null;
                if (StaticHelper.m_Devices != null)
                {
                    foreach (LoginDeviceVO dev in StaticHelper.m_Devices)
                    {

                        if (dev.m_Device.szIP.Equals(downLoadInSoundViewInfo.devIP))
                        {
                            loginDevice = dev;
                            break;
                        }
                    }
                }
                // An unknown device IP ends the handler with no reply.
                if (loginDevice == null)
                {
                    return;
                }
                // Only the default head message and the sound message commands act here. Every
                // other command is accepted with no action.
                switch (downLoadInSoundViewInfo.opType)
                {
                    //一体机三行抬头
                    case E_ScreenCommand.OSDTitle:
                        break;
                    //大屏延时器
                    case E_ScreenCommand.DisplayDelay:
                        break;
                    //发送两行内容到远方屏
                    case E_ScreenCommand.ScreenDisplayContent:
                        break;
                    //延时清除一体机在线数据信息
                    case E_ScreenCommand.DataClearDelay:
                        break;
                    //设置一体机通道模式
                    case E_ScreenCommand.OpenChannelMode:
                        break;
                    //设置一体机延时时间(信息延时时间,完成语音延时时间)
                    case E_ScreenCommand.ReturnParam:
                        break;
                    //设置一体机默认第三行语音 
                    case E_ScreenCommand.DefautlVoice:
                        break;
                    //设置一体机抬头语音
                    case E_ScreenCommand.DefaultViewHeadMessage:
                        // FromBase64String throws FormatException on invalid input, and the catch
                        // below logs it.
                        byte[] headMessage = System.Convert.FromBase64String(downLoadInSoundViewInfo.content.ToString());//Base64编码的字符集，
                        // The device's LED interval is reset from the watchhouse setting before
                        // the head message is sent.
                        loginDevice.m_LedTimeIntervalMax = StaticHelper.m_Watchhouse.m_LedTimeInterval;
                        DeviceOperation.DefaultViewHeadMessage(loginDevice, headMessage);
                        break;
                    //控制一体机开始推送语音、屏显信息（完成一次停车流程发SUCCESS,一个车辆只走停车一次）
                    case E_ScreenCommand.SoundMessage:
                        byte[] song = System.Convert.FromBase64String(downLoadInSoundViewInfo.content.ToString());//Base64编码的字符集，
                        // The decoded audio and display bytes are sent to the device first.
                        DeviceOperation.SoundMessage(loginDevice, song);

                        if (StaticHelper.m_CurOutPart != null)
                        {
                            // When the device belongs to the exit in progress, the same bytes are
                            // also kept on StaticHelper.m_CurOutPart.
                            if (downLoadInSoundViewInfo.devIP.Equals(StaticHelper.m_CurOutPart.m_OutDevice.m_Device.szIP))
                            {
                                StaticHelper.m_CurOutPart.m_SongData = song;
                            }
                        }
                        break;
                    //一体机播报欢迎语音
                    case E_ScreenCommand.WelcomeSound:
                        break;
                    //远方屏幕显示欢迎内容
                    case E_ScreenCommand.WelcomeDisplay:
                        break;
                    //发送文字到一体机屏幕 
                    case E_ScreenCommand.SendChargeToScreen:
                        break;
                    //语音推送语种控制
                    case E_ScreenCommand.SoundType:
                        break;
                    //设置车检器触发
                    case E_ScreenCommand.SetSenseData:
                        break;
                    //远方显示屏显示车牌信息
                    case E_ScreenCommand.ScreenDisplayContentPlate:
                        break;
                    //道闸开闸
                    case E_ScreenCommand.OpenDoor:
                        break;
                    //道闸关闸
                    case E_ScreenCommand.CloseDoor:
                        break;
                    //发送强制调整语音
                    case E_ScreenCommand.SendRepairSong:
                        break;
                    //调用用户按键操作
                    case E_ScreenCommand.UserKeyOper:
                        break;
                }


            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);

            }
        }

        /// <summary>
        /// 平台推送岗亭信息接口
        /// </summary>
        /// <param name="data"></param>
        public static void CSInfo_JSon(DownLoadInPartInfoJSon downLoadInPartInfo,string userParam)
        {
            try
            {
                string id = "";
                int index = userParam.LastIndexOf('_');
                if (index > 0)
                {
                    id = userParam.Substring(0, index);
                }
                else
                {
                    id = userParam;
                }
                // The payload text is parsed according to msgType. An unknown msgType is ignored.
                switch (downLoadInPartInfo.msgType)
                {
                    case "warning":
                        WarningJSon infoJson = FilesHelper.JsonHelper.DeserializeJsonToObject<WarningJSon>(downLoadInPartInfo.msgContent.ToString());
                        // in and out print to the matching side. Any other state prints to each
                        // current passage whose plate or device IP matches, so one warning can
                        // appear on both sides.
                        switch (infoJson.state)
                        {
                            case "in":
                                StaticHelper.m_FrmMain.ucMainView.PrintMessage(infoJson.license + infoJson.msgInfo, true);
                                break;
                            case "out":
                                StaticHelper.m_FrmMain.ucMainView.PrintMessage(infoJson.license + infoJson.msgInfo, false);
                                break;
                            default:
                                if (StaticHelper.m_CurInPart != null)
                                {
                                    if (StaticHelper.m_CurInPart.m_Car.m_CarNo.Equals(infoJson.license) || StaticHelper.m_CurInPart.m_InDevice.m_Device.szIP.Equals(infoJson.ipAddress))
                                    {
                                        StaticHelper.m_FrmMain.ucMainView.PrintMessage(infoJson.license + infoJson.msgInfo, true);
                                    }
                                }
                                if (StaticHelper.m_CurOutPart != null)
                                {
                                    if (StaticHelper.m_CurOutPart.m_Car.m_CarNo.Equals(infoJson.license) || StaticHelper.m_CurOutPart.m_OutDevice.m_Device.szIP.Equals(infoJson.ipAddress))
                                    {
                                        StaticHelper.m_FrmMain.ucMainView.PrintMessage(infoJson.license + infoJson.msgInfo, false);
                                    }
                                }
                                break;
                        }
                        break;
                    //平台提示车辆进出信息
                    case "carInfo":
                        string tmp = downLoadInPartInfo.msgContent.ToString();
                        tmp = tmp.Replace("\"event\"", "\"_event\"");
                        CarInfoJSon carInfoJson = FilesHelper.JsonHelper.DeserializeJsonToObject<CarInfoJSon>(tmp);
                        // The event key is renamed before parsing, and state decides whether an
                        // entry or exit record is built for the main view.
                        switch (carInfoJson.state)
                        {
                            //需要显示入口的进场信息
                            case "in":
                                InPartVO inPart = new InPartVO();
                                inPart.m_Car = new CarVO();
                                inPart.m_Car.m_CarNo = carInfoJson.license;
                                inPart.m_Car.m_CarType = new CarTypeVO();
                                inPart.m_Car.m_CarType.m_Name = carInfoJson.carTypeName;
                                // The entry time is converted with StaticHelper.JavaToCSharpTime,
                                // the same converter used for the server time.
                                inPart.m_InTime = StaticHelper.JavaToCSharpTime(carInfoJson.recordinTime);
                                inPart.m_EventType = carInfoJson.eventType;
                                inPart.m_EventDesc = carInfoJson._event;

                                StaticHelper.m_FrmMain.ucMainView.ViewMessage_In(inPart);
                                break;
                            //需要显示出口的进场信息
                            case "out":
                                OutPartVO outPart = new OutPartVO();
                                outPart.m_Car = new CarVO();
                                outPart.m_Car.m_CarNo = carInfoJson.license;
                                outPart.m_Car.m_CarType = new CarTypeVO();
                                outPart.m_Car.m_CarType.m_Name = carInfoJson.carTypeName;
                                // An entry time of 0 becomes DateTime.MinValue instead of being
                                // converted.
                                outPart.m_InTime = carInfoJson.recordinTime != 0 ? StaticHelper.JavaToCSharpTime(carInfoJson.recordinTime) : DateTime.MinValue;
                                outPart.m_OutTime = StaticHelper.JavaToCSharpTime(carInfoJson.recordoutTime);
                                // The exit record gets a new, empty device object rather than a
                                // device from m_Devices.
                                outPart.m_OutDevice = new LoginDeviceVO();
                                outPart.m_EventType = carInfoJson.eventType;
                                outPart.m_EventDesc = carInfoJson._event;

                                StaticHelper.m_FrmMain.ucMainView.ViewMessage_Out(outPart);
                                break;
                        }
                        break;

                    case "direct":
                        DirectJSon directJson = FilesHelper.JsonHelper.DeserializeJsonToObject<DirectJSon>(downLoadInPartInfo.msgContent.ToString());

                        // The direct payload is passed as is to the main view's InPartManage.
                        StaticHelper.m_FrmMain.ucMainView.InPartManage(directJson);
                        break;

                    case "fixCarCharge":
                        string tmp1 = downLoadInPartInfo.msgContent.ToString();
                        // Fixed-car, temporary-car and overtime charges all rename event and
                        // operator, then go to MonthPartOutCarMessage with their own payload type.
                        tmp1 = tmp1.Replace("\"event\"", "\"_event\"").Replace("\"operator\"", "\"_operator\"");
                        FixCarChargeJSon fixCar = FilesHelper.JsonHelper.DeserializeJsonToObject<FixCarChargeJSon>(tmp1);

                        StaticHelper.m_FrmMain.ucMainView.MonthPartOutCarMessage(fixCar);
                        break;

                    case "tempCarCharge":
                        string tmp2 = downLoadInPartInfo.msgContent.ToString();
                        tmp2 = tmp2.Replace("\"event\"", "\"_event\"").Replace("\"operator\"", "\"_operator\"");
                        TempCarChargeJSon tempCar = FilesHelper.JsonHelper.DeserializeJsonToObject<TempCarChargeJSon>(tmp2);

                        StaticHelper.m_FrmMain.ucMainView.MonthPartOutCarMessage(tempCar);
                        break;

                    case "check":
                        CheckJSon check = FilesHelper.JsonHelper.DeserializeJsonToObject<CheckJSon>(downLoadInPartInfo.msgContent.ToString());
                        StaticHelper.m_FrmMain.ucMainView.ViewUCInPartSearchCar(check);
                        break;

                    case "overTimeCharge":
                        string tmp3 = downLoadInPartInfo.msgContent.ToString();
                        tmp3 = tmp3.Replace("\"event\"", "\"_event\"").Replace("\"operator\"", "\"_operator\"");
                        OverTimeChargeJSon overTime = FilesHelper.JsonHelper.DeserializeJsonToObject<OverTimeChargeJSon>(tmp3);

                        StaticHelper.m_FrmMain.ucMainView.MonthPartOutCarMessage(overTime);
                        break;

                    case "freeMinutes":
                        string tmp4 = downLoadInPartInfo.msgContent.ToString();
                        tmp4 = tmp4.Replace("\"event\"", "\"_event\"").Replace("\"operator\"", "\"_operator\"");
                        FreeMinutesJSon freeMinutes = FilesHelper.JsonHelper.DeserializeJsonToObject<FreeMinutesJSon>(tmp4);
                        break;
                    case "parkingLot":
                        // The parking-lot update inside a CSInfo message uses ParkingLot_JSon and
                        // its areaId field. The top-level parkingLot case uses ParkingLotArea_JSon
                        // instead.
                        ParkingLot_JSon(downLoadInPartInfo.msgContent.ToString());
                        break;
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);

            }
        }

        /// <summary>
        /// 微信状态--订单号
        /// </summary>
        /// <param name="data"></param>
        public static void InWeiXinRet_JSon(string ret,string userParam)
        {
            try
            {
                // int.Parse turns ret into the payment state passed to MoneyState. A non-numeric
                // ret is caught and logged.
                StaticHelper.m_FrmMain.ucMainView.MoneyState(int.Parse(ret));
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);

            }
        }

        /// <summary>
        /// 返回数据
        /// </summary>
        public static void ParkingLot_JSon(string jsonStr)
        {
            try
            {
                ParkingLotJSon infoJson = FilesHelper.JsonHelper.DeserializeJsonToObject<ParkingLotJSon>(jsonStr);
                // The free-space count is applied only when the area id matches the watchhouse's
                // own area.
                if (StaticHelper.m_Watchhouse.m_ParkingAreaId.Equals(infoJson.areaId))
                {
                    // parkLot goes through Convert.ToInt32, so numeric text or a number are both
                    // accepted.
                    StaticHelper.m_Watchhouse.m_SurplusSpaceNum = Convert.ToInt32(infoJson.parkLot);
                    if ((StaticHelper.m_FrmMain != null) && (StaticHelper.m_FrmMain.ucMainView != null))
                    {
                        StaticHelper.m_FrmMain.ucMainView.LoadTruckSpaceMessage();
                    }
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);

            }
        }

        /// <summary>
        /// 返回数据
        /// </summary>
        public static void ParkingLotArea_JSon(string jsonStr)
        {
            try
            {
                ParkingLotAreaJSon infoJson = FilesHelper.JsonHelper.DeserializeJsonToObject<ParkingLotAreaJSon>(jsonStr);
                // Unlike ParkingLot_JSon, this creates an empty watchhouse first when none exists.
                if (StaticHelper.m_Watchhouse == null)
                {
                    StaticHelper.m_Watchhouse = new WatchhouseVO();
                }

                // Both the count and the lot value are stored only when parkingAreaId matches the
                // watchhouse's area.
                if (StaticHelper.m_Watchhouse.m_ParkingAreaId.Equals(infoJson.parkingAreaId))
                {
                    StaticHelper.m_Watchhouse.m_SurplusSpaceNum = infoJson.count;
                    StaticHelper.m_Watchhouse.m_ParkingAreaLot = infoJson.parkingLot;
                    if ((StaticHelper.m_FrmMain != null) && (StaticHelper.m_FrmMain.ucMainView != null))
                    {
                        StaticHelper.m_FrmMain.ucMainView.LoadTruckSpaceMessage();
                    }
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);

            }
        }

        /// <summary>
        /// 远程开闸信息
        /// </summary>
        /// <param name="downLoadInOpenDoorInfo"></param>
        public static void OpenChannelGate_JSon(DownLoadInOpenDoorInfoJSon downLoadInOpenDoorInfo,string userParam)
        {
            try
            {
                string id = "";
                int index = userParam.LastIndexOf('_');
                if (index > 0)
                {
                    id = userParam.Substring(0, index);
                }
                else
                {
                    id = userParam;
                }
                LoginDeviceVO loginDevice = null;
                if (StaticHelper.m_Devices != null)
                {
                    foreach (LoginDeviceVO dev in StaticHelper.m_Devices)
                    {

                        if (dev.m_Device.szIP.Equals(downLoadInOpenDoorInfo.devIP))
                        {
                            loginDevice = dev;
                            break;
                        }
                    }
                }
                // An unknown IP ends the handler with no reply. A known device gets its gate
                // opened through DeviceOperation.OpenDoorDevice.
                if (loginDevice == null)
                {
                    return;
                }

                DeviceOperation.OpenDoorDevice(loginDevice);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);

            }
        }

        /// <summary>
        /// 设备更改车牌号返回数据接口
        /// </summary>
        /// <param name="data"></param>
        public static void SearchCarNumReturn_JSon(List<SearchCarNumReturnJSon> lstSearchCarNumReturn,string userParam)
        {
            try
            {
                string id = "";
                int index = userParam.LastIndexOf('_');
                if (index > 0)
                {
                    id = userParam.Substring(0, index);
                }
                else
                {
                    id = userParam;
                }
                // The list, null when the server sent no data, goes straight to the search-car
                // control.
                StaticHelper.m_FrmMain.ucMainView.ucInPartSearchCar.SearchedInsertData(lstSearchCarNumReturn);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);

            }
        }

        /// <summary>
        /// 设备编辑
        /// </summary>
        /// <param name="deviceEdit"></param>
        public static void DeviceEdit_JSon(DeviceEditJSon deviceEdit,string userParam)
        {
            try
            {
                string id = "";
                int index = userParam.LastIndexOf('_');
                if (index > 0)
                {
                    id = userParam.Substring(0, index);
                }
                else
                {
                    id = userParam;
                }
                // Every edited field is passed as a separate argument to the main view's
                // EditDevice.
                StaticHelper.m_FrmMain.ucMainView.EditDevice(deviceEdit.id, deviceEdit.ip, deviceEdit.deviceName, deviceEdit.userName, deviceEdit.passWord, deviceEdit.displayType, deviceEdit.port, deviceEdit.lprDeviceType, deviceEdit.DevUd, deviceEdit.UseP2PConn);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);

            }
        }

        /// <summary>
        /// 登录信息
        /// </summary>
        /// <param name="data"></param>
        public static void recLogin_JSon(int res, WatchhouseLoginReturnJSon data,string userParam)
        {
            try
            {
                string id = "";
                int index = userParam.LastIndexOf('_');
                if (index > 0)
                {
                    id = userParam.Substring(0, index);
                }
                else
                {
                    id = userParam;
                }
                // The two tag checks are independent ifs. The tags differ, so at most one of them
                // fires.
                if (id.Equals("FrmLogin"))
                {
                    StaticHelper.m_FrmLogin.InMainForm(res, data);
                }
                if (id.Equals("UCChangeManager"))
                {
                    StaticHelper.m_FrmMain.ucChangeManager.VerityResult(res, data);
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);

            }
        }

        /// <summary>
        /// 登录信息
        /// </summary>
        /// <param name="data"></param>
        public static void recLogin_JSon(int res, string data, string userParam)
        {
            try
            {
                string id = "";
                int index = userParam.LastIndexOf('_');
                if (index > 0)
                {
                    id = userParam.Substring(0, index);
                }
                else
                {
                    id = userParam;
                }
                if (id.Equals("FrmLogin"))
                {
                    // The text overload sends a plain message instead of the login result object,
                    // routed by the same two tags.
                    StaticHelper.m_FrmLogin.LoginMessage(data);
                }
                if (id.Equals("UCChangeManager"))
                {
                    StaticHelper.m_FrmMain.ucChangeManager.LoginMessage(data);
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);

            }
        }

        /// <summary>
        /// 更换车辆类型
        /// </summary>
        /// <param name="data"></param>
        public static void changeCarTypeReturn_JSon(ChangeCarTypeReturnJSon data,string userParam)
        {
            try
            {
                string id = "";
                int index = userParam.LastIndexOf('_');
                if (index > 0)
                {
                    id = userParam.Substring(0, index);
                }
                else
                {
                    id = userParam;
                }
                // The result goes to the main view whatever the tag was.
                StaticHelper.m_FrmMain.ucMainView.ChangeCarTypeReturn(data);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);

            }
        }

        /// <summary>
        /// 返回免费时间
        /// </summary>
        /// <param name="data"></param>
        public static void freeTimeReturn_JSon(FreeTimeReturnJSon data,string userParam)
        {
            try
            {
                string id = "";
                int index = userParam.LastIndexOf('_');
                if (index > 0)
                {
                    id = userParam.Substring(0, index);
                }
                else
                {
                    id = userParam;
                }
                // The free-time result is shown on the main view whatever the tag was.
                StaticHelper.m_FrmMain.ucMainView.TimeFreeMoneyReturm(data);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);

            }
        }

        /// <summary>
        /// 获得优惠列表
        /// </summary>
        /// <param name="data"></param>
        public static void Discount_JSon(List<DiscountInfoJSon> data, string userParam)
        {
            try
            {
                string id = "";
                int index = userParam.LastIndexOf('_');
                if (index > 0)
                {
                    id = userParam.Substring(0, index);
                }
                else
                {
                    id = userParam;
                }
                // The old list is cleared before AddRange. If data is null, AddRange throws and
                // the discount list is left empty.
                StaticHelper.m_LstDiscount.Clear();
                StaticHelper.m_LstDiscount.AddRange(data);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);

            }
        }

        /// <summary>
        /// 班长变化JSON
        /// </summary>
        public static void ChangeShift_JSon(ChangeShiftJSon data,string userParam)
        {
            try
            {
                string id = "";
                int index = userParam.LastIndexOf('_');
                if (index > 0)
                {
                    id = userParam.Substring(0, index);
                }
                else
                {
                    id = userParam;
                }
                // The shift data goes to the change-manager control or the fee-charging control,
                // depending on the tag. Other tags are dropped.
                if (id.Equals("UCChangeManager"))
                {
                    StaticHelper.m_FrmMain.ucChangeManager.ChangeShift(data);
                }
                else if (id.Equals("UCFeeChargingManager"))
                {
                    StaticHelper.m_FrmMain.ucFeeChargingManager.CurWorkChargeData(data);
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);

            }
        }

        /// <summary>
        /// 获得绑定记录的图片
        /// </summary>
        /// <param name="data"></param>
        public static void GetImageInfo_JSon(GetImageInfoJSon data,string userParam)
        {
            try
            {
                string id = "";
                int index = userParam.LastIndexOf('_');
                if (index > 0)
                {
                    id = userParam.Substring(0, index);
                }
                else
                {
                    id = userParam;
                }
                // UCInSure is checked on its own, and the other three tags form one else-if chain.
                // Each tag is distinct, so one view at most receives the image.
                if (id.Equals("UCInSure"))
                {
                    StaticHelper.m_FrmMain.ucMainView.ucInSure.ImageView(data.msgId, data.imageBase64, data.msg);
                }
                if (id.Equals("UCInOutImage"))
                {
                    StaticHelper.m_FrmMain.ucMainView.ucInOutImage.ImageView(data.msgId, data.imageBase64, data.msg);
                }
                else if (id.Equals("UCInPartSearchCar"))
                {
                    // The search-car control receives the whole GetImageInfoJSon object. The other
                    // views receive msgId, image and message separately.
                    StaticHelper.m_FrmMain.ucMainView.ucInPartSearchCar.PhotoLoad(data);
                }
                else if (id.Equals("UCInOutNoteManage"))
                {
                    StaticHelper.m_FrmMain.ucInOutNoteManage.PhotoLoad(data.msgId, data.imageBase64, data.msg);
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);

            }
        }

        /// <summary>
        /// 获得出入记录
        /// </summary>
        /// <param name="data"></param>
        public static void EntryAndExitDetails_JSon(EntryAndExitDetailsJSon data,string userParam)
        {
            try
            {
                string id = "";
                int index = userParam.LastIndexOf('_');
                if (index > 0)
                {
                    id = userParam.Substring(0, index);
                }
                else
                {
                    id = userParam;
                }
                // The entry and exit details go to the in/out note control whatever the tag was.
                StaticHelper.m_FrmMain.ucInOutNoteManage.ViewCarInfo(data);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);

            }
        }
        #endregion
    }
}
