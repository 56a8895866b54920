namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// DictionaryExamplesRsp
    /// </summary>
    public class DictionaryExamplesRsp
    {
        /// <summary>
        /// Initializes a new instance of the DictionaryExamplesRsp class.
        /// </summary>
        public DictionaryExamplesRsp()
        {
        }

        /// <summary>
        /// Initializes a new instance of the DictionaryExamplesRsp class.
        /// </summary>
        public DictionaryExamplesRsp(IList<DictionaryExamplesVo> list = default(IList<DictionaryExamplesVo>))
        {
            // Null when the response has no list; callers must check before iterating.
            List = list;
        }

        [JsonProperty(PropertyName = "list")]
        public IList<DictionaryExamplesVo> List { get; set; }

    }
}
