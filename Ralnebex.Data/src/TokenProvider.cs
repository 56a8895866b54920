/*
 * Gives the web layer the cached user's token, or null before any user exists.
 */
using Cynebex.Web;

namespace Cynebex.Data
{
    public class TokenProvider : ITokenProvider
    {
        public string Token => UserCache.Data?.Token;
    }
}
