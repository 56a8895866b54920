namespace Cynebex.Web
{
    /// <summary>
    /// Supplies the signed-in user's token for calls that pass none.
    /// </summary>
    public interface ITokenProvider
    {
        string Token { get; }
    }
}
