/*
 * Builds the shift detail page for the current toll collector and fills it from platform replies.
 * GetFeeChargingData sends three requests tagged with m_Tag: the shift statistics, the first page
 * of on-site vehicles and the first page of departed vehicles. The replies come back into
 * CurWorkChargeData and the four Part*NoteData methods. Each list sits above a panel holding two
 * stacked pagers, and PageHelper shows the one that matches the reply kind, whole table or single
 * page. PageHelper also supplies the control builders, column binding and page-size rule shared by
 * the other record pages.
 */
using Model;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace CyriNex
{
    /// <summary>
    /// 收费员详情页面：本班次的在场车辆、离场车辆与收费统计
    /// </summary>
    public class UCFeeChargingManager : UserControl
    {
        /// <summary>
        /// 回复路由用的页面标识
        /// </summary>
        private const string m_Tag = "UCFeeChargingManager";

        /// <summary>
        /// 上班时间（FrmMain状态刷新写入）
        /// </summary>
        public Label lblBudyTimeInfo = PageHelper.Info();
        /// <summary>
        /// Value labels filled from ChangeShiftJSon in CurWorkChargeData; their captions are the
        /// fields below, created by PageHelper.Row.
        /// </summary>
        private Label lblShiftNameInfo = PageHelper.Info(), lblHandRunInfo = PageHelper.Info(), lblFreeRunInfo = PageHelper.Info(), lblSaleMoneyInfo = PageHelper.Info(), lblTurnoverInfo = PageHelper.Info();
        private Label lblBudyTime, lblShiftName, lblHandRun, lblFreeRun, lblSaleMoney, lblTurnover, lblOnSite, lblLeft;
        private Button btnRefresh = new Button();
        /// <summary>
        /// lvIn lists vehicles still on site and lvOut lists vehicles that have left; each list has
        /// a whole-table pager and a platform pager.
        /// </summary>
        private ListView lvIn = PageHelper.NewList(), lvOut = PageHelper.NewList();
        private UCPagination ucInAll = new UCPagination(), ucOutAll = new UCPagination();
        private UCPaginationPaging ucInPaging = new UCPaginationPaging(), ucOutPaging = new UCPaginationPaging();

        public UCFeeChargingManager()
        {
            this.BackColor = Color.White;
            // Eight columns hold four caption-value pairs per row, so the six pairs and the
            // refresh button wrap onto a second row: two pairs, then the button.
            TableLayoutPanel tlpInfo = PageHelper.Grid(8);
            lblBudyTime = PageHelper.Row(tlpInfo, lblBudyTimeInfo);
            lblShiftName = PageHelper.Row(tlpInfo, lblShiftNameInfo);
            lblHandRun = PageHelper.Row(tlpInfo, lblHandRunInfo);
            lblFreeRun = PageHelper.Row(tlpInfo, lblFreeRunInfo);
            lblSaleMoney = PageHelper.Row(tlpInfo, lblSaleMoneyInfo);
            lblTurnover = PageHelper.Row(tlpInfo, lblTurnoverInfo);
            btnRefresh.AutoSize = true;
            // Refresh reruns the same three requests that opening the page sends.
            btnRefresh.Click += (s, e) => GetFeeChargingData();
            tlpInfo.Controls.Add(btnRefresh);

            // Column tags are the property names read from each record, so they must match the
            // record types' spelling, case included: the in list uses checkinTimeStr while the out
            // list uses checkInTimeStr.
            PageHelper.Columns(lvIn, "carNumber", "carTypeName", "checkinTimeStr", "channelName");
            PageHelper.Columns(lvOut, "carNumber", "carTypeName", "checkInTimeStr", "checkOutTimeStr", "amountReceivableStr", "discountAmountStr", "reliefAmountStr", "chargeStr", "paymentName");

            // Seven rows: info, title, on-site list, its pager, title, departed list, its pager.
            // Controls are added without positions, so each one lands in the next row, and the add
            // order must follow the row styles. The two lists share the leftover height equally.
            TableLayoutPanel tlpMain = new TableLayoutPanel();
            tlpMain.Dock = DockStyle.Fill;
            tlpMain.ColumnCount = 1;
            tlpMain.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tlpMain.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 50));
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 32));
            tlpMain.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 50));
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 32));
            tlpMain.Controls.Add(tlpInfo);
            lblOnSite = PageHelper.Title(tlpMain);
            tlpMain.Controls.Add(lvIn);
            tlpMain.Controls.Add(PageHelper.Pager(ucInAll, ucInPaging));
            lblLeft = PageHelper.Title(tlpMain);
            tlpMain.Controls.Add(lvOut);
            tlpMain.Controls.Add(PageHelper.Pager(ucOutAll, ucOutPaging));
            this.Controls.Add(tlpMain);
            Globalization();
        }

        /// <summary>
        /// 列表列宽按控件宽度分配
        /// </summary>
        public void SetListView()
        {
            // Column widths follow the list widths, so call this once the page has its real size.
            StaticHelper.SetListView(lvIn);
            StaticHelper.SetListView(lvOut);
        }

        /// <summary>
        /// 界面多语言
        /// </summary>
        public void Globalization()
        {
            try
            {
                lblBudyTime.Text = StaticHelper.GetText("lblBudyTime");
                lblShiftName.Text = StaticHelper.GetText("lblShiftName");
                lblHandRun.Text = StaticHelper.GetText("lblHandRun");
                lblFreeRun.Text = StaticHelper.GetText("lblFreeRun");
                lblSaleMoney.Text = StaticHelper.GetText("lblSaleMoney");
                lblTurnover.Text = StaticHelper.GetText("lblTurnover");
                lblOnSite.Text = StaticHelper.GetText("rbOnSite");
                lblLeft.Text = StaticHelper.GetText("rbLeft");
                btnRefresh.Text = StaticHelper.GetText("btnRefresh");
                // Texts fills headers by position, so the order must match the tag order given to
                // Columns in the constructor.
                PageHelper.Texts(lvIn, StaticHelper.GetText("colCarNumber"), StaticHelper.GetText("colCarType"), StaticHelper.GetText("colInTime"), StaticHelper.GetText("colInChannel"));
                PageHelper.Texts(lvOut, StaticHelper.GetText("colCarNumber"), StaticHelper.GetText("colCarType"), StaticHelper.GetText("colInTime"), StaticHelper.GetText("colOutTime"),
                    StaticHelper.GetText("colReceivable"), StaticHelper.GetText("colDiscount"), StaticHelper.GetText("colRelief"), StaticHelper.GetText("colCharge"), StaticHelper.GetText("colPayment"));
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 向平台请求本班次的收费统计、在场车辆与离场车辆（分页，从第0页开始）
        /// </summary>
        public void GetFeeChargingData()
        {
            try
            {
                // The clock-in time comes from the local work message, not from the platform
                // reply.
                lblBudyTimeInfo.Text = StaticHelper.m_Manager.m_WorkMessage.m_ClockInTime.ToString("yyyy-MM-dd HH:mm:ss");
                AllWebSocketFunctions.GetChangeShift_JSon(PageHelper.CurManage(), m_Tag);
                // Each pager gets its query before the request goes out. ShowPage can then adjust
                // the query's size when the page arrives, and later page turns reuse the same duty
                // and work record.
                ucInPaging.dutyPaging = PageHelper.CurDuty(lvIn);
                AllWebSocketFunctions.getOnSiteVehiclePaging_JSon(ucInPaging.dutyPaging, m_Tag);
                ucOutPaging.dutyPaging = PageHelper.CurDuty(lvOut);
                AllWebSocketFunctions.getCheckoutDataPaging_JSon(ucOutPaging.dutyPaging, m_Tag);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 在场车辆（整表）
        /// </summary>
        public void PartInNoteData(List<PartInNoteJSon> data)
        {
            // new List<object> copies the typed list into the form ShowAll accepts; the bottom
            // panel switches to the whole-table pager.
            PageHelper.ShowAll(lvIn, ucInAll, ucInPaging, new List<object>(data));
        }

        /// <summary>
        /// 离场车辆（整表）
        /// </summary>
        public void PartOutNoteData(List<PartOutNoteJSon> data)
        {
            PageHelper.ShowAll(lvOut, ucOutAll, ucOutPaging, new List<object>(data));
        }

        /// <summary>
        /// 在场车辆（一页）
        /// </summary>
        public void PartInPagingNoteData(PartInHeadNoteJSon data)
        {
            // Shows the platform pager instead, passing m_Tag and the in/out kind so its page
            // turns are routed back to this page.
            PageHelper.ShowPage(lvIn, ucInAll, ucInPaging, data, m_Tag, E_InOrOut.进场);
        }

        /// <summary>
        /// 离场车辆（一页）
        /// </summary>
        public void PartOutPagingNoteData(PartOutHeadNoteJSon data)
        {
            PageHelper.ShowPage(lvOut, ucOutAll, ucOutPaging, data, m_Tag, E_InOrOut.出场);
        }

        /// <summary>
        /// 本班次收费统计
        /// </summary>
        public void CurWorkChargeData(ChangeShiftJSon data)
        {
            try
            {
                // Amounts use two decimals, so a discount of 12.5 shows as 12.50; the counters
                // show as plain integers.
                lblShiftNameInfo.Text = data.shiftDefinitionName;
                lblHandRunInfo.Text = data.openByHandNum.ToString();
                lblFreeRunInfo.Text = data.freeoutCarNum.ToString();
                lblSaleMoneyInfo.Text = data.discountAmount.ToString("0.00");
                lblTurnoverInfo.Text = data.turnover.ToString("0.00");
                //当前班长统计同步
                StaticHelper.m_Manager.m_WorkMessage.m_FeeChargingManager.m_HandRun = data.openByHandNum;
                StaticHelper.m_Manager.m_WorkMessage.m_FeeChargingManager.m_FreeRun = data.freeoutCarNum;
                StaticHelper.m_Manager.m_WorkMessage.m_FeeChargingManager.m_SaleMoney = data.discountAmount;
                StaticHelper.m_Manager.m_WorkMessage.m_FeeChargingManager.m_VirtualAllMoney = data.turnover;
            }
            catch (Exception ex)
            {
                // A null reply fails at the first label and is only logged, so both the labels and
                // the shared statistics stay unchanged.
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }
    }

    /// <summary>
    /// 记录页面（收费员详情、出入记录、换班、设置）共用的控件构建与列表绑定
    /// </summary>
    internal static class PageHelper
    {
        /// <summary>
        /// 数值标签
        /// </summary>
        public static Label Info()
        {
            // AutoSize lets a label grow to fit its translated text, which Globalization sets
            // later.
            Label lbl = new Label();
            lbl.AutoSize = true;
            return lbl;
        }

        /// <summary>
        /// 标题与数值成对排列的表格，columns为列数（偶数）
        /// </summary>
        public static TableLayoutPanel Grid(int columns)
        {
            // AutoSize with Dock Top makes the grid as tall as its rows and as wide as its parent;
            // controls added without positions fill the cells left to right.
            TableLayoutPanel tlp = new TableLayoutPanel();
            tlp.AutoSize = true;
            tlp.Dock = DockStyle.Top;
            tlp.ColumnCount = columns;
            tlp.Padding = new Padding(6);
            return tlp;
        }

        /// <summary>
        /// 在表格中加入一对：标题标签与数值控件，返回标题标签
        /// </summary>
        public static Label Row(TableLayoutPanel tlp, Control value)
        {
            Label caption = Info();
            // The caption is anchored right and the value left, so each pair meets at the cell
            // border between them.
            caption.Anchor = AnchorStyles.Right;
            caption.Margin = new Padding(12, 6, 0, 6);
            tlp.Controls.Add(caption);
            value.Anchor = AnchorStyles.Left;
            value.Margin = new Padding(3, 6, 12, 6);
            tlp.Controls.Add(value);
            return caption;
        }

        /// <summary>
        /// 列表标题
        /// </summary>
        public static Label Title(Control parent)
        {
            Label lbl = Info();
            // new Font(lbl.Font, FontStyle.Bold) keeps the inherited family and size and only
            // makes the text bold.
            lbl.Font = new Font(lbl.Font, FontStyle.Bold);
            lbl.Margin = new Padding(6, 6, 0, 3);
            parent.Controls.Add(lbl);
            return lbl;
        }

        /// <summary>
        /// 记录列表
        /// </summary>
        public static ListView NewList()
        {
            ListView lv = new ListView();
            lv.View = View.Details;
            lv.FullRowSelect = true;
            lv.GridLines = true;
            lv.MultiSelect = false;
            // HideSelection false keeps the selected row visible while focus is elsewhere, such as
            // on the detail panel.
            lv.HideSelection = false;
            lv.Dock = DockStyle.Fill;
            return lv;
        }

        /// <summary>
        /// 重建列，每列的Tag为分页控件绑定的属性名
        /// </summary>
        public static void Columns(ListView lv, params string[] tags)
        {
            // Items are cleared along with the columns, because rows built for the previous column
            // set would no longer line up.
            lv.Items.Clear();
            lv.Columns.Clear();
            foreach (string tag in tags)
            {
                ColumnHeader column = new ColumnHeader();
                column.Tag = tag;
                // 100 is a starting width. If the list already has a width, SetListView spreads
                // the columns over it; otherwise the owner's SetListView call does it later.
                column.Width = 100;
                lv.Columns.Add(column);
            }
            if (lv.Width > 0)
                StaticHelper.SetListView(lv);
        }

        /// <summary>
        /// 按顺序设置列标题
        /// </summary>
        public static void Texts(ListView lv, params string[] texts)
        {
            // Stops at the shorter of the two, so extra texts are ignored and extra columns keep
            // their old headers.
            for (int i = 0; i < texts.Length && i < lv.Columns.Count; i++)
            {
                lv.Columns[i].Text = texts[i];
            }
        }

        /// <summary>
        /// 分页栏：整表分页与平台分页叠放，显示最近一次使用的那个
        /// </summary>
        public static Panel Pager(UCPagination all, UCPaginationPaging paging)
        {
            // Both pagers fill the same panel, and only visibility decides which one is seen. The
            // platform pager starts visible because the pages first request paged data.
            Panel pnl = new Panel();
            pnl.Dock = DockStyle.Fill;
            all.Dock = DockStyle.Fill;
            paging.Dock = DockStyle.Fill;
            all.Visible = false;
            pnl.Controls.Add(all);
            pnl.Controls.Add(paging);
            return pnl;
        }

        /// <summary>
        /// 列表能显示的条数，与分页控件的计算一致（5的倍数，至少5条）
        /// </summary>
        public static int PageSize(ListView lv)
        {
            // Counts the rows that fit after reserving two row heights, rounded down to a multiple
            // of 5. Example: a height of 400 with itemHeigth 25 gives (400 − 50) / 25 = 14, then
            // 14 / 5 * 5 = 10. A height of 100 gives 0, so the minimum of 5 is used.
            int num = ((lv.Height - StaticHelper.itemHeigth * 2) / StaticHelper.itemHeigth) / 5 * 5;
            return num > 0 ? num : 5;
        }

        /// <summary>
        /// 当前班次的换班查询信息
        /// </summary>
        public static ChanageManageVO CurManage()
        {
            // dutyId and workRecordId identify the manager's current shift; CurDuty puts the same
            // pair into paged queries.
            ChanageManageVO manage = new ChanageManageVO();
            manage.dutyId = StaticHelper.m_Manager.m_ID;
            manage.workRecordId = StaticHelper.m_Manager.m_WorkMessage.m_NoteNum;
            return manage;
        }

        /// <summary>
        /// 当前班次第0页的分页查询
        /// </summary>
        public static DutyPagingJSon CurDuty(ListView lv)
        {
            DutyPagingJSon duty = new DutyPagingJSon();
            duty.dutyId = StaticHelper.m_Manager.m_ID;
            duty.workRecordId = StaticHelper.m_Manager.m_WorkMessage.m_NoteNum;
            // Page numbers start at 0, and the size follows the list's current height.
            duty.page = 0;
            duty.size = PageSize(lv);
            return duty;
        }

        /// <summary>
        /// 整表数据交给本地分页控件
        /// </summary>
        public static void ShowAll(ListView lv, UCPagination all, UCPaginationPaging paging, List<object> data)
        {
            try
            {
                // Hides the platform pager before showing the local one, so only one is visible in
                // the shared panel.
                paging.Visible = false;
                all.Visible = true;
                all.DataSource(lv, data);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// 平台返回的一页交给平台分页控件（翻页时由它再向平台请求）
        /// </summary>
        public static void ShowPage(ListView lv, UCPagination all, UCPaginationPaging paging, object head, string tag, E_InOrOut eInOut)
        {
            try
            {
                all.Visible = false;
                paging.Visible = true;
                paging.DataSourcePaging(lv, head, tag, eInOut);
                //之后的翻页按分页控件计算的每页条数请求
                if (paging.dutyPaging != null)
                {
                    // EveryNum is read after DataSourcePaging has laid out the page, so the
                    // query's size follows the pager rather than the first PageSize estimate.
                    paging.dutyPaging.size = paging.EveryNum;
                }
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }
    }
}
