using System.Windows.Forms;

namespace LanbeLio.OfficeFormula.UI.Windows.Forms
{
    /// <summary>
    /// An item that can be shown in a WinForms tree, carries its own data and can be filtered by a
    /// search string.
    /// </summary>
    public interface ISearchableTreeItem<RefDataType>
    {
        /// <summary>
        /// Gets or sets the Tree Reference.
        /// </summary>
        /// <value>The Tree Reference.</value>
        TreeNode TreeRef { get; set; }
        
        RefDataType RefData { get; set; }

        string DisplayName { get; }
        string Value { get; }

        /// <summary>
        /// Items that are not searchable are expected to be skipped before IsMatch is called.
        /// </summary>
        bool IsSearchable();
        bool IsMatch(string searchString);
    }
}
