/*
 * Sends five user-file REST calls (add, update info, delete, copy, list folders) through one
 * private sender. Each public method checks its input, builds a dictionary of parameters for
 * tracing, and passes the HTTP verb, relative path, an optional query string or JSON body, and the
 * status codes it accepts to SendUserFileRequestAsync. That helper builds the URL from BaseUri,
 * sets the token and custom headers, sends with HttpClient, throws HttpOperationException for any
 * status it was not given, and deserializes the body only on 200. When ServiceClientTracing is
 * enabled, its calls bracket each request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using Cynebex.Web.Models;
using Microsoft.Rest;
using Microsoft.Rest.Serialization;
using Newtonsoft.Json;

namespace Cynebex.Web
{
    public partial class Client : ServiceClient<Client>, IClient
    {
        /// <summary>
        /// Accepted by add, update and copy. 401, 403 and 404 come back as a result instead of an
        /// exception, with Body left unset because only 200 is deserialized.
        /// </summary>
        private static readonly HttpStatusCode[] UserFileWriteStatusCodes =
        {
            HttpStatusCode.OK, HttpStatusCode.Created, HttpStatusCode.Unauthorized, HttpStatusCode.Forbidden, HttpStatusCode.NotFound
        };

        /// <summary>
        /// Delete accepts 204 but not 404, so deleting a missing file throws
        /// HttpOperationException.
        /// </summary>
        private static readonly HttpStatusCode[] UserFileDeleteStatusCodes =
        {
            HttpStatusCode.OK, HttpStatusCode.NoContent, HttpStatusCode.Unauthorized, HttpStatusCode.Forbidden
        };

        /// <summary>
        /// Accepted by the folder list read. A 201 or 204 here would throw.
        /// </summary>
        private static readonly HttpStatusCode[] UserFileReadStatusCodes =
        {
            HttpStatusCode.OK, HttpStatusCode.Unauthorized, HttpStatusCode.Forbidden, HttpStatusCode.NotFound
        };

        public async Task<HttpOperationResponse<ResultIdRsp>> AddUserFileUsingPOSTWithHttpMessagesAsync(AddUserFileReq req, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Checked before Validate, since calling an instance method on a null req would throw
            // NullReferenceException instead of ValidationException.
            if (req == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "req");
            }
            // Runs the model's own checks before any URL or network work.
            req.Validate();
            // Built on every call, but the sender reads it only when tracing is enabled.
            var traceParameters = new Dictionary<string, object>
            {
                { "req", req },
                { "token", token },
                { "cancellationToken", cancellationToken }
            };
            // No query string; req is serialized as the JSON body.
            return await SendUserFileRequestAsync<ResultIdRsp>("AddUserFileUsingPOST", "POST", "customer/user/disk/file", null, req,
                token, customHeaders, traceParameters, UserFileWriteStatusCodes, cancellationToken).ConfigureAwait(false);
        }

        public async Task<HttpOperationResponse<ResultVoid>> UpdateUserFileInfoUsingPUTWithHttpMessagesAsync(UpdateUserFileInfoReq req, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (req == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "req");
            }
            req.Validate();
            var traceParameters = new Dictionary<string, object>
            {
                { "req", req },
                { "token", token },
                { "cancellationToken", cancellationToken }
            };
            // Same path as add, told apart from it by the PUT verb.
            return await SendUserFileRequestAsync<ResultVoid>("UpdateUserFileInfoUsingPUT", "PUT", "customer/user/disk/file", null, req,
                token, customHeaders, traceParameters, UserFileWriteStatusCodes, cancellationToken).ConfigureAwait(false);
        }

        public async Task<HttpOperationResponse<ResultVoid>> DeleteUserFileUsingDELETEWithHttpMessagesAsync(string fileId, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Only null is rejected; an empty string still goes out as "fileId=".
            if (fileId == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "fileId");
            }
            var traceParameters = new Dictionary<string, object>
            {
                { "fileId", fileId },
                { "token", token },
                { "cancellationToken", cancellationToken }
            };
            // Escaping keeps reserved characters from splitting the query, e.g. "a&b" is sent as
            // "fileId=a%26b".
            var queryParameters = new List<string>
            {
                string.Format("fileId={0}", Uri.EscapeDataString(fileId))
            };
            // A null body means the request carries no content or Content-Type.
            return await SendUserFileRequestAsync<ResultVoid>("DeleteUserFileUsingDELETE", "DELETE", "customer/user/disk/file", queryParameters, null,
                token, customHeaders, traceParameters, UserFileDeleteStatusCodes, cancellationToken).ConfigureAwait(false);
        }

        public async Task<HttpOperationResponse<ResultVoid>> CopyUserFileUsingPOSTWithHttpMessagesAsync(CopyUserFileReq req, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (req == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "req");
            }
            req.Validate();
            var traceParameters = new Dictionary<string, object>
            {
                { "req", req },
                { "token", token },
                { "cancellationToken", cancellationToken }
            };
            // Uses the write status set, so 201 is accepted here too, though there is no body to
            // read.
            return await SendUserFileRequestAsync<ResultVoid>("CopyUserFileUsingPOST", "POST", "customer/user/disk/file/copy", null, req,
                token, customHeaders, traceParameters, UserFileWriteStatusCodes, cancellationToken).ConfigureAwait(false);
        }

        public async Task<HttpOperationResponse<ResultGetUserFileListRsp>> GetUserFileFolderListUsingGETWithHttpMessagesAsync(string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            var traceParameters = new Dictionary<string, object>
            {
                { "token", token },
                { "cancellationToken", cancellationToken }
            };
            // No query or body; only the token and custom headers shape this request.
            return await SendUserFileRequestAsync<ResultGetUserFileListRsp>("GetUserFileFolderListUsingGET", "GET", "customer/user/disk/file/folder/list", null, null,
                token, customHeaders, traceParameters, UserFileReadStatusCodes, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Shared by every user-file call. The caller decides which statuses count as success; the
        /// order is build, send, check status, then deserialize on 200 only.
        /// </summary>
        private async Task<HttpOperationResponse<T>> SendUserFileRequestAsync<T>(string operationName, string method, string relativePath, List<string> queryParameters, object body, string token, Dictionary<string, List<string>> customHeaders, Dictionary<string, object> traceParameters, HttpStatusCode[] acceptedStatusCodes, CancellationToken cancellationToken)
        {
            // Read once so Enter, SendRequest and Exit all follow the same decision for this call.
            bool shouldTrace = ServiceClientTracing.IsEnabled;
            string invocationId = null;
            if (shouldTrace)
            {
                invocationId = ServiceClientTracing.NextInvocationId.ToString();
                ServiceClientTracing.Enter(invocationId, this, operationName, traceParameters);
            }

            string baseUrl = BaseUri.AbsoluteUri;
            string url = new Uri(new Uri(baseUrl + (baseUrl.EndsWith("/") ? "" : "/")), relativePath).ToString();
            if (queryParameters != null && queryParameters.Count > 0)
            {
                // Pieces arrive already escaped and are only joined, e.g. "?fileId=a%26b".
                url += "?" + string.Join("&", queryParameters);
            }

            var httpRequest = new HttpRequestMessage();
            httpRequest.Method = new HttpMethod(method);
            httpRequest.RequestUri = new Uri(url);
            // A call without a token falls back to the client's token provider, if any.
            token = token ?? TokenProvider?.Token;
            // The credential goes in a header literally named "token", not Authorization. With no
            // token at either level, the header is left out.
            if (token != null)
            {
                if (httpRequest.Headers.Contains("token"))
                {
                    httpRequest.Headers.Remove("token");
                }
                httpRequest.Headers.TryAddWithoutValidation("token", token);
            }
            // Applied after the token, so a custom "token" entry replaces the one set above.
            if (customHeaders != null)
            {
                foreach (var header in customHeaders)
                {
                    if (httpRequest.Headers.Contains(header.Key))
                    {
                        httpRequest.Headers.Remove(header.Key);
                    }
                    httpRequest.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
            }

            // Kept as a string so an error can report the exact body that was sent.
            string requestContent = null;
            if (body != null)
            {
                requestContent = SafeJsonConvert.SerializeObject(body, SerializationSettings);
                httpRequest.Content = new StringContent(requestContent, System.Text.Encoding.UTF8);
                // Replaces the default type StringContent sets, so the server sees JSON.
                httpRequest.Content.Headers.ContentType = MediaTypeHeaderValue.Parse("application/json; charset=utf-8");
            }

            if (shouldTrace)
            {
                ServiceClientTracing.SendRequest(invocationId, httpRequest);
            }
            // Checked both before sending and after the response arrives, so cancellation wins
            // even if the send itself completed.
            cancellationToken.ThrowIfCancellationRequested();
            HttpResponseMessage httpResponse = await HttpClient.SendAsync(httpRequest, cancellationToken).ConfigureAwait(false);
            if (shouldTrace)
            {
                ServiceClientTracing.ReceiveResponse(invocationId, httpResponse);
            }
            HttpStatusCode statusCode = httpResponse.StatusCode;
            cancellationToken.ThrowIfCancellationRequested();

            string responseContent = null;
            // Any status outside the accepted set is an error, including codes that are normally
            // successful.
            if (!acceptedStatusCodes.Contains(statusCode))
            {
                var ex = new HttpOperationException(string.Format("Operation returned an invalid status code '{0}'", statusCode));
                // The body is read before disposal so the exception can still show the server's
                // message.
                responseContent = await httpResponse.Content.ReadAsStringAsync().ConfigureAwait(false);
                ex.Request = new HttpRequestMessageWrapper(httpRequest, requestContent);
                ex.Response = new HttpResponseMessageWrapper(httpResponse, responseContent);
                if (shouldTrace)
                {
                    ServiceClientTracing.Error(invocationId, ex);
                }
                // Both messages are disposed here because the exception keeps the request and
                // response content as strings.
                httpRequest.Dispose();
                if (httpResponse != null)
                {
                    httpResponse.Dispose();
                }
                throw ex;
            }

            // On success the request and response are not disposed; they reach the caller through
            // the returned result.
            var result = new HttpOperationResponse<T>();
            result.Request = httpRequest;
            result.Response = httpResponse;
            // 201, 204 and the accepted 4xx codes skip this, so Body stays default(T), which is
            // null for these response models.
            if (statusCode == HttpStatusCode.OK)
            {
                responseContent = await httpResponse.Content.ReadAsStringAsync().ConfigureAwait(false);
                try
                {
                    // DeserializationSettings is paired with the SerializationSettings used for
                    // the request body.
                    result.Body = SafeJsonConvert.DeserializeObject<T>(responseContent, DeserializationSettings);
                }
                catch (JsonException ex)
                {
                    httpRequest.Dispose();
                    if (httpResponse != null)
                    {
                        httpResponse.Dispose();
                    }
                    // The raw text goes with the exception so the caller can see what failed to
                    // parse.
                    throw new SerializationException("Unable to deserialize the response.", responseContent, ex);
                }
            }
            if (shouldTrace)
            {
                // Reached only on success, so a traced call ends with either Error or Exit, never
                // both.
                ServiceClientTracing.Exit(invocationId, result);
            }
            return result;
        }
    }
}
