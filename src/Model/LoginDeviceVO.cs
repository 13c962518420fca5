using System;
using DeviceSDK;

namespace Model
{
    /// <summary>
    /// 岗亭下的一台摄像机（一体机）及其登录、离线数据状态
    /// </summary>
    public class LoginDeviceVO
    {
        /// <summary>
        /// 所属通道，构造时创建
        /// </summary>
        public ChannelVO m_Cannel;
        /// <summary>
        /// 设备ID（平台 deviceId）
        /// </summary>
        public string m_DwId = "";
        /// <summary>
        /// 设备连接信息
        /// </summary>
        public DEVINFO m_Device;
        /// <summary>
        /// 入口或出口
        /// </summary>
        public E_InOrOut e_InOrOut = E_InOrOut.All;
        /// <summary>
        /// AlprSDK 的句柄编号（1..n，登录时按顺序分配）
        /// </summary>
        public int m_ControlHandle = 0;
        /// <summary>
        /// 登录ID，-1 表示未登录
        /// </summary>
        public int m_dwLoginID = -1;
        /// <summary>
        /// 视频播放句柄
        /// </summary>
        public int m_nPlayHandle = 0;
        /// <summary>
        /// 设备在线状态
        /// </summary>
        public bool m_LineState = false;
        /// <summary>
        /// 设备正在被后台线程读写（时间、记录上传）
        /// </summary>
        public bool isUse = false;
        /// <summary>
        /// 上次读取收费记录的时间，MinValue 表示还没有读取过
        /// </summary>
        public DateTime lastTime = DateTime.MinValue;
        /// <summary>
        /// 设备功能列表（AlprSDK_GetDeviceFunList 读出的256字节）
        /// </summary>
        public byte[] FunList = null;
        /// <summary>
        /// 屏显抬头刷新倒计时，到0时重发抬头并重置为 m_Watchhouse.m_LedTimeInterval
        /// </summary>
        public long m_LedTimeIntervalMax = 0;

        /// <summary>
        /// 离线参数
        /// </summary>
        public POfflineParam m_POfflineParam;
        /// <summary>
        /// 离线参数已由平台设置
        /// </summary>
        public bool is_POfflineParam = false;
        /// <summary>
        /// 收费规则，构造时创建
        /// </summary>
        public ChargeRuleVO m_ChargeRule;
        /// <summary>
        /// 黑白名单、月租车名单，构造时创建
        /// </summary>
        public BlackWhiltMonthPlateVO m_BlackWhiltMonthPlate;
        /// <summary>
        /// 出入记录读取起点
        /// </summary>
        public int m_RecordNoteID = 0;
        /// <summary>
        /// 出入记录起点已由平台设置
        /// </summary>
        public bool is_RecordNoteID = false;
        /// <summary>
        /// 收费记录读取起点
        /// </summary>
        public int m_ChargeNoteID = 0;
        /// <summary>
        /// 收费记录起点已由平台设置
        /// </summary>
        public bool is_ChargeNoteID = false;
        /// <summary>
        /// 记录ID小于此值的离线记录不再上传
        /// </summary>
        public int m_MaxLogId = 0;

        /// <summary>
        /// Vz 车牌回调，保存在设备上以免被回收
        /// </summary>
        public VzClientSDK.VZLPRC_PLATE_INFO_CALLBACK OnVzlprcPlateInfoCallBack = null;
        /// <summary>
        /// Alpr 识别回调
        /// </summary>
        public AlprSDK.RecogAllInfoCallback recogAllInfoCallback = null;
        /// <summary>
        /// Alpr 记录回调
        /// </summary>
        public AlprSDK.RecordCallback delegateRecordCallback = null;
        /// <summary>
        /// Alpr 状态回调
        /// </summary>
        public AlprSDK.DevStatusCallback delegateStatusCallback = null;

        public LoginDeviceVO()
        {
            m_Cannel = new ChannelVO();
            m_Device = new DEVINFO();
            m_POfflineParam = new POfflineParam();
            m_ChargeRule = new ChargeRuleVO();
            m_BlackWhiltMonthPlate = new BlackWhiltMonthPlateVO();
        }
    }

    /// <summary>
    /// 通道
    /// </summary>
    public class ChannelVO
    {
        /// <summary>
        /// 通道ID
        /// </summary>
        public string m_ChannelID = "";
        /// <summary>
        /// 通道名称
        /// </summary>
        public string m_ChannelName = "";
        /// <summary>
        /// 通道状态：1、3 入口；2、4 出口
        /// </summary>
        public int m_ChannelStatus = 0;
        /// <summary>
        /// 限制入场模式，0 不限制
        /// </summary>
        public int m_LimitInMode = 0;
    }

    /// <summary>
    /// 设备收费规则（平台 setDeviceData 下发，设备在线时写入设备）
    /// </summary>
    public class ChargeRuleVO
    {
        /// <summary>
        /// 临时车收费规则
        /// </summary>
        public TempCarChargeRule m_TempCarChargeRule;
        /// <summary>
        /// 临时车收费规则已设置
        /// </summary>
        public bool is_TempCarChargeRules = false;
        /// <summary>
        /// 收费种类
        /// </summary>
        public GenChargeRule[] m_GenChargeRule = null;
        /// <summary>
        /// 收费种类已设置
        /// </summary>
        public bool is_GenChargeRule = false;
    }

    /// <summary>
    /// 设备的白名单、黑名单、月租车名单（平台 importPlateList 下发）
    /// </summary>
    public class BlackWhiltMonthPlateVO
    {
        /// <summary>
        /// 白名单
        /// </summary>
        public PLATE_INFO[] m_LstWhiltPlate = null;
        /// <summary>
        /// 白名单已设置
        /// </summary>
        public bool is_LstWhiltPlate = false;
        /// <summary>
        /// 黑名单
        /// </summary>
        public PLATE_INFO[] m_LstBlackPlate = null;
        /// <summary>
        /// 黑名单已设置
        /// </summary>
        public bool is_LstBlackPlate = false;
        /// <summary>
        /// 月租车名单
        /// </summary>
        public PLATE_INFO[] m_LstMonthPlate = null;
        /// <summary>
        /// 月租车名单已设置
        /// </summary>
        public bool is_LstMonthPlate = false;
    }
}
