/*
 * Computes MD5 digests of strings, byte arrays, streams or files and always returns them as 32
 * lowercase hexadecimal characters built by ToHex.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Ralnebex.Data
{
    /// <summary>
    /// MD5 
    /// </summary>
    public static class HashHelper
    {
        /// <summary>
        /// Text is hashed as its UTF-8 bytes, so the result matches Compute(byte[]) on those bytes.
        /// </summary>
        public static string Compute(string text)
        {
            using (var md5 = MD5.Create())
            {
                var buffer = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
                return ToHex(buffer);
            }
        }

        public static string ComputeFile(string path)
        {
            using (var fs = File.OpenRead(path))
            {
                return Compute(fs);
            }
        }

        public static string Compute(byte[] buffer)
        {
            using (var md5 = MD5.Create())
            {
                var ret = md5.ComputeHash(buffer);
                return ToHex(ret);
            }
        }

        /// <summary>
        /// Hashes from the stream's current position to its end.
        /// </summary>
        public static string Compute(Stream stream)
        {
            using (var md5 = MD5.Create())
            {
                var ret = md5.ComputeHash(stream);
                return ToHex(ret);
            }
        }

        public static string ToHex(byte[] bytes)
        {
            StringBuilder sb = new StringBuilder();
            // Each byte becomes two lowercase hex digits, so 0x0F gives "0f" and a 16-byte digest
            // gives 32 characters.
            for (var i = 0; i < bytes.Length; i++)
            {
                sb.Append(bytes[i].ToString("x2"));
            }
            return sb.ToString();
        }
    }
}
