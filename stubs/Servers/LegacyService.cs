// Stand-in for the vendor's legacy login and settings handlers: POST /Excel/206/<version>.axd signs a user in whose
// bearer token the sign-in stand-in issued (an <Envelope> whose header carries the client's ReleaseID), answering the
// current release of its formula definitions and whether the client's copies (of that release or not) have expired;
// POST /Excel/218/<version>.axd answers the legacy settings page's options (RefData/legacySettings.xml); the settings
// web service's GetSettingsForUserForMI (SOAP, /Excel/<version>/SettingsWebServiceForMI.asmx) answers a user's saved
// preferences (RefData/legacyUserSettings.xml); the screening web service's RunScreenForExcelClientForMI (SOAP,
// /MELMEFENDotNet/Screening/<version>/ScreeningForMIExcel.asmx) runs a saved screen (RefData/screens.xml) over the data
// set: the identifiers whose field is at least the screen's minimum, largest first, as many as asked (-1: all).
// Without an issued token: an error envelope, or 401 from the web services.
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
        public const string ScreeningServicePath = "/MELMEFENDotNet/Screening/10.0.0.0/ScreeningForMIExcel.asmx";

        private const string SettingsServiceNamespace = "https://www.settings-service.example/DotNet/Excel/SettingsWebService";
        private const string ScreeningServiceNamespace = "http://www.LanbeLio.com/MELMEFENDotNet/Screening/ScreeningForMIExcel";
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";

        private readonly SignInService signIn;
        private readonly DataSet data;

        public LegacyService(SignInService signIn, DataSet data)
        {
            this.signIn = signIn;
            this.data = data;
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
            XElement call = this.ReadCall(context, XName.Get("GetSettingsForUserForMI", SettingsServiceNamespace));
            if (call == null)
            {
                return;
            }

            // the saved preferences in no namespace, as the client's dictionary reads its items
            XElement settings = XElement.Load(RefDataFile("legacyUserSettings.xml"));
            ReplySoap(context, new XElement(XName.Get("GetSettingsForUserForMIResult", SettingsServiceNamespace),
                settings.Elements().Select(item => new XElement(item))));
        }

        public void HandleScreeningService(HttpListenerContext context)
        {
            XNamespace ns = ScreeningServiceNamespace;
            XElement call = this.ReadCall(context, ns + "RunScreenForExcelClientForMI");
            if (call == null)
            {
                return;
            }

            XElement screen = XElement.Load(RefDataFile("screens.xml")).Elements("Screen").FirstOrDefault(s => (string)s.Attribute("id") == (string)call.Element(ns + "screenId"));
            if (screen == null)
            {
                ServerHost.Reply(context, HttpStatusCode.InternalServerError, "text/xml; charset=utf-8", new XElement(Soap + "Envelope", new XElement(Soap + "Body",
                    new XElement(Soap + "Fault", new XElement("faultcode", "soap:Server"), new XElement("faultstring", "No such screen")))).ToString());
                return;
            }

            string field = (string)screen.Attribute("field");
            double min = (double)screen.Attribute("min");
            int count = (int)call.Element(ns + "numOfResults");
            var peers = this.data.Identifiers
                .Select(id => new { id, value = this.data.Get(id, field) as double? })
                .Where(p => p.value >= min)
                .OrderByDescending(p => p.value)
                .Select(p => p.id);
            ReplySoap(context, new XElement(ns + "RunScreenForExcelClientForMIResult",
                (count < 0 ? peers : peers.Take(count)).Select(id => new XElement(ns + "string", id))));
        }

        /// <summary>The SOAP call in the request's body when it is the operation served and the user is signed in; else the reply is sent and null returned.</summary>
        private XElement ReadCall(HttpListenerContext context, XName operation)
        {
            XElement call = XElement.Parse(ServerHost.ReadBody(context.Request)).Element(Soap + "Body")?.Elements().FirstOrDefault();
            if (this.signIn.Authorize(context.Request) == null)
            {
                ServerHost.Reply(context, HttpStatusCode.Unauthorized, "text/plain", "Sign in first");
                return null;
            }

            if (call == null || call.Name != operation)
            {
                ServerHost.Reply(context, HttpStatusCode.NotImplemented, "text/plain", "Not served here: " + call?.Name.LocalName);
                return null;
            }

            return call;
        }

        /// <summary>Answers the operation's result in its response element.</summary>
        private static void ReplySoap(HttpListenerContext context, XElement result)
        {
            XName response = XName.Get(result.Name.LocalName.Substring(0, result.Name.LocalName.Length - "Result".Length) + "Response", result.Name.NamespaceName);
            ServerHost.Reply(context, HttpStatusCode.OK, "text/xml; charset=utf-8",
                new XElement(Soap + "Envelope",
                    new XAttribute(XNamespace.Xmlns + "soap", Soap),
                    new XAttribute(XNamespace.Xmlns + "xsi", "http://www.w3.org/2001/XMLSchema-instance"),
                    new XElement(Soap + "Body", new XElement(response, result))).ToString(SaveOptions.DisableFormatting));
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
