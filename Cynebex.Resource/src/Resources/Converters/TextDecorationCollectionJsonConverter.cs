/*
 * Serializes WPF text decorations for Json.NET as a single name string. Writing matches the value
 * against four shared TextDecorations collections, and reading maps the same names back to those
 * collections.
 */
using Newtonsoft.Json;
using System;
using System.Windows;

namespace Cynebex.Resource.Resources.Converters
{
    public class TextDecorationCollectionJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            // This returns true for any type, so which properties use the converter depends
            // entirely on where it is attached.
            return true;
        }
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var str = serializer.Deserialize<string>(reader);
            if (str == "Underline")
            {
                return TextDecorations.Underline;
            }
            else if (str == "Strikethrough")
            {
                return TextDecorations.Strikethrough;
            }
            else if (str == "OverLine")
            {
                return TextDecorations.OverLine;
            }
            else if (str == "Baseline")
            {
                return TextDecorations.Baseline;
            }
            // Names are case-sensitive. An empty string, any other name, or a JSON null read as a
            // string yields null.
            return null;
        }
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var text = value as TextDecorationCollection;
            if (text == null)
            {
                return;
            }
            // Here == compares references, so only the shared collections match. A separately
            // built collection with the same decoration writes an empty string, which reads back
            // as null.
            if (text == TextDecorations.Underline)
            {
                serializer.Serialize(writer, "Underline");
            }
            else if (text == TextDecorations.Strikethrough)
            {
                serializer.Serialize(writer, "Strikethrough");
            }
            else if (text == TextDecorations.OverLine)
            {
                serializer.Serialize(writer, "OverLine");
            }
            else if (text == TextDecorations.Baseline)
            {
                serializer.Serialize(writer, "Baseline");
            }
            else
            {
                serializer.Serialize(writer, string.Empty);
            }
        }

    }
}
