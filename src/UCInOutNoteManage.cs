/*
 * Searches entry and exit records on the platform and shows the chosen record's photos and
 * details. A search sends either an on-site or a departed query for page 0, tagged with m_Tag.
 * Replies return as whole tables or single pages and are shown through PageHelper's shared pagers,
 * with the columns switched to match the reply kind. Selecting a row requests that record's
 * details and photos, which come back into ViewCarInfo and PhotoLoad; an _in or _out suffix tells
 * the photo replies apart. m_IsOutColumns records which column set the list has, so reply handlers
 * rebuild the columns only when needed.
 */
using Model;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace CyriNex
{
    /// <summary>
    /// 出入记录页面：按车牌、车型、时间段查询在场或离场记录，查看记录的图片与详情
    /// </summary>
    public class UCInOutNoteManage : UserControl
    {
        /// <summary>
        /// 回复路由用的页面标识
        /// </summary>
        private const string m_Tag = "UCInOutNoteManage";

        /// <summary>
        /// Search captions, plus lblPhotoMsg, which shows any message returned with a photo.
        /// </summary>
        private Label lblCarNum = PageHelper.Info(), lblCarType = PageHelper.Info(), lblStartTime = PageHelper.Info(), lblEndTime = PageHelper.Info(), lblPhotoMsg = PageHelper.Info();
        private TextBox txtCarNum = new TextBox();
        private ComboBox cmbCarType = new ComboBox();
        private DateTimePicker dtpStartTime = new DateTimePicker(), dtpEndTime = new DateTimePicker();
        private RadioButton rbOnSite = new RadioButton(), rbLeft = new RadioButton();
        private Button btnSearch = new Button(), btnReset = new Button();
        private ListView lv = PageHelper.NewList();
        private UCPagination ucAll = new UCPagination();
        private UCPaginationPaging ucPaging = new UCPaginationPaging();
        private PictureBox picIn = new PictureBox(), picOut = new PictureBox();
        /// <summary>
        /// Detail values filled by ViewCarInfo; the matching caption labels are created by
        /// PageHelper.Row in the constructor.
        /// </summary>
        private Label lblDetailCarNumInfo = PageHelper.Info(), lblAuthNameInfo = PageHelper.Info(), lblValidityInfo = PageHelper.Info(), lblSpaceNameInfo = PageHelper.Info(), lblInTimeInfo = PageHelper.Info(),
            lblInChannelInfo = PageHelper.Info(), lblOutTimeInfo = PageHelper.Info(), lblOutChannelInfo = PageHelper.Info(), lblChargeInfo = PageHelper.Info();
        private Label lblDetailCarNum, lblAuthName, lblValidity, lblSpaceName, lblInTime, lblInChannel, lblOutTime, lblOutChannel, lblCharge;

        /// <summary>
        /// 列表当前显示的是离场记录
        /// </summary>
        private bool m_IsOutColumns = false;

        public UCInOutNoteManage()
        {
            this.BackColor = Color.White;
            FlowLayoutPanel flpSearch = new FlowLayoutPanel();
            flpSearch.AutoSize = true;
            flpSearch.Dock = DockStyle.Fill;
            // DropDownList stops free text, so the selected index always maps to the all entry or
            // to a car type.
            cmbCarType.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (DateTimePicker dtp in new DateTimePicker[] { dtpStartTime, dtpEndTime })
            {
                dtp.Format = DateTimePickerFormat.Custom;
                // Values are shown to the minute; ResetSearchData sets whole-minute values.
                dtp.CustomFormat = "yyyy-MM-dd HH:mm";
                dtp.Width = 140;
            }
            rbOnSite.AutoSize = rbLeft.AutoSize = btnSearch.AutoSize = btnReset.AutoSize = true;
            foreach (Control c in new Control[] { lblCarNum, txtCarNum, lblCarType, cmbCarType, lblStartTime, dtpStartTime, lblEndTime, dtpEndTime, rbOnSite, rbLeft, btnSearch, btnReset })
            {
                c.Margin = new Padding(4, 8, 4, 4);
                flpSearch.Controls.Add(c);
            }
            btnSearch.Click += btnSearch_Click;
            // Reset clears the conditions and then searches right away, so the list shows the
            // default range again.
            btnReset.Click += (s, e) => { ResetSearchData(); btnSearch_Click(s, e); };
            // Enter in the plate box searches like the button; the KeyEventArgs is passed on as
            // plain EventArgs.
            txtCarNum.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) btnSearch_Click(s, e); };
            lv.SelectedIndexChanged += lv_SelectedIndexChanged;

            //详情区：入场、出场图片与记录信息
            TableLayoutPanel tlpDetail = PageHelper.Grid(2);
            // Each picture spans both grid columns, so it sits on its own row above the
            // caption-value pairs.
            foreach (PictureBox pic in new PictureBox[] { picIn, picOut })
            {
                pic.SizeMode = PictureBoxSizeMode.Zoom;
                pic.BackColor = Color.Gainsboro;
                pic.Size = new Size(300, 150);
                tlpDetail.Controls.Add(pic);
                tlpDetail.SetColumnSpan(pic, 2);
            }
            tlpDetail.Controls.Add(lblPhotoMsg);
            tlpDetail.SetColumnSpan(lblPhotoMsg, 2);
            lblDetailCarNum = PageHelper.Row(tlpDetail, lblDetailCarNumInfo);
            lblAuthName = PageHelper.Row(tlpDetail, lblAuthNameInfo);
            lblValidity = PageHelper.Row(tlpDetail, lblValidityInfo);
            lblSpaceName = PageHelper.Row(tlpDetail, lblSpaceNameInfo);
            lblInTime = PageHelper.Row(tlpDetail, lblInTimeInfo);
            lblInChannel = PageHelper.Row(tlpDetail, lblInChannelInfo);
            lblOutTime = PageHelper.Row(tlpDetail, lblOutTimeInfo);
            lblOutChannel = PageHelper.Row(tlpDetail, lblOutChannelInfo);
            lblCharge = PageHelper.Row(tlpDetail, lblChargeInfo);

            TableLayoutPanel tlpMain = new TableLayoutPanel();
            tlpMain.Dock = DockStyle.Fill;
            // The list takes the remaining width and the detail column a fixed 320 pixels. The
            // detail spans both the list row and the pager row, so the pager sits only under the
            // list.
            tlpMain.ColumnCount = 2;
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 320));
            tlpMain.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 32));
            tlpMain.Controls.Add(flpSearch, 0, 0);
            tlpMain.SetColumnSpan(flpSearch, 2);
            tlpMain.Controls.Add(lv, 0, 1);
            tlpMain.Controls.Add(tlpDetail, 1, 1);
            tlpMain.SetRowSpan(tlpDetail, 2);
            tlpMain.Controls.Add(PageHelper.Pager(ucAll, ucPaging), 0, 2);
            this.Controls.Add(tlpMain);

            // Order matters: columns first, then car types so ResetSearchData finds the all entry
            // to select, then Globalization, which translates the texts and rebuilds both.
            SetColumns(false);
            CarTypeLoad();
            ResetSearchData();
            Globalization();
        }

        /// <summary>
        /// 列表列宽按控件宽度分配
        /// </summary>
        public void SetListView()
        {
            // Needed after resizing, since column widths follow the list's width.
            StaticHelper.SetListView(lv);
        }

        /// <summary>
        /// 按在场/离场记录设置列（列Tag为绑定的属性名）
        /// </summary>
        private void SetColumns(bool isOut)
        {
            // Set before rebuilding, so Globalization and the reply handlers know the current
            // column set.
            m_IsOutColumns = isOut;
            if (isOut)
            {
                // Rebuilding the columns also clears the rows, so switching kinds never leaves
                // rows of the other kind under the new headers.
                PageHelper.Columns(lv, "carNumber", "carTypeName", "checkInTimeStr", "checkOutTimeStr", "amountReceivableStr", "discountAmountStr", "reliefAmountStr", "chargeStr", "paymentName");
                PageHelper.Texts(lv, StaticHelper.GetText("colCarNumber"), StaticHelper.GetText("colCarType"), StaticHelper.GetText("colInTime"), StaticHelper.GetText("colOutTime"),
                    StaticHelper.GetText("colReceivable"), StaticHelper.GetText("colDiscount"), StaticHelper.GetText("colRelief"), StaticHelper.GetText("colCharge"), StaticHelper.GetText("colPayment"));
            }
            else
            {
                PageHelper.Columns(lv, "carNumber", "carTypeName", "checkinTimeStr", "channelName");
                PageHelper.Texts(lv, StaticHelper.GetText("colCarNumber"), StaticHelper.GetText("colCarType"), StaticHelper.GetText("colInTime"), StaticHelper.GetText("colInChannel"));
            }
        }

        /// <summary>
        /// 界面多语言
        /// </summary>
        public void Globalization()
        {
            try
            {
                lblCarNum.Text = StaticHelper.GetText("lblCarNum");
                lblCarType.Text = StaticHelper.GetText("lblCarType");
                lblStartTime.Text = StaticHelper.GetText("lblStartTime");
                lblEndTime.Text = StaticHelper.GetText("lblEndTime");
                rbOnSite.Text = StaticHelper.GetText("rbOnSite");
                rbLeft.Text = StaticHelper.GetText("rbLeft");
                btnSearch.Text = StaticHelper.GetText("btnSearch");
                btnReset.Text = StaticHelper.GetText("btnReset");
                lblDetailCarNum.Text = StaticHelper.GetText("lblCarNum");
                lblAuthName.Text = StaticHelper.GetText("lblAuthName");
                lblValidity.Text = StaticHelper.GetText("lblValidity");
                lblSpaceName.Text = StaticHelper.GetText("lblSpaceName");
                lblInTime.Text = StaticHelper.GetText("lblInTime");
                lblInChannel.Text = StaticHelper.GetText("lblInChannel");
                lblOutTime.Text = StaticHelper.GetText("lblOutTime");
                lblOutChannel.Text = StaticHelper.GetText("lblOutChannel");
                lblCharge.Text = StaticHelper.GetText("lblCharge");
                // Columns and car types are rebuilt so their headers and the all entry follow the
                // new language.
                SetColumns(m_IsOutColumns);
                CarTypeLoad();
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 车型选择：全部 + StaticHelper.m_AllCarTypes（保留原选择）
        /// </summary>
        public void CarTypeLoad()
        {
            try
            {
                // Index 0 is the all entry, so only a real car type is remembered. Its name is
                // stored because the indexes may change when the list reloads.
                string selected = cmbCarType.SelectedIndex > 0 ? cmbCarType.Text : "";
                cmbCarType.Items.Clear();
                cmbCarType.Items.Add(StaticHelper.GetText("all"));
                foreach (CarTypeVO carType in StaticHelper.m_AllCarTypes)
                {
                    cmbCarType.Items.Add(carType.m_Name);
                }
                // Example: if the remembered type is still in m_AllCarTypes, it is reselected by
                // name; if it was removed, IndexOf gives -1 and the all entry is chosen.
                int index = selected == "" ? 0 : cmbCarType.Items.IndexOf(selected);
                cmbCarType.SelectedIndex = index < 0 ? 0 : index;
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 查询条件复位：今天0点到现在的在场车辆，全部车型
        /// </summary>
        public void ResetSearchData()
        {
            DateTime now = StaticHelper.getCurTime();
            txtCarNum.Text = "";
            // Guards an empty list, where setting index 0 would throw.
            if (cmbCarType.Items.Count > 0)
            {
                cmbCarType.SelectedIndex = 0;
            }
            dtpStartTime.Value = now.Date;
            // One day after midnight minus one minute, so the range runs from 00:00 to 23:59 of
            // the current day.
            dtpEndTime.Value = now.Date.AddDays(1).AddMinutes(-1);
            rbOnSite.Checked = true;
            picIn.Image = null;
            picOut.Image = null;
            lblPhotoMsg.Text = "";
            // An empty details object blanks the detail labels through the normal display path;
            // its charge shows as 0.00.
            ViewCarInfo(new EntryAndExitDetailsJSon());
        }

        /// <summary>
        /// 查询：按条件向平台请求第0页（在场或离场）
        /// </summary>
        public void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                bool isOut = rbLeft.Checked;
                // Columns are switched before the request so the reply fills headers of the right
                // kind; this also empties the list.
                SetColumns(isOut);
                DutyPagingJSon duty = new DutyPagingJSon();
                duty.carNumber = txtCarNum.Text.Trim();
                // Combo index i maps to m_AllCarTypes[i − 1] because index 0 is the all entry.
                // This holds only while the combo was filled from the current m_AllCarTypes by
                // CarTypeLoad.
                duty.carTypeId = cmbCarType.SelectedIndex > 0 ? StaticHelper.m_AllCarTypes[cmbCarType.SelectedIndex - 1].m_ID : "";
                // Picker values are converted by CSharpToJavaTime into the platform's time form.
                duty.startTime = StaticHelper.CSharpToJavaTime(dtpStartTime.Value);
                duty.endTime = StaticHelper.CSharpToJavaTime(dtpEndTime.Value);
                duty.page = 0;
                // The page size comes from the list's current height through PageHelper.PageSize.
                duty.size = PageHelper.PageSize(lv);
                // The query is kept on the platform pager so ShowPage and later page turns reuse
                // the same conditions.
                ucPaging.dutyPaging = duty;
                if (isOut)
                {
                    AllWebSocketFunctions.getCheckoutDataPaging_JSon(duty, m_Tag);
                }
                else
                {
                    AllWebSocketFunctions.getOnSiteVehiclePaging_JSon(duty, m_Tag);
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 在场记录（整表）
        /// </summary>
        public void PartInNoteData(List<PartInNoteJSon> data)
        {
            // Columns are rebuilt only when the reply's kind differs from the current set, for
            // example an on-site table arriving while departed columns are shown.
            if (m_IsOutColumns) SetColumns(false);
            PageHelper.ShowAll(lv, ucAll, ucPaging, new List<object>(data));
        }

        /// <summary>
        /// 离场记录（整表）
        /// </summary>
        public void PartOutNoteData(List<PartOutNoteJSon> data)
        {
            if (!m_IsOutColumns) SetColumns(true);
            PageHelper.ShowAll(lv, ucAll, ucPaging, new List<object>(data));
        }

        /// <summary>
        /// 在场记录（一页）
        /// </summary>
        public void PartInPagingNoteData(PartInHeadNoteJSon data)
        {
            if (m_IsOutColumns) SetColumns(false);
            // A single page switches to the platform pager, which uses m_Tag to route its own page
            // requests back to this page.
            PageHelper.ShowPage(lv, ucAll, ucPaging, data, m_Tag, E_InOrOut.进场);
        }

        /// <summary>
        /// 离场记录（一页）
        /// </summary>
        public void PartOutPagingNoteData(PartOutHeadNoteJSon data)
        {
            if (!m_IsOutColumns) SetColumns(true);
            PageHelper.ShowPage(lv, ucAll, ucPaging, data, m_Tag, E_InOrOut.出场);
        }

        /// <summary>
        /// 选中记录：向平台请求图片与详情（在场记录state为0，离场记录为1）
        /// </summary>
        private void lv_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // This event also fires when the selection is cleared; the detail panel then keeps
                // the previous record.
                if (lv.SelectedItems.Count == 0)
                {
                    return;
                }
                picIn.Image = null;
                picOut.Image = null;
                lblPhotoMsg.Text = "";
                // Tag holds the record object behind the row. Rows of any other type are ignored
                // after the photo area has been cleared.
                object record = lv.SelectedItems[0].Tag;
                if (record is PartInNoteJSon)
                {
                    PartInNoteJSon partIn = (PartInNoteJSon)record;
                    GetPhoto(partIn.photoPath, "_in");
                    GetEntryAndExitDetailsJSon details = new GetEntryAndExitDetailsJSon();
                    // state 0 with recordinId asks for an on-site record's details.
                    details.state = "0";
                    details.recordId = partIn.recordinId;
                    // Details come back through ViewCarInfo; the photo request was already sent
                    // separately above.
                    AllWebSocketFunctions.getEntryAndExitDetails_JSon(details, m_Tag);
                }
                else if (record is PartOutNoteJSon)
                {
                    PartOutNoteJSon partOut = (PartOutNoteJSon)record;
                    // Departed records can carry both an entry photo path and an exit photo path.
                    GetPhoto(partOut.photoDataIn, "_in");
                    GetPhoto(partOut.photoDataOut, "_out");
                    GetEntryAndExitDetailsJSon details = new GetEntryAndExitDetailsJSon();
                    details.state = "1";
                    // state 1 with metterId asks for a departed record's details.
                    details.recordId = partOut.metterId;
                    AllWebSocketFunctions.getEntryAndExitDetails_JSon(details, m_Tag);
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 按图片路径向平台请求图片，msgId为"UCInOutNoteManage_in/_out"
        /// </summary>
        private void GetPhoto(string path, string suffix)
        {
            // An empty path sends no request, so that picture stays blank.
            if (!string.IsNullOrEmpty(path))
            {
                AllWebSocketFunctions.getPhotoData_JSon(path, m_Tag + suffix);
            }
        }

        /// <summary>
        /// 图片（"photoData"回复）：msgId后缀_in/_out区分入场与出场图片
        /// </summary>
        public void PhotoLoad(string msgId, string imageBase64, string msg)
        {
            try
            {
                // Any msgId that does not end in _out lands in the entry picture.
                PictureBox pic = msgId.EndsWith("_out") ? picOut : picIn;
                pic.Image = ToImage(imageBase64);
                // The message is only overwritten here, never cleared, so it stays until the next
                // selection or reset.
                if (!string.IsNullOrEmpty(msg))
                {
                    lblPhotoMsg.Text = msg;
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 记录详情（"entryAndExitDetails"回复）
        /// </summary>
        public void ViewCarInfo(EntryAndExitDetailsJSon data)
        {
            try
            {
                lblDetailCarNumInfo.Text = data.carNumber;
                // The authorization name and validity show only for authorized vehicles; a
                // validity of 0 stays blank.
                lblAuthNameInfo.Text = data.isAuth ? data.authName : "";
                lblValidityInfo.Text = data.isAuth && data.validityPeriod != 0 ? StaticHelper.JavaToCSharpTime(data.validityPeriod).ToString("yyyy-MM-dd") : "";
                lblSpaceNameInfo.Text = data.spaceName;
                // A time of 0 means no value and shows blank; other times pass through
                // JavaToCSharpTime.
                lblInTimeInfo.Text = data.checkinTime == 0 ? "" : StaticHelper.JavaToCSharpTime(data.checkinTime).ToString("yyyy-MM-dd HH:mm:ss");
                lblInChannelInfo.Text = data.pavilioIn;
                lblOutTimeInfo.Text = data.checkouTime == 0 ? "" : StaticHelper.JavaToCSharpTime(data.checkouTime).ToString("yyyy-MM-dd HH:mm:ss");
                lblOutChannelInfo.Text = data.pavilioOut;
                // Example: a charge of 5 shows as 5.00.
                lblChargeInfo.Text = data.charge.ToString("0.00");
                //详情带图片时直接显示
                if (!string.IsNullOrEmpty(data.photoDataIn))
                {
                    // Inline photo data goes through PhotoLoad with the fixed msgIds, so it lands
                    // in the same pictures as requested photos.
                    PhotoLoad(m_Tag + "_in", data.photoDataIn, data.photoDataInMsg);
                }
                if (!string.IsNullOrEmpty(data.photoDataOut))
                {
                    PhotoLoad(m_Tag + "_out", data.photoDataOut, data.photoDataOutMsg);
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// Base64转图片，空串为无图
        /// </summary>
        private static Image ToImage(string imageBase64)
        {
            if (string.IsNullOrEmpty(imageBase64))
            {
                return null;
            }
            // Convert.FromBase64String throws on invalid text. The calling handler catches and
            // logs it, leaving the picture as it was.
            using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(imageBase64)))
            {
                // The decoded image is copied into a new Bitmap because an image from
                // Image.FromStream needs its stream to stay open, and this stream is disposed
                // here.
                return new Bitmap(Image.FromStream(ms));
            }
        }
    }
}
