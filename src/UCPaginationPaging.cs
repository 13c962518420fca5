/*
 * Drives a pager bar under a ListView that shows entry or exit records which the server returns
 * one page at a time. DataSourcePaging takes one page response, chosen by eInOut, and stores its
 * page index, total and rows. It derives the rows per page from the ListView height and reads
 * property names from the column Tags. It then calls EveryPageMessage, which enables or disables
 * the four navigation panels, fills the labels, and rebuilds the list rows by reflection. A
 * navigation click only changes indexPage, writes it to dutyPaging.page and sends a request
 * through SearchSend. The list changes only when DataSourcePaging is called again with the next
 * response. Because the handlers write to dutyPaging, the caller must assign it before any
 * navigation click.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Reflection;
using Model;

namespace CyriNex
{
    /// <summary>
    /// 显示记录列表的分页控件
    /// </summary>
    public partial class UCPaginationPaging : UserControl
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        public UCPaginationPaging()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 为ListView绑定数据源
        /// </summary>
        /// <param name="lv">ListView</param>
        /// <param name="lstObj">与ListView列相对应属性的集合</param>
        public void DataSource(ListView lv, List<object> lstObj)
        {
        }

        /// <summary>
        /// Replaces all paging state with the page in obj. obj must match eInOut, since the cast
        /// throws otherwise. For any other eInOut value, such as All, no case runs: the list stays
        /// empty and the index and total keep their previous values.
        /// </summary>
        public void DataSourcePaging(ListView lv, object obj, string searchPageName, E_InOrOut eInOut)
        {
            this.lv = lv;
            this.eInOut = eInOut;
            this.searchPageName = searchPageName;
            // Drops the previous page's rows so only this response is shown.
            lstViewData.Clear();
            switch (eInOut)
            {
                case E_InOrOut.进场:
                    PartInHeadNoteJSon pinj = (PartInHeadNoteJSon)obj;
                    indexPage = pinj.page;
                    curPageDataSize = pinj.size;
                    sumDataNum = pinj.total;
                    lstViewData.AddRange(pinj.data);
                    break;
                case E_InOrOut.出场:
                    PartOutHeadNoteJSon poinj = (PartOutHeadNoteJSon)obj;
                    indexPage = poinj.page;
                    curPageDataSize = poinj.size;
                    sumDataNum = poinj.total;
                    lstViewData.AddRange(poinj.data);
                    break;
            }

            // Subtracts two item heights from the list height, divides by the item height, then
            // rounds down to a multiple of 5. Example: height 500, item height 20 gives
            // (500-40)/20 = 23 rows, so everyNum is 20.
            int rowNum = (lv.Height - StaticHelper.itemHeigth * 2) / StaticHelper.itemHeigth;
            this.everyNum = (rowNum / 5) * 5;
            // A list too short for 5 rows still uses 5 per page, so the page-count division below
            // never divides by zero.
            if (this.everyNum == 0)
            {
                this.everyNum = 5;
            }
            // With no records the bar shows page 1 of 1, and the index is forced to 0 whatever the
            // response said.
            if (this.sumDataNum == 0)
            {
                this.sumPage = 1;
                this.indexPage = 0;
            }
            else
            {
                // Ceiling division. Example: 45 records at 20 per page gives 2 plus 1 for the
                // remainder, so 3 pages.
                this.sumPage = this.sumDataNum / this.everyNum + (this.sumDataNum % this.everyNum > 0 ? 1 : 0);
            }
            int columnsCount = lv.Columns.Count;
            this.columns = new string[columnsCount];
            for (int i = 0; i < columnsCount; i++)
            {
                // Each column's Tag must hold the name of a property on the row objects. A column
                // with a null Tag throws here, and nothing in this method catches it.
                this.columns[i] = lv.Columns[i].Tag.ToString();
            }
            EveryPageMessage();
        }

        private void EveryPageMessage()
        {
            #region 上下页按钮
            // Tag false is the flag the click handlers test, so the image and the Tag are always
            // set together.
            if (this.sumPage <= 1)
            {
                this.pnlFirstPage.BackgroundImage = CyriNex.Properties.Resources.FirstPage_off;
                this.pnlFirstPage.Tag = false;
                this.pnlFrontPage.BackgroundImage = CyriNex.Properties.Resources.FrontPage_off;
                this.pnlFrontPage.Tag = false;
                this.pnlNextPage.BackgroundImage = CyriNex.Properties.Resources.NextPage_off;
                this.pnlNextPage.Tag = false;
                this.pnlLastPage.BackgroundImage = CyriNex.Properties.Resources.LastPage_off;
                this.pnlLastPage.Tag = false;
            }
            else
            {
                this.pnlFirstPage.BackgroundImage = CyriNex.Properties.Resources.FirstPage_on;
                this.pnlFirstPage.Tag = true;
                this.pnlFrontPage.BackgroundImage = CyriNex.Properties.Resources.FrontPage_on;
                this.pnlFrontPage.Tag = true;
                this.pnlNextPage.BackgroundImage = CyriNex.Properties.Resources.NextPage_on;
                this.pnlNextPage.Tag = true;
                this.pnlLastPage.BackgroundImage = CyriNex.Properties.Resources.LastPage_on;
                this.pnlLastPage.Tag = true;
                // On the first page (index 0) First and Previous are turned back off.
                if ((this.indexPage) <= 0)
                {
                    this.pnlFirstPage.BackgroundImage = CyriNex.Properties.Resources.FirstPage_off;
                    this.pnlFirstPage.Tag = false;
                    this.pnlFrontPage.BackgroundImage = CyriNex.Properties.Resources.FrontPage_off;
                    this.pnlFrontPage.Tag = false;
                }
                // On the last page Next and Last are turned off. Example: 3 pages with index 2
                // gives 3 >= 3.
                if ((this.indexPage + 1) >= this.sumPage)
                {
                    this.pnlNextPage.BackgroundImage = CyriNex.Properties.Resources.NextPage_off;
                    this.pnlNextPage.Tag = false;
                    this.pnlLastPage.BackgroundImage = CyriNex.Properties.Resources.LastPage_off;
                    this.pnlLastPage.Tag = false;
                }
            }
            #endregion
            // currCount is the number of rows on this page. Example: page index 2, 20 per page
            // and 45 records give start 40 and count 5, shown as 41~45/45.
            int currStart = this.indexPage * this.everyNum;
            int currCount = currStart + this.everyNum > this.sumDataNum ? this.sumDataNum - currStart : this.everyNum;
            this.lblEveryPageNum.Text = string.Format(StaticHelper.GetText("everyPageDatas"), this.everyNum);
            // The format strings come from StaticHelper.GetText. The page number is shown
            // one-based, while indexPage is zero-based.
            this.lblPageMessage.Text = string.Format(StaticHelper.GetText("currPage"), this.indexPage + 1, this.sumPage);
            // The start is shown as 0 rather than 1 when there is no data, so an empty result
            // reads 0~0.
            this.lblDataMessage.Text = string.Format(StaticHelper.GetText("sumPageDatas"), this.sumDataNum == 0 ? 0 : currStart + 1, currStart + currCount, this.sumDataNum);
            this.lv.Items.Clear();
            // Builds every row first and adds them with one AddRange call.
            ListViewItem[] lvItems = new ListViewItem[lstViewData.Count];
            for (int i = 0; i < lstViewData.Count; i++)
            {
                object obj = lstViewData[i];
                // Property lookup is by name on each row's runtime type, so rows of different
                // types can share a list if they have the named properties.
                Type t = obj.GetType();

                string[] vs = new string[columns.Length];
                for (int j = 0; j < columns.Length; j++)
                {
                    // A column with no matching property shows placeholder text instead of
                    // throwing; a null property value shows as empty text.
                    if (t.GetProperty(columns[j]) == null)
                    {
                        vs[j] = "数据绑定异常";
                    }
                    else
                    {
                        vs[j] = Convert.ToString(t.GetProperty(columns[j]).GetValue(obj, null));
                    }
                }
                ListViewItem lvi = new ListViewItem(vs);
                // The source object is kept on the item so the row can be mapped back to its
                // record.
                lvi.Tag = obj;
                lvItems[i] = lvi;
                // Even rows get rowBackColor1 and odd rows get rowBackColor2, and every new row
                // starts unselected.
                switch (i % 2)
                {
                    case 0:
                        lvi.BackColor = StaticHelper.rowBackColor1;
                        lvi.Selected = false;
                        break;
                    case 1:
                        lvi.BackColor = StaticHelper.rowBackColor2;
                        lvi.Selected = false;
                        break;
                }
            }
            this.lv.Items.AddRange(lvItems);
        }

        private void pnlFirstPage_Click(object sender, EventArgs e)
        {
            // The Tag set by EveryPageMessage is the only condition checked before a request is
            // sent.
            if (Convert.ToBoolean(pnlFirstPage.Tag))
            {
                this.indexPage = 0;
                dutyPaging.page = this.indexPage;
                SearchSend();
            }
        }

        private void pnlLastPage_Click(object sender, EventArgs e)
        {
            if (Convert.ToBoolean(pnlLastPage.Tag))
            {
                // The last page's index is sumPage - 1 because indexes start at 0.
                this.indexPage = (this.sumPage - 1);
                dutyPaging.page = this.indexPage;
                SearchSend();
            }
        }

        private void pnlFrontPage_Click(object sender, EventArgs e)
        {
            if (Convert.ToBoolean(pnlFrontPage.Tag))
            {
                // Steps back one page. The request goes out with the new index, but the rows and
                // buttons only update on the next DataSourcePaging call.
                this.indexPage--;
                dutyPaging.page = this.indexPage;
                SearchSend();
            }
        }

        private void pnlNextPage_Click(object sender, EventArgs e)
        {
            if (Convert.ToBoolean(pnlNextPage.Tag))
            {
                // Steps forward one page, with the same request-then-wait flow as Previous.
                this.indexPage++;
                dutyPaging.page = this.indexPage;
                SearchSend();
            }
        }

        private void SearchSend()
        {
            // Sends the request that matches the record type stored by DataSourcePaging. For any
            // other eInOut nothing is sent.
            switch (eInOut)
            {
                case E_InOrOut.进场:
                    AllWebSocketFunctions.getOnSiteVehiclePaging_JSon(dutyPaging, searchPageName);
                    break;
                case E_InOrOut.出场:
                    AllWebSocketFunctions.getCheckoutDataPaging_JSon(dutyPaging, searchPageName);
                    break;
            }
        }
    }
}
