using System.Collections.Generic;
using Newtonsoft.Json;

namespace FilesHelper
{
    /// <summary>
    /// JSON 序列化与反序列化（Newtonsoft.Json）
    /// </summary>
    public class JsonHelper
    {
        /// <summary>
        /// 字符串不转成日期：类型为 object 的字段（如 BaseReceiveJSon.data）保持原文，
        /// 字符串字段收到的日期文字也不被改写格式
        /// </summary>
        private static readonly JsonSerializerSettings m_ReadSettings = new JsonSerializerSettings
        {
            DateParseHandling = DateParseHandling.None
        };

        /// <summary>
        /// 对象序列化为 JSON 字符串
        /// </summary>
        public static string SerializeObject(object o)
        {
            return JsonConvert.SerializeObject(o);
        }

        /// <summary>
        /// JSON 字符串反序列化为对象
        /// </summary>
        public static T DeserializeJsonToObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, m_ReadSettings);
        }

        /// <summary>
        /// JSON 数组反序列化为集合
        /// </summary>
        public static List<T> DeserializeJsonToList<T>(string json)
        {
            return JsonConvert.DeserializeObject<List<T>>(json, m_ReadSettings);
        }
    }
}
