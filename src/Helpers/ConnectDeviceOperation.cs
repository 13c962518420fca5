using System;
using System.Reflection;
using Model;

namespace CyriNex
{
    /// <summary>
    /// 在线程中执行设备操作：线程入口 AsynchronousDelegate 把参数交给登记的方法
    /// </summary>
    public class ConnectDeviceOperation
    {
        /// <summary>
        /// 设备操作方法
        /// </summary>
        public delegate void UpdateUI(object obj);

        /// <summary>
        /// 线程中要执行的操作
        /// </summary>
        public event UpdateUI UpdateUIDelegate;

        /// <summary>
        /// 线程入口（ParameterizedThreadStart）
        /// </summary>
        public void AsynchronousDelegate(object obj)
        {
            try
            {
                UpdateUI handler = UpdateUIDelegate;
                if (handler != null)
                {
                    handler(obj);
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }
    }
}
