// Stand-in for System.Web.MimeMapping of the .NET Framework (System.Web.dll), which .NET 10 lacks.
// It hands the lookup on to the MimeTypesMap package.
namespace System.Web
{
    internal static class MimeMapping
    {
        /// <summary>
        /// MIME type from the file name's extension; unknown ones give application/octet-stream.
        /// </summary>
        public static string GetMimeMapping(string fileName)
        {
            return HeyRed.Mime.MimeTypesMap.GetMimeType(fileName);
        }
    }
}
