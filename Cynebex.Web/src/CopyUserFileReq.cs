namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    /// <summary>
    /// CopyUserFileReq
    /// </summary>
    public class CopyUserFileReq
    {
        /// <summary>
        /// Initializes a new instance of the CopyUserFileReq class.
        /// </summary>
        public CopyUserFileReq()
        {
        }

        /// <summary>
        /// Initializes a new instance of the CopyUserFileReq class.
        /// </summary>
        public CopyUserFileReq(string fileId, string parentId = default(string))
        {
            // The file ID is required by Validate; the parent may stay null.
            FileId = fileId;
            ParentId = parentId;
        }

        [JsonProperty(PropertyName = "fileId")]
        public string FileId { get; set; }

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
            // Only a null file ID is rejected; an empty string passes.
            if (FileId == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "FileId");
            }
        }
    }
}
