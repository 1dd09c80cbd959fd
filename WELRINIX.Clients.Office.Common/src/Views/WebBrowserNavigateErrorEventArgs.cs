/*
 * Carries the failed URL, frame name and optional status code of a navigation error; handlers may
 * set Cancel, which starts false.
 */
using System;
namespace WELRINIX.Clients.Office.Common.Views
{
	public class WebBrowserNavigateErrorEventArgs : EventArgs
	{
		public WebBrowserNavigateErrorEventArgs(Uri url, string frame, int? statusCode)
		{
			Url = url;
			Frame = frame;
			StatusCode = statusCode;
			Cancel = false;
		}

		public Uri Url { get; private set; }

		public string Frame { get; private set; }

		public int? StatusCode { get; private set; }

		public bool Cancel { get; set; }
	}
}
