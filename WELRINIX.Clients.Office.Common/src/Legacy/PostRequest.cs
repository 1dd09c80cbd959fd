/*
 * Builds the XML envelope that legacy requests post and writes it to an HttpWebRequest. ToString
 * assembles Envelope, Header and Body as text. The header carries session credentials and the
 * release id from the session storage folder, an identifier made from the first sorted network
 * adapter address, culture formats, and the Office and OS versions; the body wraps BodyElement.
 * ToBytes encodes that text as UTF-8 and can gzip it. WritePost and WritePostAsync set the method
 * and content type and copy those bytes to the request stream, while the static GetResponseElement
 * and GetErrorMessage read the Envelope/Response reply.
 */
using Microsoft.Practices.Unity;
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using WELRINIX.Clients.Office.Common.Net;
using WELRINIX.Clients.Office.Common.Storage.Folder;
using System.Security;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Utilities;
using System.Collections.Generic;

namespace WELRINIX.Clients.Office.Common.Legacy
{
    /// <summary>
    /// Resolved from the Unity container, which fills the Dependency properties; derived types can
    /// add header items or replace the body through the virtual builders.
    /// </summary>
    public class PostRequest
    {
        public static readonly string GzipContentType = "application/x-gzip; charset=" + Encoding.UTF8.WebName;
        public static readonly string XmlContentType = "text/xml; charset=" + Encoding.UTF8.WebName;
        public static readonly string HtmlContentType = "text/html; charset=" + Encoding.UTF8.WebName;
        private const string ProtoBuffContentType = "text/protobuff";

        /// <summary>
        /// Static cache for GetMacAddress, shared by all instances. It stays null until a lookup
        /// finds at least one address, so a failed lookup is retried on the next call.
        /// </summary>
        private static string MacAddress;
        #region Public Properties

        [Dependency("security\\session")]
        public StorageFolder SecuritySessionFolder { get; set; }

        [Dependency]
        public ReferenceCountingProvider<OfficeModel> OfficeModelProvider { get; set; }

        #endregion

