using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using LanbeLio.Client.Menus;
using LanbeLio.Client.Net;
using FENDALIO.Logging;

namespace LanbeLio.OfficeFormula.UI.Windows.IdLookup
{
	/// <summary>
	/// Base for result lists; derived controls supply the filter box, grid, Select All box and Add
	/// button, and all of them must be non-null once loaded.
	/// </summary>
	public class ResultBaseControl: UserControl
	{
		bool _selectingAll = false;

		#region Dependency Properties

		public static readonly DependencyProperty ParentSelectedItemProperty = DependencyProperty.Register("ParentSelectedItem", typeof(IdLookupResultItem), typeof(ResultBaseControl));

		#endregion


		protected virtual ControlId FilterControlId { get { return default(ControlId); } }

		protected virtual ComboBox FilterBox { get { return null; } }

		public virtual ListView ResultGrid { get { return null; } }

		protected virtual List<IdLookupResultItem> CreateResultItems(XDocument response) { return null; }

		protected virtual CheckBox SelectAllBox { get { return null; } }

		public virtual Button AddButton { get { return null; } }

		/// <summary>
		/// This event is raised when the search begins.
		/// </summary>
		public event EventHandler SearchBegin;

		/// <summary>
		/// This event is raised when the search is complete and the user interface has been updated
		/// with new search results.
		/// </summary>
		public event EventHandler SearchComplete;

		/// <summary>
		/// Notify that the AsyncCompute is complete
		/// </summary>
		protected virtual void OnSearchComplete()
		{
			if (SearchComplete != null)
				SearchComplete(this, EventArgs.Empty);
		}

		/// <summary>
		/// Notify that the AsyncCompute is started
		/// </summary>
		protected virtual void OnSearchBegin()
		{
			if (SearchBegin != null)
				SearchBegin(this, EventArgs.Empty);
		}

		/// <summary>
		/// The search tree item that was created for the xml response, and the search was performed using.
		/// If the value is null, that means we are performing an ExchangeID search.
		/// </summary>
		public IdLookupResultItem ParentSelectedItem
		{
			get { return (IdLookupResultItem)GetValue(ParentSelectedItemProperty); }
			set { SetValue(ParentSelectedItemProperty, value); }
		}

		public ResultBaseControl()
		{
			Loaded += ResultBaseControl_Loaded;
		}

		// ReSharper disable once InconsistentNaming
		void ResultBaseControl_Loaded(object sender, RoutedEventArgs e)
		{
			if (DesignerProperties.GetIsInDesignMode(this))
				return;

			// Filter options come from the menu definitions and the first option is preselected,
			// so a search can read SelectedValue straight away.
			FilterBox.ItemsSource = MenuManager.Default.GetItemsForControl(FilterControlId);
			FilterBox.SelectedIndex = 0;

			// A selection change made by the user (not by Select All) clears the Select All tick,
			// returning to pick-some mode.
			ResultGrid.SelectionChanged += (_, __) =>
			{
				if (_selectingAll == false)
				{
					// Manually selected item, so we are in single-select mode, uncheck "Select All"
					SelectAllBox.IsChecked = false;
				}
			};

			SelectAllBox.Checked += SelectAll_Toggle;
			SelectAllBox.Unchecked += SelectAll_Toggle;
		}

		/// <summary>
		/// Perform a search request, populate the search results into our result grid
		/// </summary>
		/// <param name="searchRequest">Search request to perform</param>
		protected void DoSearch(IRequest searchRequest)
		{
			Func<IRequest, bool, bool, string> lookupFunc = new HttpRequestCOM().SendRequest;
			OnSearchBegin();
			// The request runs on a thread-pool thread; lookupFunc travels as the async state so
			// OnSearchResponse can call EndInvoke on the same delegate.
			lookupFunc.BeginInvoke(searchRequest, false, true, OnSearchResponse, lookupFunc);
		}

		void OnSearchResponse(IAsyncResult res)
		{
			Func<IRequest, bool, bool, string> lookupFunc = (Func<IRequest, bool, bool, string>)res.AsyncState;
			try
			{
				// EndInvoke rethrows any failure of the request, and a malformed response makes
				// Parse throw; both are logged and the grid keeps its old items.
				var response = XDocument.Parse(lookupFunc.EndInvoke(res));

				var resultItems = CreateResultItems(response);

				// ItemsSource must be set on the UI thread, so the update is queued through the
				// dispatcher.
				Dispatcher.BeginInvoke((Action)(() =>
					{
						ResultGrid.ItemsSource = resultItems;
					}));
			}
			catch (Exception exc)
			{
				Logger.Default.Error(exc);
			}
			finally
			{
				// Queued after the grid update on both success and failure, so SearchComplete
				// fires once per search and after the new items are in place.
				Dispatcher.BeginInvoke((Action)(OnSearchComplete));
			}
		}

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Don't need to validate sender param coming from the event handler")]
		protected void SelectAll_Toggle(object sender, RoutedEventArgs e)
		{
			if (((CheckBox)sender).IsChecked.Value)
			{
				// The flag stops the SelectionChanged handler from unticking the box while
				// SelectAll raises its own selection events.
				_selectingAll = true;
				ResultGrid.SelectAll();
				_selectingAll = false;
			}
			else
			{
				// Unticking clears a multi-selection but leaves a single selected item alone.
				if (ResultGrid.SelectedItems.Count > 1)
					ResultGrid.SelectedItem = null;
			}
		}
	}
}
