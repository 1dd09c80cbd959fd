/*
 * Holds the gzip bytes that CompressedPayloadUtility.Compress produces for a surrogated type.
 */
using System.IO.Compression;
using System.Runtime.Serialization;

namespace WELRINIX.Services.Common.Client.DataContract {
   [DataContract]
   public class CompressedPayload {
      [DataMember]
      public byte[] Data;
   }
}
