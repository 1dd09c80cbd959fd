using System.CodeDom.Compiler;

namespace WELRINIX.Clients.Office.Common.Legacy
{
	[GeneratedCode("System.Xml", "4.6.1067.0")]
    [System.Serializable]
    [System.Xml.Serialization.XmlType(Namespace="https://settings.vendor.example/DotNet/Excel/SettingsWebService")]
    public enum NumberingType {
        Arabic,
        Roman,
        Alphabetic,
    }
}
