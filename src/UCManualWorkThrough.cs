/*
 * Shows a hidden dialog for opening one lane's gate by hand. LoadData remembers the camera, fills
 * the labels, reloads the reason list from StaticHelper.m_HandMessages through SetDesc and centers
 * the dialog over its parent. btnSure_Click then opens the gate through DeviceOperation and sends
 * a manual checkinOut record built from UCMainView.LaneInfo. It also writes the operation to the
 * local note and the platform, then hides the dialog. m_Reasons and the combo box items are kept
 * in the same order, so a combo index is also an index into m_Reasons.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Model;

namespace CyriNex.VideoWorkThrough
{
    /// <summary>
    /// 手动放行：选择放行原因后打开该通道道闸（F2），并把这次人工开闸报给平台
    /// </summary>
    public class UCManualWorkThrough : UserControl
    {
        private Label lblTitle = new Label();
        private Label lblChannel = new Label();
        private Label lblChannelInfo = new Label();
        private Label lblReleaseReason = new Label();
        private ComboBox cmbReason = new ComboBox();
        private Button btnSure = new Button();
        private Button btnCannel = new Button();

        /// <summary>
        /// 要开闸的通道摄像机
        /// </summary>
        private LoginDeviceVO m_Device = null;

        /// <summary>
        /// 与 cmbReason 各项一一对应的放行原因
        /// </summary>
        private List<HandMessageVO> m_Reasons = new List<HandMessageVO>();

        public UCManualWorkThrough()
        {
            this.Size = new Size(400, 200);
            this.BackColor = Color.FromArgb(40, 40, 40);
            this.ForeColor = Color.White;
            this.BorderStyle = BorderStyle.FixedSingle;
            lblTitle.Bounds = new Rectangle(16, 8, 360, 26);
            lblTitle.Font = new Font("宋体", 14F, FontStyle.Bold);
            lblChannel.Bounds = new Rectangle(16, 50, 110, 26);
            lblChannelInfo.Bounds = new Rectangle(130, 50, 250, 26);
            lblReleaseReason.Bounds = new Rectangle(16, 90, 110, 26);
            cmbReason.Bounds = new Rectangle(130, 90, 250, 26);
            // DropDownList stops free typing, so the selection is always one of the loaded reasons
            // or none (-1).
            cmbReason.DropDownStyle = ComboBoxStyle.DropDownList;
            btnSure.Bounds = new Rectangle(70, 146, 120, 34);
            btnCannel.Bounds = new Rectangle(210, 146, 120, 34);
            foreach (Button b in new Button[] { btnSure, btnCannel })
                b.FlatStyle = FlatStyle.Flat;
            btnSure.BackColor = Color.FromArgb(122, 193, 67);
            btnSure.Click += btnSure_Click;
            btnCannel.Click += btnCannel_Click;
            this.Controls.AddRange(new Control[] { lblTitle, lblChannel, lblChannelInfo, lblReleaseReason, cmbReason, btnSure, btnCannel });
            // The dialog starts hidden and only LoadData shows it, so every display goes through
            // the device and reason setup first.
            this.Visible = false;
        }

        /// <summary>
        /// The texts are looked up again on every LoadData, so a language change shows on the next
        /// opening without a separate call.
        /// </summary>
        private void Globalization()
        {
            lblTitle.Text = StaticHelper.GetText("handOpen");
            lblChannel.Text = StaticHelper.GetText("colChannel");
            lblReleaseReason.Text = StaticHelper.GetText("lblReleaseReason");
            btnSure.Text = StaticHelper.GetText("btnManualOpen");
            btnCannel.Text = StaticHelper.GetText("btnCannel");
        }

        /// <summary>
        /// 显示通道与放行原因（UCView 的手动开闸图标）
        /// </summary>
        public void LoadData(LoginDeviceVO device)
        {
            try
            {
                // This replaces any device from an earlier opening; btnSure_Click always acts on
                // the latest one.
                m_Device = device;
                Globalization();
                StaticHelper.ConcealException(this);
                // The label shows the channel name, two spaces, then the camera's szIP.
                lblChannelInfo.Text = device.m_Cannel.m_ChannelName + "  " + device.m_Device.szIP;
                SetDesc();
                // The dialog is centered on the parent's full size: a 1000 by 600 parent puts the
                // 400 by 200 dialog at (300, 200). Without a parent the location is left as it
                // was.
                if (this.Parent != null)
                    this.Location = new Point((this.Parent.Width - this.Width) / 2, (this.Parent.Height - this.Height) / 2);
                this.Visible = true;
                this.BringToFront();
            }
            catch (Exception ex)
            {
                // Any failure is written to the local note and uploaded as an exception note; if
                // it happens before Visible is set, the dialog stays hidden.
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 按 StaticHelper.m_HandMessages 重新载入放行原因（releaseInfo 推送后），保留原来的选择
        /// </summary>
        public void SetDesc()
        {
            try
            {
                // The selection must be read as an ID before m_Reasons is replaced, because the
                // index refers to the old list. selId is null when nothing is selected or the
                // index is out of range, and Equals(null) is then false for every reason.
                string selId = cmbReason.SelectedIndex >= 0 && cmbReason.SelectedIndex < m_Reasons.Count ? m_Reasons[cmbReason.SelectedIndex].m_ID : null;
                // The reasons are copied into a new list, so later changes to the
                // StaticHelper.m_HandMessages list itself cannot shift the indexes the combo box
                // relies on.
                m_Reasons = new List<HandMessageVO>(StaticHelper.m_HandMessages);
                // Clearing the items also resets SelectedIndex to -1, so the loop below and the
                // fallback decide the new selection.
                cmbReason.Items.Clear();
                foreach (HandMessageVO hand in m_Reasons)
                {
                    cmbReason.Items.Add(hand.m_Name);
                    // Example: the old list [A, B] has B selected and the new list is [C, B]; B is
                    // met second, so index 1 is selected again.
                    if (hand.m_ID.Equals(selId))
                        cmbReason.SelectedIndex = cmbReason.Items.Count - 1;
                }
                // If the previous reason is gone, or nothing was selected, the first reason is
                // taken; with no reasons at all the index stays -1.
                if (cmbReason.SelectedIndex < 0 && cmbReason.Items.Count > 0)
                    cmbReason.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 开闸（F2）：DeviceOperation.OpenDoorDevice，再以 checkinOut（isManual、manualId）报给平台
        /// </summary>
        public void btnSure_Click(object sender, EventArgs e)
        {
            try
            {
                // Nothing happens before LoadData has set a device.
                if (m_Device == null)
                    return;
                StaticHelper.ConcealException(this);
                // A missing reason only blocks the opening when reasons exist; with an empty list
                // the gate opens and manualId is sent empty.
                if (m_Reasons.Count > 0 && cmbReason.SelectedIndex < 0)
                {
                    StaticHelper.ShowException(this, cmbReason, StaticHelper.GetText("lblReleaseReason"));
                    return;
                }
                // The lookup is valid because m_Reasons and the combo items share their order.
                HandMessageVO reason = cmbReason.SelectedIndex >= 0 ? m_Reasons[cmbReason.SelectedIndex] : null;
                // The platform record and both notes are sent whatever this call returns; res
                // appears only in the note text.
                bool res = DeviceOperation.OpenDoorDevice(m_Device);

                CarInOutPartInfoJSon data = UCMainView.LaneInfo(m_Device);
                // A manual opening carries no plate or picture, so both are sent as empty strings
                // and isManual marks the record.
                data.carNumber = "";
                data.picBase64 = "";
                data.isManual = true;
                data.manualId = reason != null ? reason.m_ID : "";
                AllWebSocketFunctions.checkinOut_JSon(data, MethodBase.GetCurrentMethod().DeclaringType.Name);

                // The note holds the channel name, the reason name (empty when none), then True or
                // False from the open call, separated by commas.
                string note = "手动开闸:" + m_Device.m_Cannel.m_ChannelName + "," + (reason != null ? reason.m_Name : "") + "," + res;
                NoteOperation.WriteNote("操作", note, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.OperNoteUpLoad_JSon(new OperationNoteVO(StaticHelper.m_Manager, note), MethodBase.GetCurrentMethod().DeclaringType.Name);
                // This is only reached when every step succeeded; an exception leaves the dialog
                // open.
                this.Visible = false;
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        private void btnCannel_Click(object sender, EventArgs e)
        {
            // Cancel hides the dialog without opening the gate or reporting anything; m_Device and
            // the selection are kept, and SetDesc restores that selection on the next LoadData.
            StaticHelper.ConcealException(this);
            this.Visible = false;
        }
    }
}
