/*
 * Carries one member record between JSON and C#: each public property is bound by JsonProperty to
 * a camelCase key, and both constructors fill the properties before calling CustomInit, so a
 * hand-written partial part can adjust defaults after assignment.
 */
namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;
    using System.Collections;
    using System.Collections.Generic;

    public  partial class MemberInfoVo
    {
        /// <summary>
        /// Initializes a new instance of the MemberInfoVo class.
        /// </summary>
        public MemberInfoVo()
        {
            // With this constructor every property stays null unless CustomInit sets it, which
            // matches what a JSON body lacking those keys leaves behind.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the MemberInfoVo class.
        /// </summary>
        public MemberInfoVo(long? dataSize = default(long?), string memberName = default(string), int? memberType = default(int?), System.Collections.Generic.IList<PermissionVo> permissionList = default(System.Collections.Generic.IList<PermissionVo>), int? recycleRetentionDays = default(int?), int? resourcePermission = default(int?), string resourcePermissionDesc = default(string))
        {
            DataSize = dataSize;
            MemberName = memberName;
            MemberType = memberType;
            // The caller's list is stored by reference, not copied, so later edits to it show up
            // in this object.
            PermissionList = permissionList;
            RecycleRetentionDays = recycleRetentionDays;
            ResourcePermission = resourcePermission;
            ResourcePermissionDesc = resourcePermissionDesc;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// A long rather than an int, so sizes above 2,147,483,647 fit without overflow.
        /// </summary>
        [JsonProperty(PropertyName = "dataSize")]
        public long? DataSize { get; set; }

        [JsonProperty(PropertyName = "memberName")]
        public string MemberName { get; set; }

        [JsonProperty(PropertyName = "memberType")]
        public int? MemberType { get; set; }

        [JsonProperty(PropertyName = "permissionList")]
        public System.Collections.Generic.IList<PermissionVo> PermissionList { get; set; }

        [JsonProperty(PropertyName = "recycleRetentionDays")]
        public int? RecycleRetentionDays { get; set; }

        /// <summary>
        /// Nothing here keeps ResourcePermission and ResourcePermissionDesc in step; each is set on
        /// its own.
        /// </summary>
        [JsonProperty(PropertyName = "resourcePermission")]
        public int? ResourcePermission { get; set; }

        [JsonProperty(PropertyName = "resourcePermissionDesc")]
        public string ResourcePermissionDesc { get; set; }

    }
}
