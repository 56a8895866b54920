/*
 * Converts a collection of T to and from a JSON object keyed by each item's runtime type name, so
 * the JSON does not have to carry $type. Writing groups the items by type name: a single item
 * becomes the property value, and several become an array. Reading walks each property, and Append
 * builds a $type from the property name and injects it before deserializing each object as T. When
 * the serializer uses TypeNameHandling.All, both directions defer to ordinary serialization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Cynebex.Data
{
    /// <summary>
    /// 实现支持不带$type的Collection反序列化
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class CollectionJsonConverter<T> : JsonConverter
        where T : class
    {
        /// <summary>
        /// Composite format "Namespace.{0}, Module" where {0} takes the JSON property name; e.g. T
        /// in namespace A.B with module A.B.dll gives "A.B.{0}, A.B", and property Foo gives
        /// "A.B.Foo, A.B".
        /// </summary>
        private readonly string _typeFormat;

        public CollectionJsonConverter()
        {
            var type = typeof(T);
            string typeFormat = type.Namespace + ".{0}, ";
            // The module name is cut at its last dot; without any dot only the namespace part is
            // kept.
            int index = type.Module.Name.LastIndexOf('.');
            if (index != -1)
            {
                typeFormat += type.Module.Name.Substring(0, index);
            }
            _typeFormat = typeFormat;
        }

        public override bool CanConvert(Type objectType)
        {
            return true;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (serializer.TypeNameHandling == TypeNameHandling.All)
            {
                return serializer.Deserialize(reader);
            }
            // objectType needs a public parameterless constructor; if the instance is not an
            // ICollection<T>, collections is null.
            var collections = Activator.CreateInstance(objectType) as ICollection<T>;

            // The input must be a JSON object; each property name is a type name, and its value is
            // one object or an array of objects; other values and non-object array items are
            // skipped.
            foreach (var prop in ((JObject)serializer.Deserialize(reader)).Properties())
            {
                var o = prop.Value as JObject;
                if (o != null)
                {
                    Append(collections, prop.Name, o);
                    continue;
                }

                var array = prop.Value as JArray;
                if (array != null)
                {
                    foreach (var item in array)
                    {
                        o = item as JObject;
                        if (o != null)
                        {
                            Append(collections, prop.Name, o);
                        }
                    }
                }
            }
            return collections;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (serializer.TypeNameHandling == TypeNameHandling.All)
            {
                serializer.Serialize(writer, value);
                return;
            }
            var collections = value as ICollection<T>;
            if (collections != null)
            {
                writer.WriteStartObject();
                // Groups by short runtime type name, which is the same key Append later formats
                // into $type when reading back.
                foreach (var group in collections.GroupBy(i => i.GetType().Name))
                {
                    writer.WritePropertyName(group.Key);
                    // A single item is written as a plain object rather than a one-element array;
                    // ReadJson accepts both forms.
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

        /// <summary>
        /// Auto reads $type where it is present, so the injected $type selects the concrete
        /// subclass of T.
        /// </summary>
        private static readonly JsonSerializerSettings _settings =
            new JsonSerializerSettings()
            {
                TypeNameHandling = TypeNameHandling.Auto,
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore
            };

        private void Append(ICollection<T> collections, string propertyName, JObject o)
        {
            JToken token;
            if (!o.TryGetValue("$type", out token))
            {
                // Json.NET reads $type as a leading metadata property, so it is inserted before
                // the first existing property; an empty object gets no $type.
                o.First?.AddBeforeSelf(new JProperty("$type", string.Format(_typeFormat, propertyName)));
            }
            // Round-trips through a string so the private settings apply rather than the caller's
            // serializer; a result that is not a T is dropped.
            var stat = JsonConvert.DeserializeObject(o.ToString(), typeof(T), _settings) as T;
            if (stat != null)
            {
                collections.Add(stat);
            }
        }
    }
}
