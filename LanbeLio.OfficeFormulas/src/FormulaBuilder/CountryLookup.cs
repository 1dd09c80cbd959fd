/*
 * A country picker dialog that fills a region/country tree from XML and returns either one country
 * (single-select) or a list of checked countries (multi-select). The constructor fixes the mode
 * and wires the handlers. When the form is shown, the tree is built from the menu manager's XML,
 * and a search runs if the search box already has text. In single-select mode, selecting or
 * double-clicking a node stores its symbol and template id through SetCurrentSelection. In
 * multi-select mode, checking a node cascades to its children and toggles OK. Closing the form
 * always gathers the values of the checked items into SelectedSymbolList.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using LanbeLio.Client.Menus;
using FENDALIO.Localization;
using LanbeLio.OfficeFormula.UI.Windows.Forms;
using FENDALIO.Logging;
using FENDALIO.UsageTracking;
using MenuItem = LanbeLio.Client.Menus.MenuItem;

namespace LanbeLio.OfficeFormulas.FormulaBuilder
{
    /// <summary>
    /// Working tree form for the Country Lookup UI
    /// </summary>
    public class CountryLookup : BaseTreeLookupForm<CountryTreeItem>
    {
		#region Constructors & Destructors

        public CountryLookup(bool multiSelectMode, string searchString) : base(searchString)
        {
            // The returned token is kept on the form for usage tracking of this lookup.
            UsageTrackingToken = UsageTracking.EnableUsageTracking("CountryIDLookup", "CIQFORMULABUILDER", true);
            FormTitle = LocalString.Get("Excel_CountryLookup_CountryLookup");

            _multiSelectMode = multiSelectMode;
            // Checkboxes appear only in multi-select mode; single-select relies on tree selection
            // alone.
            searchTreeView.CheckBoxes = multiSelectMode;
            
			// Wire up events
            Load += CountryLookup_Load;
            Shown += CountryLookup_Shown;
            FormClosing += CountryLookup_FormClosing;
            searchTreeView.AfterSelect += searchTreeView_AfterSelect;
            searchTreeView.MouseDoubleClick += searchTreeView_MouseDoubleClick;
            searchTreeView.AfterCheck += searchTreeView_AfterCheck;
            // Assigning the form's CancelButton makes the Escape key click cancelButton.
            CancelButton = cancelButton;
        }

        #endregion

        private void CountryLookup_Load(object sender, EventArgs e)
        {
            // The layout choice is only relevant when several identifiers come back. The order of
            // the added items matters, because OutputLayout casts SelectedIndex straight to
            // ArrayLayout: index 0 is "down column" and index 1 is "across row".
            if (_multiSelectMode)
            {
                identifierLayout.Visible = true;
                identifierLayout.Items.Add(LocalString.Get("Excel_General_ApplyDownColumn"));
                identifierLayout.Items.Add(LocalString.Get("Excel_General_ApplyAcrossRow"));
                identifierLayout.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Redraw the form
        /// Populate the tree and perform the initial search, if appropriate
        /// </summary>
        private void CountryLookup_Shown(object sender, EventArgs e)
        {
            // Update repaints the form before the slower tree population begins.
            Update();
            searchTreeView.RootNode = new TreeNode("Region / Country", 0, 0);

            PopulateTree();

            // The search runs after PopulateTree so that any text already in the search box is
            // matched against the loaded tree data.
            if(!string.IsNullOrEmpty(searchBox.Text))
            {
                // Perform Search
                base.DoSearch();
            }
        }

        /// <summary>
        /// Load the country data from the XML supplied by the menu manager
        /// </summary>
        private void PopulateTree()
        {
            // The first menu item's Value holds the whole country tree as an XML string.
            var menuItems = MenuManager.Default.GetItemsForControl(ControlId.CountryTree);
            if (menuItems != null)
            {

                string xmlStr = (menuItems[0] as MenuItem).Value;

                XmlDocument toParse = new XmlDocument();
                toParse.LoadXml(xmlStr);

                var nav = toParse.CreateNavigator();
                // Moving to the first following element skips any XML declaration or comments and
                // lands on the document's root element.
                nav.MoveToFollowing(XPathNodeType.Element);

                // A navigator created from an XmlDocument implements IHasXmlNode, so the cast
                // recovers the root XmlNode that the tree is built from.
                searchTreeView.TreeRefData = (
                    (IHasXmlNode) nav
                    ).GetNode();
                searchTreeView.RefreshTree();

            }
		}

		#region Events & Methods

		/// <summary>
		/// What happens when a user double clicks on the search tree?
		/// This only makes sense if we are not in multi-select mode
		/// </summary>
		private void searchTreeView_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			// Multi-select results come only from checkboxes, so a double-click there does
			// nothing. In single-select mode, the dialog closes with OK only when the clicked node
			// is a searchable country.
			if (_multiSelectMode) return;
			if (SetCurrentSelection())
			{
				// We only do this for single-select
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		/// <summary>
		/// Enables the OK button when a searchable entry is selected
		/// </summary>
		private void searchTreeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// In single-select mode, OK ends up enabled only when SetCurrentSelection accepts the
			// new node.
			if (_multiSelectMode) return;
			
			OkButton.Enabled = false;
			OkButton.Enabled = SetCurrentSelection();
		}

		/// <summary>
		/// Set the current selection before handing back to caller
		/// </summary>
		private bool SetCurrentSelection()
		{
			// A result is stored only for a selected node whose Tag is a CountryTreeItem of
			// element "Country". Region nodes return false and leave the previously stored symbol
			// and template id unchanged.
			if (_multiSelectMode == false && searchTreeView.SelectedNode != null)
			{
				var itemobj = searchTreeView.SelectedNode.Tag as CountryTreeItem;
				if (itemobj != null)
				{
					if (itemobj.IsSearchable())
					{
						_countrySymbol = itemobj.Value;
                        _templateTypeID = itemobj.TemplateTypeId;
						return true;
					}
				}
			}
			return false;
		}

		void searchTreeView_AfterCheck(object sender, TreeViewEventArgs tveg)
		{
            // Setting Checked from code raises AfterCheck with Action Unknown. Ignoring those
            // events stops the cascade below from re-entering this handler once for every child
            // node.
            if (_multiSelectMode == false || tveg.Action == TreeViewAction.Unknown) return;

		    TreeNode treeNode = tveg.Node;
		    if (treeNode.Nodes.Count > 0)
		    {
		        // Checking a region pushes the same state down to every country beneath it, and
		        // unchecking clears them all.
		        CheckAllChildNodes(treeNode, treeNode.Checked);
		    }

		    ToggleOkButtonInMultiSelectMode();
		}

		void CheckAllChildNodes(TreeNode treeNode, Boolean nodeChecked)
		{
			// Recursion reaches every depth, e.g. region, then sub-region, then country.
			foreach (TreeNode node in treeNode.Nodes)
			{
				node.Checked = nodeChecked;
				if (node.Nodes.Count > 0)
				{
					CheckAllChildNodes(node, nodeChecked);
				}
			}
		}

		private void ToggleOkButtonInMultiSelectMode()
		{
		    // OK is enabled while at least one item in the search list is checked, and disabled
		    // once none are.
		    if (_multiSelectMode)
                OkButton.Enabled = searchTreeView.searchList.Cast<CountryTreeItem>().Any(c => c.TreeRef.Checked);
		}

        void CountryLookup_FormClosing(object sender, FormClosingEventArgs e)
        {
            // This runs on every close, including Cancel. It turns the Value of each checked item
            // into the array the caller reads.
            SelectedSymbolList = searchTreeView.searchList.FindAll((c) => c.TreeRef.Checked).ConvertAll((c) => c.Value).ToArray();
		}

        #endregion

        #region Public Properties

        /// <summary>
        /// The selected template is set only by SetCurrentSelection and stays 0 until a country is
        /// chosen.
        /// </summary>
        public int SelectedTemplate { get { return _templateTypeID; } }

        public string SelectedSymbol { get { return _countrySymbol; } }
		public string[] SelectedSymbolList { get; set; }
        /// <summary>
        /// The selected layout is derived from the selected index of identifierLayout, which is
        /// only filled in multi-select mode.
        /// </summary>
        public ArrayLayout OutputLayout { get { return (ArrayLayout)identifierLayout.SelectedIndex; } }
        #endregion		

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up after ourselves..
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Designer components are released only on an explicit Dispose, not during
			// finalization.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;
	    private bool _multiSelectMode;
	    private string _countrySymbol;
        private int _templateTypeID;
		#endregion
	}
}
