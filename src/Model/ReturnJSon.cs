namespace Model
{
    /// <summary>
    /// 平台应答（注册结果）
    /// </summary>
    public class ReturnJSon
    {
        /// <summary>
        /// 返回值
        /// </summary>
        public string ret = "";
        /// <summary>
        /// 返回信息
        /// </summary>
        public object data = null;
    }
}
