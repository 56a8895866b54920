using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Microsoft.Rest;
using Microsoft.Rest.Serialization;

namespace Cynebex.Web.Models
{
    /// <summary>
    /// 分享白板
    /// </summary>
    public class ShareUserDrawingReq
    {
        /// <summary>
        /// Initializes a new instance of the ShareUserDrawingReq class.
        /// </summary>
        public ShareUserDrawingReq() { }

        /// <summary>
        /// Initializes a new instance of the ShareUserDrawingReq class.
        /// </summary>
        public ShareUserDrawingReq(string drawingId)
        {
            // DrawingId has no default, but the parameterless constructor leaves it null until
            // set, so Validate must run before sending.
            DrawingId = drawingId;
        }

        /// <summary>
        /// 白板Id
        /// </summary>
        [JsonProperty(PropertyName = "drawingId")]
        public string DrawingId { get; set; }

        /// <summary>
        /// Validate the object.
        /// </summary>
        /// <exception cref="ValidationException">
        /// Thrown if validation fails
        /// </exception>
        public virtual void Validate()
        {
            // Only null fails; an empty DrawingId passes.
            if (DrawingId == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "DrawingId");
            }
        }
    }
}
