namespace Cynebex.Web.Models
{
    using Newtonsoft.Json;
    using System.Collections;
    using System.Collections.Generic;

    public partial class GetShareFileInfoRsp
    {
        /// <summary>
        /// Initializes a new instance of the GetShareFileInfoRsp class.
        /// </summary>
        public GetShareFileInfoRsp()
        {
            // Every field stays null until read from the JSON.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the GetShareFileInfoRsp class.
        /// </summary>
        public GetShareFileInfoRsp(System.DateTime? expireTime = default(System.DateTime?), bool? needPwd = default(bool?), int? origin = default(int?), IList<UserFileVo> userFileList = default(IList<UserFileVo>), IList<UserResourceVo> userResourceList = default(IList<UserResourceVo>))
        {
            ExpireTime = expireTime;
            NeedPwd = needPwd;
            Origin = origin;
            UserFileList = userFileList;
            UserResourceList = userResourceList;
            // CustomInit runs after every value is set.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// A null value means the field was absent; the DateTime is read by Json.NET, which
        /// interprets its format and time zone.
        /// </summary>
        [JsonProperty(PropertyName = "expireTime")]
        public System.DateTime? ExpireTime { get; set; }

        /// <summary>
        /// NeedPwd is a bool?, so null is a third state, separate from false.
        /// </summary>
        [JsonProperty(PropertyName = "needPwd")]
        public bool? NeedPwd { get; set; }

        /// <summary>
        /// Origin is a raw int with no mapping here.
        /// </summary>
        [JsonProperty(PropertyName = "origin")]
        public int? Origin { get; set; }

        /// <summary>
        /// UserFileList and UserResourceList are separate lists; either one, or both, may be null
        /// or empty.
        /// </summary>
        [JsonProperty(PropertyName = "userFileList")]
        public IList<UserFileVo> UserFileList { get; set; }

        [JsonProperty(PropertyName = "userResourceList")]
        public IList<UserResourceVo> UserResourceList { get; set; }

    }
}
