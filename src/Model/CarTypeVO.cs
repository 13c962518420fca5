namespace Model
{
    /// <summary>
    /// 车辆类型
    /// </summary>
    public class CarTypeVO
    {
        /// <summary>
        /// 车辆类型ID
        /// </summary>
        public string m_ID = "";
        /// <summary>
        /// 车辆类型名称
        /// </summary>
        public string m_Name = "";
    }
}
