/*
 * Shared empty result array and analyzer language id for both recognizers.
 */
namespace Cynebex.Drawing.Recognization
{
    static class Constants
    {
        public static readonly string[] EmptyAlternates = new string[] { };
        public static readonly int ChsLanguageId = 2052;
    }
}
