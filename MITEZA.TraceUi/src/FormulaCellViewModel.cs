/*
 * View model for a formula cell node in the precedents tree, holding its parsed formula as an
 * ArithmeticExpressionViewModel. The formula tree is built at construction when the model already
 * has children. Otherwise it is built the first time the node is expanded, by asking the
 * precedents helper to expand the cell by its Id. Each expand or collapse publishes PubSub
 * notifications for color and border recalculation. The color and navigation pass descends into
 * the formula tree only while expanded, and edit mode is delegated to the formula tree.
 */
using MITEZA.ExcelWrappers;
using MITEZA.Trace;
using MITEZA.Trace.Models;
using MITEZA.TraceUi.Utilities;

namespace MITEZA.TraceUi
{
    public class FormulaCellViewModel : SheetElementViewModelBase<FormulaCell>, IExpandableElementViewModel
    {

        #region Fields

        private ArithmeticExpressionViewModel _formulaTree;

        private bool _expanded;
        #endregion

        #region Constructor

        public FormulaCellViewModel()
        {
        }

        public FormulaCellViewModel(FormulaCell model, TreeElementViewModelBase dp, int indent, ITraceViewModel traceUiVm)
            : base(model, dp, indent, traceUiVm)
        {
            if (model.Children != null)
            {
                FormulaTree = new ArithmeticExpressionViewModel(model.Children, this, indent + 1, traceUiVm);
            }
        }
        #endregion

        #region Properties

        public ArithmeticExpressionViewModel FormulaTree
        {
            get { return _formulaTree; }

            set
            {
                _formulaTree = value;
                OnPropertyChanged("FormulaTree");

                // HasChildren is computed from FormulaTree, so its binding must be notified
                // whenever the tree is replaced.
                OnPropertyChanged(nameof(HasChildren));
            }
        }

        public bool IsCircular
        {
            get {
                return Model.IsCircular; }
        }

        public bool Expanded
        {
            get
            {
                return _expanded;
            }
            set
            {
                _expanded = value;
                // The timer starts on every set, collapsing included. The view stops it later,
                // once layout or bring-into-view has completed.
                TraceViewModel.TraceUIPerformanceLoggingManager.RegisterAndStartTimer(TraceUIPerformanceLoggingManager.FeatureIdEnum.ExpandTraceFormula);
                // Children are fetched only once. Collapsing and expanding again reuses the
                // existing FormulaTree instead of calling the helper again.
                if (value && FormulaTree == null)
                {
                    Model.Children = PrecedentsHelper.ExpandFormulaCell(Id.ToString());
                    FormulaTree = new ArithmeticExpressionViewModel(Model.Children, this, IndentLevel + 1, TraceViewModel);
                    PubSub.Notify("TraceUI:EnsureFocus", this, null);
                }

                //Trace Indicator Notify
                PubSub.Notify("TraceUI:RecalculateColor", this, null);
                PubSub.Notify("TraceUI:UpdateBorderColor", this, null);
                OnPropertyChanged("Expanded");
                
            }
        }

        private TracePrecedentsHelper PrecedentsHelper
        {
            get
            {
                return Helper as TracePrecedentsHelper;
            }
        }

        #endregion

        #region Override Functions

        public override void UpdateColorAndNavPointers(ColorManager manager, ref ISheetElementViewModel prevObject, ref TreeElementViewModelBase prevElement)
        {
            base.UpdateColorAndNavPointers(manager, ref prevObject, ref prevElement);
            if (Expanded)
            {
                TreeElementViewModelBase inputPrevElement = null;
                // The formula tree starts with a null previous element, so its sibling chain
                // begins inside the formula. prevObject is passed through, which links the
                // formula's sheet elements into the same navigation sequence as this cell.
                this.FormulaTree.UpdateColorAndNavPointers(manager, ref prevObject, ref inputPrevElement);
            }
        }

        public override void SetFormulaEditMode(bool value, bool refreshTraceUi = true)
        {
            FormulaTree.SetFormulaEditMode(value, refreshTraceUi);
        }

        public override bool _boldTopLine
        {
            get
            {
                return Expanded;
            }
        }

        public override bool BoldEndLine
        {
            get
            {
                return Expanded;
            }
        }

        public bool HasChildren
        {
            get
            {
                // This is false both before the tree exists (not yet expanded) and when the tree
                // has no children.
                return FormulaTree != null && FormulaTree.Children.Count > 0;
            }
        }

        public string FormulaString
        {
            get
            {
                return Model.formulaString;
            }
        }

        public ExcelAddressData AddressData
        {
            get
            {
                return Model.AddressData;
            }
        }

        #endregion

    }
}
