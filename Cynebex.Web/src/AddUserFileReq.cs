namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    /// <summary>
    /// AddUserFileReq
    /// </summary>
    public class AddUserFileReq
    {
        /// <summary>
        /// Initializes a new instance of the AddUserFileReq class.
        /// </summary>
        public AddUserFileReq()
        {
        }

        /// <summary>
        /// Initializes a new instance of the AddUserFileReq class.
        /// </summary>
        public AddUserFileReq(string fileName, long fileSize, int fileType, string fileMd5Value = default(string), string filePath = default(string), string parentId = default(string))
        {
            // File size and type are non-nullable, so they are always sent, as 0 if never set.
            FileMd5Value = fileMd5Value;
            FileName = fileName;
            FilePath = filePath;
            FileSize = fileSize;
            FileType = fileType;
            ParentId = parentId;
        }

        [JsonProperty(PropertyName = "fileMd5Value")]
        public string FileMd5Value { get; set; }

        [JsonProperty(PropertyName = "fileName")]
        public string FileName { get; set; }

        [JsonProperty(PropertyName = "filePath")]
        public string FilePath { get; set; }

        [JsonProperty(PropertyName = "fileSize")]
        public long FileSize { get; set; }

        [JsonProperty(PropertyName = "fileType")]
        public int FileType { get; set; }

        [JsonProperty(PropertyName = "parentId")]
        public string ParentId { get; set; }

        /// <summary>
        /// Validate the object.
        /// </summary>
        /// <exception cref="ValidationException">
        /// Thrown if validation fails
        /// </exception>
        public virtual void Validate()
        {
            // Only the name is checked; the size and type cannot be null, and a zero size is not
            // rejected.
            if (FileName == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "FileName");
            }
        }
    }
}
