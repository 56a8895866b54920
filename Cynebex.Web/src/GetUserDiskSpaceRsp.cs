namespace Cynebex.Web.Models
{
    using Newtonsoft.Json;

    public partial class GetUserDiskSpaceRsp
    {
        /// <summary>
        /// Initializes a new instance of the GetUserDiskSpaceRsp class.
        /// </summary>
        public GetUserDiskSpaceRsp()
        {
            // TotalSize and UsedSize stay null when absent from the JSON.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the GetUserDiskSpaceRsp class.
        /// </summary>
        public GetUserDiskSpaceRsp(long? totalSize = default(long?), long? usedSize = default(long?))
        {
            TotalSize = totalSize;
            UsedSize = usedSize;
            // CustomInit runs after both values are set.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// These are long values so sizes beyond the int range fit; for example, 10 GB is
        /// 10737418240 bytes if the unit is bytes.
        /// </summary>
        [JsonProperty(PropertyName = "totalSize")]
        public long? TotalSize { get; set; }

        /// <summary>
        /// UsedSize is not checked against TotalSize; nothing here prevents UsedSize from exceeding
        /// TotalSize.
        /// </summary>
        [JsonProperty(PropertyName = "usedSize")]
        public long? UsedSize { get; set; }

    }
}
