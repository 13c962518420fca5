/*
 * Splits a list of objects into pages shown in a ListView, with first, previous, next and last
 * buttons drawn as panels. DataSource must be called first. It stores the view and the list
 * reference, derives the page size from the view's height, counts pages and reads property names
 * from the column tags, then calls EveryPageMessage to fill the view. Each button's Tag holds
 * whether it is enabled; EveryPageMessage sets it, and the click handlers check it before moving
 * indexPage and redrawing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;

namespace CyriNex
{
    public partial class UCPagination : UserControl
    {
        /// <summary>
        /// Both fields are null until DataSource runs, and every page redraw uses them.
        /// </summary>
        ListView lv = null;
        List<Object> lstObj = null;

        int sumDataNum = 0;//总数据条数
        int everyNum = 0;//每页显示的条数
        /// <summary>
        /// This stays at 1 or more even for an empty list, so the label reads page 1 of 1.
        /// </summary>
        int sumPage = 0;//页数
        /// <summary>
        /// The index is zero-based; the labels show it plus one.
        /// </summary>
        int indexPage = 0;//当前页索引
        /// <summary>
        /// These are the property names taken from each column's Tag, in column order.
        /// </summary>
        String[] columns = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        public UCPagination()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 绑定ListView的数据源
        /// </summary>
        /// <param name="lv">ListView</param>
        /// <param name="lstObj">数据源</param>
        public void DataSource(ListView lv, List<Object> lstObj)
        {
            this.lv = lv;
            this.lstObj = lstObj;
            // Subtracts two row heights from the view's height before counting whole rows. For
            // example, a height of 500 and an item height of 20 give (500-40)/20 = 23 rows, which
            // rounds down to 20 per page.
            int rowNum = (lv.Height - StaticHelper.itemHeigth * 2) / StaticHelper.itemHeigth;
            everyNum = (rowNum / 5) * 5;//显示的条数，5的倍数
            // Height is never negative, so rowNum is at least -2 and the rounding gives 0
            // here, never a negative page size. Short lists get pages of five.
            if (everyNum == 0) { everyNum = 5; }

            if (lstObj == null || lstObj.Count == 0)
            {
                sumDataNum = 0;
                sumPage = 1;
                indexPage = 0;
            }
            else
            {
                sumDataNum = lstObj.Count;
                // This is ceiling division: 45 items at 20 per page give 2 full pages plus 1
                // partial page, so 3 pages.
                sumPage = (sumDataNum / everyNum) + (sumDataNum % everyNum > 0 ? 1 : 0);
                indexPage = 0;
            }

            Int32 columnsCount = lv.Columns.Count;
            this.columns = new String[columnsCount];
            for (Int32 i = 0; i < columnsCount; i++)
            {
                // Every column needs a Tag, or this call throws. The Tag's text names the property
                // shown in that column.
                this.columns[i] = lv.Columns[i].Tag.ToString();
            }

            EveryPageMessage();
        }

        /// <summary>
        /// 每页数据与分页信息
        /// </summary>
        private void EveryPageMessage()
        {
            // With one page or none, all four buttons are drawn in their off state and disabled.
            if (sumPage <= 1)
            {
                pnlFirstPage.BackgroundImage = global::CyriNex.Properties.Resources.FirstPage_off;
                pnlFirstPage.Tag = false;
                pnlFrontPage.BackgroundImage = global::CyriNex.Properties.Resources.FrontPage_off;
                pnlFrontPage.Tag = false;
                pnlNextPage.BackgroundImage = global::CyriNex.Properties.Resources.NextPage_off;
                pnlNextPage.Tag = false;
                pnlLastPage.BackgroundImage = global::CyriNex.Properties.Resources.LastPage_off;
                pnlLastPage.Tag = false;
            }
            else
            {
                pnlFirstPage.BackgroundImage = global::CyriNex.Properties.Resources.FirstPage_on;
                pnlFirstPage.Tag = true;
                pnlFrontPage.BackgroundImage = global::CyriNex.Properties.Resources.FrontPage_on;
                pnlFrontPage.Tag = true;
                pnlNextPage.BackgroundImage = global::CyriNex.Properties.Resources.NextPage_on;
                pnlNextPage.Tag = true;
                pnlLastPage.BackgroundImage = global::CyriNex.Properties.Resources.LastPage_on;
                pnlLastPage.Tag = true;

                // On the first page, the first and previous buttons are disabled; on the last
                // page, the next and last buttons are. A middle page keeps all four enabled.
                if (indexPage <= 0)
                {
                    pnlFirstPage.BackgroundImage = global::CyriNex.Properties.Resources.FirstPage_off;
                    pnlFirstPage.Tag = false;
                    pnlFrontPage.BackgroundImage = global::CyriNex.Properties.Resources.FrontPage_off;
                    pnlFrontPage.Tag = false;
                }
                if (indexPage + 1 >= sumPage)
                {
                    pnlNextPage.BackgroundImage = global::CyriNex.Properties.Resources.NextPage_off;
                    pnlNextPage.Tag = false;
                    pnlLastPage.BackgroundImage = global::CyriNex.Properties.Resources.LastPage_off;
                    pnlLastPage.Tag = false;
                }
            }

            List<Object> lstTmp = new List<Object>();
            int startIndex = indexPage * everyNum;
            // The last page may be short. With 45 items, page index 2 starts at 40 and takes 45-40
            // = 5 items instead of 20.
            int getNum = startIndex + everyNum > sumDataNum ? sumDataNum - startIndex : everyNum;
            if (lstObj != null)
            {
                // GetRange(0, 0) on an empty list yields an empty page. lstTmp also stays empty
                // when the list is null.
                lstTmp = lstObj.GetRange(startIndex, getNum);
            }

            lblEveryPageNum.Text = String.Format(StaticHelper.GetText("everyPageDatas"), everyNum);
            lblPageMessage.Text = String.Format(StaticHelper.GetText("currPage"), indexPage + 1, sumPage);
            // The range label shows one-based positions: 41 to 45 of 45 in the example above, and
            // 0 to 0 when there is no data.
            lblDataMessage.Text = String.Format(StaticHelper.GetText("sumPageDatas"), sumDataNum == 0 ? 0 : startIndex + 1, startIndex + getNum, sumDataNum);

            lv.Items.Clear();
            ListViewItem[] itemArr = new ListViewItem[lstTmp.Count];
            for (Int32 i = 0; i < lstTmp.Count; i++)
            {
                Object obj = lstTmp[i];
                Type type = obj.GetType();
                String[] itemRow = new String[columns.Length];
                for (Int32 j = 0; j < columns.Length; j++)
                {
                    // Properties are looked up by exact public name on each object's own type, so
                    // one list may mix types. A missing property shows a fixed placeholder text
                    // instead of throwing.
                    if (type.GetProperty(columns[j]) == null)
                    {
                        itemRow[j] = "数据绑定异常";
                    }
                    else
                    {
                        // Convert.ToString turns a null property value into an empty string.
                        itemRow[j] = Convert.ToString(type.GetProperty(columns[j]).GetValue(obj, null));
                    }
                }

                ListViewItem item = new ListViewItem(itemRow);
                // The source object is kept in Tag so callers can get it back from a selected row.
                item.Tag = obj;
                itemArr[i] = item;
                // Alternates two background colours by row position within the page, starting with
                // rowBackColor1 on each page.
                switch (i % 2)
                {
                    case 0:
                        item.BackColor = StaticHelper.rowBackColor1;
                        item.Selected = false;
                        break;
                    case 1:
                        item.BackColor = StaticHelper.rowBackColor2;
                        item.Selected = false;
                        break;
                    default:
                        break;
                }
            }
            // All rows of the page are added in a single AddRange call.
            lv.Items.AddRange(itemArr);
        }

        /// <summary>
        /// 第一页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pnlFirstPage_Click(object sender, EventArgs e)
        {
            if (Convert.ToBoolean(pnlFirstPage.Tag))
            {
                indexPage = 0;
                EveryPageMessage();
            }
        }

        /// <summary>
        /// 末页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pnlLastPage_Click(object sender, EventArgs e)
        {
            if (Convert.ToBoolean(pnlLastPage.Tag))
            {
                // Jumps straight to the last index. This button is only enabled when sumPage is 2
                // or more.
                indexPage = sumPage - 1;
                EveryPageMessage();
            }
        }

        private void pnlLastPage_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// 前一页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pnlFrontPage_Click(object sender, EventArgs e)
        {
            if (Convert.ToBoolean(pnlFrontPage.Tag))
            {
                // This button is only enabled when indexPage is above 0, so the decrement stays in
                // range.
                indexPage--;
                EveryPageMessage();
            }
        }

        /// <summary>
        /// 后一页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pnlNextPage_Click(object sender, EventArgs e)
        {
            if (Convert.ToBoolean(pnlNextPage.Tag))
            {
                // This button is only enabled while indexPage + 1 is below sumPage, so the
                // increment stays in range.
                indexPage++;
                EveryPageMessage();
            }
        }

        private void pnlNextPage_Paint(object sender, PaintEventArgs e)
        {
        }
    }
}
