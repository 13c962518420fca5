/*
 * Starts the client. It loads incoming and outgoing car settings and creates the login form before
 * the WebSocket connection starts, so pushed station data has a target. It then shows login
 * modally and runs the main window only on OK; otherwise it closes through
 * StaticHelper.Soft_Close.
 */
using System;
using System.Windows.Forms;

namespace CyriNex
{
    static class Program
    {
        /// <summary>
        /// 程序入口：连接平台，登录窗口，登录成功后打开主窗口
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            InCarMessageSetting.Get_InCars();
            OutCarMessageSetting.Get_OutCars();
            // 登录窗口要在连接前建立：平台一连上就推送岗亭信息给它
            StaticHelper.m_FrmLogin = new FrmLogin();
            WebSocketSend.Start();
            if (StaticHelper.m_FrmLogin.ShowDialog() != DialogResult.OK)
            {
                StaticHelper.Soft_Close(false);
                return;
            }
            StaticHelper.m_FrmMain = new FrmMain();
            Application.Run(StaticHelper.m_FrmMain);
        }
    }
}
