/*
 * An XML-backed tree item for the country lookup. Assigning RefData parses the node's Name, Symbol
 * and TemplateTypeId attributes. The item is searchable only when the node is a Country element,
 * and it matches a search string case-insensitively against its display text.
 */
using System.Windows.Forms;
using System.Xml;
using LanbeLio.OfficeFormula.UI.Windows.Forms;

namespace LanbeLio.OfficeFormulas.FormulaBuilder
{
	/// <summary>
	/// Metric tree item for use with the Country UI tree
	/// </summary>
	public class CountryTreeItem : ISearchableTreeItem<XmlNode>
	{
		#region Public Properties

		public TreeNode TreeRef { get; set; }

		XmlNode _refData;
		public XmlNode RefData
		{
			get { return _refData; }
			set
			{
				// Parse the name and symbol
				_refData = value;

				// A missing attribute leaves the earlier value in place: an empty name, a null
				// symbol, or template id 0.
				if (_refData.Attributes["Name"] != null)
				    _name = _refData.Attributes["Name"].Value;

			    if (_refData.Attributes["Symbol"] != null)
				    _value = _refData.Attributes["Symbol"].Value;

                if (_refData.Attributes["TemplateTypeId"] != null)
                    int.TryParse(_refData.Attributes["TemplateTypeId"].Value, out _templateId);
			}
		}

        string _name = string.Empty;
        public string DisplayName
		{
			get
			{
				// Append the symbol to the name, for display only
				if (_value == null)
					return _name;

                // For example, Name "France" with Symbol "FR" displays as "France (FR)".
                return string.Format("{0} ({1})", _name, _value);
			}
		}
        string _value;
        public string Value { get { return _value; } }
        int _templateId;
        public int TemplateTypeId{get { return _templateId; }}
		#endregion

		public bool IsSearchable()
		{
			// Region elements are never searchable; only Country elements are.
			return (_refData != null && _refData.Name == "Country");
		}

        public bool IsMatch(string searchString)
        {
            // Matching is a case-insensitive substring test, so "fr" matches "France (FR)".
            return (DisplayName != null &&  DisplayName.ToUpper().Contains(searchString.ToUpper()));
        }

	}
}
