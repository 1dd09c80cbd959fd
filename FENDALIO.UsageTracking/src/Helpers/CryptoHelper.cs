/*
 * Hashes a string's bytes in the system default encoding with SHA-1 and returns the 20-byte digest
 * as 28-character Base64 text.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace FENDALIO.UsageTracking.Helpers
{
    internal static class CryptoHelper
    {
        internal static string GetSHA1FromString(string source)
        {
            SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider();
            return Convert.ToBase64String(sha1.ComputeHash(Encoding.Default.GetBytes(source)));
        }
    }
}
