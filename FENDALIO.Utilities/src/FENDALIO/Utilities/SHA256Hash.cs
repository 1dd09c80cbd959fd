/*
 * Computes the SHA-256 digest of a string and returns it as hex text; the public overload creates
 * and disposes a SHA256 instance on each call and hands it to the private overload, which encodes
 * and formats.
 */
namespace FENDALIO.Utilities
{
    using System.Text;
    using System.Security.Cryptography;
    public static class SHA256Hash
    {
        public static string GetSHA256Hash(string input)
        {
            using (SHA256 sha256Hash = SHA256.Create())
            {
                return GetSHA256Hash(sha256Hash, input);
            }
        }
        private static string GetSHA256Hash(SHA256 sha256Hash, string input)
        {
            // The text is hashed as UTF-8 and written as 64 lowercase hex characters; a null input
            // throws.
            byte[] data = sha256Hash.ComputeHash(Encoding.UTF8.GetBytes(input));
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < data.Length; i++)
            {
                // "x2" pads every byte to two digits, so byte 0x0A becomes "0a" rather than "a",
                // which keeps the output length fixed.
                builder.Append(data[i].ToString("x2"));
            }

            return builder.ToString();
        }
    }
}
