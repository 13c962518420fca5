namespace Model
{
    /// <summary>
    /// 岗亭信息：平台推送的岗亭设置（synchPavilioInfo / pavilioInfo）与参数设置（paramsSetting）
    /// </summary>
    public class WatchhouseVO
    {
        /// <summary>
        /// 岗亭ID
        /// </summary>
        public string m_ID = "";
        /// <summary>
        /// 岗亭名称
        /// </summary>
        public string m_Name = "";
        /// <summary>
        /// 临时车免费
        /// </summary>
        public int m_TempCarFree = 0;
        /// <summary>
        /// 补缴
        /// </summary>
        public int m_Replacement = 0;
        /// <summary>
        /// 手动放行
        /// </summary>
        public int m_ManualRelease = 0;
        /// <summary>
        /// 停车区域ID
        /// </summary>
        public string m_ParkingAreaId = "";
        /// <summary>
        /// 停车区域名称
        /// </summary>
        public string m_ParkingAreaName = "";
        /// <summary>
        /// 停车区域总车位数，0 表示不显示剩余车位
        /// </summary>
        public int m_ParkingAreaLot = 0;
        /// <summary>
        /// 剩余车位数
        /// </summary>
        public int m_SurplusSpaceNum = 0;

        /// <summary>
        /// 折扣控制
        /// </summary>
        public bool m_ConsDiscount = false;
        /// <summary>
        /// 打印优惠小票
        /// </summary>
        public bool m_PringReceipts = false;
        /// <summary>
        /// 交接班
        /// </summary>
        public bool m_Shift = false;
        /// <summary>
        /// 通行控制
        /// </summary>
        public string m_Pass = "";
        /// <summary>
        /// 车队车辆手动抬杆要走流程
        /// </summary>
        public string m_ManualProcess = "";
        /// <summary>
        /// 计费器控制
        /// </summary>
        public double m_ChargeOpen = 0;
        /// <summary>
        /// 剩余车位显示
        /// </summary>
        public bool m_ShowParkingLot = false;
        /// <summary>
        /// 广告（屏显抬头）刷新间隔，按 FrmMain 状态定时器的秒数计
        /// </summary>
        public long m_LedTimeInterval = 0;
        /// <summary>
        /// 省份简称
        /// </summary>
        public string[] m_Province = null;
        /// <summary>
        /// 默认车牌（省份）
        /// </summary>
        public string m_DefaultPlate = "";
        /// <summary>
        /// 货币单位
        /// </summary>
        public string m_MoneyUnit = "";
        /// <summary>
        /// 入口屏显内容
        /// </summary>
        public string m_DisplayContentIn = "";
        /// <summary>
        /// 出口屏显内容
        /// </summary>
        public string m_DisplayContentOut = "";
        /// <summary>
        /// 微信二维码支付，1 开启
        /// </summary>
        public int m_WeChatPay = 0;
        /// <summary>
        /// 语音播报省份
        /// </summary>
        public bool m_VioceProvince = false;
        /// <summary>
        /// 语音播报车牌
        /// </summary>
        public bool m_VioceCarNumber = false;
        /// <summary>
        /// 屏显第一行颜色
        /// </summary>
        public E_ViewColor m_FirstLineColor = E_ViewColor.ViewColorGreen;
        /// <summary>
        /// 屏显第二行颜色
        /// </summary>
        public E_ViewColor m_SecondLineColor = E_ViewColor.ViewColorGreen;
        /// <summary>
        /// 平台语言代码（zh_CN、en_US ...）
        /// </summary>
        public string m_Language = "";
        /// <summary>
        /// 一体机通道匹配等待时间（秒）
        /// </summary>
        public int m_OneChanWaitTime = 0;
        /// <summary>
        /// 正常模式等待时间（秒），同一车牌在此时间内重复识别不再上报
        /// </summary>
        public int m_NormalModelWaitTime = 0;
        /// <summary>
        /// 参数设置已完整收到
        /// </summary>
        public bool is_CarmeraConfig = false;
    }
}
