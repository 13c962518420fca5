using System;
using CyriNex;

namespace Model
{
    /// <summary>
    /// 异常记录（exceNoteUpLoad 上传的数据）：操作员、时间、异常说明
    /// </summary>
    public class ExceptionNoteVO
    {
        /// <summary>
        /// 当前操作员班次ID，未登录时为空
        /// </summary>
        public string m_ManagerID = "";
        /// <summary>
        /// 当前操作员名称，未登录时为空
        /// </summary>
        public string m_ManagerName = "";
        /// <summary>
        /// 发生时间（与平台相同的毫秒时间戳）
        /// </summary>
        public long m_ExceTime = 0;
        /// <summary>
        /// 异常说明
        /// </summary>
        public string m_ExceMessage = "";

        /// <param name="message">异常说明</param>
        public ExceptionNoteVO(string message)
        {
            ManagerVO manager = StaticHelper.m_Manager;
            if (manager != null)
            {
                m_ManagerID = manager.m_ID;
                m_ManagerName = manager.m_Name;
            }
            // 本机时间，按 StaticHelper.CSharpToJavaTime 的同一起点换算。不调用 getCurTime /
            // CSharpToJavaTime，因为它们出错时自己也会新建异常记录，会反复调用。
            m_ExceTime = (DateTime.Now.Ticks - new DateTime(1970, 1, 1, 8, 0, 0).Ticks) / 10000L;
            m_ExceMessage = message;
        }
    }
}
