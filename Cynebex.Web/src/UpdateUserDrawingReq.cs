using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Microsoft.Rest;
using Microsoft.Rest.Serialization;

namespace Cynebex.Web.Models
{
    /// <summary>
    /// 更新白板信息
    /// </summary>
    public class UpdateUserDrawingReq
    {
        /// <summary>
        /// Initializes a new instance of the UpdateUserDrawingReq class.
        /// </summary>
        public UpdateUserDrawingReq() { }

        /// <summary>
        /// Initializes a new instance of the UpdateUserDrawingReq class.
        /// </summary>
        public UpdateUserDrawingReq(string drawingId, string drawingName)
        {
            // Both arguments are required, and Validate rejects either one left null.
            DrawingId = drawingId;
            DrawingName = drawingName;
        }

        /// <summary>
        /// 白板Id
        /// </summary>
        [JsonProperty(PropertyName = "drawingId")]
        public string DrawingId { get; set; }

        /// <summary>
        /// 白板名称
        /// </summary>
        [JsonProperty(PropertyName = "drawingName")]
        public string DrawingName { get; set; }

        /// <summary>
        /// Validate the object.
        /// </summary>
        /// <exception cref="ValidationException">
        /// Thrown if validation fails
        /// </exception>
        public virtual void Validate()
        {
            // DrawingId is checked first, so with both null the exception names DrawingId.
            if (DrawingId == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "DrawingId");
            }
            if (DrawingName == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "DrawingName");
            }
        }
    }
}
