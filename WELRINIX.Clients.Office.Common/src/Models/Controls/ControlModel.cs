/*
 * A COM-visible control read from an XML manifest. It carries the names of its label, image and
 * tooltip resources, its command, optional API command numbers, and boolean flags named for cell
 * conditions. Its effective enabled state combines the manifest's enabled attribute with the
 * runtime Action attached to it. An action that UpdateEnabled has disabled therefore disables any
 * control whose Action is that descriptor.
 */
using System;
using System.Xml.Serialization;
using WELRINIX.Clients.Office.Common.Models.Actions;

namespace WELRINIX.Clients.Office.Common.Models.Controls
{
    [System.Serializable]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("7FF77FEB-BA87-40D6-893E-0E74335F4FDD")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(IControlModel))]
    [XmlRoot("control", Namespace = "http://www.vendor.example/applications/office")]
    public class ControlModel : IControlModel
    {
        /// <summary>
        /// Backing store for the enabled attribute alone. When an Action is attached, the Enabled
        /// getter filters this value through the action's state.
        /// </summary>
        private bool enabled;
        
        [XmlAttribute("name")]
        public string Name { get; set; }
        
        [XmlAttribute("enabled")]
        public bool Enabled {
            // True only if the control's own flag is set and the attached action, if any, is
            // enabled. Example: enabled=true with an Action whose Enabled is false reads as false.
            // XmlSerializer writes this combined value, not the stored flag.
            get { return enabled && (Action == null || Action.Enabled); }
            set { enabled = value; }
        }

        /// <summary>
        /// Not part of the XML. It is assigned at runtime, and while it is null the control's own
        /// flag decides alone.
        /// </summary>
        [XmlIgnore]
        public ActionDescriptor Action { get; set; }

        [XmlAttribute("visible")]
        public bool Visible { get; set; }

        [XmlAttribute("labelName")]
        public string LabelName { get; set; }

        [XmlAttribute("imageName")] 
        public string ImageName { get; set; }

        [XmlAttribute("screentipName")] 
        public string ScreentipName { get; set; }

        [XmlAttribute("supertipName")] 
        public string SupertipName { get; set; }

        [XmlAttribute("pressed")] 
        public bool Pressed { get; set; }

        [XmlAttribute("command")] 
        public string Command { get; set; }

        [XmlAttribute("keytip")] 
        public string Keytip { get; set; }

        [XmlAttribute("descriptionName")] 
        public string DescriptionName { get; set; }
        
        [XmlAttribute("apiCommandEnable")] 
        public string ApiCommandEnable { get; set; }
        
        [XmlAttribute("apiCommandVisible")] 
        public string ApiCommandVisible { get; set; }

        [XmlAttribute("hideOnEmptyCell")]
        public bool HideOnEmptyCell { get; set; }
        
        [XmlAttribute("hideOnFormulaCell")]
        public bool HideOnFormulaCell { get; set; }

        [XmlAttribute("hideOnMultiSelect")]
        public bool HideOnMultiSelect { get; set; }
        
        [XmlAttribute("showOnlyOnFormulaCell")]
        public bool ShowOnlyOnFormulaCell { get; set; }
        
        [XmlAttribute("showOnlyOnAuditableFormulaCell")]
        public bool ShowOnlyOnAuditableFormulaCell { get; set; }

        [XmlAttribute("hideOnAuditableCell")]
        public bool HideOnAuditableCell { get; set; }
        
        /// <summary>
        /// True when apiCommandEnable holds text. Check it before reading ApiCommandEnableAsInt.
        /// </summary>
        public bool IsApiCommandEnableSet
        {
            get { return !String.IsNullOrEmpty(ApiCommandEnable); }
        }
        
        public bool IsApiCommandVisibleSet
        {
            get { return !String.IsNullOrEmpty(ApiCommandVisible); }
        }
        
        public int ApiCommandEnableAsInt
        {
            get
            {
                // Invariant-culture integer parse. A null string gives 0, and non-numeric text
                // throws FormatException.
                return System.Convert.ToInt32(ApiCommandEnable, System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        
        public int ApiCommandVisibleAsInt
        {
            get
            {
                return System.Convert.ToInt32(ApiCommandVisible, System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// XmlSerializer builds the object through this constructor, so these are the values for
        /// any attributes the manifest omits.
        /// </summary>
        public ControlModel()
        {
            // Defaults.
            Enabled = true;
            Visible = true;
            // A control is unpressed unless the manifest says otherwise.
            Pressed = false;
            HideOnEmptyCell = false;
            HideOnFormulaCell = false;
            HideOnMultiSelect = false;
            ShowOnlyOnFormulaCell = false;
            ShowOnlyOnAuditableFormulaCell = false;
            HideOnAuditableCell = false;
        }
    }
}
