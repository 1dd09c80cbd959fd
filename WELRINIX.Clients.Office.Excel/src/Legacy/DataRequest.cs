/*
 * Builds an XML envelope for a data request, posts it over HTTP and turns the reply into an array
 * of BaseResult items. ToString puts a header and a body together. The header holds fixed items,
 * values from the current culture and environment, and values read from the injected settings
 * folder. The body is whatever BodyElement holds. On the reply side, GetResponse is the blocking
 * path and GetResponseAsync is the task path, and both hand the response to ProcessResponse. Run
 * chains the whole asynchronous sequence for a FunctionsRequest.
 */
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.Unity;
using ProtoBuf;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Legacy;
using WELRINIX.Clients.Office.Common.Net;
using WELRINIX.Clients.Office.Common.Storage.Folder;
using WELRINIX.Clients.Office.Excel.Legacy.Results;
using WELRINIX.Services.Common.Client.DataContract;
using WELRINIX.Clients.Office.Common.Models.Metadata;

namespace WELRINIX.Clients.Office.Excel.Legacy
{
    public class DataRequest : PostRequest, IDataRequest
    {
		#region Public Methods and Operators

        public DataRequest()
        {
            // Make sure these are properly set for our request. 

            // We will not be using the compression for post requests, but all responses 
            // are Gzipped.
            // We will use Protobuff for the data encoding
            this.EnableCompression = true;
            this.EnableProtobuff = true;

            // We ALWAYS request a flat data output
            this.RequestType = 103;
        }
        #endregion


        /// <summary>
        /// Unity injects this from the "settings\\office" registration. Every extended header item
        /// reads from it, so an instance created with new instead of being resolved from the
        /// container cannot build its header.
        /// </summary>
        [Dependency("settings\\office")]
        public StorageFolder OfficeSettingsFolder { get; set; }


        /// <summary>
        /// Unity injects this. GetUri reads the endpoint string through it on every access.
        /// </summary>
        [Dependency]
        public MetadataManager MetadataManager { get; set; }


        /// <summary>
        /// Provide a defult implementation for how to get the Uri for the
        /// request. Use this when there isn't a specific implementation for 
        /// the request type.
        /// </summary>
        public Uri GetUri
        {
            // A new Uri is built on each call. If the metadata string is not a valid absolute URI,
            // the Uri constructor throws here.
            get
            {
                //Get LanbeLioDataUri from the metadata
                return new Uri(MetadataManager.GetObject<string>(MetadataType.InCode, "LanbeLioDataUri"));

            }
        }

        #region Public Methods and Operators

        /// <summary>
        /// Return the full request string.
        /// </summary>
        /// <returns>The request text string.</returns>
        public override string ToString()
		{
			var stringBuilder = new StringBuilder();

			// The order is fixed: the header goes inside the envelope before the body.
			stringBuilder.Append("<Envelope>");

			this.BuildHeader(stringBuilder);

			this.BuildBody(stringBuilder);

			stringBuilder.Append("</Envelope>");

			return stringBuilder.ToString();
		}
		#endregion

		#region Methods

        /// <summary>
        /// The culture values are read each time the request is built. For example, en-US gives
        /// date pattern "M/d/yyyy", decimal separator ".", LCID 1033 and list separator ",".
        /// </summary>
        private void BuildHeader(StringBuilder headerBuilder)
        {
            var dateFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
            var decimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            int lcid = CultureInfo.CurrentCulture.LCID;
            var listSeparator = CultureInfo.CurrentCulture.TextInfo.ListSeparator;

            headerBuilder.Append("<Header>");

            //The client will always pass in 'Omitted' for username and password effectively creating an anonymous user for authenication.
            headerBuilder.AppendFormat("<Item name=\"Username\" value=\"{0}\" />", SecurityElement.Escape("Omitted"));
            headerBuilder.AppendFormat("<Item name=\"Password\" value=\"{0}\" />", SecurityElement.Escape("Omitted"));

            headerBuilder.AppendFormat("<Item name=\"ReleaseID\" value=\"{0}\" />", GetExcelReleaseId());
            // A bool formats as "True" or "False". Unless the constructor's setting is changed,
            // this is "True".
            headerBuilder.AppendFormat("<Item name=\"Compression\" value=\"{0}\" />", this.EnableCompression);
            // The SessionID item carries the value returned by GetMacAddress.
            headerBuilder.AppendFormat("<Item name=\"SessionID\" value=\"{0}\" />", GetMacAddress());
            // Unless a caller changes it, this is the 103 set by the constructor.
            headerBuilder.AppendFormat("<Item name=\"RequestType\" value=\"{0}\" />", this.RequestType);

            //Date Format.
            // 1 = MM/DD/YYYY
            // 2 = DD/MM/YYYY
            // 3 = YYYY/MM/DD
            headerBuilder.AppendFormat("<Item name=\"DateFormatID\" value=\"{0}\" />", GetDateFormatId());
            headerBuilder.AppendFormat("<Item name=\"DateFormat\" value=\"{0}\"/>", dateFormat);
            headerBuilder.AppendFormat("<Item name=\"DecimalSeparator\" value=\"{0}\" />", decimalSeparator);
            headerBuilder.AppendFormat("<Item name=\"LocaleID\" value=\"{0}\" />", lcid);
            headerBuilder.AppendFormat("<Item name=\"ListSeparator\" value=\"{0}\" />", listSeparator);

            headerBuilder.AppendFormat("<Item name=\"ExcelVersion\" value=\"{0}\" />", GetExcelVersion());

            // expenseCode is always sent as an empty value.
            headerBuilder.AppendFormat("<Item name=\"expenseCode\" value=\"{0}\" />", "");

            //New H57777: this is the same as [HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion]  CurrentVersion ("6.1").
            headerBuilder.AppendFormat("<Item name=\"OSVer\" value=\"{0}\" />", Environment.OSVersion.Version);
            headerBuilder.AppendFormat("<Item name=\"OSBits\" value=\"{0}\" />", GetOSArchitecture());

            // The settings-based items go after the fixed items and inside the closing Header tag.
            BuildExtendedHeaderItems(headerBuilder);

            headerBuilder.Append("</Header>");

        }

