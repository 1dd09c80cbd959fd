/*
 * Shows the transactions for the selected parent object. The chosen search type and role or
 * feature filter go into a request sent through the base control's asynchronous search. Each
 * response Item becomes a TransactionResultItem, and on completion the grid columns are rebuilt
 * for the search type that was sent.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using LanbeLio.Client;
using LanbeLio.Client.Menus;
using MenuItem = LanbeLio.Client.Menus.MenuItem;
using LanbeLio.Client.Net;
using LanbeLio.OfficeFormula.UI.Windows.Forms;

namespace LanbeLio.OfficeFormula.UI.Windows.IdLookup
{
	/// <summary>
	/// Interaction logic for TransactionResults.xaml
	/// </summary>
	public partial class TransactionResults 
	{
		protected override System.Windows.Controls.ComboBox FilterBox { get { return cbTransactionFilter; } }

		protected override ControlId FilterControlId { get { return ControlId.IdLookupTransactionFilters; } }

		public override System.Windows.Controls.ListView ResultGrid { get { return dgTransactions; } }

		protected override System.Windows.Controls.CheckBox SelectAllBox { get { return cbSelectAll; } }

		public override System.Windows.Controls.Button AddButton { get { return btAddTransaction; } }

		public TransactionResults()
		{
			InitializeComponent();
			if (DesignerProperties.GetIsInDesignMode(this))
				return;

			cbRoleFilter.ItemsSource = MenuManager.Default.GetItemsForControl(ControlId.IdLookupTransactionRoleFilters);
		}

		public void DoTransactionSearch(int objectId)
		{
			var searchTypeItem = (MenuItem) cbTransactionFilter.SelectedValue;
			// Kept in a field because OnSearchComplete runs later on the dispatcher and picks the
			// result columns from it.
			_searchTypeId = int.Parse(searchTypeItem.Value);
			var roleFilterItem = (MenuItem) cbRoleFilter.SelectedValue;
			int roleFilterId = int.Parse(roleFilterItem.Value);

			var request = new TransactionRequest(objectId, _searchTypeId, roleFilterId, ExcelLinkId.IdLookupTransactionSearch);

			DoSearch(request);

			dgTransactions.UnselectAll();
		}

		protected override List<IdLookupResultItem> CreateResultItems(XDocument response)
		{
			// Rows come from Response/Transactions/Item. A missing Response or Transactions
			// element throws here, and the base OnSearchResponse logs the exception.
			return response.Element("Response").Element("Transactions").Elements("Item").Select(x => new TransactionResultItem(x)).Cast<IdLookupResultItem>().ToList();
		}

		private void btGo_Click(object sender, RoutedEventArgs e)
		{
			if (ParentSelectedItem != null)
				DoTransactionSearch(ParentSelectedItem.ObjectId);
		}

		/// <summary>
		/// Notify that the AsyncCompute is complete
		/// </summary>
		protected override void OnSearchComplete()
		{
			// The columns are rebuilt after a failed search too, because the base schedules
			// OnSearchComplete in its finally block.
			var columns = ((GridView)dgTransactions.View).Columns;

			// Clear out the old columns
			columns.Clear();

			// Get the columns to display based on the search type
			var cols = DisplayColumnMap.GetTransactionResultsColumns(_searchTypeId);
			foreach (var col in cols)
				columns.Add(col);

			base.OnSearchComplete();
		}

		private int _searchTypeId = -1;

		private void cbTransactionFilter_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Filter value "2" switches the second combo box to primary-feature filters, and any
			// other value uses role filters. Resetting to index 0 keeps an item selected, so
			// DoTransactionSearch can read its SelectedValue.
			if (((MenuItem)cbTransactionFilter.SelectedItem).Value == "2")
			{
				lblFilter.Text = "and Primary Feature";
				cbRoleFilter.ItemsSource = MenuManager.Default.GetItemsForControl(ControlId.IdLookupTransactionFeatureFilters);
			}
			else
			{
				lblFilter.Text = "and Role";
				cbRoleFilter.ItemsSource = MenuManager.Default.GetItemsForControl(ControlId.IdLookupTransactionRoleFilters);
			}
			cbRoleFilter.SelectedIndex = 0;
		}

		private void miViewTransactions_Click(object sender, RoutedEventArgs e)
		{
			// The clicked element's DataContext supplies the transaction, and ParentSelectedItem
			// supplies the company. For example, transaction 5 under company 7 builds
			// "&transactionId=5&companyId=7".
			var item = ((FrameworkElement)sender).DataContext as TransactionResultItem;
			var parent = ParentSelectedItem;

			var browser = new Browser();
			browser.OpenPage(Browser.linkItemId.TransactionDetails,
							 "&transactionId="+item.ObjectId+"&companyId="+parent.ObjectId);

		}
	}
}
