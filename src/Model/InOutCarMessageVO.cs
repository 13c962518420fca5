namespace Model
{
    /// <summary>
    /// 最近一次识别到的车牌，用于过滤重复识别
    /// </summary>
    public class InOutCarMessageVO
    {
        /// <summary>
        /// 车牌号码
        /// </summary>
        public string carNum = "";
        /// <summary>
        /// 识别设备IP
        /// </summary>
        public string devIP = "";
        /// <summary>
        /// 识别时间（DateTime.Ticks）
        /// </summary>
        public long recognitionTime = 0;
    }
}
