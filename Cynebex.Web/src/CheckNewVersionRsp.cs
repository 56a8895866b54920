/*
 * Describes the result of a version check exchanged as JSON. Every field is nullable, so a key
 * missing from the payload leaves its property null instead of false or 0. No validation is done,
 * so readers need to test HasNew and the other fields for null before using them.
 */
namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    /// <summary>
    /// CheckNewVersionRsp
    /// </summary>
    public class CheckNewVersionRsp
    {
        /// <summary>
        /// Initializes a new instance of the CheckNewVersionRsp class.
        /// </summary>
        public CheckNewVersionRsp()
        {
        }

        /// <summary>
        /// Initializes a new instance of the CheckNewVersionRsp class.
        /// </summary>
        public CheckNewVersionRsp(long? fileSize = default(long?), bool? hasNew = default(bool?), string versionCode = default(string), string versionDescription = default(string), int? versionNumber = default(int?), string versionUrl = default(string))
        {
            FileSize = fileSize;
            HasNew = hasNew;
            VersionCode = versionCode;
            VersionDescription = versionDescription;
            VersionNumber = versionNumber;
            VersionUrl = versionUrl;
        }

        [JsonProperty(PropertyName = "fileSize")]
        public long? FileSize { get; set; }

        /// <summary>
        /// HasNew has three states: true, false, and null when the value was absent.
        /// </summary>
        [JsonProperty(PropertyName = "hasNew")]
        public bool? HasNew { get; set; }

        [JsonProperty(PropertyName = "versionCode")]
        public string VersionCode { get; set; }

        [JsonProperty(PropertyName = "versionDescription")]
        public string VersionDescription { get; set; }

        /// <summary>
        /// VersionNumber is numeric while VersionCode is text; the two are carried separately and
        /// nothing here relates them.
        /// </summary>
        [JsonProperty(PropertyName = "versionNumber")]
        public int? VersionNumber { get; set; }

        [JsonProperty(PropertyName = "versionUrl")]
        public string VersionUrl { get; set; }

    }
}
