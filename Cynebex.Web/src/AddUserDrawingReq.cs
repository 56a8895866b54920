namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// AddUserDrawingReq
    /// </summary>
    public class AddUserDrawingReq
    {
        /// <summary>
        /// Initializes a new instance of the AddUserDrawingReq class.
        /// </summary>
        public AddUserDrawingReq()
        {
        }

        /// <summary>
        /// Initializes a new instance of the AddUserDrawingReq class.
        /// </summary>
        public AddUserDrawingReq(string drawingName, IList<string> filePathList)
        {
            // Both values are required by Validate, but assigning null here does not throw; the
            // check happens later.
            DrawingName = drawingName;
            FilePathList = filePathList;
        }

        [JsonProperty(PropertyName = "drawingName")]
        public string DrawingName { get; set; }

        [JsonProperty(PropertyName = "filePathList")]
        public IList<string> FilePathList { get; set; }

        /// <summary>
        /// Validate the object.
        /// </summary>
        /// <exception cref="ValidationException">
        /// Thrown if validation fails
        /// </exception>
        public virtual void Validate()
        {
            if (DrawingName == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "DrawingName");
            }
            // An empty list passes; only a missing list is rejected.
            if (FilePathList == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "FilePathList");
            }
        }
    }
}
