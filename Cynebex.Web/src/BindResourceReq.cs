namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    /// <summary>
    /// BindResourceReq
    /// </summary>
    public class BindResourceReq
    {
        /// <summary>
        /// Initializes a new instance of the BindResourceReq class.
        /// </summary>
        public BindResourceReq()
        {
        }

        /// <summary>
        /// Initializes a new instance of the BindResourceReq class.
        /// </summary>
        public BindResourceReq(string resourceName, int resourceType, string fileId = default(string), string parentId = default(string), string resourcePath = default(string))
        {
            // Resource type is a non-nullable integer and is always sent, as 0 if never set.
            FileId = fileId;
            ParentId = parentId;
            ResourceName = resourceName;
            ResourcePath = resourcePath;
            ResourceType = resourceType;
        }

        [JsonProperty(PropertyName = "fileId")]
        public string FileId { get; set; }

        [JsonProperty(PropertyName = "parentId")]
        public string ParentId { get; set; }

        [JsonProperty(PropertyName = "resourceName")]
        public string ResourceName { get; set; }

        [JsonProperty(PropertyName = "resourcePath")]
        public string ResourcePath { get; set; }

        [JsonProperty(PropertyName = "resourceType")]
        public int ResourceType { get; set; }

        /// <summary>
        /// Validate the object.
        /// </summary>
        /// <exception cref="ValidationException">
        /// Thrown if validation fails
        /// </exception>
        public virtual void Validate()
        {
            // Only the resource name is required; the file ID, parent and path may all be null.
            if (ResourceName == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "ResourceName");
            }
        }
    }
}
