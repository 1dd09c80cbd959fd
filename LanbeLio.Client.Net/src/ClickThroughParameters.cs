/*
 * Holds numbered click-through parameters plus a company id and a result string, and converts them
 * between three forms: a binary layout written by Serialize and read back by the Stream
 * constructor, an XML fragment from ToXMLString, and a byte count from Size that must equal what
 * Serialize writes. All three agree on order: parameter count, then each key and value, then
 * company id, then result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using FENDALIO.Logging;

namespace LanbeLio.Client.Net
{
   public sealed class ClickThroughParameters : System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<int, string>>
   {
      Dictionary<int, string> _ctParams;
      /// <summary>
      /// Keys above 16 are logged and dropped by the indexer setter; 16 itself is stored.
      /// </summary>
      const int MAX_CTPARAM_COUNT = 16;

      //we need the enumerator in case we need to do something like
      //look to see if an item exists in the collection
      public IEnumerator<KeyValuePair<int, string>> GetEnumerator()
      {
         return _ctParams.GetEnumerator();
      }

      System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
      {
         return _ctParams.GetEnumerator();
      }


      public ClickThroughParameters()
      {
         _ctParams = new Dictionary<int, string>();
      }

      private int _cID;

      public int CompanyID 
      {
         get { return _cID; } 
         set { _cID = value; }
      }

      private string _result;

      public string Result 
      {
         get { return _result; }
         set { _result = value; }
      }

      /// <summary>
      /// Reads fields in the exact order Serialize writes them. The reader is left undisposed so
      /// the caller's stream stays open. Duplicate keys keep the last value, and keys read here
      /// skip the indexer's limit check.
      /// </summary>
      public ClickThroughParameters(Stream stream)
      {
         _ctParams = new Dictionary<int, string>();

         BinaryReader reader = new BinaryReader(stream);

         int count = reader.ReadInt32();

         for (int i = 0; i < count; ++i)
         {
            int key = reader.ReadInt32();
            string value = reader.ReadString();
            _ctParams[key] = value;
         }

         _cID = reader.ReadInt32();

         _result = reader.ReadString();
      }

      public void Serialize(Stream stream)
      {
         // Flushed but not disposed, since disposing a BinaryWriter would close the caller's
         // stream.
         BinaryWriter writer = new BinaryWriter(stream);

         try
         {
            writer.Write(_ctParams.Count);

            foreach (var param in _ctParams)
            {
               writer.Write(param.Key);
               writer.Write(param.Value);
            }
            writer.Write(_cID);
            // Null is written as an empty string so the reader always finds a length-prefixed
            // value.
            writer.Write(_result ?? string.Empty);
         }
         finally
         {
            writer.Flush();
         }
      }

      public string ToXMLString()
      {
         StringBuilder sb = new StringBuilder();
         // Fragment conformance lets several top-level Param elements stand without a single root.
         var settings = new XmlWriterSettings()
         {
             ConformanceLevel = ConformanceLevel.Fragment,
             OmitXmlDeclaration = true
         };
         using (XmlWriter xw = XmlWriter.Create(sb, settings))
         {
            foreach (var param in _ctParams)
            {
               WriteClickThroughXMLNode(param.Key, param.Value, xw);
            }
            // Company id and result are appended as ordinary Param elements whose ids come from
            // LogParameters.
            WriteClickThroughXMLNode((int)LanbeLio.Client.Utilities.LogParameters.CompanyId, _cID.ToString(), xw);
            WriteClickThroughXMLNode((int)LanbeLio.Client.Utilities.LogParameters.CompanyResult, _result, xw);
         }

         return sb.ToString();
      }

      private void WriteClickThroughXMLNode(int id, string value, XmlWriter xw)
      {
         xw.WriteStartElement("Param");
         xw.WriteAttributeString("id", id.ToString());
         // Key 3 with value "x" becomes <Param id="3">x</Param>.
         xw.WriteValue(value);
         xw.WriteEndElement();
      }

      public string this[int i]
      {
         get
         {
            // A missing key throws KeyNotFoundException rather than returning null.
            return _ctParams[i];
         }
         set
         {
            if (i > MAX_CTPARAM_COUNT)
            {
               FENDALIO.Logging.Logger.Default.Error("Clickthrough parameter greater than max value: parm" + i + ", value:" + value);
               return;
            }
            _ctParams[i] = value;
         }
      }

      /// <summary>
      /// Must match Serialize byte for byte. One parameter "ab" and an empty result give 4 + 4 + (2
      /// + 1) + 4 + (0 + 1) = 16.
      /// </summary>
      public int Size()
      {
         int totalSize = 0;

         totalSize += 4;

         foreach (string param in _ctParams.Values)
         {
            totalSize += 4;

            // The UTF-8 byte count plus its 7-bit encoded length prefix, as the writer emits it.
            int byteCount = Encoding.UTF8.GetByteCount(param);
            totalSize += byteCount + PrefixSize(byteCount);
         }

         totalSize += 4;

         // .itemSize + .item
         var length = Encoding.UTF8.GetByteCount(_result ?? string.Empty);
         // A result of 200 single-byte characters counts 200 + 2 bytes. Each further 7 bits of
         // length adds one prefix byte.
         var count = PrefixSize(length);     // 7 bits of the length per prefix byte
                                             // Excel's NetUtility GetClickThroughParams() uses BinaryReader.Read7BitEncodedInt()
                                             // which is how the item is encoded in the .NET Framework's BinaryWriter
         totalSize += length + count;

         return totalSize;
      }

      /// <summary>
      /// One byte per started group of seven bits: 127 takes 1, 128 takes 2, and 16384 takes 3
      /// (shifted to 128, then to 1).
      /// </summary>
      private static int PrefixSize(int length)
      {
         int size = 1;
         while (length >= 128)
         {
            length >>= 7;
            size++;
         }
         return size;
      }
   }

}
