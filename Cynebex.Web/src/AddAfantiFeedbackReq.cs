/*
 * Request body for submitting feedback: a text plus a list of image URLs, written to JSON under
 * the names "content" and "feedbackImgList".
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Cynebex.Web.Models
{
    /// <summary>
    /// 答疑反馈
    /// </summary>
    public class AddAfantiFeedbackReq
    {
        public AddAfantiFeedbackReq() { }

        /// <summary>
        /// Both arguments default to null, so any property the caller leaves out stays null,
        /// exactly as with the parameterless constructor.
        /// </summary>
        public AddAfantiFeedbackReq(string content = default(string), IList<string> feedbackImgList = default(IList<string>))
        {
            Content = content;
            FeedbackImgList = feedbackImgList;
        }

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
