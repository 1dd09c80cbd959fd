/*
 * Holds the state of one formula edit: the original formula, the edited cell's addresses and the
 * current text. It turns Return and Escape into commit or abandon. Construction registers the
 * instance as the FormulaEditBox of the root element's TracePrecedentsViewModel, and Dispose
 * clears that registration only if it still points here. A commit sends FullAddress and
 * FormulaString to TracePrecedentsHelper.CommitFormulaEdit; both commit and abandon then leave
 * formula edit mode through the root element.
 */
using System;
using System.Windows.Input;
using MITEZA.ExcelWrappers;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Commands;
using MITEZA.Trace;

namespace MITEZA.TraceUi
{
    public class FormulaEditBoxViewModel : NotifyPropertyChanged, IDisposable
    {
        #region attributes

        private TracePrecedentsHelper _helper;
        public TreeElementViewModelBase _expressionUi;
        private string _originalFormula;
        private ExcelAddressData _cellAddress;
        private string _displayAddress;
        private string _fullAddress;
        private int indentationValue;
        private string _formulaString;

        #endregion

        #region ctor
        /// <summary>
        /// Formula cells seed OriginalFormula from FormulaString and leave IndentationValue at
        /// zero.
        /// </summary>
        public FormulaEditBoxViewModel(FormulaCellViewModel targetCell, TreeElementViewModelBase rootUI, TracePrecedentsHelper helper)
            : this(rootUI, helper)
        {
            OriginalFormula  = targetCell.FormulaString;
            CellAddress      = targetCell.AddressData;
            DisplayAddress   = targetCell.DisplayAddress;
            FullAddress      = targetCell.FullAddress;
        }

        /// <summary>
        /// Basic cells seed OriginalFormula from Value, take the address from the model and copy
        /// the indentation.
        /// </summary>
        public FormulaEditBoxViewModel(BasicCellViewModel targetCell, TreeElementViewModelBase rootUI, TracePrecedentsHelper helper)
            : this(rootUI, helper)
        {
            OriginalFormula  = targetCell.Value;
            CellAddress      = targetCell.Model.AddressData;
            DisplayAddress   = targetCell.DisplayAddress;
            FullAddress      = targetCell.FullAddress;
            IndentationValue = targetCell.IndentationValue;
        }

        /// <summary>
        /// The root's TraceViewModel is cast with as and then dereferenced, so this view model can
        /// only be built under a precedents trace.
        /// </summary>
        public FormulaEditBoxViewModel(TreeElementViewModelBase rootUI, TracePrecedentsHelper helper)
        {
            _expressionUi = rootUI;
            _helper = helper;
            ExitEditModeCommand = new RelayCommand<object>(ExitEditMode);
            (_expressionUi.TraceViewModel as TracePrecedentsViewModel).FormulaEditBox = this;
        }

        #endregion

        #region properties

        public ICommand ExitEditModeCommand { get; set; }

        public string OriginalFormula
        {
            get { return _originalFormula; }
            set { _originalFormula = value; }
        }
        
        public ExcelAddressData CellAddress
        {
            get { return _cellAddress;}
            set { _cellAddress = value; }
        }

        public string DisplayAddress
        {
            get { return _displayAddress;}
            set {_displayAddress = value; }
        }

        public string FullAddress
        {
            get { return _fullAddress; }
            set { _fullAddress = value; }
        }
        public int IndentationValue
        {
            get { return indentationValue; }
            set { indentationValue = value; }
        }

        /// <summary>
        /// Filled by the view's text-change sync; it is the only property here that raises
        /// PropertyChanged.
        /// </summary>
        public string FormulaString
        {
            get
            {
                return _formulaString;
            }
            set
            {
                _formulaString = value;
                OnPropertyChanged("FormulaString");
            }
        }

        #endregion

        #region methods

        internal void CommitEdit()
        {
            _helper.CommitFormulaEdit(FullAddress, FormulaString);
            // The true flag asks the root element to refresh the trace after a commit; abandoning
            // passes false.
            SetFormulaEditMode(false, true);
        }

        internal void AbandonEdit()
        {
            SetFormulaEditMode(false, false);
        }

        public void KeyPressed(KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Return:
                    CommitEdit();
                    // Marking the key handled keeps Return and Escape from being processed again
                    // after the edit is committed or abandoned.
                    e.Handled = true;
                    break;
                case Key.Escape:
                    AbandonEdit();
                    e.Handled = true;
                    break;
            }
        }

        private bool InFormulaEditMode
        {
            get { return _expressionUi.InFormulaEditMode; }
        }

        private void SetFormulaEditMode(bool value, bool refreshTraceUi)
        {
            _expressionUi.SetFormulaEditMode(value, refreshTraceUi);
        }
        
        private void ExitEditMode(object notUsed)
        {
            // Outside formula edit mode the command does nothing, so invoking it twice does not
            // abandon twice.
            if (InFormulaEditMode)
                AbandonEdit();
        }
        #endregion

        #region IDisposable Metholds

        public void Dispose()
        {
            var precedents = _expressionUi.TraceViewModel as TracePrecedentsViewModel;
            // The reference check keeps a disposed older instance from clearing a newer one that
            // registered after it.
            if (ReferenceEquals(precedents.FormulaEditBox, this))
                precedents.FormulaEditBox = null;
        }

        #endregion IDisposable Metholds
    }
}
