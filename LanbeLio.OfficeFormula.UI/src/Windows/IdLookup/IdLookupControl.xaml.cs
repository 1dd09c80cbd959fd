/*
 * Implements an identifier lookup dialog hosted in Excel: the user types a term, picks a search
 * type and optional filters, and the search runs asynchronously over HTTP while a busy indicator
 * covers the window. The XML response is parsed into result items per tab and shown in the main
 * grid, from which rows can open follow-up security or transaction searches in two embedded result
 * panels. Chosen rows collect in a deduplicated selected list, and OK raises LookupComplete with
 * those items, the cell that was active when the dialog opened, the chosen layout and the output
 * type. Showing the panels or the selected list grows the form's height, and the height steps are
 * matched so the final size does not depend on which part was shown first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Xml.Linq;
using LanbeLio.Client;
using LanbeLio.Client.External;
using LanbeLio.Client.Menus;
using LanbeLio.Client.Net;
using FENDALIO.Localization;
using LanbeLio.Excel;
using LanbeLio.OfficeFormula.UI.Windows.Forms;
using FENDALIO.ExcelWrappers;
using FENDALIO.ExcelWrappers.Utils;
using FENDALIO.Logging;
using FENDALIO.OfficeWrappers;
using FENDALIO.UsageTracking;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.ViewModel;

namespace LanbeLio.OfficeFormula.UI.Windows.IdLookup
{
    public partial class IdLookupControl : BaseOfficeWPFForm
    {
        /// <summary>
        /// Set once the selected-identifiers group has been shown and the form grown for it, so
        /// later additions do not grow the form again.
        /// </summary>
        bool mShowingResults;
        /// <summary>
        /// Created lazily by HelpCommand and reused afterwards.
        /// </summary>
        DelegateCommand mHelpCommand;

        /// <summary>
        /// Subtype filter id sent when the filter checkbox is unchecked.
        /// </summary>
        private const int SUBFILTER_DEFAULT = 0;
        /// <summary>
        /// Index of the apply-direction combo entry that maps to ArrayLayout.Down; any other index
        /// maps to Across.
        /// </summary>
        private const int IDX_APPLY_DOWN = 0;
        private const int IDX_APPLY_ACROSS = 1;
        /// <summary>
        /// Height in pixels added when a result panel opens while multiple results are allowed; 27
        /// less is added if the selected list is already visible, because the two share that space.
        /// </summary>
        private const int TS_HEIGHT_WITH_ALLOW_MULTIPLE = 228;
        /// <summary>
        /// Height added or removed for a result panel in single-result mode, where the selected
        /// list never appears.
        /// </summary>
        private const int TS_HEIGHT_WITHOUT_ALLOW_MULTIPLE = 204;

        /// <summary>
        /// Search types whose results can start a transaction search; checked against mSearchedType
        /// by IsTransactionTabEnabled.
        /// </summary>
        private static readonly HashSet<int> s_TransactionTabEnabledSearchTypes = new HashSet<int>
                                                                                      {
                                                                                          (int) IdSearchType.Companies,
                                                                                          (int) IdSearchType.Security,
                                                                                          (int) IdSearchType.
                                                                                              Transactions
                                                                                      };

        /// <summary>
        /// Search types whose results can start a security search; checked against mSearchedType by
        /// IsSecurityTabEnabled.
        /// </summary>
        private static readonly HashSet<int> s_SecurityTabEnabledSearchTypes = new HashSet<int>
                                                                                   {
                                                                                       (int) IdSearchType.Companies,
                                                                                       (int) IdSearchType.MarketIndices,
                                                                                       (int) IdSearchType.Security,
                                                                                       (int) IdSearchType.Transactions,
                                                                                       (int) IdSearchType.CustomIndex
                                                                                   };

        /// <summary>
        /// Raised by OnLookupComplete when OK is pressed; a handler can block closing by leaving
        /// the event args' Success false.
        /// </summary>
        public event EventHandler<IdLookupCompleteEventArgs> LookupComplete;
        /// <summary>
        /// Holds the address of the active cell read in the constructor; it is passed on in the
        /// completion event args.
        /// </summary>
        public static readonly DependencyProperty FormulaLocationProperty = DependencyProperty.Register("FormulaLocation", typeof(ICellReference), typeof(IdLookupControl), null);
        public ICellReference FormulaLocation
        {
            set { SetValue(FormulaLocationProperty, value); }
            get { return (ICellReference) GetValue(FormulaLocationProperty); }
        }

        /// <summary>
        /// The result list that last had focus (main grid or either panel's grid); btOk_Click takes
        /// its selection when nothing has been added explicitly.
        /// </summary>
        ListView mLastFocused;

        public IEnumerable<IdLookupResultItem> SelectedResults { get { return mSelectedResults; } }

        /// <summary>
        /// Projects the selected list to strings without quoting: combo index 0 gives primary
        /// tickers (falling back to the identifier), any other index gives the identifier.
        /// </summary>
        public IEnumerable<string> SelectedIdentifiers
        {
            get
            {
                var outputType = cbOutputId.SelectedIndex == 0 ? IdOutputType.PrimaryTicker : IdOutputType.IqId;
                return mSelectedResults.Select(GetIdResultProjection(outputType, false));
            }
        }

        /// <summary>
        /// First projected identifier, or null when nothing is selected.
        /// </summary>
        public string SelectedIdentifier
        {
            get
            {
                return SelectedIdentifiers.FirstOrDefault();
            }
        }
        /// <summary>
        /// Deduplicated list of chosen items; it feeds dgSelectedIds through mSelectedResultSource,
        /// whose view allows deferred refreshes.
        /// </summary>
        ObservableCollection<IdLookupResultItem> mSelectedResults = new ObservableCollection<IdLookupResultItem>();
        CollectionViewSource mSelectedResultSource = new CollectionViewSource();
        bool mAllowMultipleResults = true;
        /// <summary>
        /// Search type of the last request sent; -1 until the first search, which keeps both tab
        /// buttons disabled.
        /// </summary>
        int mSearchedType = -1;
        /// <summary>
        /// Order matters here: the search-type combo must be filled and given a selection before
        /// DoSearch runs, because DoSearch parses the selected item's value.
        /// </summary>
        public IdLookupControl(IdLookupMode mode, bool allowMultipleResults, string searchTerm) : base()
        {
            UsageTrackingToken = UsageTracking.EnableUsageTracking("IdLookup", "CIQFORMULABUILDER", true);
            FormSize = new System.Windows.Size(700, 275);
            Title = LocalString.Get("Excel_IdentifierLookup_IdentifierLookupText");
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;

            CanMinimize = false;
            CanMaximize = false;

            InitializeComponent();

            // Combines the search types from the menu manager with one extra fixed entry appended
            // at the end.
            this.cbSearchType.ItemsSource = LanbeLio.Client.Menus.MenuManager.Default.GetItemsForControl(LanbeLio.Client.Menus.ControlId.Psw)
                .Cast<LanbeLio.Client.Menus.MenuItem>()
                .Concat(new[] { 
                    new LanbeLio.Client.Menus.MenuItem("33", "Portfolios & Composites", 10000, 0, 100) });
            this.cbSearchType.SelectedIndex = 0;

            mSelectedResultSource.Source = mSelectedResults;
            this.dgSelectedIds.ItemsSource = mSelectedResultSource.View;
            // Tracks focus on the main grid so btOk_Click can tell which list the user last worked
            // in.
            dgIdResults.GotFocus += Grid_Focused;

            mAllowMultipleResults = allowMultipleResults;
            // Tab buttons and OK stay disabled until results exist or a row is selected.
            this.securityTabs.IsEnabled = false;
            this.btOK.IsEnabled = false;
            // In single-result mode the Add button is hidden and every grid allows only one
            // selected row.
            if (!mAllowMultipleResults)
            {
                btAdd.Visibility = Visibility.Hidden;
                dgIdResults.SelectionMode = SelectionMode.Single;
                this.transactionResults.ResultGrid.SelectionMode = SelectionMode.Single;
                this.securityResults.ResultGrid.SelectionMode = SelectionMode.Single;
            }

            InitSecurityAndTransactionResults();
            // Captures the active cell's address once, at open time; the cell wrapper is disposed
            // as soon as the address has been read.
            using (Cell cell = LanbeLio.Excel.Addin.Default.GlobalApplicationWapper_DoNotDispose.GetActiveCell())
            {
                this.FormulaLocation = cell.Address;
            }

            if (!String.IsNullOrEmpty(searchTerm))
            {
                DoSearch(searchTerm);
                txtSearchTerm.Text = searchTerm;
            }
            this.IsFormLocationSticky = true;
        }

        /// <summary>
        /// Connects both embedded panels to the same handlers as the main grid: double-click adds
        /// the row, Add adds the panel's selection, and their searches drive the shared busy
        /// indicator.
        /// </summary>
        void InitSecurityAndTransactionResults()
        {
            securityResults.ResultGrid.MouseDoubleClick += dgIdResults_MouseDoubleClick;
            securityResults.AddButton.Click += (o, e) => AddButton_Click(securityResults.ResultGrid);
            securityResults.SearchBegin += (o, e) => FreezeUi();
            securityResults.SearchComplete += (o, e) => RestoreUi();
            securityResults.ResultGrid.GotFocus += Grid_Focused;

            transactionResults.ResultGrid.MouseDoubleClick += dgIdResults_MouseDoubleClick;
            transactionResults.AddButton.Click += (o, e) => AddButton_Click(transactionResults.ResultGrid);
            transactionResults.SearchBegin += (o, e) => FreezeUi();
            transactionResults.SearchComplete += (o, e) => RestoreUi();
            transactionResults.ResultGrid.GotFocus += Grid_Focused;
        }

        void Grid_Focused(object sender, RoutedEventArgs args)
        {
            this.mLastFocused = (ListView) sender;
        }

        void AddButton_Click(ListView sourceView)
        {
            btOK.IsEnabled = true;
            AddItemsToSelectedList(sourceView.SelectedItems.Cast<IdLookupResultItem>());
        }

        public IdLookupResultItem SelectedItem
        {
            get { return (IdLookupResultItem) dgIdResults.SelectedItem; }
            set { dgIdResults.SelectedItem = value; }
        }

        public ItemCollection TransactionResults
        {
            get { return this.transactionResults.ResultGrid.Items; }
        }

        public ItemCollection SecurityResults
        {
            get { return this.securityResults.ResultGrid.Items; }
        }

        /// <summary>
        /// Reverses ExpandFormIfNeeded when either panel is visible: it subtracts 204 in single
        /// mode or 228 - 27 = 201 with multiple results, then hides both panels.
        /// </summary>
        void HideTransactionsAndSecurities()
        {
            if (transactionResults.IsVisible || securityResults.IsVisible)
            {
                if (!mAllowMultipleResults)
                {
                    FormSize = new Size(FormSize.Width, FormSize.Height - TS_HEIGHT_WITHOUT_ALLOW_MULTIPLE );
                }
                else
                {
                    FormSize = new Size(FormSize.Width, FormSize.Height - TS_HEIGHT_WITH_ALLOW_MULTIPLE + 27 );
                }
                transactionResults.Visibility = Visibility.Hidden;
                securityResults.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Runs on the thread that completes the asynchronous request, not the UI thread, so grid
        /// updates and the busy-indicator reset are queued on the dispatcher. EndInvoke rethrows
        /// any exception from the request; that exception, and any parsing error, is logged rather
        /// than propagated.
        /// </summary>
        void OnSearchResponse(IAsyncResult res)
        {
            var asyncUpdater = (Func<IRequest, bool, bool, String>)res.AsyncState;

            try
            {
                string requestResult = asyncUpdater.EndInvoke(res);
                var results = ParseResponse(requestResult);

                this.Dispatcher.BeginInvoke(new Action<Dictionary<string, List<IdLookupResultItem>>>(UpdateResultGrid),
                                            results);
            }
            catch (Exception e)
            {
                Logger.Default.Error(e);
            }
            finally
            {
                // Runs in finally so the busy indicator clears even when the request or parsing
                // fails; it is queued after UpdateResultGrid, so the grid is filled first.
                this.Dispatcher.BeginInvoke(new Action(() => RestoreUi()));
            }
        }
       
        /// <summary>
        /// Expects a root element whose children each carry a "tab" attribute and contain "item"
        /// descendants; each item becomes a result via the factory. ToDictionary throws if two
        /// children share a tab name or if the attribute is missing (null key); OnSearchResponse
        /// catches and logs that.
        /// </summary>
        Dictionary<string, List<IdLookupResultItem>> ParseResponse(string resp)
        {
            return (from x in XElement.Parse(resp).Elements()
                    let val = x.Descendants("item").Select(item => IdLookupResultFactory.CreateResultItem(item)).ToList()
                    select new { Tab = (string)x.Attribute("tab"), Val = val }
                ).ToDictionary(x => x.Tab, x => x.Val);
        }

        /// <summary>
        /// Runs on the UI thread. It uses mSearchedType rather than the combo's current value, so
        /// columns and tab buttons match the request that was sent even if the user has since
        /// changed the search type.
        /// </summary>
        void UpdateResultGrid(Dictionary<string, List<IdLookupResultItem>> results)
        {
            SetVisibleColumns(mSearchedType);

            btTransactions.IsEnabled = IsTransactionTabEnabled();
            btSecurities.IsEnabled = IsSecurityTabEnabled();

            // Shows the first tab, in the dictionary's enumeration order, whose list is non-empty.
            // When every list is empty the default pair has a null Value, the grid gets no source,
            // and the panel tabs are disabled below.
            this.dgIdResults.ItemsSource = results.FirstOrDefault(x => x.Value.Any()).Value;

            enterKeyword.Visibility = Visibility.Hidden;
            dgIdResults.Visibility = Visibility.Visible;

            if (this.dgIdResults.ItemsSource == null)
            {
                securityTabs.IsEnabled = false;
            }
        }
        public IEnumerable<IdLookupResultItem> Results { get { return (IEnumerable<IdLookupResultItem>) dgIdResults.ItemsSource; } }

        /// <summary>
        /// Does nothing when no row is selected in the main grid; otherwise the panel searches by
        /// the row's ObjectId and is told whether the row is an index result.
        /// </summary>
        void DoSecuritySearch()
        {
            if (this.dgIdResults.SelectedItem == null)
            {
                return;
            }

            var selectedItem = (IdLookupResultItem) this.dgIdResults.SelectedItem;

            this.securityResults.DoSecuritySearch(selectedItem.ObjectId, selectedItem is IndexResultItem);
        }

        /// <summary>
        /// Does nothing when no row is selected in the main grid; otherwise it starts the
        /// transaction panel's search for that row.
        /// </summary>
        void DoTransactionSearch()
        {
            if (this.dgIdResults.SelectedItem == null)
            {
                return;
            }

            var selectedItem = (IdLookupResultItem) this.dgIdResults.SelectedItem;

            this.transactionResults.DoTransactionSearch(selectedItem.ObjectId);
        }

        /// <summary>
        /// Returns a projection over untyped items, so each item must be an IdLookupResultItem or
        /// the cast throws. With quoteStrings a ticker ABC becomes ="ABC", which Excel reads as a
        /// text formula. Output types other than the two handled throw.
        /// </summary>
        public static Func<object, string> GetIdResultProjection(IdOutputType outputType, bool quoteStrings)
        {
            switch (outputType)
            {
                case IdOutputType.PrimaryTicker:
                    return x =>
                               {
                                   string primaryTicker = ((IdLookupResultItem) x).GetPrimaryTickerDisplay();
                                   // Items with a blank primary ticker fall back to their
                                   // identifier.
                                   if (String.IsNullOrWhiteSpace(primaryTicker))
                                   {
                                       primaryTicker = ((IdLookupResultItem) x).Identifier;
                                   }
                                   return quoteStrings ? "=\"" + primaryTicker + "\"" : primaryTicker;
                               };
                case IdOutputType.IqId:
                    return x =>
                               {
                                   return quoteStrings
                                              ? "=\"" + ((IdLookupResultItem) x).Identifier + "\""
                                              : ((IdLookupResultItem) x).Identifier;
                               };
                default:
                    throw new ArgumentOutOfRangeException("OutputType");
            }
        }

        /// <summary>
        /// Adds only items not already in the list (by the items' equality), with the view refresh
        /// deferred until the loop ends. On the first addition in multi-result mode it shows the
        /// selected group and grows the form: by 149 (122 + 27) when no panel is open, or by 122
        /// when one is. Example from 275 with a panel: opening first gives 275 + 228 = 503, then
        /// adding gives 625; adding first gives 424, then opening adds 201, again 625.
        /// </summary>
        void AddItemsToSelectedList(IEnumerable<IdLookupResultItem> items)
        {
            using (this.mSelectedResultSource.DeferRefresh())
            {
                foreach (IdLookupResultItem item in items)
                {
                    if (!mSelectedResults.Contains(item))
                    {
                        mSelectedResults.Add(item);
                    }
                }
            }

            if (mSelectedResults.Count > 0 && !mShowingResults && mAllowMultipleResults)
            {
                this.gbSelectedIdents.Visibility = System.Windows.Visibility.Visible;
                if (transactionResults.Visibility != Visibility.Visible && securityResults.Visibility != Visibility.Visible)
                {
                    FormSize = new Size(FormSize.Width, FormSize.Height + 122 + 27);
                }
                else
                {
                    FormSize = new Size(FormSize.Width, FormSize.Height + 122);
                }
                mShowingResults = true;
            }
            // ensure latest item added is visible
            if (mSelectedResults.Count > 0)
            {
                dgSelectedIds.ScrollIntoView(mSelectedResults.Last());
            }
        }

        /// <summary>
        /// Replaces the main grid's columns with the set the column map gives for this search type;
        /// the grid's view must be a GridView.
        /// </summary>
        void SetVisibleColumns(int searchType)
        {
            IEnumerable<GridViewColumn> cols = DisplayColumnMap.GetVisibleColumns(searchType);

            GridViewColumnCollection collection = ((GridView) dgIdResults.View).Columns;
            collection.Clear();
            foreach (GridViewColumn col in cols)
            {
                collection.Add(col);
            }
        }

        /// <summary>
        /// Returns 0 when the filter checkbox is unchecked; otherwise it parses the selected filter
        /// item's value, which must be numeric.
        /// </summary>
        int GetSubTypeFilterId()
        {
            if (!cbFilter.IsChecked.GetValueOrDefault())
            {
                return SUBFILTER_DEFAULT;
            }

            return int.Parse(((LanbeLio.Client.Menus.MenuItem)cbFilterType.SelectedValue).Value);
        }

        /// <summary>
        /// Parses the search type from the selected combo item and builds the request from the
        /// current filter and inactive settings. The send delegate is passed as its own async state
        /// so OnSearchResponse can call EndInvoke on it. The busy indicator is raised before the
        /// call starts.
        /// </summary>
        void DoSearch(string searchTerm)
        {
            int searchType = int.Parse(((LanbeLio.Client.Menus.MenuItem)cbSearchType.SelectedValue).Value);
            var request = new IdLookupRequest(searchTerm, searchType, GetSubTypeFilterId(), cbIncludeInactive.IsChecked.GetValueOrDefault(), ExcelLinkId.IdLookupSearch);
            mSearchedType = searchType;
            FreezeUi();
            Func<IRequest, bool, bool, string> lookupFunc = new HttpRequestCOM().SendRequest;
            lookupFunc.BeginInvoke(request, false, true, OnSearchResponse, lookupFunc);
        }

        void FreezeUi()
        {
            this.windowBusyIndicator.IsBusy = true;
        }

        void RestoreUi()
        {
            this.windowBusyIndicator.IsBusy = false;
        }

        /// <summary>
        /// Prefers the explicit selected list and uses the main grid's current selection only when
        /// that list is empty. With no subscriber it returns true so the dialog still closes.
        /// </summary>
        protected bool OnLookupComplete()
        {
            if (LookupComplete != null)
            {
                IList<IdLookupResultItem> selItems = null;
                if (mSelectedResults.Count > 0)
                {
                    selItems = mSelectedResults;
                }
                else
                {
                    selItems = dgIdResults.SelectedItems.Cast<IdLookupResultItem>().ToList();
                }

                // Casts the combo index straight to the enum, so the combo's item order must
                // follow the enum's order.
                var outputType = (IdOutputType)cbOutputId.SelectedIndex;
                var dir = cbApplyDirection.SelectedIndex == IDX_APPLY_DOWN ? ArrayLayout.Down : ArrayLayout.Across;

                var eventArgs = new IdLookupCompleteEventArgs(selItems, this.FormulaLocation, dir, outputType);
                LookupComplete(this, eventArgs);

                return eventArgs.Success;
            }
            return true;
        }

        bool IsTransactionTabEnabled()
        {
            return mSearchedType >= 0 && s_TransactionTabEnabledSearchTypes.Contains(mSearchedType);
        }

        bool IsSecurityTabEnabled()
        {
            return mSearchedType >= 0 && s_SecurityTabEnabledSearchTypes.Contains(mSearchedType);
        }

        #region Control Event Handlers
        void btGo_Click(object sender, RoutedEventArgs e)
        {
            DoSearch(txtSearchTerm.Text);
        }

        /// <summary>
        /// The menu item's DataContext is the row placed on the context menu by
        /// DataGrid_ContextMenuOpening; a tearsheet opens only for items that implement
        /// ITearsheetResultItem.
        /// </summary>
        void miViewTearsheet_Click(object sender, RoutedEventArgs e)
        {
            var result = ((FrameworkElement) sender).DataContext as ITearsheetResultItem;

            if (result != null)
            {
                var link = new Browser();
                link.OpenPage(Browser.linkItemId.CompanyTearsheet, "&companyId=" + result.ObjectId);

                UsageTracking.TrackSuccess(UsageTracking.EnableUsageTracking("GotoCompanyTearsheet", "CIQFORMULABUILDER", true));
            }
        }

        /// <summary>
        /// Only company rows get the company context menu, with the row as its data context; for
        /// any other source the event is marked handled, so no menu is shown.
        /// </summary>
        void DataGrid_ContextMenuOpening(object sender, System.Windows.Controls.ContextMenuEventArgs e)
        {
            var menuSource = ((FrameworkElement)e.OriginalSource).DataContext;
            if (menuSource is CompanyResultItem)
            {
                ((ListView)sender).ContextMenu = (ContextMenu) FindResource("companyRightClickMenu");
                ((ListView)sender).ContextMenu.DataContext = menuSource;
                return;
            }

            e.Handled = true;
        }

        /// <summary>
        /// Double-clicking a row in the selected list removes it. Clicks outside a row give no
        /// container and are ignored.
        /// </summary>
        void dgSelectedIds_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var item = ItemsControl.ContainerFromElement((ListView)sender, e.OriginalSource as DependencyObject) as ListViewItem;

            if (item == null)
            {
                return;
            }

            mSelectedResults.Remove((IdLookupResultItem) item.DataContext);

            e.Handled = true;
        }
        
        /// <summary>
        /// Only Companies and IndustryAggregates enable the subtype filter, each loading its own
        /// list of filter types; only Companies allows including inactive items. MarketIndices also
        /// disables the security-type filter in the security panel.
        /// </summary>
        void cbSearchType_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            var newMenuItem = e.AddedItems[0] as LanbeLio.Client.Menus.MenuItem;
            if (newMenuItem == null)
                return;

            switch ((IdSearchType)int.Parse(newMenuItem.Value))
            {
                case IdSearchType.Companies:
                    securityResults.gridFilterSecurityType.IsEnabled = true;
                    // The filter-type combo follows the checkbox's current state, so it stays
                    // disabled while filtering is off.
                    cbFilterType.IsEnabled = cbFilter.IsChecked.Value;
                    cbFilter.IsEnabled = true;
                    cbIncludeInactive.IsEnabled = true;
                    cbFilterType.ItemsSource = MenuManager.Default.GetItemsForControl(ControlId.Company);
                    cbFilterType.SelectedIndex = 0;
                    break;
                case IdSearchType.IndustryAggregates:
                    securityResults.gridFilterSecurityType.IsEnabled = true;
                    cbFilterType.IsEnabled = cbFilter.IsChecked.Value;
                    cbFilter.IsEnabled = true;
                    cbIncludeInactive.IsEnabled = false;
                    cbFilterType.ItemsSource = MenuManager.Default.GetItemsForControl(ControlId.IndexSubtype);
                    cbFilterType.SelectedIndex = 0;
                    break;
                case IdSearchType.MarketIndices:
                    securityResults.gridFilterSecurityType.IsEnabled = false;
                    cbFilterType.IsEnabled = false;
                    cbFilter.IsEnabled = false;
                    cbIncludeInactive.IsEnabled = false;
                    break;
                default:
                    securityResults.gridFilterSecurityType.IsEnabled = true;
                    cbFilterType.IsEnabled = false;
                    cbFilter.IsEnabled = false;
                    cbIncludeInactive.IsEnabled = false;
                    break;
            }
        }

        /// <summary>
        /// Double-clicking a result adds it to the selected list. In single-result mode it closes
        /// the dialog with OK straight away; the item stays available through SelectedResults.
        /// </summary>
        void dgIdResults_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            var item = ItemsControl.ContainerFromElement((ListView) sender, e.OriginalSource as DependencyObject) as ListViewItem;

            if (item == null)
            {
                return;
            }

            AddItemsToSelectedList(new[] {(IdLookupResultItem) item.DataContext});

            if (!mAllowMultipleResults)
            {
                Close(System.Windows.Forms.DialogResult.OK);
            }
            else
            {
                btOK.IsEnabled = true;
            }
        }

        /// <summary>
        /// Clearing first leaves SelectedResults and SelectedIdentifiers empty after a cancel.
        /// </summary>
        void btCancel_Click(object sender, RoutedEventArgs e)
        {
            mSelectedResults.Clear();

            Close(System.Windows.Forms.DialogResult.Cancel);
        }

        /// <summary>
        /// When a main-grid row is selected but the selected list is not shown (single mode, or
        /// nothing added yet), the selection of the last focused list is added first. That falls
        /// back to the main grid when no list has had focus or the focused one has nothing
        /// selected. The dialog closes only when the list is non-empty and OnLookupComplete reports
        /// success.
        /// </summary>
        void btOk_Click(object sender, RoutedEventArgs e)
        {
            if (dgIdResults.SelectedItem != null && !dgSelectedIds.IsVisible)
            {
                if (mLastFocused == null || mLastFocused.SelectedItem == null)
                {
                    mLastFocused = dgIdResults;
                }
                AddItemsToSelectedList(new[] {(IdLookupResultItem) mLastFocused.SelectedItem});
            }

            if (!mSelectedResults.Any())
            {
                return;
            }

            if (OnLookupComplete())
            {
                 Close(System.Windows.Forms.DialogResult.OK);
            }
        }

        void btAdd_Click(object sender, RoutedEventArgs e)
        {
            AddItemsToSelectedList(dgIdResults.SelectedItems.Cast<IdLookupResultItem>());

            btOK.IsEnabled = true;
        }

        /// <summary>
        /// OK and Add are enabled when a row is selected or something has already been chosen; in
        /// single-result mode OK is always enabled. Tab buttons follow the last searched type.
        /// </summary>
        void dgIdResults_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            btOK.IsEnabled = (dgIdResults.SelectedItem != null || dgSelectedIds.Items.Count > 0);
            btAdd.IsEnabled = btOK.IsEnabled;
            securityTabs.IsEnabled = true;
            btSecurities.IsEnabled = IsSecurityTabEnabled();
            btTransactions.IsEnabled = IsTransactionTabEnabled();
            if (!mAllowMultipleResults)
            {
                btOK.IsEnabled = true;
            }
        }

        /// <summary>
        /// ExpandFormIfNeeded must run before the panel is made visible, because it checks that no
        /// panel is visible yet to decide whether to grow the form.
        /// </summary>
        public void btTransactions_Click(object sender, RoutedEventArgs e)
        {
            ExpandFormIfNeeded();

            btTransactions.IsEnabled = false;
            btSecurities.IsEnabled = IsSecurityTabEnabled();
            transactionResults.Visibility = Visibility.Visible;
            securityResults.Visibility = Visibility.Hidden;

            DoTransactionSearch();
        }

        /// <summary>
        /// Grows the form only when neither panel is visible yet, so switching between panels keeps
        /// the size. With multiple results allowed it adds 228, or 201 when the selected group is
        /// already visible, since AddItemsToSelectedList then already added the 27 they share.
        /// </summary>
        private void ExpandFormIfNeeded()
        {
            if (transactionResults.Visibility != Visibility.Visible && securityResults.Visibility != Visibility.Visible)
            {
                if (!mAllowMultipleResults)
                {
                    FormSize = new Size(FormSize.Width, FormSize.Height + TS_HEIGHT_WITHOUT_ALLOW_MULTIPLE);
                }
                else if (gbSelectedIdents.Visibility != Visibility.Visible)
                {
                    FormSize = new Size(FormSize.Width, FormSize.Height + TS_HEIGHT_WITH_ALLOW_MULTIPLE);
                }
                else
                {
                    FormSize = new Size(FormSize.Width, FormSize.Height + TS_HEIGHT_WITH_ALLOW_MULTIPLE - 27);
                }
            }
        }

        /// <summary>
        /// As with transactions, the form is grown before the security panel is shown, and that
        /// panel's button is disabled while it is open.
        /// </summary>
        public void btSecurities_Click(object sender, RoutedEventArgs e)
        {
            ExpandFormIfNeeded();

            btSecurities.IsEnabled = false;
            btTransactions.IsEnabled = IsTransactionTabEnabled();
            transactionResults.Visibility = Visibility.Hidden;
            securityResults.Visibility = Visibility.Visible;

            DoSecuritySearch();
        }

        #endregion

        /// <summary>
        /// Guards against the toggle event arriving before cbFilterType has been set.
        /// </summary>
        void cbFilter_Toggled(object sender, RoutedEventArgs e)
        {
            if (cbFilterType != null)
            {
                cbFilterType.IsEnabled = cbFilter.IsChecked.Value;
            }
        }

        /// <summary>
        /// Creates the command on first access and returns that same instance afterwards.
        /// </summary>
        public ICommand HelpCommand
        {
            get
            {
                return mHelpCommand ?? (mHelpCommand = new DelegateCommand(OnHelp));
            }
        }
        /// <summary>
        /// Failures while opening the help page are logged, so running the command never throws.
        /// </summary>
        private void OnHelp()
        {
            try
            {
                Browser link = new Browser();
                link.OpenPage(Browser.linkItemId.Help, new HelpQueryString(HelpTopicId.FormulaBuilderIdentifierLookup).ToString(), true, true);
            }
            catch (Exception e)
            {
                Logger.Default.Error(e);
            }
        }

        /// <summary>
        /// Enter starts a search only when the search box has text; other keys are ignored.
        /// </summary>
        private void txtSearchTerm_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e != null && e.Key == Key.Return)
            {
                if (!string.IsNullOrEmpty(txtSearchTerm.Text))
                    DoSearch(txtSearchTerm.Text);
            }
        }

    }
}
