/*
 * Produces a PKCE code verifier from 32 cryptographically random bytes and derives its challenge
 * as the SHA-256 hash of the verifier's ASCII bytes, both written in URL-safe base64 without
 * padding.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Infragistics
{
    public class NativePKCEUtility 
    {

        public static string GenerateCodeVerifier()
        {
            // The 32 bytes encode to 44 base64 characters ending in one '=', which leaves a
            // 43-character verifier.
            return RandomDataBase64url(32);
        }

        public static string GetCodeChallenge(string codeVerifier)
        {
            return Base64urlencodeNoPadding(Sha256(codeVerifier));
        }

        private static string RandomDataBase64url(uint length)
        {
            // need to use the cryptography method, as the standard C# random is not random enough
            var rng = new RNGCryptoServiceProvider();
        
            var bytes = new byte[length];
            rng.GetBytes(bytes);
            return Base64urlencodeNoPadding(bytes);
        }
        private static byte[] Sha256(string inputString)
        {
            var bytes = Encoding.ASCII.GetBytes(inputString);
            var sha256 = new SHA256Managed();
            return sha256.ComputeHash(bytes);
        }
        
        private static string Base64urlencodeNoPadding(byte[] buffer)
        {
            var base64 = Convert.ToBase64String(buffer);

            // Swapping '+' and '/' and dropping '=' makes the text safe in URLs; the 32-byte hash
            // also yields 43 characters.
            base64 = base64.Replace("+", "-");
            base64 = base64.Replace("/", "_");
            base64 = base64.Replace("=", "");

            return base64;
        }
    
    }
}
