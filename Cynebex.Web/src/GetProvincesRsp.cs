namespace Cynebex.Web.Models
{
    using Newtonsoft.Json;
    using System.Collections;
    using System.Collections.Generic;

    public partial class GetProvincesRsp
    {
        /// <summary>
        /// Initializes a new instance of the GetProvincesRsp class.
        /// </summary>
        public GetProvincesRsp()
        {
            // ProvinceVoList stays null when the JSON field is absent.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the GetProvincesRsp class.
        /// </summary>
        public GetProvincesRsp(IList<ProvinceVo> provinceVoList = default(IList<ProvinceVo>))
        {
            ProvinceVoList = provinceVoList;
            // CustomInit runs after the assignment, so it can supply a default list.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Each element is a ProvinceVo; null means absent, and empty means no provinces.
        /// </summary>
        [JsonProperty(PropertyName = "provinceVoList")]
        public IList<ProvinceVo> ProvinceVoList { get; set; }

    }
}
