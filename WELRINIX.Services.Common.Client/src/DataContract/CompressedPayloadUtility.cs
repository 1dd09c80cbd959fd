/*
 * Turns objects into gzip-compressed data-contract bytes and back, with a denser layout for
 * FunctionResponse arrays when the version is not V1. On that path, Compress copies each response
 * into a CondensedFunctionResponse. Inside object[] results it replaces each multi-cell
 * DataFormatStructure grid with a CondensedFunctionResponsePayload of parallel per-cell arrays and
 * value pools, and it gzips each TableResults on its own. The whole array is then written as
 * binary XML. The versioned Decompress reverses only the grid step, and it must be given the same
 * version and the FunctionResponse[] type; every other case is text XML inside gzip on both sides.
 */
using WELRINIX.Services.Common.Client.DataContract.Exceptions;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization;
using System.Xml;

namespace WELRINIX.Services.Common.Client.DataContract {
   public static class CompressedPayloadUtility
   {

      /// <summary>
      /// Returns the gzip bytes of objData wrapped in a CompressedPayload. The condensed binary
      /// form is used only when version is not V1 and objData is a FunctionResponse array. Anything
      /// else, V1 responses included, goes through a DataContractSerializer for its runtime type,
      /// so objData must not be null there.
      /// </summary>
      public static CompressedPayload Compress(CompressedPayloadVersion version, object objData)
      {
         using (var ms = new MemoryStream())
         using (var gz = new GZipStream(ms, CompressionMode.Compress))
         {
             if (version != CompressedPayloadVersion.V1 && objData is FunctionResponse[])
             {
                 var frs = (FunctionResponse[])objData;
                 var cFrs = new CondensedFunctionResponse[frs.Length];
                 for (int frsIndex = 0; frsIndex < frs.Length; frsIndex++)
                 {
                     var fr = frs[frsIndex];
                     // Every member but Result is carried over unchanged; Result is rebuilt below.
                     var cFr = cFrs[frsIndex] = new CondensedFunctionResponse
                                                {
                                                    Id = fr.Id,
                                                    DispId = fr.DispId,
                                                    Parameters = fr.Parameters,
                                                    Error = fr.Error,
                                                    ResponseException = fr.ResponseException,
                                                    QueryInformation = fr.QueryInformation,
                                                };
                     // Only an object[] result is walked element by element; any other Result,
                     // null included, is assigned as is in the else branch.
                     if (fr.Result is object[])
                     {
                         var fres = (object[])fr.Result;
                         var cFres = new object[fres.Length];
                         cFr.Result = cFres;
                         for (int fresIndex = 0; fresIndex < fres.Length; fresIndex++)
                         {
                             var fRes = fres[fresIndex];
                             var fResAsFras = fRes as DataFormatStructure[][];
                             // A grid is condensed only when its shape gives more than one cell:
                             // two or more rows, or one row with two or more cells. A 1×1 or empty
                             // grid, and any element that is not a DataFormatStructure[][], falls
                             // through to the checks below.
                             if (fResAsFras != null && (fResAsFras.Length > 1 || (fResAsFras.Length > 0 && fResAsFras[0].Length > 1)))
                             {
                                 var resultTypes = new List<byte>();
                                 var resultIndices = new List<uint>();
                                 var formatIndices = new List<uint>();
                                 var haligns = new List<byte>();
                                 // One dictionary deduplicates both cell texts and format texts
                                 // into the single Strings pool, so a format equal to a cell text
                                 // shares its index.
                                 var resultAsStringIndex = new Dictionary<string, uint>();
                                 var resultStrings = new List<string>();
                                 var resultInts = new List<int>();
                                 var resultShorts = new List<short>();
                                 var resultDoubles = new List<double>();
                                 var resultDecimals = new List<decimal>();
                                 var resultGuids = new List<Guid>();
                                 var resultDates = new List<DateTime>();

                                 // ColumnCount is taken from the first row only; Decompress reads
                                 // the per-cell arrays back as RowCount rows of ColumnCount
                                 // entries each, in the same row order used by this loop.
                                 var condensedPayload = new CondensedFunctionResponsePayload()
                                 {
                                     RowCount = fResAsFras.Length,
                                     ColumnCount = fResAsFras[0].Length
                                 };
                                 //format strings start at 1
                                 resultStrings.Add(null);
                                 // For a 2×2 grid of "a" with format "0.00", int 5, "a", and
                                 // double 2.5 with format "0.00": Strings becomes [null, "a",
                                 // "0.00"], Ints [5], Doubles [2.5], ResultTypes [2, 3, 2, 5],
                                 // ResultIndices [1, 0, 1, 0] and FormatIndices [2, 0, 0, 2].
                                 for (int row = 0; row < condensedPayload.RowCount; row++)
                                 {
                                     foreach (var dfs in fResAsFras[row])
                                     {
                                         var data = dfs.Data;

                                         // A null Data, or a type not matched below, keeps type 0
                                         // and index 0, which Decompress turns back into null
                                         // data.
                                         var index = 0u;
                                         var type = (byte)0u;
                                         // A long is stored through its ToString text under type
                                         // 2, so it decodes as a string, not a long; a repeated
                                         // text reuses its first index.
                                         if (data is string || data is long)
                                         {
                                             var dataString = data.ToString();
                                             if (!resultAsStringIndex.TryGetValue(dataString, out index))
                                             {
                                                 index = (uint)resultStrings.Count;
                                                 resultAsStringIndex.Add(dataString, index);
                                                 resultStrings.Add(dataString);
                                             }
                                             type = 2;
                                         }
                                         else if (data is int)
                                         {
                                             // Non-string values are not deduplicated: each cell
                                             // appends to its own pool and points at the new last
                                             // slot.
                                             index = (uint)resultInts.Count;
                                             resultInts.Add((int)data);
                                             type = 3;
                                         }
                                         else if (data is short || data is byte)
                                         {
                                             // A byte is widened to short and decodes as a short.
                                             index = (uint)resultShorts.Count;
                                             resultShorts.Add(Convert.ToInt16(data));
                                             type = 4;
                                         }
                                         else if (data is double)
                                         {

                                             index = (uint)resultDoubles.Count;
                                             resultDoubles.Add((double)data);
                                             type = 5;
                                         }
                                         else if (data is decimal || data is float)
                                         {

                                             // A float is widened to decimal and decodes as a
                                             // decimal; Convert.ToDecimal throws OverflowException
                                             // for a float beyond decimal range, such as 1e30.
                                             index = (uint)resultDecimals.Count;
                                             if (data is decimal)
                                                 resultDecimals.Add((decimal)data);
                                             else
                                                 resultDecimals.Add(Convert.ToDecimal(data));
                                             type = 6;
                                         }
                                         else if (data is Guid)
                                         {
                                             index = (uint)resultGuids.Count;
                                             resultGuids.Add((Guid)data);
                                             type = 7;
                                         }
                                         else if (data is DateTime)
                                         {
                                             index = (uint)resultDates.Count;
                                             resultDates.Add((DateTime)data);
                                             type = 8;
                                         }
                                         // Format index 0 stands for no format, because it points
                                         // at the null kept in Strings[0]; a non-null format gets
                                         // its existing index or a new one in the shared pool.
                                         var formatIndex = 0u;
                                         if (dfs.Format != null && !resultAsStringIndex.TryGetValue(dfs.Format, out formatIndex))
                                         {
                                             formatIndex = (uint)resultStrings.Count;
                                             resultAsStringIndex.Add(dfs.Format, formatIndex);
                                             resultStrings.Add(dfs.Format);
                                         }

                                         // Alignment codes are 1 for Left, 2 for Center, 3 for
                                         // Right and 0 for any other value; the decoder maps them
                                         // back and turns 0 into Unset.
                                         byte halign = 0;
                                         switch (dfs.HorizontalAlignment)
                                         {
                                             case DataFormatHorizontalAlignment.Center:
                                                 halign = 2;
                                                 break;
                                             case DataFormatHorizontalAlignment.Left:
                                                 halign = 1;
                                                 break;
                                             case DataFormatHorizontalAlignment.Right:
                                                 halign = 3;
                                                 break;
                                         }

                                         // These four lists gain exactly one entry per cell, which
                                         // keeps them parallel.
                                         resultTypes.Add(type);
                                         resultIndices.Add(index);
                                         formatIndices.Add(formatIndex);
                                         haligns.Add(halign);
                                     }
                                 }
                                 condensedPayload.ResultTypes = resultTypes.ToArray();
                                 condensedPayload.ResultIndices = resultIndices.ToArray();
                                 condensedPayload.FormatIndices = formatIndices.ToArray();
                                 condensedPayload.HAlignment = haligns.ToArray();
                                 condensedPayload.Strings = resultStrings.ToArray();
                                 condensedPayload.Ints = resultInts.ToArray();
                                 condensedPayload.Shorts = resultShorts.ToArray();
                                 condensedPayload.Doubles = resultDoubles.ToArray();
                                 condensedPayload.Decimals = resultDecimals.ToArray();
                                 condensedPayload.Guids = resultGuids.ToArray();
                                 condensedPayload.Dates = resultDates.ToArray();

                                 // The condensed payload takes the grid's slot, so the order of
                                 // results is kept.
                                 cFres[fresIndex] = condensedPayload;
                             }
                             else if (fRes is TableResults)
                             {
                                 // A TableResults is serialized as binary XML and gzipped on its
                                 // own into a CompressedTableResults, then gzipped again as part
                                 // of the outer stream; the versioned Decompress below passes such
                                 // entries on without unpacking them.
                                 using (MemoryStream tableStream = new MemoryStream())
                                 using (GZipStream tableGzip = new GZipStream(tableStream, CompressionMode.Compress))
                                 {
                                     var tableWriter = XmlDictionaryWriter.CreateBinaryWriter(tableGzip);
                                     var serializer = new DataContractSerializer(typeof(TableResults));
                                     serializer.WriteObject(tableWriter, fRes);
                                     tableWriter.Flush();
                                     // Closing the inner gzip flushes its trailer into tableStream
                                     // before ToArray reads it.
                                     tableGzip.Close();
                                     cFres[fresIndex] = new CompressedTableResults
                                                        {
                                                           Data = tableStream.ToArray()
                                                        };
                                 }
                             }
                             else
                                 cFres[fresIndex] = fRes;
                         }
                     }
                     else
                     {
                         cFr.Result = fr.Result;
                     }
                 }
                 // The array is written as binary XML, so it has to be read with a binary reader,
                 // which only the non-V1 FunctionResponse[] branch of Decompress uses.
                 var responsesSerializer = new DataContractSerializer(cFrs.GetType());
                 var writer = XmlDictionaryWriter.CreateBinaryWriter(gz);
                 responsesSerializer.WriteObject(writer, cFrs);
                 writer.Flush();
                 gz.Close();
                 return new CompressedPayload { Data = ms.ToArray() };
             }
             else
             {
                 // Text XML from the DataContractSerializer, readable by either Decompress
                 // overload when given the matching type.
                 var serializer = new DataContractSerializer(objData.GetType());
                 serializer.WriteObject(gz, objData);
                 gz.Close();
                 return new CompressedPayload { Data = ms.ToArray() };
             }
         }
      }

