namespace Cynebex.Web.Models
{
    using Newtonsoft.Json;
    using System.Collections;
    using System.Collections.Generic;

    public partial class GetBooksRsp
    {
        /// <summary>
        /// Initializes a new instance of the GetBooksRsp class.
        /// </summary>
        public GetBooksRsp()
        {
            // Books stays null when the JSON field is absent.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the GetBooksRsp class.
        /// </summary>
        public GetBooksRsp(IList<CnjyBookVo> books = default(IList<CnjyBookVo>))
        {
            Books = books;
            // CustomInit runs after the assignment, so it can replace a null list.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Callers must handle both null, meaning the field was absent, and empty, meaning no books
        /// were returned.
        /// </summary>
        [JsonProperty(PropertyName = "books")]
        public IList<CnjyBookVo> Books { get; set; }

    }
}
