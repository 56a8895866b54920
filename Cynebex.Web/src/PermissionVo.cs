namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    public  partial class PermissionVo
    {
        /// <summary>
        /// Initializes a new instance of the PermissionVo class.
        /// </summary>
        public PermissionVo()
        {
            // Builds an empty instance with both fields null.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the PermissionVo class.
        /// </summary>
        public PermissionVo(string permissionName = default(string), int? permissionType = default(int?))
        {
            // PermissionType is a nullable int code, and PermissionName is carried beside it.
            PermissionName = permissionName;
            PermissionType = permissionType;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        [JsonProperty(PropertyName = "permissionName")]
        public string PermissionName { get; set; }

        [JsonProperty(PropertyName = "permissionType")]
        public int? PermissionType { get; set; }

    }
}
