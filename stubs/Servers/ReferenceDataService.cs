// Stand-in for the vendor's legacy reference-data handlers (GET /Excel/<link id>/<version>.axd): to a signed-in
// user it answers the metric names of its data set (104), the user's office item permissions (108), and the
// reference-data files it holds (RefData/*.xml) by name (109 ?file=) or by link id and request type
// (<id>_<requestType>.xml); 401 without a token it issued, 404 for what it does not hold.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace Servers
{
    public class ReferenceDataService
    {
        public const string ExcelPath = "/Excel/";

        private const int MetricNamesLink = 104;
        private const int PermissionsLink = 108;
        private const int FilesLink = 109;

        private readonly SignInService signIn;
        private readonly DataSet data;

        public ReferenceDataService(SignInService signIn, DataSet data)
        {
            this.signIn = signIn;
            this.data = data;
        }

        public void Handle(HttpListenerContext context)
        {
            string user = this.signIn.Authorize(context.Request);
            if (user == null)
            {
                ServerHost.Reply(context, HttpStatusCode.Unauthorized, "text/xml", "<Error>Sign in first</Error>");
                return;
            }

            string[] parts = context.Request.Url.AbsolutePath.Substring(ExcelPath.Length).Split('/');
            int link;
            if (context.Request.HttpMethod != "GET" || parts.Length != 2 || !parts[1].EndsWith(".axd") || !int.TryParse(parts[0], out link))
            {
                ServerHost.Reply(context, HttpStatusCode.BadRequest, "text/xml", "<Error>GET /Excel/&lt;id&gt;/&lt;version&gt;.axd</Error>");
                return;
            }

            string requestType = context.Request.QueryString["requestType"];
            string document;
            if (link == MetricNamesLink)
            {
                document = new XElement("Response", new XElement("Names",
                    this.data.Fields.Select(f => new XElement("Name", new XAttribute("id", f))))).ToString();
            }
            else if (link == PermissionsLink)
            {
                var permissions = XElement.Parse(ReadFile("officeItemPermissions.xml"));
                permissions.SetAttributeValue("user", user);
                document = permissions.ToString();
            }
            else if (link == FilesLink)
            {
                document = ReadFile(context.Request.QueryString["file"]);
            }
            else
            {
                document = ReadFile(link + (string.IsNullOrEmpty(requestType) ? string.Empty : "_" + requestType) + ".xml");
            }

            if (document == null)
            {
                ServerHost.Reply(context, HttpStatusCode.NotFound, "text/xml", "<Error>No such reference data</Error>");
                return;
            }

            ServerHost.Reply(context, HttpStatusCode.OK, "text/xml", document);
        }

        /// <summary>A file of the stand-in's reference data (RefData beside the program); null when it has none.</summary>
        private static string ReadFile(string name)
        {
            if (string.IsNullOrEmpty(name) || name != Path.GetFileName(name))
            {
                return null;
            }

            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RefData", name);
            return File.Exists(path) ? File.ReadAllText(path) : null;
        }
    }
}
