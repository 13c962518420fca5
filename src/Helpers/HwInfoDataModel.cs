namespace CyriNex
{
    /// <summary>
    /// 摄像机硬件信息（VzLPRClient_GetHwInfoData 返回的 JSON）：只取 body.ext_info.product_type
    /// </summary>
    public class HwInfoDataModel
    {
        public HwInfoBody body;

        /// <summary>
        /// body 节点
        /// </summary>
        public class HwInfoBody
        {
            public HwInfoExtInfo ext_info;
        }

        /// <summary>
        /// ext_info 节点
        /// </summary>
        public class HwInfoExtInfo
        {
            /// <summary>
            /// 产品型号，含 "C3" 的机型车牌需要解密
            /// </summary>
            public string product_type;
        }
    }
}
