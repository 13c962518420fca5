/*
 * Holds one connection-state integer in a static field shared by every DoEvent, and raises a
 * private change event when MyState is set to a different value. Exceptions from the event's
 * handlers are caught, written to the local note log and uploaded through AllWebSocketFunctions
 * instead of reaching the setter's caller.
 */
using System;

namespace CyriNex
{
    public class DoEvent
    {
        #region Constructor
        /// <summary>
        /// Subscribes the empty handler below, so the event is non-null once an instance has been
        /// constructed.
        /// </summary>
        public DoEvent()
        {
            //Attach to events...
            this.OnMyStateChanged += new DoEvent.MyStateChanged(this.DoEvent_BeforeStateChanged);
        }
        #endregion
        #region Events
        /// <summary>
        /// Static, so a value set through any instance is what all instances read.
        /// </summary>
        private static int currentState = -1;
        //Declare state change handler delegate
        private delegate void MyStateChanged(System.Object sender, System.EventArgs e);
        //Declare event
        private event MyStateChanged OnMyStateChanged;
        #endregion
        #region Methods
        private void DoEvent_BeforeStateChanged(Object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// 提交状态改变事件处理器引发异常
        /// </summary>
        private void WhenMyStateChange()
        {
            try
            {
                //Check if event is assigned to one or more delegates...
                if (this.OnMyStateChanged != null)
                {
                    //Call any delegates assigned to the OnStateChanged event
                    this.OnMyStateChanged(this, null);
                }
            }
            catch (Exception ex)
            {
                //异常处理
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, ex.StackTrace);
                //异常上传到平台
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new Model.ExceptionNoteVO("问题说明:" + System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);
            }
        }
        #endregion

        #region Properties
        //属性声明
        /// <summary>
        /// 系统状态 默认-1:断开连接；0:正在连接;1:心跳检测;2:已连接;3:已登录服务端
        /// </summary>
        public int MyState
        {
            get
            {
                return DoEvent.currentState;
            }

            set
            {
                // The event is raised before currentState changes, so a handler reading MyState
                // still sees the old value; assigning the current value again raises nothing.
                if (value != DoEvent.currentState)
                {
                    this.WhenMyStateChange();
                }
                DoEvent.currentState = value;
            }
        }
        #endregion
    }
}
