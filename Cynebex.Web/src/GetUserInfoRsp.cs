/*
 * Carries one user's profile as returned in a JSON response and maps each camelCase key to a
 * nullable property through Json.NET. Two nested objects hold linked DingTalk and WeChat account
 * data and are deserialized recursively into their own types. Both constructors end in CustomInit,
 * which runs after any values are assigned.
 */
namespace Cynebex.Web.Models
{
    using Newtonsoft.Json;

    public partial class GetUserInfoRsp
    {
        /// <summary>
        /// Initializes a new instance of the GetUserInfoRsp class.
        /// </summary>
        public GetUserInfoRsp()
        {
            // Json.NET uses this constructor and then sets properties, so CustomInit sees only
            // defaults at that point.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the GetUserInfoRsp class.
        /// </summary>
        public GetUserInfoRsp(string account = default(string), DingtalkUserDto dingtalkUser = default(DingtalkUserDto), System.DateTime? expireTime = default(System.DateTime?), string gradeName = default(string), string headImg = default(string), bool? member = default(bool?), string name = default(string), string phone = default(string), string schoolName = default(string), int? sex = default(int?), string subjectName = default(string), string userId = default(string), WechatUserVo wechatUser = default(WechatUserVo))
        {
            // All arguments are optional and null by default; the DingtalkUser and WechatUser
            // objects are stored by reference, not copied.
            Account = account;
            DingtalkUser = dingtalkUser;
            ExpireTime = expireTime;
            GradeName = gradeName;
            HeadImg = headImg;
            Member = member;
            Name = name;
            Phone = phone;
            SchoolName = schoolName;
            Sex = sex;
            SubjectName = subjectName;
            UserId = userId;
            WechatUser = wechatUser;
            // CustomInit has no effect unless another part of this partial class supplies its
            // body.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        [JsonProperty(PropertyName = "account")]
        public string Account { get; set; }

        [JsonProperty(PropertyName = "dingtalkUser")]
        public DingtalkUserDto DingtalkUser { get; set; }

        /// <summary>
        /// Json.NET converts the JSON value into a DateTime; a missing or null key leaves this
        /// null.
        /// </summary>
        [JsonProperty(PropertyName = "expireTime")]
        public System.DateTime? ExpireTime { get; set; }

        [JsonProperty(PropertyName = "gradeName")]
        public string GradeName { get; set; }

        [JsonProperty(PropertyName = "headImg")]
        public string HeadImg { get; set; }

        /// <summary>
        /// Being a nullable bool, this can be true, false or null, and null means the key was
        /// absent, which is not the same as false.
        /// </summary>
        [JsonProperty(PropertyName = "member")]
        public bool? Member { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "phone")]
        public string Phone { get; set; }

        [JsonProperty(PropertyName = "schoolName")]
        public string SchoolName { get; set; }

        [JsonProperty(PropertyName = "sex")]
        public int? Sex { get; set; }

        [JsonProperty(PropertyName = "subjectName")]
        public string SubjectName { get; set; }

        [JsonProperty(PropertyName = "userId")]
        public string UserId { get; set; }

        /// <summary>
        /// Stays null when the response has no wechatUser key, so read it with a null check.
        /// </summary>
        [JsonProperty(PropertyName = "wechatUser")]
        public WechatUserVo WechatUser { get; set; }

    }
}
