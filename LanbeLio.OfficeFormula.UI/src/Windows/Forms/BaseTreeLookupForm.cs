/*
 * A base lookup dialog that shows an XML-backed tree with a search box, a Go button, OK and
 * Cancel. The constructor builds the controls and puts a placeholder root node in the tree, and
 * the Load handler sets the caption from FormTitle and refreshes the tree. Enter in the search box
 * and the Go button both run DoSearch. DoSearch scans the tree's searchList from just past the
 * last hit, wrapping to the start, and highlights the next match. The three fields after the
 * default constructor carry search state between calls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;


namespace LanbeLio.OfficeFormula.UI.Windows.Forms
{
    public abstract class BaseTreeLookupForm<TreeItemType> : BaseOfficeWinForm where TreeItemType : ISearchableTreeItem<XmlNode>, new()
    {
        protected Label searchLabel;
        protected TextBox searchBox;
        protected SearchableXmlTree<TreeItemType> searchTreeView;
        protected Button OkButton;
        protected Button searchButton;
        protected Button cancelButton;
        protected ComboBox identifierLayout;
        protected GroupBox groupBox1;

        public string FormTitle { get; set; }

		public BaseTreeLookupForm() : this(null) {}
		/// <summary>
		/// Untrimmed text of the previous search, which DoSearch compares with the current text to
		/// tell a new query from a repeat.
		/// </summary>
		string _lastSearchInput = "";
		/// <summary>
		/// Index in searchList of the latest hit, or -1 before any search.
		/// </summary>
		int _currentLocationInSearchList = -1;
		/// <summary>
		/// Index of the first hit of the current query; a later search that lands on it again means
		/// every match has been visited.
		/// </summary>
		int _previousLocationInSearchList = -1;
        public BaseTreeLookupForm(string searchString)
        {
            InitializeComponent();
            CustomizeComponent(searchString);
        }

        private void CustomizeComponent(string searchString)
        {
            this.SuspendLayout();
            this.searchTreeView.BeginUpdate();

            // A null or blank argument leaves the box empty, and a given string is only filled in,
            // not searched.
            if (searchString != null && searchString.Trim().Length > 0)
            {
                this.searchBox.Text = searchString;
            }
            // This placeholder root is shown until the Load handler calls RefreshTree.
            TreeNode rootNode = new TreeNode("Loading...");
            this.searchTreeView.RootNode = rootNode;

            this.searchTreeView.EndUpdate();
			
            this.ResumeLayout();
        }

		protected void InitializeComponent()
        {
			this.searchLabel = new Label();
			this.searchBox = new TextBox();
			this.searchTreeView = new SearchableXmlTree<TreeItemType>();
			this.OkButton = new Button();
			this.cancelButton = new Button();
			this.searchButton = new Button();
			this.identifierLayout = new ComboBox();
            groupBox1 = new GroupBox();
            groupBox1.SuspendLayout();
			this.SuspendLayout();


			this.searchLabel.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right));
			this.searchLabel.AutoSize = true;
			this.searchLabel.Location = new System.Drawing.Point(18, 17);
			this.searchLabel.Name = "searchLabel";
			this.searchLabel.Size = new System.Drawing.Size(40, 13);
			this.searchLabel.TabIndex = 0;
            this.searchLabel.Text = "Search";

			this.searchBox.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right));
			this.searchBox.Location = new System.Drawing.Point(64, 17);
			this.searchBox.Name = "searchBox";
			this.searchBox.Size = new System.Drawing.Size(238, 21);
			this.searchBox.TabIndex = 1;
			this.searchBox.KeyPress += new KeyPressEventHandler(this.searchBox_KeyPress);

			this.searchTreeView.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.searchTreeView.Location = new System.Drawing.Point(21, 46);
			this.searchTreeView.Name = "searchTreeView";
			this.searchTreeView.Size = new System.Drawing.Size(337, 226);
			this.searchTreeView.TabIndex = 2;
			this.searchTreeView.Visible = true;
			this.searchTreeView.KeyPress += new KeyPressEventHandler(this.searchTreeView_KeyPress);
			// 
			// OkButton
			// 
			this.OkButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OkButton.Enabled = false;
			this.OkButton.Location = new System.Drawing.Point(252, 286);
			this.OkButton.Name = "OkButton";
			this.OkButton.Size = new System.Drawing.Size(50, 23);
			this.OkButton.TabIndex = 3;
			this.OkButton.Text = "&OK";
			this.OkButton.Click += new EventHandler(this.OkButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(308, 286);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(50, 23);
			this.cancelButton.TabIndex = 4;
			this.cancelButton.Text = "&Cancel";
			this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
            // 
            // searchButton
            // 
            this.searchButton.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.searchButton.Location = new System.Drawing.Point(308, 17);
            this.searchButton.Name = "searchButton";
            this.searchButton.Size = new System.Drawing.Size(50, 23);
            this.searchButton.TabIndex = 5;
            this.searchButton.Text = "&Go";
            this.searchButton.Click += new EventHandler(this.searchButton_Click);
			// 
			// identifierLayout
			// 
			this.identifierLayout.Anchor = ((AnchorStyles)((((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right))));
			this.identifierLayout.DropDownStyle = ComboBoxStyle.DropDownList;
			this.identifierLayout.Location = new System.Drawing.Point(21, 288);
			this.identifierLayout.Name = "identifierLayout";
			this.identifierLayout.Size = new System.Drawing.Size(213, 21);
			this.identifierLayout.TabIndex = 6;
            this.identifierLayout.Visible = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.identifierLayout);
            this.groupBox1.Controls.Add(this.cancelButton);
            this.groupBox1.Controls.Add(this.searchLabel);
            this.groupBox1.Controls.Add(this.searchButton);
            this.groupBox1.Controls.Add(this.searchBox);
            this.groupBox1.Controls.Add(this.searchTreeView);
            this.groupBox1.Controls.Add(this.OkButton);
            this.groupBox1.Location = new System.Drawing.Point(12, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(378, 324);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
			// 
			// Lookup
			// 
			this.ClientSize = new System.Drawing.Size(402, 340);
            this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = FormBorderStyle.Sizable;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Lookup";
			this.Load += new EventHandler(this.BaseTreeLookupForm_Load);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}

		private void searchTreeView_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Enter toggles the selected node between expanded and collapsed.
			if ((e.KeyChar == '\r') && (this.searchTreeView.SelectedNode != null))
			{
				if (searchTreeView.SelectedNode.IsExpanded)
				{
					searchTreeView.SelectedNode.Collapse();
				}
				else
				{
					searchTreeView.SelectedNode.Expand();
				}
			}
		}

		private void BaseTreeLookupForm_Load(object sender, EventArgs e)
		{
            this.Text = FormTitle;
			this.searchTreeView.RefreshTree();
		}

		private void searchBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				e.Handled = true;	// Swallow the key
				DoSearch();
			}
		}

		private void searchButton_Click(object sender, EventArgs e)
		{
			DoSearch();
		}

        protected void DoSearch()
        {
            if (string.IsNullOrEmpty(this.searchBox.Text) || string.IsNullOrEmpty(this.searchBox.Text.Trim()))
            {
                OfficeMessageBox.Show(FENDALIO.Localization.LocalString.Get("General_General_PleaseEnterSearchCriteria"));
                return;
            }
			string searchCriteria = this.searchBox.Text.Trim();
			// Stepping one past the last hit makes a repeated search move on, and the first search
			// turns -1 into 0.
			_currentLocationInSearchList++;
			ISearchableTreeItem<XmlNode> searchedItem = searchInAList(_currentLocationInSearchList, searchCriteria);
			
            if (searchedItem != null)
			{
				if (searchTreeView.SelectedNode != null)
				{
					searchTreeView.SelectedNode.BackColor = Color.Empty;
				}
				if (searchedItem != null)
				{
					searchTreeView.SelectedNode = searchedItem.TreeRef;
					searchTreeView.Select();
					searchedItem.TreeRef.BackColor = Color.Yellow;
					searchedItem.TreeRef.Parent.Expand();

					// Example: the first query hits 2, which is saved as the start, the next Go
					// hits 5, and the next wraps and hits 2 again, so the message is shown and all
					// highlights are cleared.
					if (_currentLocationInSearchList == _previousLocationInSearchList)
					{
                        OfficeMessageBox.Show(FENDALIO.Localization.LocalString.Get("General_Search_NoMoreMatches"));
						foreach (TreeItemType node in searchTreeView.searchList)
						{
							node.TreeRef.BackColor = Color.Empty;
						}
					}

				}
			}
			else
			{
                OfficeMessageBox.Show(FENDALIO.Localization.LocalString.Get("General_Search_NoResult"));
			}

			searchBox.Focus();
			
			// Only a changed query records its hit as the cycle start, and a miss still leaves the
			// index advanced.
			if (searchBox.Text != _lastSearchInput && _currentLocationInSearchList > -1)
			{
				_previousLocationInSearchList = _currentLocationInSearchList;
			}
			
			_lastSearchInput = searchBox.Text;
		}

		private ISearchableTreeItem<XmlNode> searchInAList(int currentLocation, string searchStr)
		{
			// Each entry is visited once, starting at currentLocation and wrapping. With 5 entries
			// and currentLocation 3 the indices are 3 and 4; then at i=2 currentLocation becomes
			// -2, giving 0, 1 and 2. An empty list or no match returns null.
			for (int i = 0; i < searchTreeView.searchList.Count; i++)
			{
				if (currentLocation + i >= searchTreeView.searchList.Count)
				{
					currentLocation = -1 * i;
				}
				ISearchableTreeItem<XmlNode> node = searchTreeView.searchList[currentLocation + i];
				if (node.IsMatch(searchStr))
				{
					_currentLocationInSearchList = currentLocation + i;
					return node;
				}
			}
			return null;
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
            this.Close();
		}

		private void OkButton_Click(object sender, EventArgs e)
		{			
			this.Close();
		}
	}
}
