/*
 * Thin static wrappers over Newtonsoft.Json's JsonConvert with default settings, turning any
 * object into JSON text and JSON text back into a reference type.
 */
using Newtonsoft.Json;

namespace Ralnebex.GroupDiscussion.Common
{
    /// <summary>
    /// JSON转换
    /// </summary>
    public static class ConvertJson
    {
        public static string SerializeObject(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        public static T DeserializeJsonToObject<T>(string json) where T : class
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
