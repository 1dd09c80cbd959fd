/*
 * Makes every request this WebClient creates time out after 6000 milliseconds instead of using the
 * WebRequest default.
 */
namespace MITEZA.Settings
{
    using System;
    using System.Net;

    public class WebClientExtender : WebClient
    {
        protected override WebRequest GetWebRequest(Uri uri)
        {
            WebRequest request = base.GetWebRequest(uri);
            request.Timeout = 6000;
            return request;
        }
    }
}
