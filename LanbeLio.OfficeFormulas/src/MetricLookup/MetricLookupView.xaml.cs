/*
 * Code-behind for the data item lookup dialog. It builds a MetricLookupViewModel, binds it as
 * DataContext, and routes Enter keys, the search button and double clicks to the view model's
 * search and OK commands. The keyword prompt is swapped for the results list once a search starts,
 * or straight away when the dialog opens with initial search text.
 */
using System.Windows.Controls;
using System.Windows.Input;
using FENDALIO.Localization;
using FENDALIO.UsageTracking;
using LanbeLio.OfficeFormula.UI.Windows;

namespace LanbeLio.OfficeFormulas.MetricLookup
{
    public partial class MetricLookupView : BaseOfficeWPFForm
    {
        MetricLookupViewModel _vm;

        public MetricLookupView()
            : this(null)
        {
        }

        public MetricLookupView(string searchText)
        {
            UsageTrackingToken = UsageTracking.EnableUsageTracking("DataItemLookup", "CIQFORMULABUILDER", true);
            IsFormSizeSticky = true;
            DefaultFormSize = new System.Windows.Size(700, 275);
            Title = LocalString.Get("Excel_FormulaLookup_DataItemLookupText");
            CanMinimize = false;
            CanMaximize = false; 

            InitializeComponent();
            _vm = new MetricLookupViewModel(searchText);
            DataContext = _vm;
            // With non-blank text the view model has already started a search in its constructor,
            // so the results list is shown at once instead of the prompt.
            if (!string.IsNullOrWhiteSpace(searchText))
            {
                enterKeyword.Visibility = System.Windows.Visibility.Hidden;
                metricSearchResultsList.Visibility = System.Windows.Visibility.Visible;
            } 
        }

        public MetricSearchItem SelectedResult
        {
            get { return _vm.SelectedResult; }
        }

        private void metricSearchBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e != null && e.Key == Key.Return)
            {
                DoSearch();
            }
        }

        private void metricSearchButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            DoSearch();
        }

        private void DoSearch()
        {
            var command = ((MetricLookupViewModel)DataContext).DoSearchCommand;
            // The panels are swapped only when the command can run, so an empty box or a search
            // already in progress leaves the display unchanged.
            if (command.CanExecute(null))
            {
                command.Execute(null);
                enterKeyword.Visibility = System.Windows.Visibility.Hidden;
                metricSearchResultsList.Visibility = System.Windows.Visibility.Visible;
            }
        }

        private void searchResult_KeyUp(object sender, KeyEventArgs e)
        {
            if (e != null && e.Key == Key.Return)
            {
                // Enter in the results list confirms the selection like the OK button; CanExecute
                // blocks it while nothing is selected.
                var command = ((MetricLookupViewModel)DataContext).OkCommand;
                if (command.CanExecute(null))
                    command.Execute(null);
            }
        }

        private void listViewDoubleClick(object sender, MouseButtonEventArgs args)
        {
            // Only presses with the left button pressed confirm; other buttons are ignored.
            if (args.LeftButton == MouseButtonState.Pressed)
            {
                var command = ((MetricLookupViewModel)DataContext).OkCommand;
                if (command.CanExecute(null))
                    command.Execute(null);
            }
        }
    }
}
