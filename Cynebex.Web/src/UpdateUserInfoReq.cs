using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Microsoft.Rest;
using Microsoft.Rest.Serialization;

namespace Cynebex.Web.Models
{
    /// <summary>
    /// 修改用户基本信息
    /// </summary>
    public class UpdateUserInfoReq
    {
        /// <summary>
        /// Initializes a new instance of the UpdateUserInfoReq class.
        /// </summary>
        public UpdateUserInfoReq() { }

        /// <summary>
        /// Initializes a new instance of the UpdateUserInfoReq class.
        /// </summary>
        public UpdateUserInfoReq(string name, string gradeName = default(string), string headImg = default(string), string schoolName = default(string), int? sex = default(int?), string subjectName = default(string))
        {
            // Name is the only required value; the other profile fields may be null.
            GradeName = gradeName;
            HeadImg = headImg;
            Name = name;
            SchoolName = schoolName;
            // Sex follows its own comment: null unknown, 0 female, 1 male; other numbers are not
            // rejected here.
            Sex = sex;
            SubjectName = subjectName;
        }

        /// <summary>
        /// 年级
        /// </summary>
        [JsonProperty(PropertyName = "gradeName")]
        public string GradeName { get; set; }

        /// <summary>
        /// 头像URL
        /// </summary>
        [JsonProperty(PropertyName = "headImg")]
        public string HeadImg { get; set; }

        /// <summary>
        /// 用户名
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 学校名称
        /// </summary>
        [JsonProperty(PropertyName = "schoolName")]
        public string SchoolName { get; set; }

        /// <summary>
        /// 值：null为未知，0为女，1为男
        /// </summary>
        [JsonProperty(PropertyName = "sex")]
        public int? Sex { get; set; }

        /// <summary>
        /// 科目
        /// </summary>
        [JsonProperty(PropertyName = "subjectName")]
        public string SubjectName { get; set; }

        /// <summary>
        /// Validate the object.
        /// </summary>
        /// <exception cref="ValidationException">
        /// Thrown if validation fails
        /// </exception>
        public virtual void Validate()
        {
            // Only a null Name throws; an empty name passes.
            if (Name == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "Name");
            }
        }
    }
}
