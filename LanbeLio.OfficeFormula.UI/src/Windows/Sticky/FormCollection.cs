using System.Collections.Generic;
using System.Xml.Serialization;

namespace LanbeLio.OfficeFormula.UI.Windows.Sticky
{
    [System.Serializable]
    [XmlType( "Forms" )]
    public class FormCollection
    {
        /// <summary>
        /// Written as CurrentVersion on save; loading does not read or check it.
        /// </summary>
        [XmlAttribute( "version" )]
        public int Version { get; set; }
        /// <summary>
        /// For our XMl mapping we want <c>FormPropertyCollection</c> but we want
        /// want <see cref="IPropertyCollection.FormId"/> to be the id key for our XML entry
        /// </summary>
        [XmlElement( Type=typeof(FormPropertyCollection), ElementName="Form"  )]
        public List<FormPropertyCollection> Forms;

    }
}
