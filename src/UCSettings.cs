/*
 * Shows the watchhouse name, parking area and free-space count from StaticHelper.m_Watchhouse.
 * Below them, a four-column list shows the cameras in StaticHelper.m_Devices with their channel,
 * IP, direction and online state. Globalization sets the labels and list headers and then calls
 * LoadData, so a language change also rebuilds the rows, whose direction and state texts are
 * translated too.
 */
using Model;
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace CyriNex
{
    /// <summary>
    /// 设置页面：显示程序持有的岗亭设置（岗亭、车场区域、剩余车位、各通道的相机）
    /// </summary>
    public class UCSettings : UserControl
    {
        /// <summary>
        /// The three value labels are made here; their caption labels in the next field come from
        /// PageHelper.Row in the constructor.
        /// </summary>
        private Label lblWatchhouseInfo = PageHelper.Info(), lblParkingAreaInfo = PageHelper.Info(), lblSurplusPortInfo = PageHelper.Info();
        private Label lblWatchhouse, lblParkingArea, lblSurplusPort, lblDevices;
        private ListView lvDevices = PageHelper.NewList();

        public UCSettings()
        {
            this.BackColor = Color.White;
            TableLayoutPanel tlpInfo = PageHelper.Grid(6);
            lblWatchhouse = PageHelper.Row(tlpInfo, lblWatchhouseInfo);
            lblParkingArea = PageHelper.Row(tlpInfo, lblParkingAreaInfo);
            lblSurplusPort = PageHelper.Row(tlpInfo, lblSurplusPortInfo);
            // The four columns start with empty headers; PageHelper.Texts in Globalization names
            // them in the same order as the cells LoadData writes.
            for (int i = 0; i < 4; i++)
            {
                lvDevices.Columns.Add("", 150);
            }

            TableLayoutPanel tlpMain = new TableLayoutPanel();
            tlpMain.Dock = DockStyle.Fill;
            tlpMain.ColumnCount = 1;
            // There are two rows sized to their content and a last row at 100 percent, so the
            // device list takes whatever height the info grid and title leave.
            tlpMain.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tlpMain.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            tlpMain.Controls.Add(tlpInfo);
            lblDevices = PageHelper.Title(tlpMain);
            tlpMain.Controls.Add(lvDevices);
            this.Controls.Add(tlpMain);
            // Globalization is called here so the page is filled as soon as it is built, not only
            // on the first display.
            Globalization();
        }

        /// <summary>
        /// 界面多语言
        /// </summary>
        public void Globalization()
        {
            try
            {
                lblWatchhouse.Text = StaticHelper.GetText("lblWatchhouse");
                lblParkingArea.Text = StaticHelper.GetText("lblParkingArea");
                lblSurplusPort.Text = StaticHelper.GetText("lblSurplusPort");
                lblDevices.Text = StaticHelper.GetText("lblDevices");
                PageHelper.Texts(lvDevices, StaticHelper.GetText("colChannel"), StaticHelper.GetText("colDeviceIp"), StaticHelper.GetText("colInOut"), StaticHelper.GetText("colLineState"));
                LoadData();
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 岗亭信息与相机列表（每次显示页面时刷新）
        /// </summary>
        public void LoadData()
        {
            try
            {
                // With no watchhouse the three labels keep whatever text they had; the camera list
                // is rebuilt either way.
                if (StaticHelper.m_Watchhouse != null)
                {
                    lblWatchhouseInfo.Text = StaticHelper.m_Watchhouse.m_Name;
                    lblParkingAreaInfo.Text = StaticHelper.m_Watchhouse.m_ParkingAreaName;
                    // This shows free spaces over total lots: 35 free of 120 gives "35/120".
                    lblSurplusPortInfo.Text = string.Format("{0}/{1}", StaticHelper.m_Watchhouse.m_SurplusSpaceNum, StaticHelper.m_Watchhouse.m_ParkingAreaLot);
                }
                // The list is cleared first, so repeated calls do not add duplicate rows.
                lvDevices.Items.Clear();
                foreach (LoginDeviceVO device in StaticHelper.m_Devices)
                {
                    // A device with neither direction gets an empty third cell. The fourth cell
                    // follows m_LineState at the time of the call and only changes on the next
                    // LoadData.
                    lvDevices.Items.Add(new ListViewItem(new string[] {
                        device.m_Cannel.m_ChannelName,
                        device.m_Device.szIP,
                        device.e_InOrOut == E_InOrOut.进场 ? StaticHelper.GetText("inPart") : device.e_InOrOut == E_InOrOut.出场 ? StaticHelper.GetText("outPart") : "",
                        device.m_LineState ? StaticHelper.GetText("online") : StaticHelper.GetText("offline") }));
                }
                StaticHelper.SetListView(lvDevices);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }
    }
}
