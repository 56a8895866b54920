namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    public  partial class RecoveryUserRecycleFileReq
    {
        /// <summary>
        /// Initializes a new instance of the RecoveryUserRecycleFileReq class.
        /// </summary>
        public RecoveryUserRecycleFileReq()
        {
            // The parameterless form leaves RecycleId null, so Validate throws until it is set.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the RecoveryUserRecycleFileReq class.
        /// </summary>
        public RecoveryUserRecycleFileReq(string recycleId, bool? cover = default(bool?))
        {
            // Cover is optional; null leaves the field unset instead of sending false.
            Cover = cover;
            RecycleId = recycleId;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        [JsonProperty(PropertyName = "cover")]
        public bool? Cover { get; set; }

        [JsonProperty(PropertyName = "recycleId")]
        public string RecycleId { get; set; }

        /// <summary>
        /// Validate the object.
        /// </summary>
        /// <exception cref="Microsoft.Rest.ValidationException">
        /// Thrown if validation fails
        /// </exception>
        public virtual void Validate()
        {
            // Only null is rejected; an empty id string passes.
            if (RecycleId == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "RecycleId");
            }
        }
    }
}
