namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    public partial class GetUserShareWithPwdReq
    {
        /// <summary>
        /// Initializes a new instance of the GetUserShareWithPwdReq class.
        /// </summary>
        public GetUserShareWithPwdReq()
        {
            // Used by Json.NET; ShareId can be null here, which only Validate catches.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the GetUserShareWithPwdReq class.
        /// </summary>
        public GetUserShareWithPwdReq(string shareId, string parentId = default(string), string pwd = default(string))
        {
            // The shareId argument is stored without any check; a null value is caught only when
            // Validate is called.
            ParentId = parentId;
            Pwd = pwd;
            ShareId = shareId;
            // CustomInit runs after the assignments and before any validation.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// ParentId is optional and may stay null.
        /// </summary>
        [JsonProperty(PropertyName = "parentId")]
        public string ParentId { get; set; }

        /// <summary>
        /// Pwd is optional and may stay null; it is not validated.
        /// </summary>
        [JsonProperty(PropertyName = "pwd")]
        public string Pwd { get; set; }

        [JsonProperty(PropertyName = "shareId")]
        public string ShareId { get; set; }

        /// <summary>
        /// Validate the object.
        /// </summary>
        /// <exception cref="ValidationException">
        /// Thrown if validation fails
        /// </exception>
        public virtual void Validate()
        {
            // Only a null ShareId fails; an empty string passes, and ParentId and Pwd are never
            // checked.
            if (ShareId == null)
            {
                // This throws the Microsoft.Rest ValidationException with the CannotBeNull rule
                // and the name "ShareId".
                throw new ValidationException(ValidationRules.CannotBeNull, "ShareId");
            }
        }
    }
}
