/*
 * Holds one node of a tree of animation categories. Each node carries its own animation list plus
 * child nodes of the same type in SonList, so the hierarchy can nest to any depth. Every
 * constructor argument is optional and no validation method exists, so any field may be null.
 */
namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// AnimationTypeVo
    /// </summary>
    public class AnimationTypeVo
    {
        /// <summary>
        /// Initializes a new instance of the AnimationTypeVo class.
        /// </summary>
        public AnimationTypeVo()
        {
        }

        /// <summary>
        /// Initializes a new instance of the AnimationTypeVo class.
        /// </summary>
        public AnimationTypeVo(IList<AnimationVo> animationList = default(IList<AnimationVo>), string coverImg = default(string), string id = default(string), string name = default(string), IList<AnimationTypeVo> sonList = default(IList<AnimationTypeVo>))
        {
            AnimationList = animationList;
            CoverImg = coverImg;
            Id = id;
            Name = name;
            SonList = sonList;
        }

        [JsonProperty(PropertyName = "animationList")]
        public IList<AnimationVo> AnimationList { get; set; }

        [JsonProperty(PropertyName = "coverImg")]
        public string CoverImg { get; set; }

        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// This list is recursive: a leaf node has SonList null or empty, and any code that walks
        /// the tree has to handle both cases.
        /// </summary>
        [JsonProperty(PropertyName = "sonList")]
        public IList<AnimationTypeVo> SonList { get; set; }

    }
}
