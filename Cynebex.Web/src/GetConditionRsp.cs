namespace Cynebex.Web.Models
{
    using Newtonsoft.Json;

    public partial class GetConditionRsp
    {
        /// <summary>
        /// Initializes a new instance of the GetConditionRsp class.
        /// </summary>
        public GetConditionRsp()
        {
            // ConditionVo stays null when the JSON field is absent.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the GetConditionRsp class.
        /// </summary>
        public GetConditionRsp(ConditionVo conditionVo = default(ConditionVo))
        {
            ConditionVo = conditionVo;
            // CustomInit runs after the assignment, so it can supply a default object.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// A null value means the field was absent; callers must check for null before reading
        /// nested values.
        /// </summary>
        [JsonProperty(PropertyName = "conditionVo")]
        public ConditionVo ConditionVo { get; set; }

    }
}
