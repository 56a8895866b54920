/*
 * Holds the JSON body for updating a courseware entry: a required id and name, plus optional
 * client and document versions, file list, hash, parent folder and version. Newtonsoft.Json maps
 * each property to the camelCase key given in its JsonProperty attribute. Callers fill it through
 * either constructor and then call Validate. Validate checks the two required strings and then
 * each nested file entry, and it only reads the fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Microsoft.Rest;
using Microsoft.Rest.Serialization;

namespace Cynebex.Web.Models
{
    /// <summary>
    /// 上传用户课件资源
    /// </summary>
    public class UpdateCoursewareReq
    {
        /// <summary>
        /// Initializes a new instance of the UpdateCoursewareReq class.
        /// </summary>
        public UpdateCoursewareReq() { }

        /// <summary>
        /// Initializes a new instance of the UpdateCoursewareReq class.
        /// </summary>
        public UpdateCoursewareReq(string id, string name, string clientVersion = default(string), string documentVersion = default(string), IList<UserCoursewareFileReq> fileList = default(IList<UserCoursewareFileReq>), string hash = default(string), string parentId = default(string), int? version = default(int?))
        {
            // The constructor stores every argument as given, with no checks, so a null id or name
            // is accepted here and only rejected later by Validate.
            ClientVersion = clientVersion;
            DocumentVersion = documentVersion;
            FileList = fileList;
            Hash = hash;
            Id = id;
            Name = name;
            ParentId = parentId;
            Version = version;
        }

        /// <summary>
        /// 客户端版本
        /// </summary>
        [JsonProperty(PropertyName = "clientVersion")]
        public string ClientVersion { get; set; }

        /// <summary>
        /// 备课器课件版本
        /// </summary>
        [JsonProperty(PropertyName = "documentVersion")]
        public string DocumentVersion { get; set; }

        /// <summary>
        /// 文件列表
        /// </summary>
        [JsonProperty(PropertyName = "fileList")]
        public IList<UserCoursewareFileReq> FileList { get; set; }

        /// <summary>
        /// 文件列表的hash值
        /// </summary>
        [JsonProperty(PropertyName = "hash")]
        public string Hash { get; set; }

        /// <summary>
        /// 资源id
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        /// <summary>
        /// 课件名称
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 父文件夹Id
        /// </summary>
        [JsonProperty(PropertyName = "parentId")]
        public string ParentId { get; set; }

        /// <summary>
        /// 课件版本
        /// </summary>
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
            // Checks run in the order Id, Name, FileList, so when both Id and Name are null the
            // exception names Id and the later checks never run.
            if (Id == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "Id");
            }
            if (Name == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "Name");
            }
            // A null FileList passes, and an empty list loops zero times and also passes.
            if (FileList != null)
            {
                foreach (var element in FileList)
                {
                    // Null entries are skipped rather than rejected. For any other entry, its own
                    // Validate throws on a null Path, so if the second of three entries has a null
                    // Path, the loop stops there and the third is never checked.
                    if (element != null)
                    {
                        element.Validate();
                    }
                }
            }
        }
    }
}
