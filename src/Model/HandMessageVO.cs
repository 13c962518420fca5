namespace Model
{
    /// <summary>
    /// 人工开闸原因
    /// </summary>
    public class HandMessageVO
    {
        /// <summary>
        /// 原因ID
        /// </summary>
        public string m_ID = "";
        /// <summary>
        /// 原因内容
        /// </summary>
        public string m_Name = "";
    }
}
