/*
 * Sends bearer-authenticated HTTP requests and returns null or false on failure instead of
 * throwing. Post and Get read the token from the UsageTracking singleton, while DownloadFile reads
 * it from a SecurityProvider obtained through ServiceLocator. When the token is null or empty,
 * Post and Get send nothing and return null. Every method catches all exceptions: a WebException
 * that carries a response is logged as its status code and then its body, and anything else is
 * logged as the exception alone. No state is kept between calls.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using FENDALIO.Logging;
using FENDALIO.UsageTracking;
namespace MITEZA.SharedSettings
{
	public class HTTPWebRequestClient
	{
		/// <summary>
		/// Returns the full response body, or null when no token is set or when any step throws.
		/// </summary>
		public static string Post(Uri uri, string objectJson)
		{
			string responseText = null;
			try
			{
				// A non-HTTP uri makes this cast throw InvalidCastException, which the general
				// catch logs.
				HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(uri);
				httpWebRequest.Method = "POST";
				httpWebRequest.ContentType = "application/json";
				// Gzip or deflate responses are expanded before ReadToEnd, so the caller gets
				// plain text.
				httpWebRequest.AutomaticDecompression = (DecompressionMethods.GZip | DecompressionMethods.Deflate);
				string accessToken = FENDALIO.UsageTracking.UsageTracking.Instance.AccessToken;
				if (!string.IsNullOrEmpty(accessToken))
				{
					string authorizationHeader = string.Format(CultureInfo.InvariantCulture, "Bearer {0}", accessToken);
					httpWebRequest.Headers["Authorization"] = authorizationHeader;
					// The body must be written and the stream closed before GetResponse sends the
					// request.
					using (StreamWriter streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
					{
						streamWriter.Write(objectJson);
						streamWriter.Flush();
						streamWriter.Close();
					}
					using (HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse())
					{
						using (Stream stream = httpWebResponse.GetResponseStream())
						{
							using (StreamReader streamReader = new StreamReader(stream))
							{
								responseText = streamReader.ReadToEnd();
							}
						}
					}
				}
			}
			catch (WebException ex)
			{
				// ex.Response is null when no HTTP reply arrived, as with a failed connection or a
				// timeout; otherwise the using disposes it.
				using (WebResponse response = ex.Response)
				{
					if (response == null)
					{
						Logger.Default.Error(ex);
					}
					else
					{
						HttpWebResponse httpWebResponse = (HttpWebResponse)response;
						// Logs two entries: the status code name, then the error body together
						// with the exception.
						string statusMessage = string.Format("Error code: {0}", httpWebResponse.StatusCode);
						Logger.Default.Error(statusMessage);
						using (Stream errorStream = response.GetResponseStream())
						{
							string errorBody = new StreamReader(errorStream).ReadToEnd();
							Logger.Default.Error(ex, errorBody);
						}
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Default.Error(ex);
			}
			return responseText;
		}
		/// <summary>
		/// Sends a plain GET with no content type or decompression set; its null and failure
		/// handling match Post.
		/// </summary>
		public static string Get(Uri uri)
		{
			string responseText = null;
			try
			{
				HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(uri);
				string accessToken = FENDALIO.UsageTracking.UsageTracking.Instance.AccessToken;
				if (!string.IsNullOrEmpty(accessToken))
				{
					httpWebRequest.Headers["Authorization"] = string.Format(CultureInfo.InvariantCulture, "Bearer {0}", accessToken);
					using (WebResponse response = httpWebRequest.GetResponse())
					{
						using (Stream stream = response.GetResponseStream())
						{
							using (StreamReader streamReader = new StreamReader(stream))
							{
								responseText = streamReader.ReadToEnd();
							}
						}
					}
				}
			}
			catch (WebException ex)
			{
				using (WebResponse response = ex.Response)
				{
					if (response == null)
					{
						Logger.Default.Error(ex);
					}
					else
					{
						HttpWebResponse httpWebResponse = (HttpWebResponse)response;
						string statusMessage = string.Format("Error code: {0}", httpWebResponse.StatusCode);
						Logger.Default.Error(statusMessage);
						using (Stream errorStream = response.GetResponseStream())
						{
							string errorBody = new StreamReader(errorStream).ReadToEnd();
							Logger.Default.Error(ex, errorBody);
						}
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Default.Error(ex);
			}
			return responseText;
		}
		/// <summary>
		/// Saves downloadLink to downloadLocation and returns false if any exception is caught.
		/// </summary>
		public static bool DownloadFile(Uri downloadLink, string downloadLocation)
		{
			bool result = false;
			try
			{
				// WebClientExtender limits each request to 6000 milliseconds.
				using (WebClientExtender webClientExtender = new WebClientExtender())
				{
					// This token source differs from the UsageTracking one used by Post and Get.
					string accessToken = Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance<WELRINIX.Clients.Office.Common.Security.SecurityProvider>().AccessToken;
					if (!string.IsNullOrEmpty(accessToken))
					{
						string authorizationHeader = string.Format(CultureInfo.InvariantCulture, "Bearer {0}", accessToken);
						webClientExtender.Headers["Authorization"] = authorizationHeader;
						webClientExtender.Headers[HttpRequestHeader.ContentType] = "application/download";
						// For C:\Data\a.xml this gives C:\Data, and CreateDirectory builds every
						// missing level, since the file cannot be written into a missing folder.
						string directoryName = Path.GetDirectoryName(downloadLocation);
						if (!Directory.Exists(directoryName))
						{
							Directory.CreateDirectory(directoryName);
						}
						// The download completes before this method returns, so its errors reach
						// the catch blocks below.
						webClientExtender.DownloadFile(downloadLink.AbsoluteUri, downloadLocation);
					}
					// Set inside the using block, once any download has finished.
					result = true;
				}
			}
			catch (WebException ex)
			{
				// Same logging as in Post.
				using (WebResponse response = ex.Response)
				{
					if (response == null)
					{
						Logger.Default.Error(ex);
					}
					else
					{
						HttpWebResponse httpWebResponse = (HttpWebResponse)response;
						string statusMessage = string.Format("Error code: {0}", httpWebResponse.StatusCode);
						Logger.Default.Error(statusMessage);
						using (Stream stream = response.GetResponseStream())
						{
							string errorBody = new StreamReader(stream).ReadToEnd();
							Logger.Default.Error(ex, errorBody);
						}
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Default.Error(ex);
			}
			return result;
		}
	}
}
