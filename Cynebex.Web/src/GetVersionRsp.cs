namespace Cynebex.Web.Models
{
    using Newtonsoft.Json;
    using System.Collections;
    using System.Collections.Generic;

    public partial class GetVersionRsp
    {
        /// <summary>
        /// Initializes a new instance of the GetVersionRsp class.
        /// </summary>
        public GetVersionRsp()
        {
            // Versions stays null when the JSON field is absent.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the GetVersionRsp class.
        /// </summary>
        public GetVersionRsp(IList<CnjyVersionVo> versions = default(IList<CnjyVersionVo>))
        {
            Versions = versions;
            // CustomInit runs after the assignment, so it can replace a null list.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Each element is a CnjyVersionVo; null means absent, and empty means no versions.
        /// </summary>
        [JsonProperty(PropertyName = "versions")]
        public IList<CnjyVersionVo> Versions { get; set; }

    }
}
