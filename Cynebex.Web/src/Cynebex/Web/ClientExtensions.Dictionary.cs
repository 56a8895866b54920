/*
 * Three async extension methods on IClient, each forwarding its arguments unchanged to the
 * matching WithHttpMessagesAsync call, passing null in the slot before the cancellation token and
 * awaiting with ConfigureAwait(false). Only the response Body is returned, and the using block
 * disposes the response wrapper, so callers never see status or headers. Exceptions from the inner
 * call reach the caller unchanged.
 */
using System.Threading;
using System.Threading.Tasks;
using Cynebex.Web.Models;

namespace Cynebex.Web
{
    /// <summary>
    /// Translation and dictionary operations, called by the dictionary box.
    /// </summary>
    public static partial class ClientExtensions
    {
        /// <summary>
        /// Omitting token passes null straight through to the inner call.
        /// </summary>
        public static async Task<ResultListLanguageVo> GetLanguageSupportUsingGETAsync(this IClient operations, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            using (var _result = await operations.GetLanguageSupportUsingGETWithHttpMessagesAsync(token, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }

        public static async Task<Resultstring> TranslateUsingGETAsync(this IClient operations, string text, string from, string to, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            using (var _result = await operations.TranslateUsingGETWithHttpMessagesAsync(text, from, to, token, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }

        /// <summary>
        /// All four language and text parameters are strings, so passing them in the wrong order
        /// still compiles. The inner call receives them in the same from, source, to, target order
        /// as declared here.
        /// </summary>
        public static async Task<ResultDictionaryExamplesRsp> DictionaryExamplesUsingGETAsync(this IClient operations, string from, string source, string to, string target, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            using (var _result = await operations.DictionaryExamplesUsingGETWithHttpMessagesAsync(from, source, to, target, token, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }
    }
}
