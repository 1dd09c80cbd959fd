/*
 * Holds the features part of function metadata as a value type that is both COM-visible and
 * XML-serializable; its one field is a list of argument-group descriptors read from and written to
 * the XML namespace given in the attributes.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions.Descriptors
{
    [Serializable]
    [ComVisible(true)]
    [Guid("A645A857-E591-4812-8B6A-B1EBF04B822C")]
    [XmlRoot("features", Namespace = "http://www.welrinix.com/applications/office")]
    public struct FunctionFeaturesDescriptor
    {
        /// <summary>
        /// XmlArray and XmlArrayItem wrap the entries in an argumentGroups element with one
        /// argumentGroup child per descriptor; a default struct leaves this array null.
        /// </summary>
        [XmlArrayItem("argumentGroup", Namespace = "http://www.welrinix.com/applications/office")]
        [XmlArray("argumentGroups", Namespace = "http://www.welrinix.com/applications/office")]
        public FunctionModeArgumentGroupDescriptor[] ArgumentGroups;
    }
}
