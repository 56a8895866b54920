/*
 * Computes MD5 digests of text, bytes, streams or files and formats them as 32 lowercase hex
 * characters.
 */
namespace Cynebex.Utils
{
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;

    public static class HashUtil
    {
        public static string Compute(string text)
        {
            using (var md5 = MD5.Create())
            {
                // Text is hashed as UTF-8 bytes, so a given string gives the same hash whatever
                // the platform's default encoding.
                var buffer = Encoding.UTF8.GetBytes(text);
                var bytes = md5.ComputeHash(buffer);
                return ToHex(bytes);
            }
        }

        public static string ComputeFile(string path)
        {
            // The file is hashed through the stream overload and closed after hashing, even if
            // hashing throws.
            using (FileStream file = File.OpenRead(path))
            {
                return HashUtil.Compute(file);
            }
        }

        public static string Compute(byte[] buffer)
        {
            using (var md5 = MD5.Create())
            {
                var bytes = md5.ComputeHash(buffer);
                return ToHex(bytes);
            }
        }

        public static string Compute(Stream stream)
        {
            using (var md5 = MD5.Create())
            {
                // Hashes from the stream's current position to its end.
                var bytes = md5.ComputeHash(stream);
                return ToHex(bytes);
            }
        }

        public static string ToHex(byte[] bytes)
        {
            var builder = new StringBuilder();
            for (int i = 0; i < bytes.Length; i++)
            {
                // "x2" gives two lowercase digits per byte, e.g. 10 becomes "0a".
                builder.Append(bytes[i].ToString("x2"));
            }
            return builder.ToString();
        }
    }
}