        private void BuildBody(StringBuilder bodyBuilder)
        {
            // StringBuilder.Append with an object writes its ToString, so an XElement is written
            // as its serialized XML. A null BodyElement leaves an empty Body element.
            bodyBuilder.Append("<Body>").Append(this.BodyElement).Append("</Body>");
        }

        private void BuildExtendedHeaderItems( StringBuilder headerBuilder)
        {

            // Each item reads one stored key and passes a second, fallback value with it. For
            // example, ConversionMode passes "H".
            headerBuilder.AppendFormat("<Item name=\"ConversionMode\" value=\"{0}\" />", this.OfficeSettingsFolder.GetStoreItemValue("melmefenConversionMode", "H"));
            headerBuilder.AppendFormat("<Item name=\"CurrencyType\" value=\"{0}\" />", this.OfficeSettingsFolder.GetStoreItemValue("melmefenCurrency", "LOCAL"));
            headerBuilder.AppendFormat("<Item name=\"FilingType\" value=\"{0}\" />", this.OfficeSettingsFolder.GetStoreItemValue("melmefenFilingType", "P"));
            headerBuilder.AppendFormat("<Item name=\"RestatedFlag\" value=\"{0}\" />", this.OfficeSettingsFolder.GetStoreItemValue("melmefenRestatedFlag", "L"));
            headerBuilder.AppendFormat("<Item name=\"EstimatesDataVendorId\" value=\"{0}\" />", this.OfficeSettingsFolder.GetStoreItemValue("melmefenEstimatesDataVendorId", "-1"));
            headerBuilder.AppendFormat("<Item name=\"UploadCurrency\" value=\"{0}\" />", this.OfficeSettingsFolder.GetStoreItemValue("melmefenUploadCurrency", "REPORTED"));
            headerBuilder.AppendFormat("<Item name=\"UploadUnit\" value=\"{0}\" />", this.OfficeSettingsFolder.GetStoreItemValue("melmefenUploadUnit", "MM"));
            headerBuilder.AppendFormat("<Item name=\"AttachCreate\" value=\"{0}\" />", this.OfficeSettingsFolder.GetStoreItemValue("melmefenAttachCreate", "A"));
            headerBuilder.AppendFormat("<Item name=\"PropDataSource\" value=\"{0}\" />", this.OfficeSettingsFolder.GetStoreItemValue("melmefenPropDefaultDataSource", "LA"));
            // The fallback here is a TimeSpan, not a string. BaseUtcOffset leaves out daylight
            // saving, so a zone five hours behind UTC formats as "-05:00:00" whatever the season.
            headerBuilder.AppendFormat("<Item name=\"TimeZoneUTCOffset\" value=\"{0}\" />", this.OfficeSettingsFolder.GetStoreItemValue("melmefenTimeZoneUTCOffset", TimeZoneInfo.Local.BaseUtcOffset));
        }

        #region "Asynchronous Methods"

