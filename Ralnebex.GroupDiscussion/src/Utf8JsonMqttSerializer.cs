/*
 * Converts event objects to UTF-8 JSON with embedded type names for MQTT payloads, and back again.
 * Deserialize resolves the CLR type from the payload's "$type" property and can reject types that
 * a caller-supplied predicate does not accept.
 */
using System;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Ralnebex.GroupDiscussion
{
    public class Utf8JsonMqttSerializer : IMqttSerializer
    {
        private static readonly JsonSerializerSettings settings;

        private readonly Func<Type, bool> _isAcceptedType;

        /// <param name="isAcceptedType">反序列化时允许的事件类型，为空时不限制</param>
        public Utf8JsonMqttSerializer(Func<Type, bool> isAcceptedType = null)
        {
            _isAcceptedType = isAcceptedType;
        }

        static Utf8JsonMqttSerializer()
        {
            // TypeNameHandling.All writes a "$type" entry on the root object, which Deserialize
            // depends on; properties with null values are omitted.
            settings = new JsonSerializerSettings()
            {
                NullValueHandling = NullValueHandling.Ignore,
                TypeNameHandling = TypeNameHandling.All
            };
        }

        /// <summary>
        /// 序列化
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public byte[] Serialize(object obj)
        {
            var json = JsonConvert.SerializeObject(obj, settings);
            return Encoding.UTF8.GetBytes(json);
        }

        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="value"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public object Deserialize(byte[] value, out Type type)
        {
            var json = Encoding.UTF8.GetString(value);
            // A payload holding the JSON literal null gives a null root, so the method returns
            // null with no type.
            JObject root = JsonConvert.DeserializeObject<JObject>(json);
            if (root == null)
            {
                type = null;
                return null;
            }
            string typeName = (string)root["$type"];
            // Type.GetType needs an assembly-qualified name like the one Serialize writes; an
            // unknown name gives null, and the payload is dropped.
            type = string.IsNullOrEmpty(typeName) ? null : Type.GetType(typeName);
            if (type == null || (_isAcceptedType != null && !_isAcceptedType(type)))
            {
                type = null;
                return null;
            }
            // The object is built from the already parsed tree using the resolved type.
            return root.ToObject(type);
        }
    }
}
