/*
 * Lets the user edit a cell formula in a rich text box and insert range references by selecting
 * ranges on the sheet. A global range-selection event drives this. The first selection splits the
 * text at the caret into a before run, an empty address run and an after run, and later selections
 * overwrite that address run until typing, moving the caret or disposal ends selection mode. Every
 * text change is pushed one way into the FormulaEditBoxViewModel held in DataContext, and undo
 * stops once the text is back at the loaded formula.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using FENDALIO.ExcelWrappers;
using MITEZA.ExcelWrappers;
using MITEZA.PubSub;
using MITEZA.Trace;
using FENDALIO.UIHelper;

namespace MITEZA.TraceUi
{
    /// <summary>
    /// Interaction logic for FormulaEditBox.xaml
    /// </summary>
    public partial class FormulaEditBox : UserControl, IDisposable
    {
        public FormulaEditBox()
        {
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Undo, OnUndo));
            InitializeComponent();
            TraceEventManager.GlobalRangeSelectionChangePublisher.Event -= RangeSelected; //protect against multiple subscription. Pressing F2 after F4 in cell editing prevents reference F4 to toggle through.
            TraceEventManager.GlobalRangeSelectionChangePublisher.Event += RangeSelected;
            _rangeSelected = false;
        }

        private FormulaEditBoxViewModel ViewModel
        {
            get { return DataContext as FormulaEditBoxViewModel; }
        }

        private void OnLoadFormula(object sender, DependencyPropertyChangedEventArgs e)
        {
            _isSelecting = false;
            // A replaced value that implements IDisposable is disposed, so an outgoing
            // FormulaEditBoxViewModel clears its registration on the trace view model.
            var disposable = e.OldValue as IDisposable;
            if (disposable != null) 
                disposable.Dispose();

            if (ViewModel != null)
                Text = ViewModel.OriginalFormula;

            _formulaEditBox.CaretPosition = _formulaEditBox.Document.ContentEnd;

            //set this flag to allow assigning values to the IsUndoEnabled property at any time for hooking UI controls to commands that invoke undo-related behaviors.
            _formulaEditBox.IsUndoEnabled = true;
        }

        public void Dispose()
        {
            // Ending selection and unsubscribing from the static publisher stop later range
            // selections from reaching this control; the view model is disposed with it.
            EndSelecting();
            TraceEventManager.GlobalRangeSelectionChangePublisher.Event -= RangeSelected;
            if (ViewModel != null)
                ViewModel.Dispose();
        }

        public string Text
        {
            get
            {
                // The text is trimmed, so line breaks the document adds at its end never reach the
                // view model or the undo check.
                return new TextRange(_formulaEditBox.Document.ContentStart, _formulaEditBox.Document.ContentEnd).Text.Trim();
            }
            set
            {
                _formulaText.Inlines.Clear();
                _formulaText.Inlines.Add(new Run(value));
            }
        }

        bool _isSelecting;
        public Run _selectionAddressRun; //Test classes access this field. Should not be made private
        bool _rangeSelected;

        private void RangeSelected(object sender, Message m)
        {
            Range range = (m.Content as TraceEventParams).Range;
            if (!IsVisible)
                return;

            // Only the first pick of a selection session builds the address run; later picks reuse
            // it, so a new range replaces the previous reference instead of adding another.
            if (!_isSelecting)
                BeginSelecting();

            var rangeAddress = new ExcelAddressData(range);
            _selectionAddressRun.Text = rangeAddress.ToString(ViewModel.CellAddress, true);

            _formulaEditBox.Focus();
            _formulaEditBox.CaretPosition = _selectionAddressRun.ContentEnd;
        }

        internal void BeginSelecting()
        {
            _isSelecting = true;
            // Both halves are trimmed, so whitespace around the caret is lost; for "=A1+" with the
            // caret at the end, before is "=A1+", after is empty and the address run sits between
            // them.
            string beforeCursor = new TextRange(_formulaEditBox.Document.ContentStart, _formulaEditBox.CaretPosition).Text.Trim();
            string afterCursor = new TextRange(_formulaEditBox.CaretPosition, _formulaEditBox.Document.ContentEnd).Text.Trim();

            _selectionAddressRun = new Run();
            _formulaText.Inlines.Clear();
            _formulaText.Inlines.Add(new Run(beforeCursor));
            _formulaText.Inlines.Add(_selectionAddressRun);
            _formulaText.Inlines.Add(new Run(afterCursor));
            _rangeSelected = true;                   
        }

        internal void EndSelecting()
        {
            _isSelecting = false;
            // An empty address run puts the caret at that run's end and clears the flag; a run
            // holding an address leaves _rangeSelected set.
            if (_rangeSelected && string.IsNullOrEmpty(_selectionAddressRun.Text))
            {
                _formulaEditBox.CaretPosition = _selectionAddressRun.ContentEnd;
                _rangeSelected = false;
            }
        }

        private void OnewaySyncToViewModel(object sender, TextChangedEventArgs e)
        {
            if (ViewModel != null)
            {
                string text = Text; 
                if (text != ViewModel.FormulaString)
                    ViewModel.FormulaString = text;
            }
        }

        private void OnKeyboardEdit(object sender, TextCompositionEventArgs e)
        {
            // Typed text ends selection mode, so the next range pick starts a new address run at
            // the caret instead of overwriting the old one.
            EndSelecting();
        }

        private void EndSelectionIfCursorMovedByUser(object sender, RoutedEventArgs e)
        {
            if(_isSelecting)
            {
                int offSetTOEnd = _formulaEditBox.CaretPosition.GetOffsetToPosition(_selectionAddressRun.ElementEnd);
                // Selection mode continues only while nothing is selected and the caret is at
                // offset -1 from the address run's element end; any other position counts as a
                // user move.
                if (!_formulaEditBox.Selection.IsEmpty || offSetTOEnd != -1)
                    EndSelecting();
            }
        }

        private void FocusWhenShown(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                // Focus is requested through a started task that marshals back through
                // MainUiThreadInvoker, so the call is not made inside this visibility-change
                // handler.
                var t = new Task(() => MainUiThreadInvoker.Default.Invoke(() => _formulaEditBox.Focus()));
                t.Start();
            }
        }

        private void OnUndo(object sender, ExecutedRoutedEventArgs e)
        {
            if (_formulaEditBox.CanUndo)
            {
                // Undo is swallowed once the text equals OriginalFormula, so it cannot step back
                // past the formula loaded by OnLoadFormula.
                if (ViewModel != null && ViewModel.OriginalFormula == Text)
                {
                    //text is back at the original formula: do not undo any further
                }
                else
                    _formulaEditBox.Undo();
            }
        }
    }
}
