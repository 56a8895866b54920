/*
 * Carries one example entry as six strings: a source term with the text before and after it, and a
 * target term with its own prefix and suffix. Each property maps one-to-one onto a camelCase JSON
 * key. Every part is optional and may be null.
 */
namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    /// <summary>
    /// DictionaryExamplesVo
    /// </summary>
    public class DictionaryExamplesVo
    {
        /// <summary>
        /// Initializes a new instance of the DictionaryExamplesVo class.
        /// </summary>
        public DictionaryExamplesVo()
        {
        }

        /// <summary>
        /// Initializes a new instance of the DictionaryExamplesVo class.
        /// </summary>
        public DictionaryExamplesVo(string sourcePrefix = default(string), string sourceSuffix = default(string), string sourceTerm = default(string), string targetPrefix = default(string), string targetSuffix = default(string), string targetTerm = default(string))
        {
            // Every constructor parameter is optional, so new DictionaryExamplesVo(sourceTerm:
            // "x") leaves the other five strings null.
            SourcePrefix = sourcePrefix;
            SourceSuffix = sourceSuffix;
            SourceTerm = sourceTerm;
            TargetPrefix = targetPrefix;
            TargetSuffix = targetSuffix;
            TargetTerm = targetTerm;
        }

        [JsonProperty(PropertyName = "sourcePrefix")]
        public string SourcePrefix { get; set; }

        [JsonProperty(PropertyName = "sourceSuffix")]
        public string SourceSuffix { get; set; }

        [JsonProperty(PropertyName = "sourceTerm")]
        public string SourceTerm { get; set; }

        [JsonProperty(PropertyName = "targetPrefix")]
        public string TargetPrefix { get; set; }

        [JsonProperty(PropertyName = "targetSuffix")]
        public string TargetSuffix { get; set; }

        [JsonProperty(PropertyName = "targetTerm")]
        public string TargetTerm { get; set; }

    }
}
