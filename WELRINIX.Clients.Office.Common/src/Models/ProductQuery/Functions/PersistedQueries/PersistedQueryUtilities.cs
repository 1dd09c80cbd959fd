/*
 * Packs query source into GZip-compressed, Base64-encoded text and unpacks it again. The packed
 * form comes either as a four-element parameter array (format as int, payload, query name,
 * embedded flag) or as a QueryData object holding format and payload. Text input is encoded as
 * UTF-8 first, and stream input is copied from its current position. Every pack method disposes
 * the GZipStream before reading the memory stream, so the compressed data is complete.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

using Newtonsoft.Json;

namespace WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions.PersistedQueries {
	using WELRINIX.Clients.Office.Common.Proxies;
	using WELRINIX.Services.Common.Client.Json;

	public static class PersistedQueryUtilities {

		/// <summary>
		/// Slot 0 holds the format as an int, slot 1 the payload, slot 2 the name and slot 3 the
		/// embedded flag. FromFunctionParameter reads slot 1 only.
		/// </summary>
		public static object[] GetFunctionParameter(PersistedQueryFormat format, string sourceText, string queryName, bool isEmbedded) {
			var functionParameter = new object[4];
			functionParameter[0] = (int)format;
			using (var stream = new MemoryStream()) {
				// Disposing the GZipStream writes its final block and closes the memory stream.
				// ToArray still works on a closed MemoryStream.
				using (var compressedStream = new GZipStream(stream, CompressionMode.Compress)) {
					// A null sourceText makes GetBytes throw ArgumentNullException.
					var buffer = System.Text.Encoding.UTF8.GetBytes(sourceText);
					compressedStream.Write(buffer, 0, buffer.Length);
				}
				stream.Flush();
				functionParameter[1] = Convert.ToBase64String(stream.ToArray());
			}
			functionParameter[2] = queryName;
			functionParameter[3] = isEmbedded;
			return functionParameter;
		}

		/// <summary>
		/// Copies from the stream's current position to its end. The embedded flag is always false
		/// for stream input.
		/// </summary>
		public static object[] GetFunctionParameter(PersistedQueryFormat format, Stream sourceStream, string queryName) {
			var functionParameter = new object[4];
			functionParameter[0] = (int)format;
			using (var stream = new MemoryStream()) {
				using (var compressedStream = new GZipStream(stream, CompressionMode.Compress)) {
					sourceStream.CopyTo(compressedStream);
				}
				stream.Flush();
				functionParameter[1] = Convert.ToBase64String(stream.ToArray());
			}
			functionParameter[2] = queryName;
			functionParameter[3] = false;
			return functionParameter;
		}

		/// <summary>
		/// Produces the same payload as the text overload of GetFunctionParameter, without a name
		/// or flag.
		/// </summary>
		public static QueryData GetQueryData(PersistedQueryFormat format, string sourceText) {
			var result = new QueryData() {
				format = format
			};
			using (var stream = new MemoryStream()) {
				using (var compressedStream = new GZipStream(stream, CompressionMode.Compress)) {
					var buffer = System.Text.Encoding.UTF8.GetBytes(sourceText);
					compressedStream.Write(buffer, 0, buffer.Length);
				}
				stream.Flush();
				result.data = Convert.ToBase64String(stream.ToArray());
			}
			return result;
		}

		public static QueryData GetQueryData(PersistedQueryFormat format, Stream sourceStream) {
			var result = new QueryData() {
				format = format
			};
			using (var stream = new MemoryStream()) {
				using (var compressedStream = new GZipStream(stream, CompressionMode.Compress)) {
					sourceStream.CopyTo(compressedStream);
				}
				stream.Flush();
				result.data = Convert.ToBase64String(stream.ToArray());
			}
			return result;
		}

		/// <summary>
		/// Slot 1 must hold Base64 text; anything else throws on the cast or in FromBase64String.
		/// The format in slot 0 is not checked.
		/// </summary>
		public static string FromFunctionParameter(object[] functionParameter) {
			var content = Convert.FromBase64String((string)functionParameter[1]);
			using (var stream = new MemoryStream(content)) {
				using (var decompressedStream = new MemoryStream()) {
					using (var gZipStream = new GZipStream(stream, CompressionMode.Decompress)) {
						gZipStream.CopyTo(decompressedStream);
						gZipStream.Flush();
					}
					// The whole decompressed content is read into one buffer and decoded as UTF-8.
					var buffer = new byte[decompressedStream.Length];
					decompressedStream.Position = 0;
					int read = decompressedStream.Read(buffer, 0, (int)decompressedStream.Length); ;
					if (read > 0) {
						return System.Text.Encoding.UTF8.GetString(buffer);
					}
				}
			}
			// Empty source text packs to a payload that decompresses to 0 bytes, so it comes back
			// as null rather than as an empty string.
			return null;
		}
	}
}
