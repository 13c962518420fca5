/*
 * Lists every entry lane once as a check box showing whether it is restricted, and saves the
 * choice. InitPage builds the boxes from StaticHelper.m_Devices and keeps each channel ID in the
 * box's Tag. btnSure_Click reads the boxes back, sends all listed IDs and the checked ones to the
 * platform through LimitInMode_JSon, and copies the result into every camera of those channels. It
 * then closes through picClose_Click, which hands the closing to the main form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Model;

namespace CyriNex
{
    /// <summary>
    /// 限行模式对话框：勾选的入口车道限制进场
    /// </summary>
    public class UCTrafficRestrictionMode : UserControl
    {
        private Label lblLimitInMode = new Label();
        private PictureBox picClose = new PictureBox();
        private FlowLayoutPanel flpChannels = new FlowLayoutPanel();
        private Button btnSure = new Button();

        public UCTrafficRestrictionMode()
        {
            this.Size = new Size(400, 300);
            this.BackColor = Color.FromArgb(40, 40, 40);
            this.BorderStyle = BorderStyle.FixedSingle;

            lblLimitInMode.Bounds = new Rectangle(16, 8, 300, 26);
            lblLimitInMode.ForeColor = Color.White;
            lblLimitInMode.Font = new Font("宋体", 14F, FontStyle.Bold);

            picClose.Image = Properties.Resources.CloseWhite;
            picClose.SizeMode = PictureBoxSizeMode.Zoom;
            picClose.Bounds = new Rectangle(370, 6, 24, 24);
            picClose.Cursor = Cursors.Hand;
            picClose.Click += picClose_Click;

            // The panel flows top-down with no wrapping and AutoScroll, so many lanes form one
            // column that scrolls inside the 192-pixel high area.
            flpChannels.Bounds = new Rectangle(20, 44, 360, 192);
            flpChannels.FlowDirection = FlowDirection.TopDown;
            flpChannels.WrapContents = false;
            flpChannels.AutoScroll = true;
            flpChannels.BackColor = Color.FromArgb(53, 53, 53);

            btnSure.Bounds = new Rectangle(140, 250, 120, 34);
            btnSure.FlatStyle = FlatStyle.Flat;
            btnSure.BackColor = Color.FromArgb(122, 193, 67);
            btnSure.ForeColor = Color.White;
            btnSure.Font = new Font("宋体", 12F);
            btnSure.Click += btnSure_Click;

            this.Controls.AddRange(new Control[] { lblLimitInMode, picClose, flpChannels, btnSure });
        }

        /// <summary>
        /// 列出入口车道及其当前限行状态
        /// </summary>
        public void InitPage()
        {
            try
            {
                lblLimitInMode.Text = StaticHelper.GetText("lblLimitInMode");
                btnSure.Text = StaticHelper.GetText("btnSure");
                // Old boxes are removed, so reopening does not list lanes twice.
                flpChannels.Controls.Clear();

                // This holds the channel IDs already given a box, in device order, which is also
                // the box order.
                List<string> channelIds = new List<string>();
                foreach (LoginDeviceVO device in StaticHelper.m_Devices)
                {
                    string channelId = device.m_Cannel.m_ChannelID;
                    // 一个车道可有多台相机，只列一次
                    if (device.e_InOrOut != E_InOrOut.进场 || channelIds.Contains(channelId))
                        continue;
                    channelIds.Add(channelId);

                    CheckBox chkChannel = new CheckBox();
                    chkChannel.AutoSize = true;
                    chkChannel.Margin = new Padding(10, 8, 10, 0);
                    chkChannel.ForeColor = Color.White;
                    chkChannel.Font = new Font("宋体", 12F);
                    chkChannel.Text = device.m_Cannel.m_ChannelName;
                    // The Tag carries the channel ID that btnSure_Click reads back; the shown name
                    // is only for the user.
                    chkChannel.Tag = channelId;
                    // The box reflects the first entry camera met for the channel, and only a
                    // value of 1 counts as restricted.
                    chkChannel.Checked = device.m_Cannel.m_LimitInMode == 1;
                    flpChannels.Controls.Add(chkChannel);
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 确认（Enter）：上传限行车道并关闭
        /// </summary>
        public void btnSure_Click(object sender, EventArgs e)
        {
            try
            {
                // The operation is logged before anything is sent, so it appears in the notes even
                // if the upload then fails.
                NoteOperation.WriteNote("操作", "限行模式设置", MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.OperNoteUpLoad_JSon(new OperationNoteVO(StaticHelper.m_Manager, "限行模式设置:" + MethodBase.GetCurrentMethod().DeclaringType.Name), MethodBase.GetCurrentMethod().DeclaringType.Name);

                List<string> channelIds = new List<string>();
                List<string> limitIds = new List<string>();
                // Every child was added by InitPage as a CheckBox, which this cast relies on.
                foreach (CheckBox chkChannel in flpChannels.Controls)
                {
                    channelIds.Add(chkChannel.Tag.ToString());
                    if (chkChannel.Checked)
                        limitIds.Add(chkChannel.Tag.ToString());
                }

                LimitInModeJSon data = new LimitInModeJSon();
                // Both lists are joined with semicolons. Lanes A, B and C with only B checked give
                // channelIds "A;B;C" and limitlnChannelIds "B"; with nothing checked the second is
                // an empty string.
                data.channelIds = string.Join(";", channelIds);
                data.limitlnChannelIds = string.Join(";", limitIds);
                // The local sync below runs only if this call returns without an exception.
                AllWebSocketFunctions.LimitInMode_JSon(data, MethodBase.GetCurrentMethod().DeclaringType.Name);

                //本地车道限行状态同步
                foreach (LoginDeviceVO device in StaticHelper.m_Devices)
                {
                    string channelId = device.m_Cannel.m_ChannelID;
                    // Every camera of a listed channel gets 1 or 0, not just the one whose box was
                    // shown, so the next InitPage shows the same state. Exit lanes are never
                    // listed and keep their value.
                    if (channelIds.Contains(channelId))
                        device.m_Cannel.m_LimitInMode = limitIds.Contains(channelId) ? 1 : 0;
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
            // This call sits outside the try, so the dialog closes even when reading the boxes or
            // the upload threw.
            picClose_Click(sender, e);
        }

        /// <summary>
        /// 关闭（Esc）
        /// </summary>
        public void picClose_Click(object sender, EventArgs e)
        {
            try
            {
                // Closing is left to the main form, which is given this dialog's window type.
                StaticHelper.m_FrmMain.ForbiddenMainWinCloseOtherWin(E_WinType.e_TrafficRestrictionMode);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }
    }
}
