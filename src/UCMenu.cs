/*
 * Draws a 200-pixel wide menu of five page buttons that slides in from the left edge and hides
 * itself again. TheViewOpen and MenuClick only set targetX and start tmSlide. tmSlide_Tick moves
 * Left toward targetX in steps; once the menu is fully open, it keeps polling the mouse and slides
 * the menu back out as soon as the pointer leaves. MenuClick marks the chosen button, starts the
 * slide away and calls the main form's page method.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Model;

namespace CyriNex
{
    /// <summary>
    /// 左侧滑出菜单：监视收费、值班详情、岗亭换班、进出记录、系统设置
    /// </summary>
    public class UCMenu : UserControl
    {
        private Button btnView = new Button();
        private Button btnFeeChargeManage = new Button();
        private Button btnChangeManager = new Button();
        private Button btnInOutNote = new Button();
        private Button btnSetting = new Button();

        /// <summary>
        /// 滑动定时器
        /// </summary>
        private Timer tmSlide = new Timer();

        /// <summary>
        /// 滑动目标位置（0 展开，-Width 收起）
        /// </summary>
        private int targetX = 0;

        public UCMenu()
        {
            this.Width = 200;
            this.BackColor = Color.FromArgb(40, 40, 40);

            Button[] buttons = { btnView, btnFeeChargeManage, btnChangeManager, btnInOutNote, btnSetting };
            for (int i = 0; i < buttons.Length; i++)
            {
                // The buttons are stacked 60 pixels apart and 56 high, leaving a 4-pixel gap; the
                // fifth starts at y = 20 + 4 * 60 = 260.
                buttons[i].Bounds = new Rectangle(0, 20 + i * 60, 200, 56);
                buttons[i].FlatStyle = FlatStyle.Flat;
                buttons[i].FlatAppearance.BorderSize = 0;
                buttons[i].ForeColor = Color.White;
                buttons[i].Font = new Font("宋体", 14F);
                buttons[i].Cursor = Cursors.Hand;
                this.Controls.Add(buttons[i]);
            }
            btnView.Click += btnView_Click;
            // StaticHelper.m_FrmMain is read inside the lambda when the button is clicked, so the
            // main form only has to exist by the first click, not when the menu is built.
            btnFeeChargeManage.Click += (s, e) => MenuClick(btnFeeChargeManage, StaticHelper.m_FrmMain.InFeeChargeManage);
            btnChangeManager.Click += (s, e) => MenuClick(btnChangeManager, StaticHelper.m_FrmMain.InChangeManager);
            btnInOutNote.Click += (s, e) => MenuClick(btnInOutNote, StaticHelper.m_FrmMain.InInOutNote);
            btnSetting.Click += (s, e) => MenuClick(btnSetting, StaticHelper.m_FrmMain.InSetting);

            // On every 15 ms tick the menu moves at most StaticHelper.m_moveWidth pixels.
            tmSlide.Interval = 15;
            tmSlide.Tick += tmSlide_Tick;
            Globalization();
        }

        /// <summary>
        /// 界面多语言
        /// </summary>
        public void Globalization()
        {
            btnView.Text = StaticHelper.GetText("btnView");
            btnFeeChargeManage.Text = StaticHelper.GetText("btnFeeChargeManage");
            btnChangeManager.Text = StaticHelper.GetText("btnChangeManager");
            btnInOutNote.Text = StaticHelper.GetText("btnInOutNote");
            btnSetting.Text = StaticHelper.GetText("btnSetting");
        }

        /// <summary>
        /// 从左边缘滑出菜单
        /// </summary>
        public void TheViewOpen()
        {
            //岗亭是否允许换班
            btnChangeManager.Enabled = StaticHelper.m_Watchhouse != null && StaticHelper.m_Watchhouse.m_Shift;
            // The change-shift button's enabled state is recomputed on every opening, so a change
            // to m_Watchhouse shows the next time the menu slides out. BringToFront puts the menu
            // over the page controls it slides across.
            this.BringToFront();
            targetX = 0;
            tmSlide.Start();
        }

        /// <summary>
        /// 进入监视收费主页（默认页；车辆进出时 DeviceOperation 也调用）
        /// </summary>
        public void btnView_Click(object sender, EventArgs e)
        {
            MenuClick(btnView, StaticHelper.m_FrmMain.InView);
        }

        /// <summary>
        /// 菜单项：标记当前项，收起菜单，进入对应页面
        /// </summary>
        private void MenuClick(Button button, Action inPage)
        {
            try
            {
                // Every child is a button, so this paints the clicked one green and resets the
                // other four to the menu background.
                foreach (Control control in this.Controls)
                    control.BackColor = control == button ? Color.FromArgb(122, 193, 67) : this.BackColor;
                // The menu only slides when some part of it is still on screen; a click while it
                // is already hidden, as when btnView_Click is called from code, just switches the
                // page.
                if (this.Left > -this.Width)
                {
                    targetX = -this.Width;
                    tmSlide.Start();
                }
                // The page switch runs at once; the slide continues on later timer ticks.
                inPage();
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 滑动；展开后鼠标离开菜单即收起
        /// </summary>
        private void tmSlide_Tick(object sender, EventArgs e)
        {
            if (this.Left == targetX)
            {
                // At the target, an open menu stays put while the mouse is over it, which is
                // checked on every tick, and is sent back out once the pointer leaves. A closed
                // menu stops the timer, so the timer only stops once the menu is fully hidden.
                if (targetX == 0 && !this.ClientRectangle.Contains(this.PointToClient(Control.MousePosition)))
                    targetX = -this.Width;
                else if (targetX != 0)
                    tmSlide.Stop();
                return;
            }
            // The step is capped by the distance left, so Left lands exactly on targetX. With
            // m_moveWidth 30, opening from -200 goes -170, -140, … -20, then moves 20 pixels to 0.
            int step = Math.Min(StaticHelper.m_moveWidth, Math.Abs(targetX - this.Left));
            this.Left += targetX > this.Left ? step : -step;
        }
    }
}
