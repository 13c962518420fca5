namespace Model
{
    /// <summary>
    /// 换班查询（getChangeShift 的数据）：要查询统计的班次
    /// </summary>
    public class ChanageManageVO
    {
        /// <summary>
        /// 班次ID
        /// </summary>
        public string dutyId = "";
        /// <summary>
        /// 工作记录编码
        /// </summary>
        public string workRecordId = "";
    }
}
