/*
 * Sends click-through parameters to a MELMEFEN service as an XML POST and returns the result as a
 * JSON string. RunMELMEFENClickThroughTransaction stores the parameters and sets the request type.
 * It then passes the request's ToString text to CopyUrlFromMELMEFENSystemAsync. That method posts
 * to the URI read from metadata, buffers the reply body, and merges cookies from the cookie
 * container with those parsed from Set-Cookie headers. JsonFormatter carries that result, and
 * setting its Content extracts the "data" field of the JSON reply.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading.Tasks;

using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.Unity;

using Newtonsoft.Json;

using WELRINIX.Clients.Office.Common.Models.Metadata;
using WELRINIX.Services.Common.Client.Json;
using System.IO;

namespace WELRINIX.Clients.Office.Common.Legacy
{
	public class MELMEFENClickThroughDataRequest : PostRequest
	{
		#region Constants
		private const int MELMEFENClickThroughDataRequest_TYPE = 258;
		#endregion

		#region Properties

		/// <summary>
		/// Read from metadata on every access, so MetadataManager must already be set (by Unity
		/// property injection when resolved through the container) before this is used.
		/// </summary>
		public Uri GetUri { get { return new Uri(MetadataManager.GetObject<string>(MetadataType.MELMEFEN, "LanbeLioClickThroughServiceUri")); } }

		private string ClickThroughParameters { get; set; }

		[Dependency]
		public MetadataManager MetadataManager { get; set; }

		#endregion

		#region Constructor
		public MELMEFENClickThroughDataRequest()
		{
		}
		#endregion


		public async Task<string> RunMELMEFENClickThroughTransaction(string _clickThroughParameters)
		{
			string returnJSON = string.Empty;
			try
			{
				// Null or empty input returns a fixed JSON error with code -1 and makes no network
				// call.
				if (string.IsNullOrEmpty(_clickThroughParameters))
					return NoClickThroughParameters();
				else
					ClickThroughParameters = _clickThroughParameters;

				RequestType = MELMEFENClickThroughDataRequest_TYPE;

				// Only WebException is turned into JSON below; any other failure, such as a reply
				// without a "data" field, propagates to the caller.
				JsonFormatter _response = await CopyUrlFromMELMEFENSystemAsync(ToString());
				returnJSON = JsonConvert.SerializeObject(_response);
			}
			catch (WebException ex)
			{
				// Response is null when the failure produced no HTTP reply, so code and status
				// serialize as null and only the message is filled.
				HttpWebResponse errorResponse = ex.Response as HttpWebResponse;
				var response = new { code = errorResponse?.StatusCode, message = ex.Message, status = errorResponse?.StatusDescription };
				returnJSON = JsonConvert.SerializeObject(response);
			}

			
			return returnJSON;

		}


		protected override void BuildBody(StringBuilder bodyBuilder)
		{
			bodyBuilder.Append("<Body>").Append(ClickThroughParameters).Append("</Body>");
		}

		protected override string GetMelmefenUsernameTestOnly()
		{
			// Intentionally a dummy value because security constraints don't allow us to log in with "real" username/pass
			return "Ommitted";
		}

		protected override string GetMelmefenPasswordTestOnly()
		{
			// Intentionally a dummy value because security constraints don't allow us to log in with "real" username/pass
			return " ";
		}

		private async Task<JsonFormatter> CopyUrlFromMELMEFENSystemAsync(string melmefenPostString)
		{
			var response = new JsonFormatter();
			using (MemoryStream _content = new MemoryStream())
			{
				Uri requestUri = GetUri;
				ToBytes(melmefenPostString);

				HttpWebRequest melmefenPostRequest = (HttpWebRequest)WebRequest.Create(requestUri);
				melmefenPostRequest.Method = "POST";
				melmefenPostRequest.ContentType = PostRequest.XmlContentType;

				using (Stream dataStream = melmefenPostRequest.GetRequestStream())
				{
					WriteRequest(dataStream);

					WebResponse httpResponse = await melmefenPostRequest.GetResponseAsync();
					using (HttpWebResponse _response = (HttpWebResponse)httpResponse)
					{
						using (Stream responseStream = _response.GetResponseStream())
						{
							//We must copy content so it we can read it after _response is disposed
							await responseStream.CopyToAsync(_content);

							Cookie[] headerCookies = GetDomainCookiesFromHeader(_response.Headers);
							// The array is sized for both sources: with 2 container cookies and 1
							// header cookie it has 3 slots, with container cookies at 0–1 and the
							// header cookie at 2.
							response.Cookies = new Cookie[_response.Cookies.Count + headerCookies.Length];
							_response.Cookies.CopyTo(response.Cookies, 0);
							headerCookies.CopyTo(response.Cookies, _response.Cookies.Count);

							Logger.Writer.WriteInfoMessage("In copyUrlFromMELMEFENSystemAsync::ResponseStatusCode:{0}", _response.StatusCode.ToString());
						}
					}
				}
				// Read after all response streams are disposed; setting Content also parses the
				// buffered reply as UTF-8 JSON.
				response.Content = _content.ToArray();
			}

			return response;
		}

		/// <summary>
		/// Keeps only Set-Cookie values that carry a non-blank domain attribute: "sid=abc; path=/;
		/// domain=.x.com" yields cookie sid=abc on .x.com, while "sid=abc; path=/" yields nothing.
		/// </summary>
		private Cookie[] GetDomainCookiesFromHeader(WebHeaderCollection _headers)
		{
			List<Cookie> _cookies = new List<Cookie>();
			string[] setCookieHeaderValues = _headers.GetValues("Set-Cookie") ?? new string[0];
			foreach (string setCookieHeaderValue in setCookieHeaderValues)
			{
				string[] appoValues = setCookieHeaderValue.Split(';');
				string rawName = string.Empty;
				string rawValue = string.Empty;
				string domainValue = string.Empty;

				if (appoValues != null && appoValues.Length > 0)
				{
					for (int i = 0; i < appoValues.Length; i++)
					{
						string appoValue = appoValues[i];
						string[] appoSingleValue = appoValue.Split('=');
						// Segments without '=' are skipped. The first segment supplies name and
						// value, and later ones are searched only for an attribute named exactly
						// "domain".
						if (appoSingleValue != null && appoSingleValue.Length > 1)
						{
							if (i == 0)
							{
								if (!string.IsNullOrWhiteSpace(appoSingleValue[0]))
									rawName = appoSingleValue[0].Trim();
								if (!string.IsNullOrWhiteSpace(appoSingleValue[1]))
									rawValue = appoSingleValue[1].Trim();
							}
							else
							{
								if (!string.IsNullOrWhiteSpace(appoSingleValue[0]) &&
									appoSingleValue[0].Trim().Equals("domain"))
								{
									// Scanning stops at the first domain attribute, even when its
									// value is blank.
									if (string.IsNullOrWhiteSpace(appoSingleValue[1]))
										break;
									else
									{
										domainValue = appoSingleValue[1].Trim();
										break;
									}
								}
							}
						}
					}

					if (!string.IsNullOrWhiteSpace(domainValue))
					{
						Cookie newCookie = new Cookie(rawName, rawValue);
						newCookie.Domain = domainValue;
						_cookies.Add(newCookie);
					}
				}
			}

			return _cookies.ToArray();
		}

		private string NoClickThroughParameters()
		{
			var response = new { code = "-1", message = "No Click Thru Parameters exist for this request" };
			return JsonConvert.SerializeObject(response);
		}


	}

	#region JsonFormatter
	class JsonFormatter
	{
		private Cookie[] cookies;
		private byte[] content;
		public string data { get; set; }

		public Cookie[] Cookies { get => cookies; set => cookies = value; }

		/// <summary>
		/// Excluded from serialization, so only data and Cookies appear in the JSON returned to the
		/// caller.
		/// </summary>
		[JsonIgnore]
		public byte[] Content { set {
				content = value;
				string _data = Encoding.UTF8.GetString(content);
				// Expects a flat JSON object of strings; a missing "data" key throws
				// KeyNotFoundException from the dictionary indexer.
				var response = JsonConvert.DeserializeObject<Dictionary<string, string>>(_data);
				this.data = response["data"];
			}

}

	}
#endregion
}
