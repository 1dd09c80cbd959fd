using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using FENDALIO.UsageTracking;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.ViewModel;
using Microsoft.Practices.ServiceLocation;
using System.Windows;
using System.Windows.Input;
using LanbeLio.OfficeFormulas.Builder.Events;
using LanbeLio.OfficeFormulas.Functions;
using LanbeLio.OfficeFormulas.MetricLookup;
using LanbeLio.OfficeFormulas.Metrics;
using Microsoft.Practices.Prism.Events;
using System.Windows.Data;

namespace LanbeLio.OfficeFormulas.Builder.ViewModels
{
   /// <summary>
   /// Holds the formulas the user has collected. It reapplies the array layout whenever the output
   /// options change it.
   /// </summary>
   public class FormulaListViewModel : NotificationObject, IFormulaListViewModel
   {
      public FormulaListViewModel(IOutputOptionsViewModel outputOptions)
      {
         _outputOptions = outputOptions;
         _outputOptions.PropertyChanged += OutputOptions_PropertyChanged;
         _items = new ObservableCollection<IFormula>();
         var isGlobal = true;

         // Use this to register "Add" commands from tab pages so our 'Add' button will invoke the right thing
         _addFormulasCommand = new CompositeCommand(isGlobal);

         _addMetricsCommand = new CompositeCommand(isGlobal);

         // Listen for addition of new Metrics to the Stickies area
         ServiceLocator.Current.GetInstance<IEventAggregator>().GetEvent<AddMetricsEvent>().Subscribe(AddMetricsHandler);
      }

      public ObservableCollection<IFormula> Items
      {
         get
         {
            return _items;
         }
      }

      public IFormula SelectedItem
      {
         get
         {
            return _selectedItem;
         }
         set
         {
            if (_selectedItem != value)
            {
               _selectedItem = value;
               RaisePropertyChanged(() => SelectedItem);
               if (_deleteItemCommand != null) _deleteItemCommand.RaiseCanExecuteChanged();
               if (_editFormulaCommand != null) _editFormulaCommand.RaiseCanExecuteChanged();
               if (_DoDragDropCommand != null) _DoDragDropCommand.RaiseCanExecuteChanged();
            }
         }
      }

      public CompositeCommand AddFormulasCommand
      {
         get
         {
            return _addFormulasCommand;
         }
      }

      public CompositeCommand AddMetricsCommand
      {
         get
         {
            return _addMetricsCommand;
         }
      }

      public ICommand DeleteItemCommand
      {
         get
         {
            if (_deleteItemCommand == null)
            {
               _deleteItemCommand = new DelegateCommand(() => OnDeleteItem(), () => CanExecuteDeleteItem());
            }
            return _deleteItemCommand;
         }
      }

      public ICommand EditFormulaCommand
      {
         get
         {
            if (_editFormulaCommand == null)
            {
               _editFormulaCommand = new DelegateCommand(() => OnEditFormula(), () => CanExecuteEditFormulaCommand());
            }
            return _editFormulaCommand;
         }
      }

      public ICommand DoDragDropCommand
      {
         get
         {
            if (_DoDragDropCommand == null)
            {
               // Dragging is allowed only while an item is selected.
               _DoDragDropCommand = new DelegateCommand<System.Windows.UIElement>((UIElement source) => OnDoDragDropCommand(source), (UIElement source) => SelectedItem != null);
            }
            return _DoDragDropCommand;
         }
      }

      private void OnDoDragDropCommand(UIElement dragSource)
      {
         DataObject data = new DataObject(DataFormats.Text.ToString(), SelectedItem.ToString());
         // DoDragDrop blocks until the drop finishes. Only a Move result removes the source item,
         // so a copy or a cancel leaves the list unchanged.
         if (DragDrop.DoDragDrop(dragSource, data, DragDropEffects.Move) == DragDropEffects.Move)
         {
            OnDeleteItem();
         }
      }

