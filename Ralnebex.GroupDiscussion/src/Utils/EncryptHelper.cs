/*
 * Verifies an RSA signature over a string, using a public key read once from the Key app setting,
 * and reports any failure as false.
 */
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;
using System;
using System.Configuration;
using System.Text;

namespace Ralnebex.GroupDiscussion.Utils
{
    public class EncryptHelper
    {
        /// <summary>
        /// Read when the class is first used; it is expected to be Base64 of a DER public key that
        /// PublicKeyFactory can parse.
        /// </summary>
        private static readonly string PubKey = ConfigurationManager.AppSettings["Key"];
        public static bool SignCheck(string data, string signature, string hashAlgorithm = "MD5withRSA", string encoding = "UTF-8")
        {
            try
            {
                var pKey = (RsaKeyParameters)PublicKeyFactory.CreateKey(Convert.FromBase64String(PubKey));

                var signer = SignerUtilities.GetSigner(hashAlgorithm);
                // Passing false initializes the signer for verification, not signing.
                signer.Init(false, pKey);

                // The text is encoded with the named encoding before hashing, so the same text
                // signed under a different encoding fails.
                byte[] messageBytes = Encoding.GetEncoding(encoding).GetBytes(data);

                signer.BlockUpdate(messageBytes, 0, messageBytes.Length);

                byte[] signBytes = Convert.FromBase64String(signature);
                return signer.VerifySignature(signBytes);
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
            // Reached after any exception, such as a missing setting, bad Base64, a non-RSA key,
            // or an unknown algorithm or encoding, so callers cannot tell these apart from a
            // mismatched signature.
            return false;
        }
    }
}
