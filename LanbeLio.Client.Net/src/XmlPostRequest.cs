using System;
using System.Xml.Linq;

namespace LanbeLio.Client.Net
{
    /// <summary>
    /// Posts an XML body of numbered parameters to an Excel deep link.
    /// </summary>
    public abstract class XmlPostRequest : IRequest
    {
        private readonly ExcelLinkId _excelLinkId;

        protected XmlPostRequest(ExcelLinkId excelLinkId)
        {
            _excelLinkId = excelLinkId;
        }

        public Uri Address
        {
            get { return HttpWebRequestUtilities.XmlLink(_excelLinkId); }
        }

        protected abstract XElement GetPostXml();

        public string GetBody()
        {
            // No indentation, so the whole body is sent on one line.
            return GetPostXml().ToString(SaveOptions.DisableFormatting);
        }

        protected XElement CreateParamNode(int id, object value)
        {
            // Bools are written as "1" or "0", other values in the invariant culture (1.5 is
            // always "1.5"), and null as an empty string.
            return new XElement("Param", new XAttribute("id", id), value is bool ? ((bool)value ? "1" : "0") : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}
