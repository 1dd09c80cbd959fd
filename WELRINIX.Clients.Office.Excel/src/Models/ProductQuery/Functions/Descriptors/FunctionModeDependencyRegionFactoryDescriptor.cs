using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions.Descriptors
{
    /// <summary>
    /// Represents the descriptor for a dependency region factory.
    /// </summary>
    [Serializable]
    [ComVisible(true), Guid("A43D43E6-4A02-4B8F-8AA9-7DF293C04DE1")]
    [XmlRoot("dependencyFactory", Namespace = "http://www.vendor.example/applications/office")]
    public struct FunctionModeDependencyRegionFactoryDescriptor
    {
        /// <summary>
        /// The strong name of the class which implements the dependency region factory.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        [XmlAttribute("name")]
        public string Name;

        /// <summary>
        /// The unique identifier for the dependency region factory.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        [XmlAttribute("id")]
        public string Id;

        /// <summary>
        /// The GUID of the class which implements the dependency region factory.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        [XmlAttribute("clsid")]
        public string Clsid;
    }
}
