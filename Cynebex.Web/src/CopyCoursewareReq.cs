namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    /// <summary>
    /// CopyCoursewareReq
    /// </summary>
    public class CopyCoursewareReq
    {
        /// <summary>
        /// Initializes a new instance of the CopyCoursewareReq class.
        /// </summary>
        public CopyCoursewareReq()
        {
        }

        /// <summary>
        /// Initializes a new instance of the CopyCoursewareReq class.
        /// </summary>
        public CopyCoursewareReq(string id, string parentId = default(string))
        {
            // The ID is required by Validate; the parent may stay null.
            Id = id;
            ParentId = parentId;
        }

        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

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
            // Only a null ID is rejected; an empty string passes.
            if (Id == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "Id");
            }
        }
    }
}