        public string Username { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// Switches both the content type and the byte encoding to gzip, and its value is also
        /// written into the Compression header item.
        /// </summary>
        public bool EnableCompression { get; set; }
        /// <summary>
        /// Only adds an Accept header for the protobuff type; the request body is still the XML
        /// envelope.
        /// </summary>
        public bool EnableProtobuff { get; set; }
        /// <summary>
        /// Written unchanged into the RequestType header item.
        /// </summary>
        public int RequestType { get; set; }
        public XElement BodyElement { get; set; }

        /// <summary>
        /// Write the request to stream.
        /// </summary>
        /// <param name="stream"></param>
        protected void WriteRequest(Stream stream)
        {
            var bytes = ToBytes();
            stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Async version for write post to the http request stream.
        /// </summary>
        /// <param name="cancellationToken">Cancellation token, to cancel the call.</param>
        /// <param name="httpRequest">HTTP Web request object.</param>
        /// <returns>Task</returns>
        public Task WritePostAsync(CancellationToken cancellationToken, HttpWebRequest httpRequest)
        {
            if (EnableProtobuff)
            {
                httpRequest.Accept = ProtoBuffContentType;
            }
            httpRequest.Method = "POST";
            httpRequest.ContentType = ContentType;

            // The request stream is disposed inside the continuation once the bytes are written;
            // if getting the stream fails, t.Result rethrows and the returned task faults.
            return httpRequest.GetRequestStreamAsync(cancellationToken, httpRequest.Timeout).ContinueWith(t =>
            {
                using (Stream stream = t.Result)
                {
                    WriteRequest(stream);
                }
            }, cancellationToken, TaskContinuationOptions.None, TaskScheduler.Default);
        }

        /// <summary>
        /// Write post to the http request stream.
        /// </summary>
        /// <param name="httpRequest">HTTP Web request object.</param>
        public void WritePost(HttpWebRequest httpRequest)
        {
            if (EnableProtobuff)
            {
                httpRequest.Accept = ProtoBuffContentType;
            }
            httpRequest.Method = "POST";
            httpRequest.ContentType = ContentType;


            // Disposing the request stream completes the body before the caller asks for the
            // response.
            using (var stream = httpRequest.GetRequestStream())
            {
                WriteRequest(stream);
            }
        }

        /// <summary>
        /// The envelope is joined as text rather than built with XElement, so header values are
        /// escaped only where SecurityElement.Escape is applied.
        /// </summary>
        public override string ToString()
        {
            var builder = new StringBuilder();
            builder.Append("<Envelope>");
            BuildHeader(builder);
            BuildBody(builder);
            builder.Append("</Envelope>");
            return builder.ToString();
        }

        /// <summary>
        /// With compression on, the UTF-8 bytes pass through a GZipStream into a MemoryStream;
        /// otherwise the plain UTF-8 bytes are returned.
        /// </summary>
        public byte[] ToBytes(string text)
        {
            var bytes = System.Text.Encoding.UTF8.GetBytes(text);

            if (EnableCompression)
            {
                using (var stream = new MemoryStream())
                {
                    using (GZipStream zip = new GZipStream(stream, CompressionMode.Compress))
                    {
                        zip.Write(bytes, 0, bytes.Length);
                        // Closing the GZipStream flushes the last compressed block and the gzip
                        // footer before ToArray reads the buffer; ToArray still works on the
                        // closed MemoryStream.
                        zip.Close();

                        return stream.ToArray();
                    }
                }
            }

            return bytes;
        }

        public byte[] ToBytes()
        {
            return ToBytes(ToString());
        }

        public string ContentType
        {
            get
            {
                return EnableCompression ? GzipContentType : XmlContentType;
            }
        }

        /// <summary>
        /// Each item is an Item element with name and value attributes. Username and Password come
        /// from the virtual test-only getters and are XML-escaped; all other values are written
        /// unescaped. Culture values come from CultureInfo.CurrentCulture, so the same request
        /// differs between user locales: under en-US, DateFormat is M/d/yyyy, DecimalSeparator is
        /// '.', LocaleID is 1033 and ListSeparator is ','.
        /// </summary>
        private void BuildHeader(StringBuilder headerBuilder)
        {
            var dateFormatBase = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
            var dateSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            var localeId = CultureInfo.CurrentCulture.LCID;
            var listSeparator = CultureInfo.CurrentCulture.TextInfo.ListSeparator;

            headerBuilder.Append("<Header>");
            headerBuilder.AppendFormat("<Item name=\"Username\" value=\"{0}\" />", SecurityElement.Escape(GetMelmefenUsernameTestOnly()));
            headerBuilder.AppendFormat("<Item name=\"Password\" value=\"{0}\" />", SecurityElement.Escape(GetMelmefenPasswordTestOnly()));
            // Falls back to "-1" when no release id is stored, the same value a failed sign-in
            // stores.
            headerBuilder.AppendFormat("<Item name=\"ReleaseID\" value=\"{0}\" />", GetExcelReleaseId());
            headerBuilder.AppendFormat("<Item name=\"Compression\" value=\"{0}\" />", EnableCompression);
            // Carries the formatted adapter address; when GetMacAddress returns null, AppendFormat
            // writes an empty value.
            headerBuilder.AppendFormat("<Item name=\"SessionID\" value=\"{0}\" />", GetMacAddress());
            headerBuilder.AppendFormat("<Item name=\"RequestType\" value=\"{0}\" />", RequestType);
            headerBuilder.AppendFormat("<Item name=\"DateFormatID\" value=\"{0}\" />", GetDateFormatId());
            headerBuilder.AppendFormat("<Item name=\"DateFormat\" value=\"{0}\"/>", dateFormatBase);
            headerBuilder.AppendFormat("<Item name=\"DecimalSeparator\" value=\"{0}\" />", dateSeparator);
            headerBuilder.AppendFormat("<Item name=\"LocaleID\" value=\"{0}\" />", localeId);
            headerBuilder.AppendFormat("<Item name=\"ListSeparator\" value=\"{0}\" />", listSeparator);
            headerBuilder.AppendFormat("<Item name=\"ExcelVersion\" value=\"{0}\" />", GetExcelVersion());
            headerBuilder.AppendFormat("<Item name=\"expenseCode\" value=\"{0}\" />", "");
            headerBuilder.AppendFormat("<Item name=\"OSVer\" value=\"{0}\" />", Environment.OSVersion.Version);
            headerBuilder.AppendFormat("<Item name=\"OSBits\" value=\"{0}\" />", GetOSArchitecture() );

            // Hook for derived types, called after the standard items and before the closing
            // Header tag.
            BuildExtendedHeaderItems(headerBuilder);
            
            headerBuilder.Append("</Header>");
        }

        protected virtual void BuildExtendedHeaderItems(StringBuilder headerBuilder) { }

        /// <summary>
        /// Returns null when the root is not Envelope or when Envelope has no Response child.
        /// </summary>
        public static XElement GetResponseElement(XDocument resultDoc)
        {
            var envelopeElement = resultDoc.Element("Envelope");
            if (envelopeElement == null)
            {
                return null;
            }

            return envelopeElement.Element("Response");
        }

        /// <summary>
        /// Returns the Error element's text, or null when there is none. errorCode stays -1 unless
        /// the code attribute parses as an int: &lt;Error code="42"&gt;Bad&lt;/Error&gt; gives
        /// "Bad" and 42, while a missing or non-numeric code gives -1.
        /// </summary>
        public static string GetErrorMessage(XDocument resultDoc, out int errorCode)
        {
            errorCode = -1;

            var responseElement = GetResponseElement(resultDoc);
            var errorElement = responseElement != null ? responseElement.Element("Error") : null;
            if (errorElement != null)
            {
                var errorMessage = errorElement.Value;
                var codeAttribute = errorElement.Attribute("code");

                if (codeAttribute == null || !int.TryParse(codeAttribute.Value, out errorCode))
                {
                    errorCode = -1;
                }

                return errorMessage;
            }

            return null;
        }

        protected virtual void BuildBody(StringBuilder bodyBuilder)
        {
            // StringBuilder.Append(object) writes BodyElement.ToString(), so the body holds the
            // element's XML text; a null BodyElement leaves an empty Body.
            bodyBuilder.Append("<Body>").Append(BodyElement).Append("</Body>");
        }

        private string GetExcelReleaseId()
        {
            var melmefenExcelReleaseId = SecuritySessionFolder.GetStoreItemValue<string>("melmefenExcelReleaseId", null);
            return melmefenExcelReleaseId ?? "-1";
        }


        /// <summary>
        /// Uses the test username from the security session folder.
        /// Virtual to allow tests to supply their own username.
        /// </summary>
        protected virtual string GetMelmefenUsernameTestOnly()
        {
            return SecuritySessionFolder.GetStoreItemValue<string>("melmefenUsernameTestOnly", null);
        }


        /// <summary>
        /// Uses the test password from the security session folder.
        /// Virtual to allow tests to supply their own password.
        /// </summary>
        protected virtual string GetMelmefenPasswordTestOnly()
        {
            return SecuritySessionFolder.GetStoreItemValue<string>("melmefenPasswordTestOnly", null);
        }

        /// <summary>
        /// Takes the text before the first period of the Office version: "16.0" gives 16 and "15"
        /// gives 15, while an empty or non-numeric version gives 0.
        /// </summary>
        private int GetExcelVersion()
        {
            var officeModel = OfficeModelProvider.Peek();

            if (string.IsNullOrEmpty(officeModel.OfficeVersion))
            {
                return 0;
            }

            var periodIndex = officeModel.OfficeVersion.IndexOf('.');
            var value = (periodIndex != -1) ? officeModel.OfficeVersion.Substring(0, periodIndex) : officeModel.OfficeVersion;

            int result;
            if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
            {
                return result;
            }
            return 0;
        }

        /// <summary>
        /// Collects the physical address of each adapter, skipping empty ones and one listed value,
        /// sorts them and formats the first with a colon after each pair of characters. For
        /// example, "001A2B3C4D5E" becomes "00:1A:2B:3C:4D:5E". With no usable address the cache
        /// stays null.
        /// </summary>
        public static string GetMacAddress()
        {
            if (string.IsNullOrEmpty(MacAddress))
            {
                try
                {
                    var macAddressesAll = new List<string>();
                    var sb = new StringBuilder();
                    var pos = 0;

                    foreach (var tempNetworkInterface in NetworkInterface.GetAllNetworkInterfaces())
                    {
                        var id = tempNetworkInterface.GetPhysicalAddress().ToString();
                        if (!string.IsNullOrEmpty(id) && !id.Equals("00000000000000E0"))
                        {
                            macAddressesAll.Add(id);
                        }
                    }

                    if (macAddressesAll.Count > 0)
                    {
                        macAddressesAll.Sort();  // sort eliminates non-deterministic retrieval behavior
                        var tempString = macAddressesAll[0];
                        int i;
                        for (i = 0; i < tempString.Length; i++)
                        {
                            var value = tempString[i];
                            sb.Append(value);

                            pos = pos + 1;
                            if (pos % 2 == 0)
                            {
                                sb.Append(":");
                            }
                        }
                        // Drops the colon that the loop appended after the final pair.
                        MacAddress = sb.ToString(0, sb.Length - 1);
                    }
                }
                catch (Exception e)
                {
                    // Exceptions go to the exception-handling block, and the method then returns
                    // whatever is cached, possibly null.
                    e.HandleException();
                }
            }

            return MacAddress;
        }

        /// <summary>
        /// Build out the date format for XML.
        /// </summary>
        /// <returns>Returns date format as 'int' for XML.</returns>
        public static int GetDateFormatId()
        {
            // Classifies the short date pattern by its first component: month first gives 0, day
            // first gives 1, year first gives 2. "M/d/yyyy" lowercases and splits on "/" to a
            // first item of "m", giving 0; "dd.MM.yyyy" gives 1; "yyyy/MM/dd" gives 2. A first
            // item with none of these letters gives 0.
            var dateFormatBase = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
            var dateSeparator = CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator;
            var dateFormatId = 0;

            var dateItems = dateFormatBase.ToLower().Split(new string[] { dateSeparator }, StringSplitOptions.None);
            if (dateItems.Length <= 0)
            {
                return dateFormatId;
            }

            if (dateItems[0].Contains("m"))
                return 0;
            if (dateItems[0].Contains("d"))
                return 1;
            if (dateItems[0].Contains("y"))
                return 2;

            return dateFormatId;
        }

        /// <summary>
        /// Reports the bitness of the operating system, not of the process: a 32-bit process on
        /// 64-bit Windows still gets X64.
        /// </summary>
        public static string GetOSArchitecture()
        {
            if(!Environment.Is64BitOperatingSystem)
            {
                return "X86"; 
            }
            return "X64";               
        }
    }
}
