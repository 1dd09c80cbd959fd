/*
 * Builds and sends the body of a legacy HTTP POST and turns the legacy reply into function
 * responses. WritePost and WritePostAsync set the method, the content type and an optional
 * protobuf Accept header, then write ToBytes(). ToBytes is the UTF-8 text of ToString(), gzipped
 * when EnableCompression is set, and ContentType follows the same flag so header and body agree.
 * ProcessResponse runs each BaseResult through one LegacyResultVisitor and stores each response at
 * the slot given by its CorrelationId. Static helpers read the reply envelope and gather client
 * details.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.Practices.Unity;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Net;
using WELRINIX.Clients.Office.Common.Storage.Folder;
using WELRINIX.Clients.Office.Excel.Legacy.Results;
using WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions;
using WELRINIX.Services.Common.Client.DataContract;

namespace WELRINIX.Clients.Office.Excel.Legacy
{
	/// <summary>
	/// Parent class for requests utilizing http POST
	/// abstracts the protobuff and gzip implementation away from the caller
	/// </summary>
	public class PostRequest
	{
		/// <summary>
		/// Each content type declares UTF-8, matching the encoding ToBytes uses.
		/// </summary>
		protected static readonly string GzipContentType = "application/x-gzip; charset=" + Encoding.UTF8.WebName;
		protected static readonly string XmlContentType = "text/xml; charset=" + Encoding.UTF8.WebName;
		protected static readonly string HtmlContentType = "text/html; charset=" + Encoding.UTF8.WebName;
		protected const string ProtoBuffContentType = "text/protobuff";
		/// <summary>
		/// Cached for the process after the first successful lookup; it stays null while no address
		/// is found, so later calls retry.
		/// </summary>
		private static string MacAddress;

		/// <summary>
		/// Injected by Unity under this name; GetExcelReleaseId reads from it.
		/// </summary>
		[Dependency("security\\session")]
		public StorageFolder SecuritySessionFolder { get; set; }

		[Dependency]
		public WELRINIX.Clients.Office.Common.Models.ReferenceCountingProvider<WELRINIX.Clients.Office.Common.Models.OfficeModel> OfficeModelProvider { get; set; }

		public bool EnableCompression { get; set; }
		public bool EnableProtobuff { get; set; }
		public int RequestType { get; set; }

		public XElement BodyElement { get; set; }

		[Dependency]
        public FunctionModel FunctionModel
        {
            get;
            set;
        }

        public virtual FunctionsRequest FunctionsRequest
        {
            get;
            set;
        }
		/// <summary>
		/// Writes the whole body in one call; disposing the stream is left to the caller.
		/// </summary>
		protected void WriteRequest(Stream stream)
		{
			var data = ToBytes();
			stream.Write(data, 0, data.Length);
		}

		public Task WritePostAsync(CancellationToken cancellationToken, HttpWebRequest httpRequest)
		{
			if (EnableProtobuff)
			{
				httpRequest.Accept = ProtoBuffContentType;
			}

			httpRequest.Method = "POST";
			httpRequest.ContentType = ContentType;
			var address = httpRequest.Address;
			// The continuation runs whether getting the stream succeeded or failed; reading
			// t.Result rethrows a failure, so the returned task faults instead of writing. If the
			// token is canceled before the continuation starts, the returned task is canceled and
			// nothing is written.
			return httpRequest.GetRequestStreamAsync(cancellationToken, httpRequest.Timeout).ContinueWith(t =>
			{
				// Disposing the request stream ends the body that was written to it.
				using (var stream = t.Result)
				{
					WriteRequest(stream);
				}
			},
			cancellationToken,
			TaskContinuationOptions.None,
			TaskScheduler.Default);
		}

		/// <summary>
		/// Blocking counterpart of WritePostAsync, with the same header setup.
		/// </summary>
		public void WritePost(HttpWebRequest httpRequest)
        {
            if (EnableProtobuff)
            {
                httpRequest.Accept = ProtoBuffContentType;
            }

            httpRequest.Method = "POST";
            httpRequest.ContentType = ContentType;
            using (Stream stream = httpRequest.GetRequestStream())
            {
                WriteRequest(stream);
            }
        }

        public byte[] ToBytes()
        {
            // Compression covers the whole UTF-8 body; when it is disabled the raw bytes are sent.
            byte[] bytes = Encoding.UTF8.GetBytes(this.ToString());
            if (EnableCompression)
            {
                // compress
                using (MemoryStream mem = new MemoryStream())
                {
                    using (GZipStream gzipStream = new GZipStream(mem, CompressionMode.Compress))
                    {
                        gzipStream.Write(bytes, 0, bytes.Length);
                        // The gzip stream is closed before the buffer is read so its final block
                        // and footer are written; MemoryStream.ToArray still works after the
                        // stream is closed.
                        gzipStream.Close();
                        return mem.ToArray();
                    }
                }
            }

            return bytes;
        }

        /// <summary>
        /// Must agree with ToBytes: gzip when compressed, XML otherwise.
        /// </summary>
        public string ContentType
        {
            get
            {
                if (EnableCompression)
                {
                    return GzipContentType;
                }
                else
                {
                    return XmlContentType;
                }
            }
        }

        /// <summary>
        /// Expects Envelope as the root element and Response as its child; returns null if either
        /// is missing.
        /// </summary>
        public static XElement GetResponseElement(XDocument resultDoc)
        {
            XElement envelope = resultDoc.Element("Envelope");
            if (envelope == null)
            {
                return null;
            }

            return envelope.Element("Response");
        }

        /// <summary>
        /// Returns the text of Envelope/Response/Error with its numeric "code" attribute, or null
        /// when there is no Error element; errorCode is -1 when there is no error or when the code
        /// attribute is missing or not an integer.
        /// </summary>
        public static string GetErrorMessage(XDocument resultDoc, out int errorCode)
        {
            errorCode = -1;
            XElement responseElement = PostRequest.GetResponseElement(resultDoc);

            XElement errorElement = responseElement == null ? null : responseElement.Element("Error");
            if (errorElement != null)
            {
                var message = errorElement.Value;
                var errorCodeAttribute = errorElement.Attribute("code");
                if (errorCodeAttribute == null || !Int32.TryParse(errorCodeAttribute.Value, out errorCode))
                {
                    errorCode = -1;
                }

                return message;
            }

            return null;
        }

		protected string GetExcelReleaseId()
		{
			// Falls back to "-1" when the session store holds no release id.
			return SecuritySessionFolder.GetStoreItemValue<string>("melmefenExcelReleaseId", null) ?? "-1";
		}

		/// <summary>
		/// Returns the major part of OfficeVersion: "16.0" gives 16, "15" gives 15, and empty or
		/// non-numeric text gives 0.
		/// </summary>
		protected int GetExcelVersion()
		{
			var officeModel = OfficeModelProvider.Peek();

			if (String.IsNullOrEmpty(officeModel.OfficeVersion))
			{
				return 0;
			}

			int periodIndex = officeModel.OfficeVersion.IndexOf('.');
            int version;

			if (Int32.TryParse(periodIndex == -1 ? officeModel.OfficeVersion : officeModel.OfficeVersion.Substring(0, periodIndex), NumberStyles.Integer, CultureInfo.InvariantCulture, out version))
			{
				return version;
			}

			return 0;
		}
		public virtual FunctionsResponse ProcessResponse(FunctionsRequest requests, BaseResult[] results)
		{
			FunctionResponse[] responses = new FunctionResponse[requests.Requests.Length];

			// A count mismatch throws before any result is converted, so no partial response comes
			// back.
			if (results.Length != requests.Requests.Length)
			{
				throw new ApplicationException("Legacy result count does not match request count.");
			}

			// One visitor serves the whole batch, so repeated parameter expressions are evaluated
			// once.
			LegacyResultVisitor visitor = new LegacyResultVisitor(FunctionModel);
            for (int i = 0; i < results.Length; ++i)
			{
				BaseResult result = results[i];
				
				// Click-through data is stored only for single-request batches; the result is
				// cloned first, and non-scalar results clone to null and are skipped.
				if (requests.Requests.Length == 1)
				{
					ScalarResult clonedResult = 
						visitor.GetClonedBaseResult(result) as ScalarResult;

					AddResultToClickThroughCache(clonedResult);
				}
                
				  FunctionResponse response = visitor.Visit(result);

				  // Responses are placed by CorrelationId, not by result order, so each id must be
				  // an index within the request array or this line throws.
				  responses[result.CorrelationId] = response;
			}

			return new FunctionsResponse { Responses = responses };
		}
		/// <summary>
		/// Adds select information to the ClickThroughCache in the SecuritySessionFolder
		/// used to reconstruct the fetch request later
		/// </summary>
		/// <param name="_cloneResult"></param>
		bool AddResultToClickThroughCache(ScalarResult _cloneResult)
		{
			// Writes the parameters as XML under a fixed store key, replacing any earlier entry;
			// returns false when there is nothing to store or when any step throws.
			bool result = false;
			try
			{
				if (_cloneResult?.ClickThroughParameters != null)
				{
                    ExcelLegacyRequestManager legacyRequestManager = FunctionModel.LegacyRequestManager;
                    var clickThroughParams = _cloneResult.ClickThroughParameters;
                    legacyRequestManager
                        .SecuritySessionFolder
                        .SetStoreItemValue(
                        "LanbeLioClickThroughParameters",
                        clickThroughParams.ToXMLString(_cloneResult.ObjectId, _cloneResult.Value.ToString()));
					result = true;
				}
			}
			catch
			{
			}
			return result;
		}
        protected static string GetMacAddress()
		{
			if (String.IsNullOrEmpty(MacAddress))
			{
				try
				{
					List<string> interfaces = new List<string>();
					StringBuilder sortableString = new StringBuilder();
					int count = 0;

					//  get hex string for every mac address id
					foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces())
					{
						string currentInterface = networkInterface.GetPhysicalAddress().ToString();
						// Interfaces with no hardware address, and those reporting one fixed
						// address value, are skipped.
						if (!String.IsNullOrEmpty(currentInterface) && !currentInterface.Equals("00000000000000E0"))
						{
							interfaces.Add(currentInterface);
						}
					}
					if (interfaces.Count > 0)
					{
						//  since we can get more than one id ... sort the hex string
						//  gets the lowest in order
						interfaces.Sort();
						//  insert seperator at every two places
						foreach (char ch in interfaces[0])
						{
							sortableString.Append(ch);
							count++;
							if (count % 2 == 0)
							{
								sortableString.Append(":");
							}
						}
						// After sorting, the lowest address gets a colon after each pair of hex
						// digits, and the length-1 read drops the trailing one: "001A2B3C4D5E"
						// becomes "00:1A:2B:3C:4D:5E".
						MacAddress = sortableString.ToString(0, sortableString.Length - 1);
					}
				}
				catch (Exception e)
				{
					// A failed lookup is passed to HandleException and leaves MacAddress unset, so
					// the method returns null.
					e.HandleException(false, false);
				}
			}
			return MacAddress;
		}
		/// <summary>
		/// Return “0” for “m/d/y”, “1” for “d/m/y”, and “2” for “y/m/d”
		/// </summary>
		protected static int GetDateFormatId()
		{
			// The short date pattern is lower-cased and split on the culture's separator, and only
			// the first field decides: "MM/dd/yyyy" gives 0, "dd.MM.yyyy" gives 1, "yyyy-MM-dd"
			// gives 2, and a first field with none of m, d or y keeps 0.
			string dateformat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
			string sDateSep = CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator;
			int index = 0;
			string[] arrtemp = dateformat.ToLower().Split(new string[] { sDateSep }, StringSplitOptions.None);
			if (arrtemp.Length != 0)
			{
				if (arrtemp[0].Contains("m"))
					index = 0;
				else if (arrtemp[0].Contains("d"))
					index = 1;
				else if (arrtemp[0].Contains("y"))
					index = 2;
			}
			return index;
		}
		protected static string GetOSArchitecture()
		{
			// Reports the operating system's bitness, not the process's, so 32-bit Excel on 64-bit
			// Windows still gets "X64".
			if (!Environment.Is64BitOperatingSystem)
				return "X86";
			return "X64";
		}
	}
}
