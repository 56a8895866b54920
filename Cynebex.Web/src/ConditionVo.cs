/*
 * Groups four lists of id-and-name items under the JSON keys degree, source, type and year, and
 * all four lists share the same item shape. The constructor stores the list references it is
 * given, and any list left out stays null.
 */
namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// ConditionVo
    /// </summary>
    public class ConditionVo
    {
        /// <summary>
        /// Initializes a new instance of the ConditionVo class.
        /// </summary>
        public ConditionVo()
        {
        }

        /// <summary>
        /// Initializes a new instance of the ConditionVo class.
        /// </summary>
        public ConditionVo(IList<ConditionItemVo> degree = default(IList<ConditionItemVo>), IList<ConditionItemVo> source = default(IList<ConditionItemVo>), IList<ConditionItemVo> type = default(IList<ConditionItemVo>), IList<ConditionItemVo> year = default(IList<ConditionItemVo>))
        {
            // The caller's list reference is stored itself, not a copy, so later changes to that
            // list show through Degree.
            Degree = degree;
            Source = source;
            Type = type;
            Year = year;
        }

        [JsonProperty(PropertyName = "degree")]
        public IList<ConditionItemVo> Degree { get; set; }

        [JsonProperty(PropertyName = "source")]
        public IList<ConditionItemVo> Source { get; set; }

        [JsonProperty(PropertyName = "type")]
        public IList<ConditionItemVo> Type { get; set; }

        [JsonProperty(PropertyName = "year")]
        public IList<ConditionItemVo> Year { get; set; }

    }
}
