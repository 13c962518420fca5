using System;

namespace Model
{
    /// <summary>
    /// 一次入场（车牌识别或平台下发的入场信息）
    /// </summary>
    public class InPartVO
    {
        /// <summary>
        /// 车辆，新建时为空
        /// </summary>
        public CarVO m_Car = null;
        /// <summary>
        /// 入场时间
        /// </summary>
        public DateTime m_InTime = DateTime.MinValue;
        /// <summary>
        /// 入场抓拍图片 Base64
        /// </summary>
        public string m_InImgBase64 = "";
        /// <summary>
        /// 入口设备
        /// </summary>
        public LoginDeviceVO m_InDevice = null;
        /// <summary>
        /// 事件类型
        /// </summary>
        public E_EventType m_EventType = E_EventType.e_GeneralNote;
        /// <summary>
        /// 事件说明
        /// </summary>
        public string m_EventDesc = "";
    }
}
