/*
 * Describes a preview item as a tree: each node holds its own preview files and, through Subsets,
 * child nodes of the same type, and the constructors assign the fields before CustomInit runs.
 */
namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;
    using System.Collections;
    using System.Collections.Generic;

    public  partial class PreviewVo
    {
        /// <summary>
        /// Initializes a new instance of the PreviewVo class.
        /// </summary>
        public PreviewVo()
        {
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the PreviewVo class.
        /// </summary>
        public PreviewVo(string fileType = default(string), long? itemId = default(long?), System.Collections.Generic.IList<PreviewFileVo> previewFiles = default(System.Collections.Generic.IList<PreviewFileVo>), System.Collections.Generic.IList<PreviewVo> subsets = default(System.Collections.Generic.IList<PreviewVo>), string title = default(string))
        {
            FileType = fileType;
            ItemId = itemId;
            PreviewFiles = previewFiles;
            // The child list is stored as passed, not copied, so a caller can build the tree
            // bottom-up and attach it here.
            Subsets = subsets;
            Title = title;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        [JsonProperty(PropertyName = "fileType")]
        public string FileType { get; set; }

        [JsonProperty(PropertyName = "itemId")]
        public long? ItemId { get; set; }

        /// <summary>
        /// May be null when the JSON has no previewFiles key, so check it before iterating.
        /// </summary>
        [JsonProperty(PropertyName = "previewFiles")]
        public System.Collections.Generic.IList<PreviewFileVo> PreviewFiles { get; set; }

        /// <summary>
        /// Null and empty both mean a leaf, and a walk must test for null first; for example, a
        /// root whose Subsets holds two nodes with null Subsets is two levels deep and has three
        /// nodes.
        /// </summary>
        [JsonProperty(PropertyName = "subsets")]
        public System.Collections.Generic.IList<PreviewVo> Subsets { get; set; }

        [JsonProperty(PropertyName = "title")]
        public string Title { get; set; }

    }
}
