using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
namespace FENDALIO.Utilities.Helper
{
   /// <summary>
   /// KEY is 32 bytes and IV is 16, the sizes RijndaelManaged needs for a 256-bit key with its
   /// default 128-bit block. Encrypt and Decrypt must use the same pair.
   /// </summary>
   internal static class EncryptDecrypt
   {
      // placeholder: supply the 256-bit key
      private static byte[] KEY = new byte[32];
      // placeholder: supply the 128-bit IV
      private static byte[] IV = new byte[16];

      /// <summary>
      /// This method encrypts strings to be stored in a binary config file (not security critical).
      /// Result is base-64 since it is to be stored in xml file as string.
      /// </summary>
      internal static string Encrypt(string plainText)
      {
         if (String.IsNullOrEmpty(plainText))
            throw new ArgumentNullException("Cannot encrypt null or empty strings.");
         string retString = null;
         using (MemoryStream ms = new MemoryStream())
         {
            RijndaelManaged rij = null;
            try
            {
               rij = new RijndaelManaged();
               rij.Key = KEY;
               rij.IV = IV;
               ICryptoTransform encrypt = rij.CreateEncryptor(rij.Key, rij.IV);

               using (CryptoStream cs = new CryptoStream(ms, encrypt, CryptoStreamMode.Write))
               {
                  // Disposing the writer closes the CryptoStream, which writes the final padded
                  // block. ms is read only after that; reading earlier would return truncated
                  // output.
                  using (StreamWriter sw = new StreamWriter(cs, Encoding.UTF8))
                  {
                     sw.Write(plainText);
                  }
               }
            }
            finally
            {
               if (rij != null)
               {
                  // Clear disposes the algorithm object even when encryption throws.
                  rij.Clear();
               }
            }
            // MemoryStream.ToArray still works after the stream has been closed.
            retString = Convert.ToBase64String(ms.ToArray());
         }
         return retString;
      }

      /// <summary>
      /// This method decrypts strings encrypted with the above Encrypt method.
      /// </summary>
      internal static string Decrypt(string cipherText)
      {
         if (String.IsNullOrEmpty(cipherText))
            throw new ArgumentNullException("Cannot decrypt null or empty strings.");
         RijndaelManaged rij = null;
         string plainText = null;
         try
         {
            rij = new RijndaelManaged();
            rij.Key = KEY;
            rij.IV = IV;
            ICryptoTransform decrypt = rij.CreateDecryptor(rij.Key, rij.IV);

            // Input that is not base64 throws FormatException, and a wrong key or damaged data
            // throws CryptographicException when the padding is checked. Both propagate after
            // Clear has run.
            using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(cipherText)))
            {
               using (CryptoStream cs = new CryptoStream(ms, decrypt, CryptoStreamMode.Read))
               {
                  using (StreamReader sr = new StreamReader(cs, Encoding.UTF8))
                  {
                     plainText = sr.ReadToEnd();
                  }
               }
            }
         }
         finally
         {
            if (rij != null)
            {
               rij.Clear();
            }
         }
         return plainText;
      }
   }
}
