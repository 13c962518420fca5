/*
 * A video tile for one device channel with two small picture buttons: one opens the manual
 * pass-through view for that device, the other turns the video off and on. The device comes from
 * the control's Tag as a LoginDeviceVO; without a Tag, both buttons do nothing. isOpenn tracks the
 * video state, so the toggle alternates between closing and opening. The toggle's clickable region
 * is rebuilt whenever its image changes.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using Model;

namespace CyriNex
{
    public partial class UCView : UserControl
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public UCView()
        {
            InitializeComponent();
        }

        private void UCView_MouseEnter(object sender, EventArgs e)
        {

        }

        private void UCView_MouseLeave(object sender, EventArgs e)
        {

        }

        private void UCView_SizeChanged(object sender, EventArgs e)
        {
            // Keeps the hand button 5 px from the left and bottom edges after any resize, with the
            // video toggle 5 px to its right and 2 px lower. For example, a height of 138 and a
            // button height of 24 put the hand button at y 109.
            Int32 posY = this.Height - this.picHandOpen.Height - 5;
            picHandOpen.Location = new System.Drawing.Point(5, posY);
            this.picOpenCloseView.Location = new System.Drawing.Point(this.picHandOpen.Location.X + this.picHandOpen.Width + 5, posY + 2);
        }

        /// <summary>
        /// 视图打开
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UCView_Load(object sender, EventArgs e)
        {
            // Turns on user painting with double buffering before the regions and tooltips are set
            // up.
            DoubleRefresh();

            // Each picture button's region is built from its image, with Transparent passed as the
            // colour to leave out.
            BitmapRegion.CreateControlRegion(this.picHandOpen, System.Drawing.Color.Transparent);
            BitmapRegion.CreateControlRegion(this.picOpenCloseView, System.Drawing.Color.Transparent);
            toolTip.SetToolTip(this.picHandOpen, StaticHelper.GetText("handOpen"));
            toolTip.SetToolTip(this.picOpenCloseView, StaticHelper.GetText("CloseView"));
            // A Tag that is not a LoginDeviceVO makes this cast throw. The tile's tooltip shows
            // the channel name and the device IP on two lines.
            if (this.Tag != null)
            {
                LoginDeviceVO device = (LoginDeviceVO)this.Tag;
                toolTip.SetToolTip(this, String.Format("{0}\n{1}", device.m_Cannel.m_ChannelName, device.m_Device.szIP));
            }
        }

        /// <summary>
        /// 双缓存刷新
        /// </summary>
        private void DoubleRefresh()
        {
            try
            {
                this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new Model.ExceptionNoteVO("问题说明:" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 手动放行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void picHandOpen_Click(object sender, EventArgs e)
        {
            if (this.Tag != null)
            {
                toolTip.SetToolTip(this.picHandOpen, StaticHelper.GetText("handOpen"));
                LoginDeviceVO device = (LoginDeviceVO)this.Tag;
                // Hands the device to the manual pass-through view inside the main window.
                StaticHelper.m_FrmMain.ucMainView.ucManualWorkThrough.LoadData(device);
            }
        }

        /// <summary>
        /// Starts true, matching the OpenView image set at design time. It changes only after the
        /// device call succeeds.
        /// </summary>
        public Boolean isOpenn = true;
        /// <summary>
        /// 视频开关
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void picOpenCloseView_Click(object sender, EventArgs e)
        {
            if (this.Tag != null)
            {
                if (isOpenn)
                {
                    LoginDeviceVO device = (LoginDeviceVO)this.Tag;
                    // Closing passes no window handle; opening below passes this control's handle,
                    // so the video is drawn into this tile.
                    if (DeviceOperation.OpenCloseView(device, false))
                    {
                        this.picOpenCloseView.BackgroundImage = CyriNex.Properties.Resources.CloseView;
                        // This blocks the UI thread for one second before repainting.
                        System.Threading.Thread.Sleep(1000);
                        this.Refresh();
                        toolTip.SetToolTip(this.picOpenCloseView, StaticHelper.GetText("OpenView"));
                    }
                    else
                    {
                        // On failure, a message is shown and isOpenn stays as it was, so the next
                        // click tries the same action again.
                        StaticHelper.m_FrmMain.OpenMessageInfo(StaticHelper.GetText("CloseViewError"), false);
                        return;
                    }
                    isOpenn = false;
                }
                else
                {
                    LoginDeviceVO device = (LoginDeviceVO)this.Tag;
                    if (DeviceOperation.OpenCloseView(device, true, this.Handle))
                    {
                        this.picOpenCloseView.BackgroundImage = CyriNex.Properties.Resources.OpenView;
                        this.Refresh();
                        toolTip.SetToolTip(this.picOpenCloseView, StaticHelper.GetText("CloseView"));
                    }
                    else
                    {
                        StaticHelper.m_FrmMain.OpenMessageInfo(StaticHelper.GetText("OpenViewError"), false);
                        return;
                    }
                    isOpenn = true;
                }
            }
        }
        private void picOpenCloseView_BackgroundImageChanged(object sender, EventArgs e)
        {
            // Rebuilds the clickable region each time the toggle's image is swapped between the
            // open and close images.
            BitmapRegion.CreateControlRegion(this.picOpenCloseView, System.Drawing.Color.Transparent);
        }
    }
}
