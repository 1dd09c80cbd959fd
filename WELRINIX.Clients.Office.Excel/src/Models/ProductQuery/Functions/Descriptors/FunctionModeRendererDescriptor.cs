using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions.Descriptors
{
    /// <summary>
    /// Represents the descriptor for a renderer.
    /// </summary>
    [Serializable]
    [ComVisible(true), Guid("1F7B9B32-9602-4E86-8F47-72B7795CD68B")]
    [XmlRoot("renderer", Namespace = "http://www.vendor.example/applications/office")]
    public struct FunctionModeRendererDescriptor
    {
        /// <summary>
        /// The strong name of the class which implements the renderer.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        [XmlAttribute("name")]
        public string Name;

        /// <summary>
        /// The unique identifier for the renderer.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        [XmlAttribute("id")]
        public string Id;

        /// <summary>
        /// The GUID of the class which implements the renderer.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        [XmlAttribute("clsid")]
        public string Clsid;
    }
}
