using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions.Descriptors
{
    /// <summary>
    /// Represents a group of function arguments.
    /// </summary>
    [Serializable]
    [ComVisible(true), Guid("CFE181F1-F6B5-4B32-A995-1233578C0248")]
    [XmlRoot("argumentGroup", Namespace = "http://www.vendor.example/applications/office")]
    public struct FunctionModeArgumentGroupDescriptor
    {
        /// <summary>
        /// The identifier of the argument group.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        [XmlAttribute("id")]
        public string Id;

        /// <summary>
        /// The collection of arguments.
        /// </summary>
        /// <remarks>
        /// Order must match the declared parameter order of the Excel function consuming the descriptor.
        /// </remarks>
        [MarshalAs(
            UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT
        )]
        [XmlElement("string", typeof(string), IsNullable = true)]
        [XmlElement("int", typeof(int))]
        [XmlElement("valueProvider", typeof(FunctionModeValueProviderDescriptor), Namespace = "http://www.vendor.example/applications/office")]
        public object[] Arguments;
    }
}
