/*
 * Serializable data shapes: a device IP with its firmware, SDK and algorithm version strings, and
 * a message holding an integer type and an untyped data payload.
 */
using System;

namespace CyriNex
{
    #region 上传设备版本信息
    [Serializable]
    public class DevVerInfoJSon
    {
        public string deviceIp = "";
        public DevVerinfo devVerinfo = new DevVerinfo();
    }
    [Serializable]
    public class DevVerinfo
    {
        public string Firm_Ver;
        public string SDK_Ver;
        public string Algorithm_Ver;
    }
    #endregion

    #region 通讯数据格式
    [Serializable]
    public class OffLineDataJSon
    {
        public int type;
        public Object data;
    }
    #endregion
}
