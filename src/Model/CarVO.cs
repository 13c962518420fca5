namespace Model
{
    /// <summary>
    /// 车辆
    /// </summary>
    public class CarVO
    {
        /// <summary>
        /// 车牌号码
        /// </summary>
        public string m_CarNo = "";
        /// <summary>
        /// 车辆类型
        /// </summary>
        public CarTypeVO m_CarType = null;
    }
}
