/*
 * Lets the operator look up vehicles the platform reports as on-site by plate, preview the entry
 * photo of a chosen record, and send a manual correction that ties the current entering or exiting
 * vehicle to that record. Open stores the plate and camera device, resets the list and photo,
 * centres and shows the control, then starts a search. The results arrive later through
 * SearchedInsertData, which fills m_LstCars and the list in the same order so that a selected row
 * index maps directly to a record. Selecting a row requests its photo under a fresh message id,
 * and PhotoLoad accepts only the reply carrying that id. btnCorrect_Click sends manualCorrect and
 * hides the control; at an entry lane whose current vehicle still has the same plate, it also
 * opens the gate and finishes the entry.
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
    /// 在场车辆查找：按车牌查平台的在场车辆，选中一条后以 manualCorrect 把当前进出车辆修正到这条记录
    /// </summary>
    public class UCInPartSearchCar : UserControl
    {
        private Label lblTitle = new Label();
        private Label lblCarNum = new Label();
        private TextBox txtCarNum = new TextBox();
        private Button btnSearch = new Button();
        private ListView lvCars = new ListView();
        private PictureBox picPhoto = new PictureBox();
        private Label lblMsg = new Label();
        private Button btnCorrect = new Button();
        private Button btnCannel = new Button();

        /// <summary>
        /// 要修正的车辆（当前入场或出场车辆）的车牌与通道摄像机
        /// </summary>
        private string m_CarNo = "";
        private LoginDeviceVO m_Device = null;
        /// <summary>
        /// Records from the last search reply, kept in the same order as the lvCars rows;
        /// SelectedCar relies on that index alignment.
        /// </summary>
        private List<SearchCarNumReturnJSon> m_LstCars = new List<SearchCarNumReturnJSon>();
        /// <summary>
        /// Id of the most recent photo request. PhotoLoad drops replies with a different msgId, so
        /// a late reply for an earlier row cannot replace the current photo; while this is empty,
        /// any reply is accepted.
        /// </summary>
        private string m_PhotoMsgId = "";

        public UCInPartSearchCar()
        {
            // Open centres the panel in its parent using this fixed 720×400 size.
            this.Size = new Size(720, 400);
            this.BackColor = Color.FromArgb(40, 40, 40);
            this.ForeColor = Color.White;
            this.BorderStyle = BorderStyle.FixedSingle;
            lblTitle.Bounds = new Rectangle(12, 8, 400, 26);
            lblTitle.Font = new Font("宋体", 14F, FontStyle.Bold);
            lblCarNum.Bounds = new Rectangle(12, 44, 90, 26);
            lblCarNum.TextAlign = ContentAlignment.MiddleLeft;
            txtCarNum.Bounds = new Rectangle(104, 44, 180, 26);
            // A plate typed here is upper-cased before it reaches the search request.
            txtCarNum.CharacterCasing = CharacterCasing.Upper;
            btnSearch.Bounds = new Rectangle(292, 42, 100, 30);
            lvCars.Bounds = new Rectangle(12, 80, 420, 260);
            lvCars.View = View.Details;
            lvCars.ForeColor = txtCarNum.ForeColor = Color.Black;
            lvCars.FullRowSelect = true;
            // Single selection means SelectedIndices[0] is the only selected row, which
            // SelectedCar depends on.
            lvCars.MultiSelect = false;
            lvCars.HideSelection = false;
            // The column headers start empty and Globalization fills them by index;
            // SearchedInsertData adds cells in the order plate, type, check-in time, entry
            // channel.
            lvCars.Columns.Add("", 100);
            lvCars.Columns.Add("", 80);
            lvCars.Columns.Add("", 140);
            lvCars.Columns.Add("", 100);
            lvCars.SelectedIndexChanged += lvCars_SelectedIndexChanged;
            picPhoto.Bounds = new Rectangle(440, 80, 266, 200);
            picPhoto.SizeMode = PictureBoxSizeMode.Zoom;
            picPhoto.BackColor = Color.Black;
            lblMsg.Bounds = new Rectangle(440, 286, 266, 54);
            btnCorrect.Bounds = new Rectangle(220, 352, 130, 34);
            btnCannel.Bounds = new Rectangle(370, 352, 130, 34);
            foreach (Button b in new Button[] { btnSearch, btnCorrect, btnCannel })
                b.FlatStyle = FlatStyle.Flat;
            btnCorrect.BackColor = Color.FromArgb(122, 193, 67);
            btnSearch.Click += btnSearch_Click;
            btnCorrect.Click += btnCorrect_Click;
            btnCannel.Click += btnCannel_Click;
            this.Controls.AddRange(new Control[] { lblTitle, lblCarNum, txtCarNum, btnSearch, lvCars, picPhoto, lblMsg, btnCorrect, btnCannel });
            // The control stays hidden until Open is called; Cancel and a sent correction hide it
            // again.
            this.Visible = false;
            Globalization();
        }

        /// <summary>
        /// Every caption is looked up by key through StaticHelper.GetText; the column headers are
        /// set by index, so they depend on the four columns added in the constructor.
        /// </summary>
        public void Globalization()
        {
            lblTitle.Text = StaticHelper.GetText("btnSearchCar");
            lblCarNum.Text = StaticHelper.GetText("lblCarNum");
            btnSearch.Text = StaticHelper.GetText("btnSearch");
            btnCorrect.Text = StaticHelper.GetText("btnCorrect");
            btnCannel.Text = StaticHelper.GetText("btnCannel");
            lvCars.Columns[0].Text = StaticHelper.GetText("colCarNumber");
            lvCars.Columns[1].Text = StaticHelper.GetText("colCarType");
            lvCars.Columns[2].Text = StaticHelper.GetText("colInTime");
            lvCars.Columns[3].Text = StaticHelper.GetText("colInChannel");
        }

        /// <summary>
        /// 打开并按车牌查找（车牌已在场的入场车辆、无入场记录的出场车辆）
        /// </summary>
        public void Open(string carNo, LoginDeviceVO device)
        {
            // m_CarNo is the plate sent in manualCorrect and compared with the current entry;
            // m_Device supplies the channel id, the IP and the entry or exit direction.
            m_CarNo = carNo;
            m_Device = device;
            // The search box starts with the same plate and can be edited, but editing changes
            // only what is searched, never m_CarNo.
            txtCarNum.Text = carNo;
            // Clears the previous session's results so that a stale row cannot be corrected before
            // the new reply arrives.
            lvCars.Items.Clear();
            m_LstCars.Clear();
            picPhoto.Image = null;
            lblMsg.Text = "";
            // Centres the panel in its parent; for example, a 1280×720 parent gives (280, 160).
            // Without a parent, the location is left unchanged.
            if (this.Parent != null)
                this.Location = new Point((this.Parent.Width - this.Width) / 2, (this.Parent.Height - this.Height) / 2);
            this.Visible = true;
            this.BringToFront();
            // Searches at once with the passed plate; the null sender and args are harmless
            // because the handler does not read them.
            btnSearch_Click(null, null);
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                SearchCarNumJSon search = new SearchCarNumJSon();
                search.carNumber = txtCarNum.Text.Trim();
                // Without a device, the channel id is sent empty.
                search.channelId = m_Device != null ? m_Device.m_Cannel.m_ChannelID : "";
                // Nothing is returned here; the matching records come back later through
                // SearchedInsertData.
                AllWebSocketFunctions.SearchCarNumber_JSon(search, MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
            catch (Exception ex)
            {
                // A failure is written to the local note log and uploaded as an exception note
                // instead of propagating to the caller.
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 平台返回的在场车辆（searchCarNumber）
        /// </summary>
        public void SearchedInsertData(List<SearchCarNumReturnJSon> lstCars)
        {
            try
            {
                // Each reply replaces the previous results entirely.
                lvCars.Items.Clear();
                picPhoto.Image = null;
                // A null list becomes an empty one, so the list simply shows no rows.
                m_LstCars = lstCars ?? new List<SearchCarNumReturnJSon>();
                foreach (SearchCarNumReturnJSon car in m_LstCars)
                {
                    ListViewItem item = new ListViewItem(car.carNumber);
                    item.SubItems.Add(car.carTypeName);
                    // checkinTime is converted with StaticHelper.JavaToCSharpTime only when
                    // positive; zero or a negative value leaves the cell empty.
                    item.SubItems.Add(car.checkinTime > 0 ? StaticHelper.JavaToCSharpTime(car.checkinTime).ToString("yyyy-MM-dd HH:mm:ss") : "");
                    item.SubItems.Add(car.placeEntry);
                    lvCars.Items.Add(item);
                }
                // Selecting the first row fires lvCars_SelectedIndexChanged, which requests that
                // record's photo; when there are no rows, nothing is selected and the photo stays
                // cleared.
                if (lvCars.Items.Count > 0)
                    lvCars.Items[0].Selected = true;
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        private SearchCarNumReturnJSon SelectedCar()
        {
            // Returns null when nothing is selected or when the index lies outside m_LstCars, so
            // callers only need a null check.
            if (lvCars.SelectedIndices.Count == 0 || lvCars.SelectedIndices[0] >= m_LstCars.Count)
                return null;
            return m_LstCars[lvCars.SelectedIndices[0]];
        }

        /// <summary>
        /// 选中记录时向平台请求其入场照片
        /// </summary>
        private void lvCars_SelectedIndexChanged(object sender, EventArgs e)
        {
            SearchCarNumReturnJSon car = SelectedCar();
            // The old photo and message are cleared first, so a row without a photo path never
            // shows the previous row's image.
            picPhoto.Image = null;
            lblMsg.Text = "";
            if (car == null || string.IsNullOrEmpty(car.photoPath))
                return;
            // The class prefix plus the current time to the millisecond makes each request id
            // distinct; PhotoLoad compares reply ids against it.
            m_PhotoMsgId = "UCInPartSearchCar_" + StaticHelper.getCurTime().ToString("yyyyMMddHHmmssfff");
            AllWebSocketFunctions.getPhotoData_JSon(car.photoPath, m_PhotoMsgId);
        }

        /// <summary>
        /// 平台返回的照片
        /// </summary>
        public void PhotoLoad(GetImageInfoJSon data)
        {
            // Replies belonging to an older request are ignored.
            if (!string.IsNullOrEmpty(m_PhotoMsgId) && !m_PhotoMsgId.Equals(data.msgId))
                return;
            picPhoto.Image = UCInOutImage.ToImage(data.imageBase64);
            // When the Base64 data yields no image, the platform's msg is shown in its place;
            // otherwise the message is cleared.
            lblMsg.Text = picPhoto.Image == null ? data.msg : "";
        }

        /// <summary>
        /// 修正：把当前车辆对到选中的在场记录（平台以 CSInfo 回复后续处理）
        /// </summary>
        private void btnCorrect_Click(object sender, EventArgs e)
        {
            try
            {
                SearchCarNumReturnJSon car = SelectedCar();
                // Nothing is sent unless a record is selected.
                if (car == null)
                    return;
                ManualCorrectJSon correct = new ManualCorrectJSon();
                // The correction pairs the selected record's checkinId and photo with the plate of
                // the current vehicle (m_CarNo), not with the record's own plate or the edited
                // search text.
                correct.checkinId = car.checkinId;
                correct.carNumber = m_CarNo;
                correct.isManual = true;
                correct.manualId = "";
                correct.photoPath = car.photoPath;
                correct.devIp = m_Device != null ? m_Device.m_Device.szIP : "";
                correct.channelId = m_Device != null ? m_Device.m_Cannel.m_ChannelID : "";
                // Unlike the search, this request is tagged with "UCMainView" rather than with
                // this class name.
                AllWebSocketFunctions.ManualCorrect_JSon(correct, "UCMainView");
                // The note records the change as current plate -> selected record's plate.
                NoteOperation.WriteNote("操作", "手动修正:" + m_CarNo + "->" + car.carNumber, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.OperNoteUpLoad_JSon(new OperationNoteVO(StaticHelper.m_Manager, "手动修正:" + m_CarNo + "->" + car.carNumber), MethodBase.GetCurrentMethod().DeclaringType.Name);
                this.Visible = false;
                // 入口：修正后车辆即入场（开闸，处理下一辆）；出口由平台以收费信息回复
                InPartVO inPart = StaticHelper.m_CurInPart;
                // The gate is handled only at an entry device, and only if the current entry
                // vehicle still has the plate this control was opened with; this stops a
                // correction for an earlier vehicle from opening the gate for whichever vehicle is
                // now current.
                if (m_Device != null && m_Device.e_InOrOut == E_InOrOut.进场 && inPart != null && inPart.m_Car.m_CarNo.Equals(m_CarNo))
                {
                    UCMainView.OpenGate(m_Device, m_CarNo);
                    StaticHelper.m_FrmMain.ucMainView.InPartFinish();
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        private void btnCannel_Click(object sender, EventArgs e)
        {
            // Closing only hides the control; its fields keep their values until the next Open
            // resets them.
            this.Visible = false;
        }
    }
}
