using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions.Descriptors
{
    /// <summary>
    /// Represents the descriptor for a query factory.
    /// </summary>
    [Serializable]
    [ComVisible(true), Guid("DE078516-11E7-4CA9-BC47-F1ECB06EAAAC")]
    [XmlRoot("queryFactory", Namespace = "http://www.vendor.example/applications/office")]
    public struct FunctionModeQueryFactoryDescriptor
    {
        /// <summary>
        /// The strong name of the class which implements the query factory.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        [XmlAttribute("name")]
        public string Name;

        /// <summary>
        /// The unique identifier for the query factory.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        [XmlAttribute("id")]
        public string Id;

        /// <summary>
        /// The GUID of the class which implements the query factory.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        [XmlAttribute("clsid")]
        public string Clsid;
    }
}