      /// <summary>
      /// Take any user selections in the Tab pages (metrics and formulas) and add them to the list view.
      /// </summary>
      /// <param name="formulas">Metrics/Formulas which may or may not be insertable in a workbook</param>
      public void HandleAddFormulasRequest(IEnumerable<IFormula> formulas)
      {
         foreach (IFormula formula in formulas)
         {
            // The formula is cloned, so edits to the list entry do not change the tab's own
            // formula.
            this.Items.Add(formula.Clone());
         }
      }

      #region Private members

      private void OnDeleteItem()
      {
         Items.Remove(SelectedItem);
      }

      private bool CanExecuteDeleteItem()
      {
         if (_selectedItem != null)
         {
            return true;
         }
         else
         {
            return false;
         }
      }

      private void OnEditFormula()
      {
         // Formulas without a metric are handed to the builder to be edited by parsing.
         // Metric-backed formulas reselect their search item instead.
         IFormula formulaToEdit = _selectedItem;

         // If this item has no metric, request that the formula itself be edited
         if(formulaToEdit.Metric == null)
         {
            ServiceLocator.Current.GetInstance<IEventAggregator>().GetEvent<EditFormulaEvent>().Publish(formulaToEdit);
         }
         else
         {
            // We need to take care of 2 things here, the first relates to 'Sticky' and the second is raising an event:
            // 1. The Formula may not be an exact duplicate of the result the items in the tab will produce.  If not, we need to publish something to put it where it
            //    belongs.
            // 2. Raise an event to collapse the 'results box' - this is a lot of code to duplicate on an 'else' where TabPageVM._resultsBoxCollapsed is already wired up.
            //    Instead of duplicating this code, trust the service will retrieve the correct metrics in GetSearchResults we will immediately 'Select' it here.
            List<MetricSearchItem> matchingMetrics = ServiceLocator.Current.GetInstance<IMetricSearchService>().GetSearchResultsStrict(formulaToEdit.Metric.UnquotedValue, MetricSearchItem.Property.Value, 1);
            // This assumes the strict search returns at least one match. An empty result throws
            // here, and the item is then not removed.
            ServiceLocator.Current.GetInstance<IEventAggregator>().GetEvent<SelectSearchMetricItemEvent>().Publish(matchingMetrics[0]);
         }
         // The item is taken out of the list for editing. The user adds it back from the tab after
         // making changes.
         Items.Remove(_selectedItem);
      }

      private bool CanExecuteEditFormulaCommand()
      {
         if (_selectedItem == null)
         {
            return false;
         }
         return true;
      }

      private void AddMetricsHandler(IEnumerable<Metric> metrics)
      {
         foreach (Metric m in metrics)
         {
            // Each metric is cloned and wrapped in its own Formula, so list entries do not share
            // state with the source.
            Items.Add(new Formula(m.Clone()));
         }
      }

      #endregion

      #region Fields
      private IOutputOptionsViewModel _outputOptions;
      private ObservableCollection<IFormula> _items;
      private IFormula _selectedItem;
      private CompositeCommand _addMetricsCommand;
      private CompositeCommand _addFormulasCommand;
      private DelegateCommand _deleteItemCommand;
      private DelegateCommand _editFormulaCommand;
      private DelegateCommand<UIElement> _DoDragDropCommand;
      #endregion

      private void ChangeArrayLayout()
      {
         bool changedAny = false;
         foreach (IFormula f in Items)
         {
            ArrayFunction arr = f.GetLanbeLioFunction() as ArrayFunction;
            // SetArrayLayout returns whether anything changed. That lets the view refresh only
            // when a formula actually changed.
            if (arr != null && arr.SetArrayLayout(_outputOptions.Layout))
            {
               changedAny = true;
            }
         }

         if (changedAny)
         {
            // Items raises no collection change when a formula changes in place, so the default
            // view is refreshed to redraw the changed formulas.
            CollectionViewSource.GetDefaultView(Items).Refresh();
         }
      }

      private void OutputOptions_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
      {
         IOutputOptionsViewModel ovm = (IOutputOptionsViewModel)sender;
         // Only a change to Layout triggers the relayout. All other option changes are ignored.
         if (e.PropertyName == PropertySupport.ExtractPropertyName(() => ovm.Layout))
         {
            ChangeArrayLayout();
         }
      }
   }
}
