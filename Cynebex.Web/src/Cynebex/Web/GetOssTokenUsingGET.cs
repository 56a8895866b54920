using Cynebex.Web.Models;

namespace Cynebex.Web
{
    /// <summary>
    /// Fetches the object-storage form-upload policy (获取阿里token) through a client.
    /// </summary>
    public class GetOssTokenUsingGET
    {
        private readonly IClient _client;

        public GetOssTokenUsingGET(IClient client)
        {
            _client = client;
        }

        public ResultGetOssTokenRsp Three(string objectName, string token) => _client.GetOssTokenUsingGET(objectName, token);
    }
}
