/*
 * Shows a departing vehicle's entry photo next to its exit capture. The exit image is decoded at
 * once from Base64. The entry photo is requested from the platform by its path and arrives later
 * through ImageView. m_MsgId ties each reply to the latest request, so a slow reply for an earlier
 * vehicle cannot replace the current one. ClearImage resets both pictures and that link.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using FilesHelper;
using Model;

namespace CyriNex
{
    /// <summary>
    /// 出场照片对照：左边是平台保存的入场照片（getPhotoData → photoData → ImageView），右边是出口摄像机本次抓拍
    /// </summary>
    public class UCInOutImage : UserControl
    {
        private Label lblIn = new Label();
        private Label lblOut = new Label();
        private PictureBox picIn = new PictureBox();
        private PictureBox picOut = new PictureBox();

        /// <summary>
        /// 最近一次照片请求的 msgId，较早请求的回复不再显示
        /// </summary>
        private string m_MsgId = "";

        public UCInOutImage()
        {
            this.BackColor = Color.FromArgb(30, 30, 30);
            TableLayoutPanel tlp = new TableLayoutPanel();
            tlp.Dock = DockStyle.Fill;
            tlp.ColumnCount = 2;
            tlp.RowCount = 2;
            tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            // A fixed 20-pixel caption row sits over the pictures, which take the remaining height
            // in two equal columns.
            tlp.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
            tlp.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            foreach (Label lbl in new Label[] { lblIn, lblOut })
            {
                lbl.Dock = DockStyle.Fill;
                lbl.ForeColor = Color.White;
                lbl.TextAlign = ContentAlignment.MiddleCenter;
            }
            foreach (PictureBox pic in new PictureBox[] { picIn, picOut })
            {
                pic.Dock = DockStyle.Fill;
                pic.SizeMode = PictureBoxSizeMode.Zoom;
                pic.BackColor = Color.Black;
            }
            tlp.Controls.Add(lblIn, 0, 0);
            tlp.Controls.Add(lblOut, 1, 0);
            tlp.Controls.Add(picIn, 0, 1);
            tlp.Controls.Add(picOut, 1, 1);
            this.Controls.Add(tlp);
            Globalization();
        }

        public void Globalization()
        {
            lblIn.Text = StaticHelper.GetText("inPart");
            lblOut.Text = StaticHelper.GetText("outPart");
        }

        /// <summary>
        /// Base64 转图片，空或无法解码时返回 null
        /// </summary>
        internal static Image ToImage(string imageBase64)
        {
            // Decode failures are written to the local note only and return null, so callers show
            // an empty picture instead of failing.
            try
            {
                if (string.IsNullOrEmpty(imageBase64))
                    return null;
                return ImageMutualBase64.Base64StringToImage(imageBase64);
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                return null;
            }
        }

        /// <summary>
        /// 显示出口抓拍，并向平台请求入场照片
        /// </summary>
        public void ShowOutPart(string outImgBase64, string inPhotoPath)
        {
            // The exit picture is set first; LoadInPhoto clears the entry picture until its reply
            // comes.
            picOut.Image = ToImage(outImgBase64);
            LoadInPhoto(inPhotoPath);
        }

        /// <summary>
        /// 向平台请求入场照片（回复按 msgId 前缀 UCInOutImage 送回 ImageView）
        /// </summary>
        public void LoadInPhoto(string photoPath)
        {
            picIn.Image = null;
            m_MsgId = "";
            // With no path, no request is made, the entry picture stays empty and m_MsgId stays
            // blank.
            if (string.IsNullOrEmpty(photoPath))
                return;
            // The id is the class name plus the current time down to milliseconds, so each new
            // request replaces the id that ImageView will accept.
            m_MsgId = "UCInOutImage_" + StaticHelper.getCurTime().ToString("yyyyMMddHHmmssfff");
            AllWebSocketFunctions.getPhotoData_JSon(photoPath, m_MsgId);
        }

        /// <summary>
        /// 平台返回的入场照片
        /// </summary>
        public void ImageView(string msgId, string imageBase64, string msg)
        {
            try
            {
                // A blank m_MsgId accepts any reply; otherwise only the reply carrying the latest
                // id is shown.
                if (!string.IsNullOrEmpty(m_MsgId) && !m_MsgId.Equals(msgId))
                    return;
                picIn.Image = ToImage(imageBase64);
                // The caption shows the platform message only when no image was decoded and a
                // message was given; a decoded image restores the normal caption.
                lblIn.Text = picIn.Image == null && !string.IsNullOrEmpty(msg) ? msg : StaticHelper.GetText("inPart");
            }
            catch (Exception ex)
            {
                NoteOperation.WriteNote("异常", "问题说明：" + ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, NoteOperation.LineNum);
                AllWebSocketFunctions.ExceNoteUpLoad_JSon(new ExceptionNoteVO("问题说明:" + MethodBase.GetCurrentMethod().DeclaringType.Name + ex.Message), MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        public void ClearImage()
        {
            // With m_MsgId blank, ImageView shows the next photo reply it receives.
            m_MsgId = "";
            picIn.Image = null;
            picOut.Image = null;
            lblIn.Text = StaticHelper.GetText("inPart");
        }
    }
}
