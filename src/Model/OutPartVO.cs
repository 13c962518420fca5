using System;

namespace Model
{
    /// <summary>
    /// 一次出场（车牌识别、人工或平台下发的出场信息）
    /// </summary>
    public class OutPartVO
    {
        /// <summary>
        /// 车辆，新建时为空
        /// </summary>
        public CarVO m_Car = null;
        /// <summary>
        /// 入场时间，没有入场记录时为 MinValue
        /// </summary>
        public DateTime m_InTime = DateTime.MinValue;
        /// <summary>
        /// 出场时间
        /// </summary>
        public DateTime m_OutTime = DateTime.MinValue;
        /// <summary>
        /// 出场抓拍图片 Base64
        /// </summary>
        public string m_OutImgBase64 = "";
        /// <summary>
        /// 出口设备
        /// </summary>
        public LoginDeviceVO m_OutDevice = null;
        /// <summary>
        /// 是否人工处理
        /// </summary>
        public bool isHand = false;
        /// <summary>
        /// 人工处理说明
        /// </summary>
        public string handMessage = "";
        /// <summary>
        /// 平台下发给出口设备的语音数据
        /// </summary>
        public byte[] m_SongData = null;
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
