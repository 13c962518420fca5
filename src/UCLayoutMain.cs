/*
 * Implements a small round control that the user can drag around inside its parent with the left
 * mouse button. Its right-click menu switches the main video view to a 1\*1, 2\*2 or 3\*3 grid by
 * calling ConstantLayout on StaticHelper.m_FrmMain.ucMainView. The three mouse handlers share
 * isMouseDown and mouseDownPosition, so a MouseDown must come first before MouseMove will move
 * anything. Every handler catches its own exceptions, writes a local note and uploads the same
 * message through AllWebSocketFunctions, so no error escapes to the caller.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using Model;

namespace CyriNex
{
    /// <summary>
    /// 布局控件类，在主界面视频展示区域生成布局控件，控件包括“1*1”，“2*2”，“3*3”分别表示按照对应的比例布局主界面视频展示区域
    /// </summary>
    public partial class UCLayoutMain : Panel
    {
        /// <summary>
        /// Screen position of the cursor at the last processed point. It is set on MouseDown and
        /// then moved forward on every drag step, so each step moves the control only by the newest
        /// movement.
        /// </summary>
        private Point mouseDownPosition;
        /// <summary>
        /// Set only by a left-button MouseDown and cleared only by a left-button MouseUp. MouseMove
        /// checks it so that a move with the button already held, which began outside the control,
        /// does not drag it.
        /// </summary>
        private Boolean isMouseDown = false;// 记录鼠标按下的状态

        /// <summary>
        /// 布局控件类构造方法
        /// </summary>
        public UCLayoutMain()
        {
            // InitializeComponent builds the three-item context menu and wires the mouse and click
            // handlers. It also sizes the control to the LayoutMain image and clips it to an
            // ellipse of that size.
            InitializeComponent();
        }

        /// <summary>
        /// 鼠标按下事件
        /// </summary>
        /// <param name="sender">触发事件的对象</param>
        /// <param name="e">事件参数</param>
        private void pnlHead_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    isMouseDown = true;
                    this.Cursor = Cursors.NoMove2D;
                    // Uses Cursor.Position, which is in screen coordinates, instead of e.Location.
                    // The client coordinates would shift as the control itself moves under the
                    // cursor.
                    this.mouseDownPosition = new Point(Cursor.Position.X, Cursor.Position.Y);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and uploaded but not rethrown, so a failed press simply
                // leaves the drag state as it was.
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 鼠标释放事件
        /// </summary>
        /// <param name="sender">触发事件的对象</param>
        /// <param name="e">事件参数</param>
        private void pnlHead_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    // Only the left button ends a drag, matching the button that started it in
                    // MouseDown.
                    this.isMouseDown = false;
                    this.Cursor = Cursors.Default;
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 鼠标开始移动事件
        /// </summary>
        /// <param name="sender">触发事件的对象</param>
        /// <param name="e">事件参数</param>
        private void pnlHead_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // Both checks are needed: the flag proves the press began on this control, and the
                // button test stops the drag if the button was released outside it.
                if (isMouseDown && e.Button == MouseButtons.Left)
                {
                    int currentX = Cursor.Position.X;
                    int currentY = Cursor.Position.Y;

                    // Example: the last position was (500,300) and the cursor is now at (510,295),
                    // so the control moves by (10,-5).
                    int changeX = currentX - mouseDownPosition.X;
                    int changeY = currentY - mouseDownPosition.Y;

                    int finnalX = this.Location.X + changeX;
                    // Clamps X to the parent's client area, first at the left edge and then at the
                    // right edge. Example: parent width 800, control width 30, current X 765 plus
                    // 10 gives 775, which is cut to 770.
                    finnalX = finnalX < 0 ? 0 : finnalX;
                    finnalX = finnalX > this.Parent.Width - this.Width ? this.Parent.Width - this.Width : finnalX;

                    int finnalY = this.Location.Y + changeY;
                    // Same clamping as X, against the parent's height.
                    finnalY = finnalY < 0 ? 0 : finnalY;
                    finnalY = finnalY > this.Parent.Height - this.Height ? this.Parent.Height - this.Height : finnalY;

                    this.Location = new Point(finnalX, finnalY);

                    // Resets the reference point so the next step's delta is measured from here.
                    // Without this the delta would keep growing from the original press point and
                    // the control would run ahead of the cursor.
                    this.mouseDownPosition = new Point(currentX, currentY);
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 1*1布局点击事件
        /// </summary>
        /// <param name="sender">触发事件的对象</param>
        /// <param name="e">事件参数</param>
        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            try
            {
                // Logs the operation locally and uploads it before switching the layout, so a
                // failing ConstantLayout is still recorded as attempted. In the designer this
                // handler is attached to the "1\*1" menu item.
                NoteOperation.WriteNote("操作", "监控1*1", MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.OperNoteUpLoad_JSon(new OperationNoteVO(StaticHelper.m_Manager, "监控1*1:" + MethodBase.GetCurrentMethod().DeclaringType.Name), MethodBase.GetCurrentMethod().DeclaringType.Name);
                // Reaches the main form through the static StaticHelper.m_FrmMain. If that form or
                // its view is not set, the resulting exception goes to the catch block below.
                StaticHelper.m_FrmMain.ucMainView.ConstantLayout(1, 1);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "监控1*1：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("监控1*1:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 2*2布局点击事件
        /// </summary>
        /// <param name="sender">触发事件的对象</param>
        /// <param name="e">事件参数</param>
        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            try
            {
                // Handler for the "2\*2" menu item. It follows the same log, upload, then
                // ConstantLayout order as the 1\*1 handler.
                NoteOperation.WriteNote("操作", "监控2*2", MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.OperNoteUpLoad_JSon(new OperationNoteVO(StaticHelper.m_Manager, "监控2*2:" + MethodBase.GetCurrentMethod().DeclaringType.Name), MethodBase.GetCurrentMethod().DeclaringType.Name);
                StaticHelper.m_FrmMain.ucMainView.ConstantLayout(2, 2);
            }
            catch (Exception ex)
            {
                // Failure is logged and uploaded with the layout name in the message, then
                // swallowed.
                NoteOperation.WriteNote("异常", "监控2*2：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("监控2*2:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 3*3布局点击事件
        /// </summary>
        /// <param name="sender">触发事件的对象</param>
        /// <param name="e">事件参数</param>
        private void toolStripMenuItem4_Click(object sender, EventArgs e)
        {
            try
            {
                // Handler for the "3\*3" menu item, in the same pattern as the other two layout
                // handlers.
                NoteOperation.WriteNote("操作", "监控3*3", MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.OperNoteUpLoad_JSon(new OperationNoteVO(StaticHelper.m_Manager, "监控3*3:" + MethodBase.GetCurrentMethod().DeclaringType.Name), MethodBase.GetCurrentMethod().DeclaringType.Name);
                // Asks the main view for a 3 by 3 grid.
                StaticHelper.m_FrmMain.ucMainView.ConstantLayout(3, 3);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "监控3*3：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("监控3*3:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }

        }

    }
}
