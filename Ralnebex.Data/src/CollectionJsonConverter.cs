/*
 * Serializes a collection of T as a JSON object keyed by each item's runtime type name, and reads
 * it back by rebuilding a $type from that name. WriteJson groups the items by name, and ReadJson
 * walks the same shape, passing each object to Append, which inserts the rebuilt $type and
 * deserializes it as T. When the serializer uses TypeNameHandling.All, both directions fall back
 * to plain serialization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Ralnebex.Data
{
    /// <summary>
    /// 支持 Collection 类型的 Json 序列化
    /// </summary>
    public class CollectionJsonConverter<T> : JsonConverter
        where T : class
    {
        /// <summary>
        /// TypeNameHandling.Auto lets the $type that Append inserts choose the concrete subclass of
        /// T.
        /// </summary>
        private static readonly JsonSerializerSettings _settings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Auto,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore
        };

        private readonly string _typeFormat;

        public CollectionJsonConverter()
        {
            var type = typeof(T);
            // For a T in namespace A.B from module A.B.dll, the format is "A.B.{0}, A.B", so a
            // property named Circle becomes "A.B.Circle, A.B". A module name without a dot leaves
            // the assembly part empty.
            var ns = type.Namespace + ".{0}, ";
            var last = type.Module.Name.LastIndexOf('.');
            if (last != -1)
            {
                ns += type.Module.Name.Substring(0, last);
            }
            _typeFormat = ns;
        }

        public override bool CanConvert(Type objectType)
        {
            return true;
        }

        public override object ReadJson(
            JsonReader reader,
            Type objectType,
            object existingValue,
            JsonSerializer serializer)
        {
            if (serializer.TypeNameHandling == TypeNameHandling.All)
            {
                return serializer.Deserialize(reader);
            }
            // objectType needs a parameterless constructor and must implement ICollection<T>.
            var collections = Activator.CreateInstance(objectType) as ICollection<T>;
            var jObject = (JObject)serializer.Deserialize(reader);
            // Values that are neither objects nor arrays are skipped, and so are array elements
            // that are not objects.
            foreach (JProperty prop in jObject.Properties())
            {
                if (prop.Value is JObject po)
                {
                    Append(collections, prop.Name, po);
                }
                else if (prop.Value is JArray pa)
                {
                    foreach (var pai in pa)
                    {
                        if (pai is JObject fo)
                        {
                            Append(collections, prop.Name, fo);
                        }
                    }
                }
            }

            return collections;
        }

        public override void WriteJson(
            JsonWriter writer,
            object value,
            JsonSerializer serializer)
        {
            if (serializer.TypeNameHandling == TypeNameHandling.All)
            {
                serializer.Serialize(writer, value);
                return;
            }
            if (value is ICollection<T> collections)
            {
                writer.WriteStartObject();
                foreach (var group in collections.GroupBy(i => i.GetType().Name))
                {
                    writer.WritePropertyName(group.Key);
                    // A single item is written bare rather than as a one-element array. ReadJson
                    // accepts both forms.
                    if (group.Count() == 1)
                    {
                        serializer.Serialize(writer, group.First());
                        continue;
                    }
                    writer.WriteStartArray();
                    foreach (var item in group)
                    {
                        serializer.Serialize(writer, item);
                    }
                    writer.WriteEndArray();
                }
                writer.WriteEndObject();
            }
        }

        private void Append(ICollection<T> collections, string propertyName, JObject o)
        {
            // An existing $type is kept. Json.NET reads $type by default only when it is the first
            // property, hence AddBeforeSelf. An empty object gets no $type.
            if (!o.TryGetValue("$type", out var itv))
            {
                o.First?.AddBeforeSelf(new JProperty("$type", string.Format(_typeFormat, propertyName)));
            }
            var item = JsonConvert.DeserializeObject(o.ToString(), typeof(T), _settings) as T;
            // Objects that do not deserialize to a T are dropped without error.
            if (item != null)
            {
                collections.Add(item);
            }
        }
    }
}
