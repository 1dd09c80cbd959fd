using System.Web.Services;
using System.Web.Services.Protocols;
using LanbeLio.Client.Net;

namespace LanbeLio.Client.Services
{
    /// <summary>
    /// SOAP client of the sign-in service; NoOp answers true when the service is reachable.
    /// </summary>
    [WebServiceBinding(Name = "AuthenticateServiceSoap", Namespace = "http://www.vendor.example/applications/office")]
    public class AuthenticateService : SoapHttpClientProtocol
    {
        public AuthenticateService()
        {
            Url = new System.Uri(HttpWebRequestUtilities.LanbeLioXmlUri, "/Authenticate.asmx").ToString();
        }

        /// <summary>
        /// Set for probes, so that a failing proxy raises no prompt.
        /// </summary>
        public bool SuppressProxyPrompt { get; set; }

        [SoapDocumentMethod("http://www.vendor.example/applications/office/NoOp")]
        public bool NoOp()
        {
            object[] results = Invoke("NoOp", new object[0]);
            return (bool)results[0];
        }
    }
}
