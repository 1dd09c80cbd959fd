using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions.Descriptors
{
    /// <summary>
    /// Represents the descriptor for a value provider.
    /// </summary>
    [Serializable]
    [ComVisible(true), Guid("AE290B85-9544-40B2-831C-2FE55B64FC4D")]
    [XmlRoot("valueProvider", Namespace = "http://www.vendor.example/applications/office")]
    public struct FunctionModeValueProviderDescriptor
    {
        /// <summary>
        /// The strong name of the class which implements the value provider.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        [XmlAttribute("name")]
        public string Name;

        /// <summary>
        /// The GUID of the class which implements the value provider.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        [XmlAttribute("clsid")]
        public string Clsid;

        /// <summary>
        /// The collection of arguments.
        /// </summary>
        /// <remarks>
        /// Order must align with declared order of value provider constructor argument order.
        /// </remarks>
        [MarshalAs(
            UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT
        )]
        [XmlElement("string", typeof(string))]
        [XmlElement("int", typeof(int))]
        [XmlElement("valueProvider", typeof(FunctionModeValueProviderDescriptor), Namespace = "http://www.vendor.example/applications/office")]
        public object[] Arguments;
    }
}
