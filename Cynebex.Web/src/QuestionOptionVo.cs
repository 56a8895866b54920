namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    public  partial class QuestionOptionVo
    {
        /// <summary>
        /// Initializes a new instance of the QuestionOptionVo class.
        /// </summary>
        public QuestionOptionVo()
        {
            // Builds an empty instance with both fields null.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the QuestionOptionVo class.
        /// </summary>
        public QuestionOptionVo(string option = default(string), string optionContent = default(string))
        {
            // Option and OptionContent are stored as given, with no check that Option is unique
            // within a question.
            Option = option;
            OptionContent = optionContent;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        [JsonProperty(PropertyName = "option")]
        public string Option { get; set; }

        [JsonProperty(PropertyName = "optionContent")]
        public string OptionContent { get; set; }

    }
}
