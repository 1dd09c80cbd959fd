/*
 * Runs a formula-building dialog: the constructor resolves its child view models and services,
 * subscribes to edit and select-metric events, and loads tabs asynchronously, and initialization
 * counts as done once every tab and the search service have finished initializing. Formulas
 * gathered in the formula list go to the client on Apply or OK, and a successful send clears the
 * list. Editing a formula first finds its metric by the quoted first parameter. It then waits for
 * initialization and selects that metric in the matching tab, and once that tab reports its
 * selection change it restores the function signature and parameters. _editFormulaState carries
 * the function and metric between those steps.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using LanbeLio.Client;
using LanbeLio.Client.External;
using FENDALIO.Localization;
using LanbeLio.OfficeFormula.UI;
using LanbeLio.OfficeFormula.UI.Windows;
using LanbeLio.OfficeFormulas.Builder.Events;
using LanbeLio.OfficeFormulas.Builder.Models;
using LanbeLio.OfficeFormulas.Builder.Services;
using LanbeLio.OfficeFormulas.Functions;
using LanbeLio.OfficeFormulas.MetricLookup;
using LanbeLio.OfficeFormulas.Metrics;
using LanbeLio.OfficeFormulas.Parameters;
using FENDALIO.Logging;
using FENDALIO.UsageTracking;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using MITEZA.UIHelper;
using LanbeLio.OfficeFormula.UI.Windows.Forms;

namespace LanbeLio.OfficeFormulas.Builder.ViewModels
{
   /// <summary>
   /// Acts as the dialog closer through RequestClose, which only OnOk raises.
   /// </summary>
   public class FormulaBuilderViewModel: MelmefenViewModelBase, IFormulaBuilderViewModel, LanbeLio.OfficeFormula.UI.Windows.IDialogCloser
   {
      public FormulaBuilderViewModel(FormulaBuilderMode mode, LanbeLio.OfficeFormula.UI.Windows.Sticky.FormPropertyCollection formProperties) :
         base()
      {
         this._mode = mode;
         this._formProperties = formProperties;

         // The same identifier view model is handed to every tab in AddTabs and is filled from
         // parameter 1 when a formula is edited.
         _identifierViewModel = ServiceLocator.Current.GetInstance<IViewModelFactory>().GetIdentifierViewModel(formProperties);
         _metricSearchViewModel = ServiceLocator.Current.GetInstance<IMetricSearchViewModel>();
         _outputOptionsViewModel = ServiceLocator.Current.GetInstance<IOutputOptionsViewModel>();
         // The output options, the tabs and the active-tab lookup in SetSavedActiveTabOrDefault
         // all share this one sticky property collection.
         _outputOptionsViewModel.StickyProperties = _formProperties;
         _searchService = ServiceLocator.Current.GetInstance<IMetricSearchService>();

         // The formula list gets the output options so it can relayout array formulas when Layout
         // changes.
         _formulaListViewModel = ServiceLocator.Current.GetInstance<IViewModelFactory>().GetFormulaListViewModel(OutputOptionsViewModel);
         // Keeps the Ok and Apply enabled state in step with the number of listed formulas.
         _formulaListViewModel.Items.CollectionChanged += FormulaList_CollectionChanged;

         // Handle a request from the formulas list to edit
         ServiceLocator.Current.GetInstance<IEventAggregator>().GetEvent<EditFormulaEvent>().Subscribe((IFormula f) => OnEditFormula(f));

         // Handle a request from the formulas list to select a metric from the left pane.
         ServiceLocator.Current.GetInstance<IEventAggregator>().GetEvent<SelectSearchMetricItemEvent>().Subscribe((MetricSearchItem metricToSelect) => OnSelectSearchMetricItem(metricToSelect));

         // AddTabs runs on the synchronization context captured here, so the constructor must run
         // on the UI thread, since FromCurrentSynchronizationContext throws when there is no
         // current context.
         _populateTabsTask = ServiceLocator.Current.GetInstance<IModelsService>().DoGetTabs().ContinueWith(t =>
         {
            AddTabs(t.Result);
         }, TaskScheduler.FromCurrentSynchronizationContext()).LogErrors();

         // This task runs when all Populate and Initialize functions are done.
         // RaisePropertyChanged is used to tell the UI to switch visual when we're done.
         _initializationTask = _populateTabsTask.ContinueWith(t =>
         {
            // This continuation uses the default scheduler, so WaitAll below blocks a pool thread
            // rather than the UI. TabPages was set by AddTabs in the previous continuation.
            List<Task> initializationTasks = TabPages.Select(tvm => tvm.InitializationTask).ToList();
            initializationTasks.Add(_searchService.InitializationTask);
            Task.WaitAll(initializationTasks.ToArray());
         }).LogErrors();

         // No continuation options are given, so this runs whether initialization succeeded or
         // faulted, and the UI always stops showing the busy visual.
         _initializationTask.ContinueWith(t =>
         {
            RaisePropertyChanged(() => IsNotInitialized);
         }, TaskScheduler.FromCurrentSynchronizationContext());
      }

      public Task InitializationTask
      {
         get { return _initializationTask; }
      }

      public bool IsNotInitialized
      {
         get
         {
            // IsCompleted is also true for faulted or canceled tasks, so this turns false in those
            // cases too.
            return !InitializationTask.IsCompleted;
         }
      }

      public IIdentifierViewModel IdentifierViewModel
      {
         get
         {
            return _identifierViewModel;
         }
      }

      public IMetricSearchViewModel MetricSearchViewModel
      {
         get
         {
            return _metricSearchViewModel;
         }
      }

      public Task TabPopulationTask
      {
         get
         {
            return _populateTabsTask;
         }
      }

      public ReadOnlyCollection<ITabPageViewModel> TabPages
      {
         get { return _tabPages; }
      }

      public ITabPageViewModel SelectedTabPage
      {
         get { return _selectedTabPage; }
         set
         {
            // Assigning the same instance again raises no change notification.
            if (_selectedTabPage != value)
            {
               _selectedTabPage = value;
               RaisePropertyChanged(() => SelectedTabPage);
            }
         }
      }

      public IFormulaListViewModel FormulaListViewModel
      {
         get
         {
            return _formulaListViewModel;
         }
      }

      public IOutputOptionsViewModel OutputOptionsViewModel
      {
         get
         {
            return _outputOptionsViewModel;
         }
      }

      public ICommand OkCommand
      {
         get
         {
            if (_okCommand == null)
            {
               // Both Ok and Apply share one CanExecute rule, and FormulaList_CollectionChanged
               // re-queries it.
               _okCommand = new DelegateCommand(() => OnOk(), () => CanExecuteOkApplyCommands());
            }
            return _okCommand;
         }
      }

      public ICommand ApplyCommand
      {
         get
         {
            if (_applyCommand == null)
            {
               _applyCommand = new DelegateCommand(() => OnApply(), () => CanExecuteOkApplyCommands());
            }
            return _applyCommand;
         }
      }

      public ICommand EditFormulaCommand
      {
         get
         {
            if(_editFormulaCommand == null)
            {
               // The formula to edit arrives as the command parameter and follows the same path as
               // EditFormulaEvent.
               _editFormulaCommand = new DelegateCommand<IFormula>(f => OnEditFormula(f));
            }
            return _editFormulaCommand;
         }
      }
      public ICommand HelpCommand
      {
         get
         {
            if (_helpCommand == null)
            {
               _helpCommand = new DelegateCommand(() => OnHelp());
            }
            return _helpCommand;
         }
      }

      /// <summary>
      /// Null until the view subscribes, so OnOk checks it before raising.
      /// </summary>
      public event Action<System.Windows.Forms.DialogResult> RequestClose;

      #region Private members

      private void OnOk()
      {
         // The dialog closes only when the apply succeeded; a failed send leaves it open with the
         // list intact.
         if (OnApply())
         {
            if (RequestClose != null)
            {
               RequestClose(System.Windows.Forms.DialogResult.OK);
            }
         }
      }
      private bool OnApply()
      {
         bool successful = false;
         // When Add returns false the list is kept so the user can retry. Clearing it on success
         // also disables Ok and Apply through the collection-changed handler.
         if (ServiceLocator.Current.GetInstance<IAddFormulasToClientService>().Add(this.FormulaListViewModel.Items, OutputOptionsViewModel))
         {
            this.FormulaListViewModel.Items.Clear();
            successful = true;
            // Usage is tracked only for successful applies.
            UsageTracking.TrackSuccess(UsageTrackingToken);
         }

         return successful;
      }

      private bool CanExecuteOkApplyCommands()
      {
         // Returns false for a null list as well as an empty one.
         if (this.FormulaListViewModel.Items != null && this.FormulaListViewModel.Items.Count > 0)
         {
            return true;
         }
         else
         {
            return false;
         }
      }

      private void OnHelp()
      {
         try
         {
            // Pop up the help window
            Browser browser = new Browser();
            // Opens the help page for the OfficeForms topic; any exception is logged and not
            // passed on.
            HelpQueryString hqs = new HelpQueryString(HelpTopicId.OfficeForms);
            browser.OpenPage(Browser.linkItemId.Help, hqs.ToString(), true, true);
         }
         catch (System.Exception ex)
         {
            ILogger logger = ServiceLocator.Current.GetInstance<ILogger>();
            logger.Error(ex);
         }
      }


      private void OnSelectSearchMetricItem(MetricSearchItem metricToSelect)
      {
         OnSelectSearchMetricItem(metricToSelect, false);
      }

      private void OnSelectSearchMetricItem(MetricSearchItem metricToSelect, bool isEditFormulaOperation)
      {
         // A metric with no parent folder is ignored, so nothing is selected.
         FolderSearchItem parentFolder = metricToSelect.Parent;
         if (parentFolder != null)
         {
            foreach (ITabPageViewModel tab in TabPages)
            {
               // Tabs are matched by title, and every tab with that title gets the Select call.
               if (parentFolder.TabTitle == tab.Title)
               {
                  // Only the edit flow attaches the completion handler, so a plain select-metric
                  // event never starts parameter population.
                  if (isEditFormulaOperation)  // Subscribe only when appropriate
                     tab.SelectedTreeItemChanged += SelectMetricItemComplete;
                  tab.Select(metricToSelect);
               }
            }
         }
      }

      private void SelectMetricItemComplete(ITabPageViewModel tab, IMetricTreeItemViewModel metric)
      {
         // Detaches before populating so later, user-driven selection changes in this tab do not
         // re-run the edit population.
         tab.SelectedTreeItemChanged -= SelectMetricItemComplete;
         // Depends on _editFormulaState having been set in OnEditFormula before the selection was
         // made.
         OnEditFormula_PopulateUI();
      }

      private void OnEditFormula(IFormula f)
      {
         LanbeLioFunction ciqf = f.GetLanbeLioFunction();

         // Use a task to ensure the DisplayValue is available. Must unquote before compare.
         MetricSearchItem foundMetric = null;
         // FindMetric runs on a pool thread and the continuation returns to the UI thread. If no
         // metric is found, or FindMetric throws in a non-Edit mode, foundMetric stays null and
         // the edit stops here.
         Task.Factory.StartNew(() => foundMetric = FindMetric(ciqf)).LogErrors().ContinueWith(findMetricTask =>
         {
            if (foundMetric != null)
            {
               // Need this wrapped in a continue with first since the Initialization task may not be done right now.
               InitializationTask.ContinueWith(t =>
               {
                  // Stored just before selecting so SelectMetricItemComplete can read the function
                  // and metric once the tab reports the change.
                  _editFormulaState = new Tuple<LanbeLioFunction, MetricSearchItem>(ciqf, foundMetric);
                  OnSelectSearchMetricItem(foundMetric, true);
               }, TaskScheduler.FromCurrentSynchronizationContext()).LogErrors();
            }
         }, TaskScheduler.FromCurrentSynchronizationContext());
      }

      private MetricSearchItem FindMetric(LanbeLioFunction func)
      {
         MetricSearchItem metricFound = null;

         // Parameter 1 is the data item. For example, a display value of "Revenue" in double
         // quotes passes the check below and is searched as Revenue, while an unquoted A1 is
         // rejected as a cell reference.
         StringWrapper ValueToSearchFor = new StringWrapper(func.Parameters.GetParameter(1).DisplayValue);

         // reference/formulas cannot be edited.  Require quotes to be sure if we DO have one it's not something else.
         if (!ValueToSearchFor.IsDoubleQuoted)
         {
            string errorMsg = string.Format(LocalString.Get("Excel_FormulaBuilder_CellReferenceOnEditFormula"), ValueToSearchFor);
            HandleEditFormulaError(errorMsg);
         }
         else
         {
            // Only the first strict match on the Value property is used.
            List<MetricSearchItem> found = _searchService.GetSearchResultsStrict(ValueToSearchFor.ToString(StringDisplayFormat.Unquoted), MetricSearchItem.Property.Value, 1);
            if (found != null && found.Count > 0)
            {
               metricFound = found[0];
            }
            else
            {
               string errorMsg = string.Format(LocalString.Get("Excel_FormulaBuilder_InvalidDataItemOnEditFormula"), ValueToSearchFor);
               HandleEditFormulaError(errorMsg);
            }
         }

         return metricFound;
      }

      private void OnEditFormula_PopulateUI()
      {
         LanbeLioFunction func = _editFormulaState.Item1;
         MetricSearchItem metric = _editFormulaState.Item2;
         // Cleared so a later selection cannot reuse stale edit state.
         _editFormulaState = null;  // finished with this

         // These signatures below only work because the function descriptions in XML match _exactly_ what is in
         // TabPageViewModel.  No other magic here.

         // Arrays need some state set first
         ArrayFunction arr = func as ArrayFunction;
         if (arr != null)
         {
            // Applying the inverse layout changes OutputOptionsViewModel.Layout, which also
            // relayouts the array formulas in the list through its property-changed handler.
            OutputOptionsViewModel.Layout = arr.GetInverseLayout();
         }

         // Uses the tab selected at this point. A null signature means the function has no
         // matching description there, which is reported with the function name and metric value.
         IFunctionSignature signature = SelectedTabPage.SetSelectedFunctionSignature(func);  // causes UI refresh
         if (signature != null)
         {
            // Parameter 1 goes to the shared identifier view model rather than to the tab.
            IParameter identifierParam = signature.GetParameter(func, 1);
            if (identifierParam != null)
            {
               this.IdentifierViewModel.Populate(identifierParam);
            }

            // now the rest of the parameters
            foreach (System.Collections.Generic.KeyValuePair<Int32, ParameterAttributes> pair in signature.ParametersAttributes)
            {
               int parameterId = pair.Value.ParameterId;
               // Id 1 was handled above and id 2 is skipped, so only ids 3 and up reach the tab.
               if (parameterId == 1 || parameterId == 2)
               {
                  continue; // this is a bit odd, no need for 1 and 2 id and value.
               }

               IParameter param = null;
               // Only parameters that the function actually carries are populated; the others keep
               // the tab's current values.
               if (signature.TryGetParameter(func, parameterId, out param))
               {
                  SelectedTabPage.PopulateParameterViewModel(parameterId, signature.GetParameter(func, parameterId));
               }
            }

         }
         else
         {
            string errorMsg = string.Format(LocalString.Get("Excel_FormulaBuilder_InvalidFormulaForDataItemOnEdit"), func.FunctionName.ToString(), metric.Value);
            HandleEditFormulaError(errorMsg);
         }

      }

      private void AddTabs(IEnumerable<Tab> tabs)
      {
         List<ITabPageViewModel> tabPageViewModels = new List<ITabPageViewModel>();

         foreach (Tab tabModel in tabs)
         {
            // Every tab shares this builder's identifier view model, output options and sticky
            // properties.
            ITabPageViewModel tabPageViewModel = ServiceLocator.Current.GetInstance<IViewModelFactory>().GetTabPageViewModel(tabModel, this.IdentifierViewModel, OutputOptionsViewModel, _formProperties);
            tabPageViewModel.AddFormulasRequest += Tab_AddFormulasRequest;
            // Registering each tab's commands lets the formula list's Add buttons reach the tabs'
            // own add commands.
            this.FormulaListViewModel.AddFormulasCommand.RegisterCommand(tabPageViewModel.AddFormulasCommand);
            this.FormulaListViewModel.AddMetricsCommand.RegisterCommand(tabPageViewModel.AddMetricsCommand);
            tabPageViewModels.Add(tabPageViewModel);
         }

         // The collection is replaced as a whole. The active tab is chosen before PropertyChanged
         // fires, so the UI sees the restored tab.
         _tabPages = new ReadOnlyCollection<ITabPageViewModel>(tabPageViewModels);
         SetSavedActiveTabOrDefault();
         RaisePropertyChanged(() => TabPages);
      }

      private void Tab_AddFormulasRequest(IEnumerable<IFormula> formulas)
      {
         this.FormulaListViewModel.HandleAddFormulasRequest(formulas);
      }

      /// <summary>
      /// The cast holds because OkCommand and ApplyCommand always create DelegateCommand instances.
      /// </summary>
      private void FormulaList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
      {
         ((DelegateCommand)OkCommand).RaiseCanExecuteChanged();
         ((DelegateCommand)ApplyCommand).RaiseCanExecuteChanged();
      }

      private void HandleEditFormulaError(string errorMsg)
      {
         // Only Edit mode shows the message. Any other mode throws ArgumentException, which on the
         // OnEditFormula path ends the find task and leaves foundMetric null.
         if (_mode == FormulaBuilderMode.Edit)
         {
            OfficeMessageBox.Show(errorMsg);
         }
         else
         {
            throw new ArgumentException(errorMsg);
         }
      }
      private void SetSavedActiveTabOrDefault()
      {
         // With no tabs, no tab is made active.
         if (TabPages.Count > 0)
         {
            ITabPageViewModel defaultVm = this.TabPages[0];
            // A missing saved name, or one that matches no tab title, falls back to the first tab.
            string savedActiveTabName = _formProperties.GetProperty("ActiveTabName");
            if (savedActiveTabName != null)
            {
               ITabPageViewModel savedVm = TabPages.FirstOrDefault(t => t.Title == savedActiveTabName);
               if (savedVm != null)
                  defaultVm = savedVm;
            }
            defaultVm.IsActive = true;
         }
      }
      #endregion Private members

      #region Fields
      private FormulaBuilderMode _mode;
      private DelegateCommand _okCommand;
      private DelegateCommand _applyCommand;
      private DelegateCommand<IFormula> _editFormulaCommand;
      private DelegateCommand _helpCommand;
      private IIdentifierViewModel _identifierViewModel;
      private IMetricSearchViewModel _metricSearchViewModel;
      private ReadOnlyCollection<ITabPageViewModel> _tabPages;
      private ITabPageViewModel _selectedTabPage;
      private IFormulaListViewModel _formulaListViewModel;
      private IOutputOptionsViewModel _outputOptionsViewModel;
      /// <summary>
      /// Holds the function being edited and its found metric from OnEditFormula until
      /// OnEditFormula_PopulateUI consumes it and sets it back to null.
      /// </summary>
      private Tuple<LanbeLioFunction, MetricSearchItem> _editFormulaState;
      private IMetricSearchService _searchService;

      private LanbeLio.OfficeFormula.UI.Windows.Sticky.FormPropertyCollection _formProperties;
      /// <summary>
      /// Completes after AddTabs has built TabPages on the UI thread.
      /// </summary>
      private Task _populateTabsTask;
      /// <summary>
      /// Completes after tab population and after every tab and the search service have
      /// initialized; IsNotInitialized reads it.
      /// </summary>
      private Task _initializationTask;
      #endregion
   }
}
