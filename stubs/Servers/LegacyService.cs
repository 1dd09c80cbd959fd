// Stand-in for the vendor's legacy login and settings handlers: POST /Excel/206/<version>.axd signs a user in whose
// bearer token the sign-in stand-in issued (an <Envelope> whose header carries the client's ReleaseID), answering the
// current release of its formula definitions and whether the client's copies (of that release or not) have expired;
// POST /Excel/218/<version>.axd answers the legacy settings page's options (RefData/legacySettings.xml); the settings
// web service's GetSettingsForUserForMI (SOAP, /Excel/<version>/SettingsWebServiceForMI.asmx) answers a user's saved
// preferences (RefData/legacyUserSettings.xml). Without an issued token: an error envelope, or 401 from the web service.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace Servers
{
    public class LegacyService
    {
        public const string LoginPath = "/Excel/206/";
        public const string SettingsPath = "/Excel/218/";
        public const string SettingsServicePath = "/Excel/10.0.0.0/SettingsWebServiceForMI.asmx";

        private const string SettingsServiceNamespace = "https://www.settings-service.example/DotNet/Excel/SettingsWebService";
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";

        private readonly SignInService signIn;

        public LegacyService(SignInService signIn)
        {
            this.signIn = signIn;
        }

        /// <summary>The release of the formula definitions the server hands out now.</summary>
        public int ExcelRelease { get; set; } = 1;

        public void HandleLogin(HttpListenerContext context)
        {
            XElement header = ReadEnvelope(context).Element("Header");
            if (this.signIn.Authorize(context.Request) == null)
            {
                ReplyError(context, "Sign in first");
                return;
            }

            string clientRelease = header?.Elements("Item").Where(i => (string)i.Attribute("name") == "ReleaseID").Select(i => (string)i.Attribute("value")).FirstOrDefault();
            string expired = clientRelease == this.ExcelRelease.ToString() ? "0" : "1";
            ServerHost.Reply(context, HttpStatusCode.OK, "text/xml", new XElement("Envelope", new XElement("Response",
                new XElement("ExcelReleaseId", this.ExcelRelease),
                new XElement("GetFormulas", expired),
                new XElement("GetPropFormulas", expired))).ToString());
        }

        public void HandleSettings(HttpListenerContext context)
        {
            ReadEnvelope(context);
            if (this.signIn.Authorize(context.Request) == null)
            {
                ReplyError(context, "Sign in first");
                return;
            }

            ServerHost.Reply(context, HttpStatusCode.OK, "text/xml", XElement.Load(RefDataFile("legacySettings.xml")).ToString());
        }

        public void HandleSettingsService(HttpListenerContext context)
        {
            XElement body = XElement.Parse(ServerHost.ReadBody(context.Request)).Element(Soap + "Body");
            if (this.signIn.Authorize(context.Request) == null)
            {
                ServerHost.Reply(context, HttpStatusCode.Unauthorized, "text/plain", "Sign in first");
                return;
            }

            XElement call = body?.Elements().FirstOrDefault();
            if (call == null || call.Name != XName.Get("GetSettingsForUserForMI", SettingsServiceNamespace))
            {
                ServerHost.Reply(context, HttpStatusCode.NotImplemented, "text/plain", "Not served here: " + call?.Name.LocalName);
                return;
            }

            // the saved preferences in no namespace, as the client's dictionary reads its items
            XElement settings = XElement.Load(RefDataFile("legacyUserSettings.xml"));
            var result = new XElement(XName.Get("GetSettingsForUserForMIResult", SettingsServiceNamespace),
                settings.Elements().Select(item => new XElement(item)));
            ServerHost.Reply(context, HttpStatusCode.OK, "text/xml; charset=utf-8",
                new XElement(Soap + "Envelope",
                    new XAttribute(XNamespace.Xmlns + "soap", Soap),
                    new XAttribute(XNamespace.Xmlns + "xsi", "http://www.w3.org/2001/XMLSchema-instance"),
                    new XElement(Soap + "Body", new XElement(XName.Get("GetSettingsForUserForMIResponse", SettingsServiceNamespace), result))).ToString(SaveOptions.DisableFormatting));
        }

        private static XElement ReadEnvelope(HttpListenerContext context)
        {
            return XElement.Parse(ServerHost.ReadBody(context.Request));
        }

        private static void ReplyError(HttpListenerContext context, string message)
        {
            ServerHost.Reply(context, HttpStatusCode.OK, "text/xml", new XElement("Envelope", new XElement("Response",
                new XElement("Error", new XAttribute("code", 1), message))).ToString());
        }

        private static string RefDataFile(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RefData", name);
        }
    }
}
