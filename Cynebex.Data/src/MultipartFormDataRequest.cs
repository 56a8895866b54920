using System;
using System.Net.Http;
using System.Net.Http.Headers;

namespace Cynebex.Data
{
    /// <summary>
    /// A multipart/form-data POST built field by field, in the order the fields are set (object
    /// storage form uploads want the file last).
    /// </summary>
    public class MultipartFormDataRequest
    {
        private static readonly HttpClient _httpClient = new HttpClient();

        private readonly MultipartFormDataContent _form = new MultipartFormDataContent();

        public void SetFieldValue(string name, string value)
        {
            _form.Add(new StringContent(value ?? string.Empty), name);
        }

        public void SetFieldValue(string name, string fileName, string contentType, byte[] data)
        {
            var content = new ByteArrayContent(data ?? new byte[0]);
            content.Headers.ContentType = MediaTypeHeaderValue.Parse(contentType);
            _form.Add(content, name, fileName);
        }

        /// <summary>
        /// Posts the form to url. True for a 2xx answer; response holds the answer body, or the
        /// error message when the post fails.
        /// </summary>
        public bool UploadData(string url, out string response)
        {
            try
            {
                using (var answer = _httpClient.PostAsync(url, _form).GetAwaiter().GetResult())
                {
                    response = answer.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    return answer.IsSuccessStatusCode;
                }
            }
            catch (Exception ex)
            {
                response = ex.Message;
                return false;
            }
        }
    }
}
