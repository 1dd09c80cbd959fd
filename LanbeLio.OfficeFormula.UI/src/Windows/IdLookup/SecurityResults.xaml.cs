using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using LanbeLio.Client;
using LanbeLio.Client.Menus;
using LanbeLio.Client.Net;

namespace LanbeLio.OfficeFormula.UI.Windows.IdLookup
{
	/// <summary>
	/// Interaction logic for SecurityResults.xaml
	/// </summary>
	public partial class SecurityResults
	{
		protected override System.Windows.Controls.ComboBox FilterBox { get { return cbSecurityFilter; } }

		protected override ControlId FilterControlId { get { return ControlId.IdLookupSecurityFilters; } }

		public override System.Windows.Controls.ListView ResultGrid { get { return dgSecurities; } }

		protected override System.Windows.Controls.CheckBox SelectAllBox { get { return cbSelectAll; } }

		public override System.Windows.Controls.Button AddButton { get { return btAddSecurity; } }

		public SecurityResults()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Perform a search request, populate the search results into our result grid
		/// </summary>
		/// <param name="objectId">Object id to find securities under</param>
		/// <param name="isMarketAggregate">If true, then the given object id is interpreted to be an index id</param>
		public void DoSecuritySearch(int objectId, bool isMarketAggregate)
		{
			// The selected filter's Value must be an integer string, otherwise Parse throws before
			// any request is sent.
			int filterId = int.Parse(((MenuItem)cbSecurityFilter.SelectedValue).Value);
			var request = new SecurityRequest(objectId, filterId, isMarketAggregate, ExcelLinkId.IdLookupSecuritySearch);
			DoSearch(request);

			// Runs right after the asynchronous search is started, so the old selection is cleared
			// before the new results arrive.
			dgSecurities.UnselectAll();
		}

		protected override List<IdLookupResultItem> CreateResultItems(System.Xml.Linq.XDocument response)
		{
			// Expects Response/Companies/Item; a missing element throws, which the base class
			// logs, leaving the grid unchanged.
			return response.Element("Response").Element("Companies").Elements("Item")
				.Select(x => new SecurityResultItem(x)).Cast<IdLookupResultItem>().ToList();
		}
		private void btGo_Click(object sender, RoutedEventArgs e)
		{
			if (ParentSelectedItem != null)
				// User clicked force refresh
				DoSecuritySearch(ParentSelectedItem.ObjectId, ParentSelectedItem is IndexResultItem);
		}
	}
}
