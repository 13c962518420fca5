/*
 * Shows one device's video enlarged in a PictureBox and lets the user zoom and pan it. InsertMax
 * resets the view and logs in with the box's window handle; UCMax_Close logs that handle out.
 * Zooming enlarges the picture box beyond the control and moves it to negative offsets, while
 * sumRatios_X/Y track the total scale, from 1 up to maxRatio. The wheel steps the scale by 0.1, a
 * right-drag rectangle drawn by timerPen zooms to that area, a left-drag pans, and a double-click
 * resets. Every move clamps the box so no gap shows at the control's edges.
 */
using Model;
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace CyriNex
{
    public partial class UCMaxView : UserControl
    {
        /// <summary>
        /// True from a right-button press until AmplificationView runs on release. It gates
        /// rectangle updates in MouseMove and drawing in timerPen_Tick.
        /// </summary>
        private bool isMouseDownRight = false;
        /// <summary>
        /// Drag anchor and current pointer position. A right-drag stores them in pnlMax client
        /// coordinates. A left-drag stores them in this control's coordinates, because pnlMax
        /// itself moves during a pan.
        /// </summary>
        private int downRight_X = 0;
        private int downRight_Y = 0;
        private int moveRight_X = 0;
        private int moveRight_Y = 0;
        /// <summary>
        /// Upper bound on the total scale per axis. The lower bound is 1, where the picture box is
        /// exactly the control's size.
        /// </summary>
        private double maxRatio = 16;
        /// <summary>
        /// Total scale of pnlMax relative to the control, kept per axis because a rectangle
        /// selection can zoom X and Y by different factors.
        /// </summary>
        private double sumRatios_X = 1;
        private double sumRatios_Y = 1;

        /// <summary>
        /// pnlMax location at the left-button press. MoveView adds the whole drag offset to it, so
        /// a pan is measured from the press and does not build up across move events.
        /// </summary>
        private int location_X = 0;
        private int location_Y = 0;

        /// <summary>
        /// Handle returned by the device login; -1 makes InsertMax report failure.
        /// </summary>
        public int playHandel = -1;

        public UCMaxView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 向pic主窗口插入视频
        /// </summary>
        /// <param name="device">传入缓存设备信息</param>
        /// <returns></returns>
        public bool InsertMax(object device)
        {
            try
            {
                // The control takes the main form's size first, so the reset on the next line
                // sizes pnlMax to that full area.
                this.Size = StaticHelper.m_FrmMain.Size;
                // Calling the double-click handler resets location, size and both scales to 1
                // before a stream starts; it also logs a restore operation.
                pnlMax_DoubleClick(null, null);
                pnlMax.Image = global::CyriNex.Properties.Resources.waitting;
                // Only a LoginDeviceVO triggers a login. For any other type, playHandel keeps its
                // current value, and the return value is based on it. A null device throws here,
                // and the catch returns false.
                if (device.GetType() == typeof(LoginDeviceVO))
                {
                    LoginDeviceVO ldv = (LoginDeviceVO)device;
                    // pnlMax's window handle is passed to the login call. The waiting image set
                    // above is cleared once the call returns, whatever handle comes back.
                    playHandel = DeviceOperation.LoginDeviceMax(ldv.m_Device.szDevUid, ldv.m_Device.szDevName, ldv.m_Device.szIP, ldv.m_Device.u16Port, ldv.m_Device.szUser, ldv.m_Device.szPwd, ldv.m_Device.lprDevType, ldv.m_Device.szDevUid, ldv.m_Device.uUseP2PConn, pnlMax.Handle);
                    pnlMax.Image = null;
                }
                if (playHandel == -1)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
                return false;
            }

        }

        private void UCMaxView_Load(object sender, EventArgs e)
        {
            try
            {
                NoteOperation.WriteNote("操作", "加载页面", MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.OperNoteUpLoad_JSon(new OperationNoteVO(StaticHelper.m_Manager, "加载页面:" + MethodBase.GetCurrentMethod().DeclaringType.Name), MethodBase.GetCurrentMethod().DeclaringType.Name);
                // DoubleBuffer, AllPaintingInWmPaint and UserPaint together reduce flicker while
                // pnlMax is resized and moved.
                this.DoubleRefresh();
                // The window text is looked up by the control's Name.
                this.Text = StaticHelper.GetText(this.Name);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "加载界面：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("加载界面:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }
        //双缓冲
        private void DoubleRefresh()
        {
            try
            {
                this.SetStyle(ControlStyles.DoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }
        public void UCMax_Close()
        {
            // Notifies the main form with E_WinType.e_Max, then logs out the stream identified by
            // the playHandel that InsertMax stored.
            StaticHelper.m_FrmMain.ForbiddenMainWinCloseOtherWin(E_WinType.e_Max);
            DeviceOperation.LogoutDeviceMax(playHandel);
        }

        private void pnlMax_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                NoteOperation.WriteNote("操作", "界面还原", MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.OperNoteUpLoad_JSon(new OperationNoteVO(StaticHelper.m_Manager, "界面还原:" + MethodBase.GetCurrentMethod().DeclaringType.Name), MethodBase.GetCurrentMethod().DeclaringType.Name);
                // Restores the unzoomed view: pnlMax goes back to the origin at the control's
                // size, and both total scales return to 1. Wheel zoom and rectangle zoom build on
                // these values.
                this.pnlMax.Location = new Point(0, 0);
                this.pnlMax.Size = new Size(this.Size.Width, this.Size.Height);
                sumRatios_X = 1;
                sumRatios_Y = 1;
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "界面还原：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("界面还原:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        private void pnlMax_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // The right button starts a rectangle selection. Anchor and current point both
                // start at the press position, so a click without movement gives a zero-size
                // rectangle that AmplificationView ignores. The timer then starts redrawing the
                // rectangle.
                if (e.Button == MouseButtons.Right)
                {
                    this.isMouseDownRight = true;
                    this.downRight_X = this.pnlMax.PointToClient(Control.MousePosition).X;
                    this.downRight_Y = this.pnlMax.PointToClient(Control.MousePosition).Y;
                    this.moveRight_X = this.pnlMax.PointToClient(Control.MousePosition).X;
                    this.moveRight_Y = this.pnlMax.PointToClient(Control.MousePosition).Y;
                    this.pnlMax.Cursor = Cursors.Hand;
                    this.timerPen.Start();
                }
                else if (e.Button == MouseButtons.Left)
                {
                    // The left button starts a pan. Positions are read relative to the control,
                    // not pnlMax, so moving the box during the drag does not shift the reference
                    // point.
                    this.downRight_X = this.PointToClient(Control.MousePosition).X;
                    this.downRight_Y = this.PointToClient(Control.MousePosition).Y;
                    this.moveRight_X = this.PointToClient(Control.MousePosition).X;
                    this.moveRight_Y = this.PointToClient(Control.MousePosition).Y;
                    this.location_X = this.pnlMax.Location.X;
                    this.location_Y = this.pnlMax.Location.Y;
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        private void pnlMax_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                // Releasing the right button applies the selected rectangle as a zoom. The inner
                // try only gives such failures their own log text.
                if (e.Button == MouseButtons.Right)
                {
                    try
                    {
                        NoteOperation.WriteNote("操作", "扩选放大", MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                        AllWebSocketFunctions.OperNoteUpLoad_JSon(new OperationNoteVO(StaticHelper.m_Manager, "扩选放大:" + MethodBase.GetCurrentMethod().DeclaringType.Name), MethodBase.GetCurrentMethod().DeclaringType.Name);
                        this.AmplificationView();

                    }
                    catch (Exception ex)
                    {
                        NoteOperation.WriteNote("异常", "扩选放大：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                        AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("扩选放大:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
                    }
                }
                else if (e.Button == MouseButtons.Left)
                {
                    // A left release only logs, because MouseMove already applied the pan.
                    NoteOperation.WriteNote("操作", "移动窗体", MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                    AllWebSocketFunctions.OperNoteUpLoad_JSon(new OperationNoteVO(StaticHelper.m_Manager, "移动窗体:" + MethodBase.GetCurrentMethod().DeclaringType.Name), MethodBase.GetCurrentMethod().DeclaringType.Name);
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        private void pnlMax_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // e.Button is the button held during the move, so the rectangle follows the
                // pointer only while the right button is down and a selection is active.
                if (e.Button == MouseButtons.Right)
                {
                    if (isMouseDownRight)
                    {
                        this.moveRight_X = this.pnlMax.PointToClient(Control.MousePosition).X;
                        this.moveRight_Y = this.pnlMax.PointToClient(Control.MousePosition).Y;
                    }
                }
                else if (e.Button == MouseButtons.Left)
                {
                    // Each move recomputes the pan from the press position, not from the last
                    // move.
                    this.MoveView();
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }
        //滚轮缩放
        public void Mouse_ScrollChange(MouseEventArgs e)
        {
            try
            {
                NoteOperation.WriteNote("操作", "滚轮缩放", MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.OperNoteUpLoad_JSon(new OperationNoteVO(StaticHelper.m_Manager, "滚轮缩放:" + MethodBase.GetCurrentMethod().DeclaringType.Name), MethodBase.GetCurrentMethod().DeclaringType.Name);

                // Only the sign of Delta is used. Each call moves both scales by 0.1 regardless of
                // how large Delta is, clamped to the range 1 to maxRatio; for example, 1.0 becomes
                // 1.1 on a wheel-up.
                double changeXRatio = sumRatios_X;
                double changeYRatio = sumRatios_Y;

                //缩放比
                if (e.Delta > 0)
                {
                    changeXRatio += 0.1;
                    changeYRatio += 0.1;
                    if (changeXRatio > maxRatio)
                    {
                        changeXRatio = maxRatio;
                    }

                    if (changeYRatio > maxRatio)
                    {
                        changeYRatio = maxRatio;
                    }
                }
                else
                {
                    // A Delta of zero also lands here and zooms out.
                    changeXRatio -= 0.1;
                    changeYRatio -= 0.1;
                    if (changeXRatio < 1)
                    {
                        changeXRatio = 1;
                    }

                    if (changeYRatio < 1)
                    {
                        changeYRatio = 1;
                    }
                }

                // The size is the control's size times the new scale. For example, a 472x369
                // control at 1.1 gives 519x406.
                pnlMax.Size = new Size(Convert.ToInt32(this.Width * changeXRatio), Convert.ToInt32(this.Height * changeYRatio));

                //获取鼠标在picture的位置
                int mouseX = this.pnlMax.PointToClient(Control.MousePosition).X;
                // Read after the resize but before the box moves, so this is the pointer's offset
                // inside the box at the old scale.
                int mouseY = this.pnlMax.PointToClient(Control.MousePosition).Y;

                //获取鼠标在main界面坐标
                int mouseMainX = this.PointToClient(Control.MousePosition).X;
                int mouseMainY = this.PointToClient(Control.MousePosition).Y;

                //以鼠标为缩放中心，计算picture左上角相对main界面坐标
                int nextX = Convert.ToInt32(mouseX * changeXRatio / sumRatios_X);
                // Scaling that offset by new scale over old scale gives where the same picture
                // point lies after the zoom. Subtracting it from the pointer's control position
                // keeps that point under the cursor. Example: pointer at 100 in the box and 50 in
                // the control, zooming 1.0 to 1.1, gives nextX 110 and point_X -60.
                int nextY = Convert.ToInt32(mouseY * changeYRatio / sumRatios_Y);

                int point_X = mouseMainX - nextX;
                int point_Y = mouseMainY - nextY;
                // If the offset's size exceeds the box's extra width over the control, the right
                // edge is pinned to the control's right edge. At scale 1 the extra width is 0, so
                // any nonzero offset becomes 0.
                if (pnlMax.Width - this.Width < Math.Abs(point_X))
                {
                    point_X = this.Width - pnlMax.Width;
                }

                if (pnlMax.Height - this.Height < Math.Abs(point_Y))
                {
                    point_Y = this.Height - pnlMax.Height;
                }

                // A positive offset would leave a gap at the left or top, so it becomes 0.
                if (point_X > 0)
                {
                    point_X = 0;
                }
                if (point_Y > 0)
                {
                    point_Y = 0;
                }

                pnlMax.Location = new Point(point_X, point_Y);
                // Stored only after positioning, because the calculation above needs the previous
                // scale.
                sumRatios_X = changeXRatio;
                sumRatios_Y = changeYRatio;
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "滚轮缩放：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("滚轮缩放:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 扩选缩放
        /// </summary>
        private void AmplificationView()
        {
            try
            {
                // Ends the selection and stops the rectangle redraw whether or not a zoom follows.
                this.isMouseDownRight = false;
                this.pnlMax.Cursor = Cursors.Arrow;
                this.timerPen.Stop();
                // A selection with zero width or height is skipped, because the ratios below
                // divide by those sizes.
                if (downRight_X == moveRight_X || downRight_Y == moveRight_Y)
                {
                    return;
                }

                int oldWidth = pnlMax.Width;
                int oldHeight = pnlMax.Height;

                // This factor makes the selection's width fill the control; for example, a
                // 118-pixel-wide selection in a 472-pixel control gives 4.0. If the total would
                // pass maxRatio, the factor shrinks so the total lands exactly on it: at a total
                // of 8, a factor of 4 becomes 2 and the total becomes 16.
                double curRatio_X = Convert.ToDouble(this.Width) / (Math.Abs(downRight_X - moveRight_X));
                double sumRatio_X = sumRatios_X * curRatio_X;
                if (sumRatio_X > maxRatio)
                {
                    curRatio_X = maxRatio / sumRatios_X;
                    sumRatios_X = maxRatio;
                }
                else
                {
                    sumRatios_X = sumRatio_X;
                }

                // Computed separately from X, so a selection whose shape differs from the
                // control's stretches the picture unevenly.
                double curRatio_Y = Convert.ToDouble(this.Height) / Math.Abs(downRight_Y - moveRight_Y);
                double sumRatio_Y = sumRatios_Y * curRatio_Y;
                if (sumRatio_Y > maxRatio)
                {
                    curRatio_Y = maxRatio / sumRatios_Y;
                    sumRatios_Y = maxRatio;
                }
                else
                {
                    sumRatios_Y = sumRatio_Y;
                }

                // Top-left corner of the selection, whichever way it was dragged.
                int newDownPoint_X = downRight_X > moveRight_X ? moveRight_X : downRight_X;
                int newDownPoint_Y = downRight_Y > moveRight_Y ? moveRight_Y : downRight_Y;

                // The new size multiplies the current box size, not the control's size, because
                // curRatio is relative to the present zoom.
                pnlMax.Size = new Size(Convert.ToInt32(oldWidth * curRatio_X), Convert.ToInt32(oldHeight * curRatio_Y));

                // The selection corner is in pnlMax coordinates, so after scaling by curRatio it
                // lies that far from the enlarged box's origin. Placing the box at the negated
                // value brings the corner to the control's top-left.
                int point_X = -Convert.ToInt32(Math.Abs(newDownPoint_X * curRatio_X));
                int point_Y = -Convert.ToInt32(Math.Abs(newDownPoint_Y * curRatio_Y));

                if (point_X > 0)
                {
                    point_X = 0;
                }
                if (point_Y > 0)
                {
                    point_Y = 0;
                }
                // The box is pulled back so its right and bottom edges never fall inside the
                // control.
                if (point_X < this.Size.Width - pnlMax.Size.Width)
                {
                    point_X = this.Size.Width - pnlMax.Size.Width;
                }
                if (point_Y < this.Size.Height - pnlMax.Size.Height)
                {
                    point_Y = this.Size.Height - pnlMax.Size.Height;
                }
                pnlMax.Location = new Point(point_X, point_Y);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }

        }
        /// <summary>
        /// 移动
        /// </summary>
        private void MoveView()
        {
            try
            {
                // Pointer position in control coordinates, matching the left-press anchor.
                // Example: pressed at 200, now at 150, box started at -300, giving -350 before
                // clamping.
                this.moveRight_X = this.PointToClient(Control.MousePosition).X;
                this.moveRight_Y = this.PointToClient(Control.MousePosition).Y;
                int X_Change = moveRight_X - downRight_X;
                int Y_Change = moveRight_Y - downRight_Y;
                int point_X = location_X + X_Change;
                int point_Y = location_Y + Y_Change;

                // Each axis is clamped to the range from control size minus box size up to 0. At
                // scale 1 both bounds are 0, so panning has no effect.
                if (point_X > 0)
                {
                    point_X = 0;
                }
                if (point_Y > 0)
                {
                    point_Y = 0;
                }

                if (point_X < this.Size.Width - pnlMax.Size.Width)
                {
                    point_X = this.Size.Width - pnlMax.Size.Width;
                }
                if (point_Y < this.Size.Height - pnlMax.Size.Height)
                {
                    point_Y = this.Size.Height - pnlMax.Size.Height;
                }

                pnlMax.Location = new Point(point_X, point_Y);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        private void timerPen_Tick(object sender, EventArgs e)
        {
            try
            {
                // Every 50 ms during a selection, draws the rectangle's four edges straight onto
                // pnlMax with a white, 3-pixel, 5-on-5 dashed pen. The drawing is not kept in the
                // image, so a repaint of the box removes it.
                if (isMouseDownRight)
                {
                    Pen pen = new Pen(Color.White, 3);
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
                    pen.DashPattern = new float[] { 5, 5 };
                    Graphics g = this.pnlMax.CreateGraphics();
                    g.DrawLine(pen, downRight_X, downRight_Y, moveRight_X, downRight_Y);
                    g.DrawLine(pen, moveRight_X, downRight_Y, moveRight_X, moveRight_Y);
                    g.DrawLine(pen, moveRight_X, moveRight_Y, downRight_X, moveRight_Y);
                    g.DrawLine(pen, downRight_X, moveRight_Y, downRight_X, downRight_Y);
                    g.Dispose();
                    pen.Dispose();
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }
        /// <summary>
        /// 显示扩选信息
        /// </summary>
        /// <param name="myg"></param>
        private void RatioView(Graphics myg)
        {
            try
            {
                // Same ratio calculation as AmplificationView, but the results go into locals. The
                // stored total scales stay unchanged, so this only shows what the current
                // selection would produce.
                double curRatio_X = Convert.ToDouble(this.Width) / (Math.Abs(downRight_X - moveRight_X));
                double allRatio_X = sumRatios_X;
                double sumRatio_X = sumRatios_X * curRatio_X;
                if (sumRatio_X > maxRatio)
                {
                    curRatio_X = maxRatio / sumRatios_X;
                    allRatio_X = maxRatio;
                }
                else
                {
                    allRatio_X = sumRatio_X;
                }

                double curRatio_Y = Convert.ToDouble(this.Height) / Math.Abs(downRight_Y - moveRight_Y);
                double allRatio_Y = sumRatios_Y;
                double sumRatio_Y = sumRatios_Y * curRatio_Y;
                if (sumRatio_Y > maxRatio)
                {
                    curRatio_Y = maxRatio / sumRatios_Y;
                    allRatio_Y = maxRatio;
                }
                else
                {
                    allRatio_Y = sumRatio_Y;
                }
                Font font = new Font("宋体", 12);
                Brush brush = Brushes.White;
                StringBuilder sb = new StringBuilder();
                // Each label comes from StaticHelper.GetText and is used as a format string for
                // the value rounded to two decimals.
                sb.Append(string.Format(StaticHelper.GetText("cur_X_Ratio"), curRatio_X.ToString("0.00")));
                sb.Append(string.Format("\r\n" + StaticHelper.GetText("all_X_Ratio"), allRatio_X.ToString("0.00")));
                sb.Append(string.Format("\r\n" + StaticHelper.GetText("cur_Y_Ratio"), curRatio_Y.ToString("0.00")));
                sb.Append(string.Format("\r\n" + StaticHelper.GetText("all_Y_Ratio"), allRatio_Y.ToString("0.00")));
                // The text is drawn at the selection's current corner on the Graphics passed in.
                myg.DrawString(sb.ToString(), font, brush, this.moveRight_X, this.moveRight_Y);

            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }
    }
}
