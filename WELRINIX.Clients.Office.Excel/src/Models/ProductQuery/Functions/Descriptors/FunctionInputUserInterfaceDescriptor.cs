using System;
using System.Xml.Serialization;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions.Descriptors
{
    /// <summary>
    /// Describes the user interface of a function input.
    /// </summary>
    [Serializable]
    [XmlRoot("userInterface", Namespace = "http://www.vendor.example/applications/office")]
    public struct FunctionInputUserInterfaceDescriptor
    {
        /// <summary>
        /// The resource key to use to lookup the label.
        /// </summary>
        [XmlAttribute("labelResource")]
        public string LabelResource;

        /// <summary>
        /// The resource key to use to lookup the placeholder.
        /// </summary>
        [XmlAttribute("placeholderResource")]
        public string PlaceholderResource;

        /// <summary>
        /// The display order of the input in the user interface.
        /// </summary>
        [XmlAttribute("displayOrder")]
        public int DisplayOrder;

        /// <summary>
        /// True if the input is required when rendering the function; otherwise false.
        /// </summary>
        [XmlAttribute("required")]
        public bool Required;

        /// <summary>
        /// True if the user interface should allow cell references; otherwise false.
        /// </summary>
        [XmlAttribute("acceptCellReference")]
        public bool AcceptCellReference;

        /// <summary>
        /// True if the user interface should allow cell ranges; otherwise false.
        /// </summary>
        [XmlAttribute("acceptCellRange")]
        public bool AcceptCellRange;

        /// <summary>
        /// True if the user interface should only allow cell references; otherwise false.
        /// </summary>
        [XmlAttribute("onlyAllowCellReference")]
        public bool OnlyAllowCellReference;

        /// <summary>
        /// The control type to use when rendering the function user interface.
        /// </summary>
        [XmlAttribute("controlType")]
        public string ControlType;

        /// <summary>
        /// The select control  source to use when rendering the function user interface.
        /// </summary>
        [XmlAttribute("selectSource")]
        public string SelectSource;

        /// <summary>
        /// If using a custom select source, the model query string to use to populate the select input.
        /// </summary>
        [XmlAttribute("customSelectSource")]
        public string CustomSelectSource;

        /// <summary>
        /// When using a text input method, true if the user interface should force integer values; otherwise false.
        /// </summary>
        [XmlAttribute("forceInteger")]
        public bool ForceInteger;

        /// <summary>
        /// When using a text input method, true if the user interface should force positive integer values; otherwise false.
        /// </summary>
        [XmlAttribute("forcePositiveInteger")]
        public bool ForcePositiveInteger;

        /// <summary>
        /// When using a text input method, true to allow field parameters; otherwise false.
        /// </summary>
        [XmlAttribute("fieldParameter")]
        public bool FieldParameter;
    }
}
