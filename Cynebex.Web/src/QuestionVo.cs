/*
 * Holds one question as read from or written to JSON, with its text, answer parts, metadata codes
 * and a list of options; the long constructor assigns every field in alphabetical order and then
 * calls CustomInit.
 */
namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;
    using System.Collections;
    using System.Collections.Generic;

    public  partial class QuestionVo
    {
        /// <summary>
        /// Initializes a new instance of the QuestionVo class.
        /// </summary>
        public QuestionVo()
        {
            // Json.NET uses this parameterless constructor, so any field without a matching key
            // stays null.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the QuestionVo class.
        /// </summary>
        public QuestionVo(string answerAllHtml = default(string), int? classType = default(int?), int? degree = default(int?), string dianping = default(string), double? errorRate = default(double?), string examCity = default(string), string fenxi = default(string), string id = default(string), string jieda = default(string), int? knowledgePointExamNum = default(int?), string questionHtml = default(string), System.Collections.Generic.IList<QuestionOptionVo> questionOptionList = default(System.Collections.Generic.IList<QuestionOptionVo>), int? source = default(int?), int? subject = default(int?), int? type = default(int?), int? year = default(int?), string zhuanti = default(string))
        {
            // Because ClassType, Degree, Source, Subject, Type and Year are all int?, swapping two
            // of them in a positional call still compiles, so named arguments are the safer way to
            // call this constructor.
            AnswerAllHtml = answerAllHtml;
            ClassType = classType;
            Degree = degree;
            Dianping = dianping;
            ErrorRate = errorRate;
            ExamCity = examCity;
            Fenxi = fenxi;
            Id = id;
            Jieda = jieda;
            KnowledgePointExamNum = knowledgePointExamNum;
            QuestionHtml = questionHtml;
            // The option list is kept by reference; each QuestionOptionVo pairs an Option string
            // with its OptionContent.
            QuestionOptionList = questionOptionList;
            Source = source;
            Subject = subject;
            Type = type;
            Year = year;
            Zhuanti = zhuanti;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// AnswerAllHtml and QuestionHtml are plain strings; nothing in this class parses, checks
        /// or escapes the markup they carry.
        /// </summary>
        [JsonProperty(PropertyName = "answerAllHtml")]
        public string AnswerAllHtml { get; set; }

        [JsonProperty(PropertyName = "classType")]
        public int? ClassType { get; set; }

        [JsonProperty(PropertyName = "degree")]
        public int? Degree { get; set; }

        [JsonProperty(PropertyName = "dianping")]
        public string Dianping { get; set; }

        /// <summary>
        /// A nullable double, so a missing value (null) stays distinct from 0.0.
        /// </summary>
        [JsonProperty(PropertyName = "errorRate")]
        public double? ErrorRate { get; set; }

        [JsonProperty(PropertyName = "examCity")]
        public string ExamCity { get; set; }

        [JsonProperty(PropertyName = "fenxi")]
        public string Fenxi { get; set; }

        /// <summary>
        /// The id is kept as a string, so no numeric range applies and leading zeros survive.
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        [JsonProperty(PropertyName = "jieda")]
        public string Jieda { get; set; }

        [JsonProperty(PropertyName = "knowledgePointExamNum")]
        public int? KnowledgePointExamNum { get; set; }

        [JsonProperty(PropertyName = "questionHtml")]
        public string QuestionHtml { get; set; }

        [JsonProperty(PropertyName = "questionOptionList")]
        public System.Collections.Generic.IList<QuestionOptionVo> QuestionOptionList { get; set; }

        [JsonProperty(PropertyName = "source")]
        public int? Source { get; set; }

        [JsonProperty(PropertyName = "subject")]
        public int? Subject { get; set; }

        /// <summary>
        /// Within this class and its partial parts, the name Type binds to this property, so
        /// System.Type must be written in full there.
        /// </summary>
        [JsonProperty(PropertyName = "type")]
        public int? Type { get; set; }

        [JsonProperty(PropertyName = "year")]
        public int? Year { get; set; }

        /// <summary>
        /// Like Dianping, Fenxi and Jieda, this is a free string with no length or format check.
        /// </summary>
        [JsonProperty(PropertyName = "zhuanti")]
        public string Zhuanti { get; set; }

    }
}
