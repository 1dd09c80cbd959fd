using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions.Descriptors
{
    /// <summary>
    /// Represents the descriptor for an audit arguments factory.
    /// </summary>
    [Serializable]
    [ComVisible(true), Guid("CA2E9358-7340-4E3D-B2EB-1CBCA5D731EF")]
    [XmlRoot("auditArgumentsFactory", Namespace = "http://www.vendor.example/applications/office")]
    public struct FunctionModeAuditArgumentsFactoryDescriptor
    {
        /// <summary>
        /// The strong name of the class which implements the audit arguments factory.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        [XmlAttribute("name")]
        public string Name;

        /// <summary>
        /// The unique identifier for the audit arguments factory.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        [XmlAttribute("id")]
        public string Id;

        /// <summary>
        /// The GUID of the class which implements the audit arguments factory.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        [XmlAttribute("clsid")]
        public string Clsid;
    }
}
