namespace CyriNex
{
    /// <summary>
    /// 多语言文字（转到 StaticHelper.GetText）
    /// </summary>
    public class LangeHelper
    {
        /// <summary>
        /// 按当前语言取文字
        /// </summary>
        public static string GetText(string key)
        {
            return StaticHelper.GetText(key);
        }
    }
}
