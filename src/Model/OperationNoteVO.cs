using CyriNex;

namespace Model
{
    /// <summary>
    /// 操作记录（operNoteUpLoad 上传的数据）：操作员、时间、操作内容
    /// </summary>
    public class OperationNoteVO
    {
        /// <summary>
        /// 操作员班次ID，未登录时为空
        /// </summary>
        public string m_ManagerID = "";
        /// <summary>
        /// 操作员名称，未登录时为空
        /// </summary>
        public string m_ManagerName = "";
        /// <summary>
        /// 操作时间（与平台相同的毫秒时间戳）
        /// </summary>
        public long m_OperTime = 0;
        /// <summary>
        /// 操作内容
        /// </summary>
        public string m_OperMessage = "";

        /// <param name="manager">当前操作员，登录前为 null</param>
        /// <param name="message">操作内容</param>
        public OperationNoteVO(ManagerVO manager, string message)
        {
            if (manager != null)
            {
                m_ManagerID = manager.m_ID;
                m_ManagerName = manager.m_Name;
            }
            m_OperTime = StaticHelper.CSharpToJavaTime(StaticHelper.getCurTime());
            m_OperMessage = message;
        }
    }
}
