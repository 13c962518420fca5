/*
 * Appends one text line per call to a daily file in a Log folder under the application base
 * directory, taking the file name and the line's timestamp from a single clock reading, and guards
 * all file access with one lock. LineNum is meant to be evaluated as a WriteNote argument, so the
 * frame it reads is the method making that call.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace CyriNex
{
    /// <summary>
    /// 本地日志记录：每天一个文件（yyyy-MM-dd.txt），放在程序目录下的 Log 文件夹中
    /// </summary>
    public class NoteOperation
    {
        #region 成员
        /// <summary>
        /// 日志文件夹（程序目录下）
        /// </summary>
        private static String m_NoteDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");

        /// <summary>
        /// 多线程写同一文件时加锁
        /// </summary>
        private static readonly object m_NoteLock = new object();
        #endregion

        /// <summary>
        /// 调用处的代码行号（读取调用者的栈帧；没有调试信息时为 0）
        /// </summary>
        public static string LineNum
        {
            get
            {
                try
                {
                    // 第 1 帧是读取本属性的方法
                    StackFrame frame = new StackTrace(1, true).GetFrame(0);
                    if (frame == null)
                    {
                        return "";
                    }
                    // GetFileLineNumber gives 0 when no symbol information is available, so the
                    // result is then "0"; an empty string comes only from a missing frame or an
                    // exception.
                    return frame.GetFileLineNumber().ToString();
                }
                catch (Exception)
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// 写入日志
        /// </summary>
        /// <param name="kind">类别，如 "操作"、"异常"</param>
        /// <param name="message">说明</param>
        /// <param name="className">类名</param>
        /// <param name="methodName">方法名</param>
        /// <param name="lineOrStack">行号或异常堆栈</param>
        public static void WriteNote(string kind, string message, string className, string methodName, string lineOrStack)
        {
            // 日志写不进去时不影响调用者，也不再上传（避免循环）
            try
            {
                DateTime now = DateTime.Now;
                // Layout: timestamp to the millisecond, kind in brackets, Class.Method, the line
                // or stack text in parentheses, then the message.
                string line = now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " [" + kind + "] " + className + "." + methodName + "(" + lineOrStack + "): " + message + Environment.NewLine;
                // The lock keeps the directory check, the directory creation and the append from
                // interleaving when several threads log at once.
                lock (m_NoteLock)
                {
                    if (!Directory.Exists(m_NoteDir))
                    {
                        Directory.CreateDirectory(m_NoteDir);
                    }
                    // The day file is named from the same now value as the timestamp, so an entry
                    // written across midnight lands in the file that matches its own time.
                    File.AppendAllText(Path.Combine(m_NoteDir, now.ToString("yyyy-MM-dd") + ".txt"), line, Encoding.UTF8);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
