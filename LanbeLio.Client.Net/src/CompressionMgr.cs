/*
 * Compresses outgoing request bytes with GZip and wraps response streams for GZip decompression,
 * with no other format offered. The content-type helpers map that format to a UTF-8 gzip content
 * type and back.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace LanbeLio.Client.Net
{
   public class CompressionMgr
   {
      public static readonly Encoding ServerRequestEncoding = Encoding.UTF8;
      private static readonly string GzipContentType = "application/x-gzip; charset=" + ServerRequestEncoding.WebName;

      public static CompressionFormat GetFormat()
      {
         return CompressionFormat.GZip;
      }

      /// <summary>
      /// The format argument is not consulted; the gzip content type is always returned.
      /// </summary>
      public static string CompressionFormatToContentType(CompressionFormat format)
      {
         return GzipContentType;
      }

      /// <summary>
      /// Matches by prefix after trimming. GZip is returned either way, so only isRecognizedFormat
      /// tells a match from a miss.
      /// </summary>
      public static CompressionFormat ContentTypeToCompressionFormat(string contentType, ref bool isRecognizedFormat)
      {
         if (contentType.Trim().StartsWith(GzipContentType))
         {
            isRecognizedFormat = true;
            return CompressionFormat.GZip;
         }

         isRecognizedFormat = false;
         return CompressionFormat.GZip;
      }

      public static byte[] Compress(byte[] bytesToCompress)
      {
         using (MemoryStream outStream = new MemoryStream())
         using (GZipStream zipStream = new GZipStream(outStream, CompressionMode.Compress))
         {
            zipStream.Write(bytesToCompress, 0, bytesToCompress.Length);
            // Closing writes the GZip footer into outStream; ToArray still works on a closed
            // MemoryStream.
            zipStream.Close();

            return outStream.ToArray();
         }
      }

      public static Stream Decompress(Stream streamToDecompress)
      {
         // Disposing the returned stream also closes the wrapped stream.
         return new GZipStream(streamToDecompress, CompressionMode.Decompress);
      }
   }
}
