using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Microsoft.Rest;
using Microsoft.Rest.Serialization;

namespace Cynebex.Web.Models
{
    /// <summary>
    /// save group score to server
    /// </summary>
    public class SaveGroupScoreReq
    {
        /// <summary>
        /// Initializes a new instance of the SaveGroupScoreReq class.
        /// </summary>
        public SaveGroupScoreReq() { }

        /// <summary>
        /// Initializes a new instance of the SaveGroupScoreReq class.
        /// </summary>
        public SaveGroupScoreReq(IList<GroupScoreReq> groupScoreReqList = default(IList<GroupScoreReq>), string recordId = default(string))
        {
            // The list is stored by reference as passed, and neither member is checked, so a null
            // list or a null recordId is serialized as given.
            GroupScoreReqList = groupScoreReqList;
            RecordId = recordId;
        }

        /// <summary>
        /// Gets or sets the groupScoreReqList
        /// </summary>
        [JsonProperty(PropertyName = "groupScoreReqList")]
        public IList<GroupScoreReq> GroupScoreReqList { get; set; }

        /// <summary>
        /// Gets or sets the recordId
        /// </summary>
        [JsonProperty(PropertyName = "recordId")]
        public string RecordId { get; set; }

    }
}
