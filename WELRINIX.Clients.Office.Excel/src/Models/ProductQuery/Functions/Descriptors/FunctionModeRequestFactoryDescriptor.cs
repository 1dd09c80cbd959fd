using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions.Descriptors
{
    /// <summary>
    /// Represents the descriptor for a request factory.
    /// </summary>
    [Serializable]
    [ComVisible(true), Guid("C815D620-4FD1-4815-9C07-5CC4F4396754")]
    [XmlRoot("requestFactory", Namespace = "http://www.vendor.example/applications/office")]
    public struct FunctionModeRequestFactoryDescriptor
    {
        /// <summary>
        /// The strong name of the class which implements the request factory.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        [XmlAttribute("name")]
        public string Name;

        /// <summary>
        /// The unique identifier for the request factory.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        [XmlAttribute("id")]
        public string Id;

        /// <summary>
        /// The GUID of the class which implements the request factory.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        [XmlAttribute("clsid")]
        public string Clsid;
    }
}
