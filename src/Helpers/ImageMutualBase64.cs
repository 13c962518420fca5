using System;
using System.Drawing;
using System.IO;

namespace FilesHelper
{
    /// <summary>
    /// 图片与 Base64 字符串互转
    /// </summary>
    public class ImageMutualBase64
    {
        /// <summary>
        /// Base64 字符串转图片
        /// </summary>
        public static Bitmap Base64StringToImage(string strBase64)
        {
            byte[] arr = Convert.FromBase64String(strBase64);
            using (MemoryStream ms = new MemoryStream(arr))
            using (Image img = Image.FromStream(ms))
            {
                // 复制一份，使返回的图片不再依赖已关闭的流
                return new Bitmap(img);
            }
        }
    }
}
