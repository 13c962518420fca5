/*
 * Holds one static websocket-sharp connection to the platform address and keeps it alive. Start
 * records where incoming messages go, raises m_IsRun, makes one synchronous Connect, then launches
 * a background thread tagged with a generation number; that thread waits on m_ReconnectEvent or
 * the interval and calls Connect whenever the socket is not open. Connect, Send and the event
 * handlers copy the volatile m_WebSocket into a local first, and a socket counts as current only
 * while it is still the one in that field. webSocket_Close clears m_IsRun, wakes the thread so it
 * exits, and detaches the socket.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using FilesHelper;
using WebSocketSharp;

namespace CyriNex
{
    /// <summary>
    /// 与平台的 WebSocket 连接（地址取自 WebSocketSetting）。
    /// 发送：任意线程，每条消息序列化为一个文本帧。
    /// 接收：每个文本帧解析为 BaseReceiveJSon，在界面线程上交给 AllWebSocketFunctions.DisposeResData。
    /// 断线后由后台线程定时重连。
    /// 本类出错只写本地日志，不调用 OperNoteUpLoad_JSon/ExceNoteUpLoad_JSon（避免循环）。
    /// </summary>
    public class WebSocketSend
    {
        #region 成员
        /// <summary>
        /// 当前连接
        /// </summary>
        private static volatile WebSocket m_WebSocket = null;

        /// <summary>
        /// 当前连接的地址
        /// </summary>
        private static string m_Url = "";

        /// <summary>
        /// 连接（包括重连）一次只做一个
        /// </summary>
        private static readonly object m_ConnectLock = new object();

        /// <summary>
        /// 一次只发一帧
        /// </summary>
        private static readonly object m_SendLock = new object();

        /// <summary>
        /// 界面线程的同步上下文，接收的消息经它交给界面线程
        /// </summary>
        private static SynchronizationContext m_UIContext = null;

        /// <summary>
        /// 唤醒重连线程（关闭时让它立即退出，心跳发不出去时让它立即重连）
        /// </summary>
        private static readonly AutoResetEvent m_ReconnectEvent = new AutoResetEvent(false);

        /// <summary>
        /// 是否保持连接（Start 后为 true，webSocket_Close 后为 false）
        /// </summary>
        private static volatile bool m_IsRun = false;

        /// <summary>
        /// 重连线程的代号，每次 Start 加一，旧线程看到代号变了就退出
        /// </summary>
        private static int m_ReconnectGeneration = 0;

        /// <summary>
        /// 本次断线期间是否已记过日志（连上后清除），避免每次重试、每条消息都写日志
        /// </summary>
        private static volatile bool m_IsLinkFailNoted = false;
        /// <summary>
        /// Same once-per-outage rule, applied when Send finds no open socket; Connect resets it
        /// together with m_IsLinkFailNoted when it succeeds.
        /// </summary>
        private static volatile bool m_IsSendFailNoted = false;

        /// <summary>
        /// 当前连接是否曾经连上（断开时据此记日志）
        /// </summary>
        private static volatile bool m_IsLinked = false;

        /// <summary>
        /// 重连间隔（毫秒）
        /// </summary>
        public static int m_ReconnectInterval = 3000;
        #endregion

        /// <summary>
        /// 是否已连上平台
        /// </summary>
        public static bool IsConnected
        {
            get
            {
                // Copied to a local so that another thread replacing the field cannot make the
                // null check and the state check see two different sockets.
                WebSocket ws = m_WebSocket;
                return ws != null && ws.ReadyState == WebSocketState.Open;
            }
        }

        /// <summary>
        /// 在界面线程上调用：取当前线程的界面同步上下文（没有时新建一个 WindowsFormsSynchronizationContext），
        /// 连接平台，并启动断线重连线程
        /// </summary>
        /// <returns>是否已连上</returns>
        public static bool Start()
        {
            // GetUIContext works from the calling thread, which is why this overload must run on
            // the interface thread.
            return Start(GetUIContext());
        }

        /// <summary>
        /// 连接平台，并启动断线重连线程；接收的消息经 uiContext 交给 DisposeResData（为 null 时在接收线程上直接调用）
        /// </summary>
        /// <returns>是否已连上</returns>
        public static bool Start(SynchronizationContext uiContext)
        {
            try
            {
                m_UIContext = uiContext;
                m_IsRun = true;
                // Increasing the generation before the new thread starts makes any thread from an
                // earlier Start exit at its next wake-up, so repeated Start calls leave only one
                // loop running.
                int generation = Interlocked.Increment(ref m_ReconnectGeneration);
                Thread reconnectThread = new Thread(new ParameterizedThreadStart(ReconnectRun));
                reconnectThread.IsBackground = true;
                reconnectThread.Name = "WebSocketReconnect";
                // The first attempt runs synchronously on the caller's thread before the loop
                // starts, so Start returns only after that handshake has succeeded or failed.
                bool isConnect = Connect();
                reconnectThread.Start(generation);
                return isConnect;
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                return false;
            }
        }

        /// <summary>
        /// 平台地址改变后调用（WebSocketSetting 已保存新地址）：地址不变且已连上时不动，否则断开并连接新地址。
        /// 还没有 Start 时先 Start
        /// </summary>
        /// <returns>是否已连上</returns>
        public static bool Reconnect()
        {
            if (!m_IsRun)
            {
                // Before any Start, reuses a context kept from an earlier run if there is one, and
                // otherwise captures the calling thread's.
                return Start(m_UIContext != null ? m_UIContext : GetUIContext());
            }
            // Connect decides whether anything changes: the same address on an open socket returns
            // true at once.
            return Connect();
        }

        /// <summary>
        /// 发送消息（任意线程）
        /// </summary>
        public static void SendMessage(BaseSendJSon msg)
        {
            Send(msg);
        }

        /// <summary>
        /// 发送心跳等消息（任意线程），没连上时让重连线程立即重连
        /// </summary>
        /// <returns>是否已发出</returns>
        public static bool SendMessageTmp(BaseSendJSon msg)
        {
            bool isSend = Send(msg);
            // Only while running; the auto-reset event wakes the waiting reconnect thread once, so
            // it does not wait out m_ReconnectInterval.
            if (!isSend && m_IsRun)
            {
                m_ReconnectEvent.Set();
            }
            return isSend;
        }

        /// <summary>
        /// 关闭连接并停止重连；没连过、已关闭时调用也可以
        /// </summary>
        public static void webSocket_Close()
        {
            try
            {
                // m_IsRun is cleared before the event is set so the woken thread sees it and exits
                // instead of reconnecting; a Connect already under way checks it again after its
                // handshake.
                m_IsRun = false;
                m_ReconnectEvent.Set();
                WebSocket ws = m_WebSocket;
                // The field is emptied before closing, so Send and a Connect under way stop
                // treating this socket as current.
                m_WebSocket = null;
                CloseSocket(ws);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
            }
        }

        /// <summary>
        /// 当前线程的界面同步上下文，没有时新建
        /// </summary>
        private static SynchronizationContext GetUIContext()
        {
            SynchronizationContext context = SynchronizationContext.Current;
            // The plain SynchronizationContext posts to the thread pool, so it is replaced, just
            // like a missing context, by a Windows Forms context created on this thread.
            if (context == null || context.GetType() == typeof(SynchronizationContext))
            {
                context = new WindowsFormsSynchronizationContext();
            }
            return context;
        }

        /// <summary>
        /// 连接 WebSocketSetting 中的地址；已连上同一地址时不动
        /// </summary>
        /// <returns>是否已连上</returns>
        private static bool Connect()
        {
            lock (m_ConnectLock)
            {
                string url = "";
                try
                {
                    if (!m_IsRun)
                    {
                        return false;
                    }
                    url = WebSocketSetting.Get_Url();
                    WebSocket old = m_WebSocket;
                    // Example: the same address on an open socket returns true untouched; a new
                    // address saved in WebSocketSetting fails url == m_Url, and the old socket is
                    // replaced.
                    if (old != null && old.ReadyState == WebSocketState.Open && url == m_Url)
                    {
                        return true;
                    }
                    m_WebSocket = null;
                    m_IsLinked = false;
                    CloseSocket(old);

                    WebSocket ws = new WebSocket(url);
                    // 库自身的日志不输出到控制台
                    ws.Log.Output = (data, path) => { };
                    ws.OnMessage += WebSocket_OnMessage;
                    ws.OnClose += WebSocket_OnClose;
                    // 先登记为当前连接，连上后收到的第一条消息回复时就能发出
                    m_WebSocket = ws;
                    m_Url = url;
                    // Success is judged afterwards from ReadyState, not from an exception.
                    ws.Connect();

                    // All three must hold: webSocket_Close may have run during the handshake and
                    // cleared m_IsRun or the field, and then the new socket is discarded below.
                    if (ws.ReadyState == WebSocketState.Open && m_IsRun && m_WebSocket == ws)
                    {
                        NoteOperation.WriteNote("操作", "连接平台成功：" + url, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                        // Resetting the flags lets the next outage be logged once again.
                        m_IsLinkFailNoted = false;
                        m_IsSendFailNoted = false;
                        m_IsLinked = true;
                        return true;
                    }
                    // Clears the field only if it still points here, since webSocket_Close may
                    // already have cleared it.
                    if (m_WebSocket == ws)
                    {
                        m_WebSocket = null;
                    }
                    CloseSocket(ws);
                    // The reconnect thread retries every m_ReconnectInterval, so without this flag
                    // a long outage would write a line every 3000 ms by default.
                    if (!m_IsLinkFailNoted)
                    {
                        NoteOperation.WriteNote("异常", "连接平台失败：" + url, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                        m_IsLinkFailNoted = true;
                    }
                    return false;
                }
                catch (Exception ex)
                {
                    if (!m_IsLinkFailNoted)
                    {
                        NoteOperation.WriteNote("异常", "连接平台失败：" + url + " " + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                        m_IsLinkFailNoted = true;
                    }
                    return false;
                }
            }
        }

        /// <summary>
        /// 重连线程：每隔 m_ReconnectInterval 检查一次，断开时重连
        /// </summary>
        private static void ReconnectRun(object obj)
        {
            int generation = (int)obj;
            while (true)
            {
                // Returns early when webSocket_Close or SendMessageTmp sets the event, and
                // otherwise after m_ReconnectInterval, which is read again at every wait; both
                // outcomes lead to the same checks.
                m_ReconnectEvent.WaitOne(m_ReconnectInterval);
                // Exits after webSocket_Close, or once a later Start has taken over with a newer
                // generation.
                if (!m_IsRun || generation != m_ReconnectGeneration)
                {
                    break;
                }
                if (!IsConnected)
                {
                    Connect();
                }
            }
        }

        /// <summary>
        /// 关闭一个连接（不再接收它的事件）
        /// </summary>
        private static void CloseSocket(WebSocket ws)
        {
            if (ws == null)
            {
                return;
            }
            try
            {
                // Handlers are removed first, so closing an old socket neither logs a disconnect
                // nor delivers late messages.
                ws.OnMessage -= WebSocket_OnMessage;
                ws.OnClose -= WebSocket_OnClose;
                // Sockets that are already closing or closed are only detached, not closed again.
                if (ws.ReadyState == WebSocketState.Open || ws.ReadyState == WebSocketState.Connecting)
                {
                    ws.Close();
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
            }
        }

        /// <summary>
        /// 序列化并发送一帧
        /// </summary>
        /// <returns>是否已发出</returns>
        private static bool Send(BaseSendJSon msg)
        {
            try
            {
                string text = JsonHelper.SerializeObject(msg);
                WebSocket ws = m_WebSocket;
                if (ws == null || ws.ReadyState != WebSocketState.Open)
                {
                    if (!m_IsSendFailNoted)
                    {
                        NoteOperation.WriteNote("异常", "没有连接平台，消息未发送：" + msg.funcId, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                        m_IsSendFailNoted = true;
                    }
                    return false;
                }
                // One frame at a time: callers on different threads wait here instead of writing
                // to the socket together; serialisation has already happened outside the lock.
                lock (m_SendLock)
                {
                    ws.Send(text);
                }
                // True only if the socket is still open after the write; a socket that closed
                // meanwhile makes the result false.
                return ws.ReadyState == WebSocketState.Open;
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "发送失败：" + (msg == null ? "" : msg.funcId) + " " + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                return false;
            }
        }

        /// <summary>
        /// 收到一帧：解析后交给界面线程处理
        /// </summary>
        private static void WebSocket_OnMessage(object sender, MessageEventArgs e)
        {
            try
            {
                // Binary frames are ignored; only text frames are parsed.
                if (!e.IsText)
                {
                    return;
                }
                BaseReceiveJSon rec = JsonHelper.DeserializeJsonToObject<BaseReceiveJSon>(e.Data);
                // A null result is dropped without logging; a parse exception is logged by the
                // catch below.
                if (rec == null)
                {
                    return;
                }
                SynchronizationContext context = m_UIContext;
                if (context != null)
                {
                    // Post queues the call and returns, so the receive thread is not held while
                    // the interface thread handles the message.
                    context.Post(new SendOrPostCallback(DisposeReceive), rec);
                }
                else
                {
                    DisposeReceive(rec);
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
            }
        }

        /// <summary>
        /// 处理收到的消息
        /// </summary>
        private static void DisposeReceive(object state)
        {
            try
            {
                // DisposeResData exceptions are caught here because, when posted, this runs on the
                // interface thread, where the receive handler's catch cannot see them.
                AllWebSocketFunctions.DisposeResData((BaseReceiveJSon)state);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
            }
        }

        /// <summary>
        /// 连接断开：记日志，由重连线程重连
        /// </summary>
        private static void WebSocket_OnClose(object sender, CloseEventArgs e)
        {
            // Logs only for the current socket, only while running and only if it had connected;
            // clearing m_IsLinked keeps one disconnect to one log line. Reconnecting is left to
            // the loop, which notices within one interval.
            if (sender == m_WebSocket && m_IsRun && m_IsLinked)
            {
                m_IsLinked = false;
                NoteOperation.WriteNote("异常", "与平台的连接断开：" + e.Code.ToString() + " " + e.Reason, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
            }
        }
    }
}
