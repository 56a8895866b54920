using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Microsoft.Rest;
using Microsoft.Rest.Serialization;

namespace Cynebex.Web.Models
{
    /// <summary>
    /// Reply data for starting a live lesson, carried inside ResultStartLiveRsp.Data; either
    /// address may be null if the server omits it.
    /// </summary>
    public class StartLiveRsp
    {
        /// <summary>
        /// Initializes a new instance of the StartLiveRsp class.
        /// </summary>
        public StartLiveRsp() { }

        /// <summary>
        /// Initializes a new instance of the StartLiveRsp class.
        /// </summary>
        public StartLiveRsp(string liveUrl = default(string), string rtmpPushUrl = default(string))
        {
            LiveUrl = liveUrl;
            RtmpPushUrl = rtmpPushUrl;
        }

        /// <summary>
        /// 直播播放地址
        /// </summary>
        [JsonProperty(PropertyName = "liveUrl")]
        public string LiveUrl { get; set; }

        /// <summary>
        /// 直播推送地址
        /// </summary>
        [JsonProperty(PropertyName = "rtmpPushUrl")]
        public string RtmpPushUrl { get; set; }

    }
}
