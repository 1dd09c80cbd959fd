using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions.Descriptors
{
    /// <summary>
    /// Represents the descriptor for a payload key resolver.
    /// </summary>
    [Serializable]
    [ComVisible(true), Guid("21B1781D-CDD9-4321-AC14-CFCA375383AC")]
    [XmlRoot("payloadKeyResolver", Namespace = "http://www.vendor.example/applications/office")]
    public struct FunctionModePayloadKeyResolverDescriptor
    {
        /// <summary>
        /// The strong name of the class which implements the payload key resolver.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        [XmlAttribute("name")]
        public string Name;

        /// <summary>
        /// The unique identifier for the payload key resolver.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        [XmlAttribute("id")]
        public string Id;

        /// <summary>
        /// The GUID of the class which implements the payload key resolver.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        [XmlAttribute("clsid")]
        public string Clsid;
    }
}
