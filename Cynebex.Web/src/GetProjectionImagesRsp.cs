namespace Cynebex.Web.Models
{
    using Newtonsoft.Json;
    using System.Collections;
    using System.Collections.Generic;

    public partial class GetProjectionImagesRsp
    {
        /// <summary>
        /// Initializes a new instance of the GetProjectionImagesRsp class.
        /// </summary>
        public GetProjectionImagesRsp()
        {
            // Images and Names stay null when absent from the JSON.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the GetProjectionImagesRsp class.
        /// </summary>
        public GetProjectionImagesRsp(IList<string> images = default(IList<string>), IList<string> names = default(IList<string>))
        {
            Images = images;
            Names = names;
            // CustomInit runs after both lists are set.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Images and Names are separate lists; nothing here checks that their lengths match, so
        /// index pairing must be guarded by the caller.
        /// </summary>
        [JsonProperty(PropertyName = "images")]
        public IList<string> Images { get; set; }

        [JsonProperty(PropertyName = "names")]
        public IList<string> Names { get; set; }

    }
}