      /// <summary>
      /// Reads a payload written as text XML for TResult, as Compress's second branch produces it;
      /// it has no binary path, so it cannot read the condensed FunctionResponse form. gz leaves ms
      /// open, and the outer using disposes it.
      /// </summary>
      public static TResult Decompress<TResult>(CompressedPayload payload)
      {
         using (var ms = new MemoryStream(payload.Data))
         using (var gz = new GZipStream(ms, CompressionMode.Decompress, true))
         {

            var serializer = new DataContractSerializer(typeof(TResult));
            return (TResult)serializer.ReadObject(gz);
         }
      }

      /// <summary>
      /// Reverses Compress. The branch depends only on version and targetType, not on the bytes, so
      /// both must match what Compress saw for the payload.
      /// </summary>
      public static object Decompress(CompressedPayloadVersion version, Type targetType, CompressedPayload payload)
      {
         using (var ms = new MemoryStream(payload.Data))
         using (var gz = new GZipStream(ms, CompressionMode.Decompress, true))
         {
            if (version != CompressedPayloadVersion.V1 && targetType == typeof(FunctionResponse[]))
            {
               var serializer = new DataContractSerializer(typeof(CondensedFunctionResponse[]));
               // XmlDictionaryReaderQuotas.Max lifts the reader's default size and depth limits,
               // so large responses are not stopped by quota errors.
               var reader = XmlDictionaryReader.CreateBinaryReader(gz, XmlDictionaryReaderQuotas.Max);
               var cFrs = (CondensedFunctionResponse[])serializer.ReadObject(reader);


               var frs = new FunctionResponse[cFrs.Length];
               for (int cFrsIndex = 0; cFrsIndex < frs.Length; cFrsIndex++)
               {
                  var cFr = cFrs[cFrsIndex];

                  // Rebuilds each FunctionResponse from its condensed copy; only an object[]
                  // Result needs per-element work.
                  var fr = new FunctionResponse
                  {
                     Id = cFr.Id,
                     DispId = cFr.DispId,
                     Parameters = cFr.Parameters,
                     Error = cFr.Error,
                     ResponseException = cFr.ResponseException,
                    QueryInformation = cFr.QueryInformation
                  };
                  if (cFr.Result is object[])
                  {
                     var cFres = (object[])cFr.Result;
                     var fres = new object[cFres.Length];
                     fr.Result = fres;
                     for (int cFresIndex = 0; cFresIndex < cFres.Length; cFresIndex++)
                     {
                        var condensedResult = cFres[cFresIndex];
                        if (condensedResult is CondensedFunctionResponsePayload)
                        {
                           var cFRP = (CondensedFunctionResponsePayload)condensedResult;
                           // CheckCellCount runs before any indexing, so a payload whose per-cell
                           // arrays are shorter than RowCount×ColumnCount raises
                           // SerializationException instead of leaving rows partly filled.
                           CheckCellCount(cFRP);
                           var rows = new DataFormatStructure[cFRP.RowCount][];
                           fres[cFresIndex] = rows;
                           // index walks the flat per-cell arrays across rows; with 3 columns, row
                           // 1 column 2 is entry 5.
                           int index = 0;
                           for (int row = 0; row < cFRP.RowCount; row++)
                           {
                              var rowCells = new DataFormatStructure[cFRP.ColumnCount];
                              rows[row] = rowCells;
                              for (int column = 0; column < rowCells.Length; column++, index++)
                              {
                                 var resultType = cFRP.ResultTypes[index];
                                 var resultIndex = cFRP.ResultIndices[index];
                                 var formatIndex = cFRP.FormatIndices[index];
                                 var halign = cFRP.HAlignment[index];

                                 // Format index 0 yields the null at Strings[0], so a cell encoded
                                 // without a format gets a null Format again.
                                 var format = cFRP.Strings[formatIndex];
                                 object data = null;
                                 // The type codes match Compress: 2 string, 3 int, 4 short, 5
                                 // double, 6 decimal, 7 Guid, 8 DateTime; 0 or any other code
                                 // leaves data null.
                                 switch(resultType)
                                 {
                                    case 2:
                                       data = cFRP.Strings[resultIndex];
                                       break;
                                    case 5:
                                       data = cFRP.Doubles[resultIndex];
                                       break;
                                    case 8:
                                       data = cFRP.Dates[resultIndex];
                                       break;
                                    case 6:
                                       data = cFRP.Decimals[resultIndex];
                                       break;
                                    case 7:
                                       data = cFRP.Guids[resultIndex];
                                       break;
                                    case 4:
                                       data = cFRP.Shorts[resultIndex];
                                       break;
                                    case 3:
                                       data = cFRP.Ints[resultIndex];
                                       break;
                                 }
                                 var horizontalAlignment = DataFormatHorizontalAlignment.Unset;
                                 switch (halign)
                                 {
                                    case 2:
                                       horizontalAlignment = DataFormatHorizontalAlignment.Center;
                                       break;
                                    case 1:
                                       horizontalAlignment = DataFormatHorizontalAlignment.Left;
                                       break;
                                    case 3:
                                       horizontalAlignment = DataFormatHorizontalAlignment.Right;
                                       break;
                                 }
                                 // cell is a copy of the array element, and storing it back is
                                 // what puts the values into the grid.
                                 var cell = rowCells[column];
                                 cell.HorizontalAlignment = horizontalAlignment;
                                 cell.Format = format;
                                 cell.Data = data;
                                 rowCells[column] = cell;
                              }
                           }
                        }
                        else
                        {
                           // Anything else, including CompressedTableResults and single-cell
                           // grids, goes back into the same slot unchanged.
                           fres[cFresIndex] = condensedResult;
                        }
                     }
                  }
                  else
                  {
                     fr.Result = cFr.Result;
                  }
                  frs[cFrsIndex] = fr;
               }
               return frs;
            }
            else
            {

               // Text-XML path, matching Compress's second branch.
               var serializer = new DataContractSerializer(targetType);
               return serializer.ReadObject(gz);
            }
         }
      }

      /// <summary>
      /// Rejects negative counts and per-cell arrays shorter than the cell count with
      /// SerializationException; a null array counts as length 0, so any non-empty grid with a null
      /// per-cell array is rejected.
      /// </summary>
      private static void CheckCellCount(CondensedFunctionResponsePayload payload)
      {
         if (payload.RowCount < 0 || payload.ColumnCount < 0)
            throw new SerializationException("Condensed payload has a negative row or column count.");

         // The product is taken in long so it cannot wrap: 70000 rows × 70000 columns is
         // 4,900,000,000, beyond int's range, and is still compared correctly.
         long cells = (long)payload.RowCount * payload.ColumnCount;
         if (cells > LengthOf(payload.ResultTypes) || cells > LengthOf(payload.ResultIndices)
             || cells > LengthOf(payload.FormatIndices) || cells > LengthOf(payload.HAlignment))
            throw new SerializationException("Condensed payload cell count exceeds its data.");
      }

      private static long LengthOf(Array array)
      {
         return array == null ? 0 : array.LongLength;
      }
   }
}
