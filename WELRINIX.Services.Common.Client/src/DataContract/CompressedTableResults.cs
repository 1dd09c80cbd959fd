/*
 * Holds one TableResults that Compress has serialized as binary XML and gzipped.
 */
using System.Runtime.Serialization;

namespace WELRINIX.Services.Common.Client.DataContract {
   [DataContract]
   public class CompressedTableResults {
      [DataMember]
      public byte[] Data;
   }
}
