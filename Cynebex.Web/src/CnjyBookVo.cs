namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    /// <summary>
    /// CnjyBookVo
    /// </summary>
    public class CnjyBookVo
    {
        /// <summary>
        /// Initializes a new instance of the CnjyBookVo class.
        /// </summary>
        public CnjyBookVo()
        {
        }

        /// <summary>
        /// Initializes a new instance of the CnjyBookVo class.
        /// </summary>
        public CnjyBookVo(int? bookId = default(int?), string bookName = default(string))
        {
            // A 32-bit nullable ID; absent in the response means null.
            BookId = bookId;
            BookName = bookName;
        }

        [JsonProperty(PropertyName = "bookId")]
        public int? BookId { get; set; }

        [JsonProperty(PropertyName = "bookName")]
        public string BookName { get; set; }

    }
}
