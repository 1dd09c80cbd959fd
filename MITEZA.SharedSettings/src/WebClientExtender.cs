/*
 * A WebClient that gives each request it creates a fixed timeout.
 */
using System;
using System.Net;
namespace MITEZA.SharedSettings
{
	public class WebClientExtender : WebClient
	{
		public WebClientExtender()
		{
		}
		protected override WebRequest GetWebRequest(Uri uri)
		{
			WebRequest webRequest = base.GetWebRequest(uri);
			// Timeout is in milliseconds, so 6000 means six seconds for synchronous calls such as
			// DownloadFile.
			webRequest.Timeout = 6000;
			return webRequest;
		}
	}
}