        /// <summary>
        /// Get the HTTP response content from the server
        /// </summary>
        /// <param name="request">Web request as initiated by the client</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <returns>A task containing the reponse content</returns>
        public Task<BaseResult[]> GetResponseAsync(WebRequest request, CancellationToken cancellationToken)
        {
            // If the awaited task faults, reading t.Result inside the continuation throws an
            // AggregateException, which faults the returned task. If the token is cancelled before
            // the continuation runs, the returned task is cancelled instead.
            return NetUtilities.GetResponseAsync(request, cancellationToken, request.Timeout)
                .ContinueWith(t => ProcessResponse((HttpWebResponse)t.Result),
                    cancellationToken,
                    TaskContinuationOptions.None,
                    TaskScheduler.Default);

        }

        #endregion

        public BaseResult[] GetResponse(HttpWebRequest httpRequest)
        {
            HttpWebResponse response;
            try
            {
                // GetResponse throws a WebException for error statuses such as 500.
                response = (HttpWebResponse)httpRequest.GetResponse();
            }
            catch (WebException we)
            {
                // An error status still comes with a response, and ProcessResponse uses it to log
                // the status and read the body. Only when there is no response at all, such as a
                // timeout or name-resolution failure, does throw rethrow the original exception
                // with its stack intact.
                response = we.Response as HttpWebResponse;
                Logger.Writer.WriteInfoMessage("Exception in response from Legacy MELMEFEN services: {0}", we.Message);
                if (response == null)
                    throw;
            }

            return ProcessResponse(response);
        }

        public BaseResult[] ProcessResponse(HttpWebResponse response)
        {

            // Data Results are always flat file (aka legacy)
            // so we always use the standard proto serializer.

            Stream readStream = null;

            try
            {
                Logger.Writer.WriteInfoMessage("Received response from Legacy MELMEFEN services: status code is " +
                                               response.StatusCode);
                // A status other than OK is only logged here. What happens next depends on the
                // content type.
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    Logger.Writer.WriteErrorMessage(
                        "Error contacting Legacy MELMEFEN services: status code is " + response.StatusCode);
                }

                readStream = response.GetResponseStream();
                // Only a gzip body is deserialized. An HTML body always ends in an exception. Any
                // other content type is rejected, even with status OK.
                if (response.ContentType.StartsWith(GzipContentType))
                {
                    // Wrapping the stream means the finally block disposes the GZipStream, which
                    // also closes the underlying response stream.
                    readStream = new GZipStream(readStream, CompressionMode.Decompress);
                }
                else if (response.ContentType.StartsWith(HtmlContentType))
                {
                    // An HTML body is parsed as XML only when the status is OK. If the markup is
                    // not well-formed, XDocument.Parse throws an XmlException that propagates. If
                    // no error text is found, control falls through to the generic exception
                    // below.
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        using (var readStr = new StreamReader(readStream))
                        {
                            int errorCode;
                            var error = GetErrorMessage(XDocument.Parse(readStr.ReadToEnd()), out errorCode);
                            if (!string.IsNullOrEmpty(error))
                            {
                                Logger.Writer.WriteErrorMessage(
                                    "Error contacting Legacy MELMEFEN services: " + error);
                                throw new ApplicationException(error);
                            }
                        }
                    }

                    throw new ApplicationException(
                        "An error occurred contacting the legacy LanbeLio services.");
                }
                else
                {
                    Logger.Writer.WriteErrorMessage(
                        "Error contacting Legacy MELMEFEN services: unknown response format");
                    throw new ApplicationException(
                        "An error occurred contacting the legacy LanbeLio services.");
                }

                // Each item is read after a 4-byte length prefix. DeserializeItems is lazy, so
                // ToArray must pull every item now, before the finally block disposes the stream.
                return Serializer.DeserializeItems<BaseResult>(readStream, PrefixStyle.Fixed32, -1).ToArray();
            }
            finally
            {
                if (readStream != null)
                    readStream.Dispose();
            }

        }


        /// <summary>
        /// The outer continuation starts GetResponseAsync after WritePostAsync finishes. The inner
        /// continuation passes the BaseResult array to the ProcessResponse overload that takes the
        /// original requests. Unwrap turns the nested Task&lt;Task&lt;FunctionsResponse&gt;&gt;
        /// into a single task.
        /// </summary>
        public Task<FunctionsResponse> Run(CancellationToken cancellationToken, HttpWebRequest httpRequest, FunctionsRequest requests)
        {
            return WritePostAsync(cancellationToken, httpRequest).ContinueWith(t2 =>
                    GetResponseAsync(httpRequest, cancellationToken).ContinueWith(t3 =>  ProcessResponse(requests, t3.Result), cancellationToken,
                    TaskContinuationOptions.AttachedToParent, TaskScheduler.Default),
                    cancellationToken,
                    TaskContinuationOptions.AttachedToParent,
                    TaskScheduler.Default).Unwrap();
        }
		#endregion
	}
}
