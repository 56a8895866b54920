/*
 * Computes MD5 digests of text, byte arrays, streams or files and formats them as lowercase hex;
 * each call creates and disposes its own MD5 instance.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Cynebex.Data
{
    public static class HashHelper
    {
        public static string Compute(string text)
        {
            using (var md5 = MD5.Create())
            {
                // Text is hashed as its UTF-8 bytes.
                return ToHex(md5.ComputeHash(Encoding.UTF8.GetBytes(text)));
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
                return ToHex(md5.ComputeHash(buffer));
            }
        }

        public static string Compute(Stream stream)
        {
            using (var md5 = MD5.Create())
            {
                // Hashes from the stream's current position to its end.
                return ToHex(md5.ComputeHash(stream));
            }
        }

        public static string ToHex(byte[] bytes)
        {
            var result = new StringBuilder();
            for (var i = 0; i < bytes.Length; i++)
            {
                // "x2" pads each byte to two lowercase digits, e.g. 10 becomes "0a"; a 16-byte MD5
                // digest gives 32 characters.
                result.Append(bytes[i].ToString("x2"));
            }
            return result.ToString();
        }
    }
}
