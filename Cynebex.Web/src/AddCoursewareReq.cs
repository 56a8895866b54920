/*
 * Carries the request body for creating a courseware entry. Each property is mapped to a camelCase
 * JSON key through a Newtonsoft attribute. The constructor only copies its arguments, so a null
 * name passes construction and is caught only when Validate is called. Validate checks the name
 * and then hands each nested file request to that request's own Validate.
 */
namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// AddCoursewareReq
    /// </summary>
    public class AddCoursewareReq
    {
        /// <summary>
        /// Initializes a new instance of the AddCoursewareReq class.
        /// </summary>
        public AddCoursewareReq()
        {
        }

        /// <summary>
        /// Initializes a new instance of the AddCoursewareReq class.
        /// </summary>
        public AddCoursewareReq(string name, string clientVersion = default(string), string documentVersion = default(string), IList<UserCoursewareFileReq> fileList = default(IList<UserCoursewareFileReq>), string hash = default(string), string parentId = default(string), int? type = default(int?), int? version = default(int?))
        {
            // Assignments are in a different order from the parameters (name comes first as a
            // parameter but is assigned fifth); each assignment is independent, so the order has
            // no effect.
            ClientVersion = clientVersion;
            DocumentVersion = documentVersion;
            FileList = fileList;
            Hash = hash;
            Name = name;
            ParentId = parentId;
            Type = type;
            Version = version;
        }

        [JsonProperty(PropertyName = "clientVersion")]
        public string ClientVersion { get; set; }

        [JsonProperty(PropertyName = "documentVersion")]
        public string DocumentVersion { get; set; }

        /// <summary>
        /// FileList may be null or may hold null entries, and Validate accepts both.
        /// </summary>
        [JsonProperty(PropertyName = "fileList")]
        public IList<UserCoursewareFileReq> FileList { get; set; }

        [JsonProperty(PropertyName = "hash")]
        public string Hash { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "parentId")]
        public string ParentId { get; set; }

        /// <summary>
        /// Type and Version are nullable, so a value that was never set stays null rather than
        /// becoming 0.
        /// </summary>
        [JsonProperty(PropertyName = "type")]
        public int? Type { get; set; }

        [JsonProperty(PropertyName = "version")]
        public int? Version { get; set; }

        /// <summary>
        /// Validate the object.
        /// </summary>
        /// <exception cref="ValidationException">
        /// Thrown if validation fails
        /// </exception>
        public virtual void Validate()
        {
            // Name is the only field whose absence fails validation; an empty string passes
            // because only null is tested.
            if (Name == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "Name");
            }
            if (FileList != null)
            {
                // Nested requests are validated in list order, so the first element that throws
                // stops the loop and later elements go unchecked.
                foreach (var element in FileList)
                {
                    // Null entries are skipped rather than reported, so a list of [null, file]
                    // validates only the second element.
                    if (element != null)
                    {
                        element.Validate();
                    }
                }
            }
        }
    }
}
