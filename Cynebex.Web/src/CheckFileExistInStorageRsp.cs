namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    /// <summary>
    /// CheckFileExistInStorageRsp
    /// </summary>
    public class CheckFileExistInStorageRsp
    {
        /// <summary>
        /// Initializes a new instance of the CheckFileExistInStorageRsp class.
        /// </summary>
        public CheckFileExistInStorageRsp()
        {
        }

        /// <summary>
        /// Initializes a new instance of the CheckFileExistInStorageRsp class.
        /// </summary>
        public CheckFileExistInStorageRsp(bool? fileExist = default(bool?), string filePath = default(string), long? fileSize = default(long?))
        {
            // All three fields are nullable, so a missing existence flag reads as null, not false.
            FileExist = fileExist;
            FilePath = filePath;
            FileSize = fileSize;
        }

        [JsonProperty(PropertyName = "fileExist")]
        public bool? FileExist { get; set; }

        [JsonProperty(PropertyName = "filePath")]
        public string FilePath { get; set; }

        [JsonProperty(PropertyName = "fileSize")]
        public long? FileSize { get; set; }

    }
}
