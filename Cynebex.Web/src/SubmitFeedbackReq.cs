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
    /// 反馈
    /// </summary>
    public class SubmitFeedbackReq
    {
        /// <summary>
        /// Initializes a new instance of the SubmitFeedbackReq class.
        /// </summary>
        public SubmitFeedbackReq() { }

        /// <summary>
        /// Initializes a new instance of the SubmitFeedbackReq class.
        /// </summary>
        public SubmitFeedbackReq(int? clientType = default(int?), string clientVersion = default(string), string content = default(string), IList<string> feedbackImgList = default(IList<string>))
        {
            // Nothing here is required; all four values, including the image list, may be null and
            // are sent as given.
            ClientType = clientType;
            ClientVersion = clientVersion;
            Content = content;
            // The list is kept by reference, so changes made to it after construction show in the
            // serialized request.
            FeedbackImgList = feedbackImgList;
        }

        /// <summary>
        /// 客户端类型
        /// </summary>
        [JsonProperty(PropertyName = "clientType")]
        public int? ClientType { get; set; }

        /// <summary>
        /// 客户端版本号
        /// </summary>
        [JsonProperty(PropertyName = "clientVersion")]
        public string ClientVersion { get; set; }

        /// <summary>
        /// 反馈内容
        /// </summary>
        [JsonProperty(PropertyName = "content")]
        public string Content { get; set; }

        /// <summary>
        /// 反馈的图片的urlList
        /// </summary>
        [JsonProperty(PropertyName = "feedbackImgList")]
        public IList<string> FeedbackImgList { get; set; }

    }
}
