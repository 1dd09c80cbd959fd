/*
 * View model for a function call within a traced formula, whose arguments become
 * ArithmeticExpressionViewModel children. It builds its display list through
 * TraceTreeElementFactory and renders itself inline as the name, the arguments separated by
 * commas, and the closing parenthesis. It also joins the color and navigation chain of its
 * arguments. For functions that ReferenceFormulaEvaluator supports, it evaluates the function to
 * find the cell range it resolves to and exposes that as a RefCellViewModel. That reference cell
 * is spliced into the navigation chain just before the first sheet element among the arguments.
 * Exceptions while resolving the reference are logged and leave the function without a reference
 * cell.
 */
using FENDALIO.ExcelWrappers;
using MITEZA.Trace;
using MITEZA.Trace.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MITEZA.TraceUi
{
    public class FunctionViewModel : TreeElementViewModelBase<Function>, IDisposable
    {
        #region Fields

        private bool _hasRefFuncError;
        private IList<ArithmeticExpressionViewModel> _children;

        private IList<ArithmeticExpressionViewModel> _displayChildren;

        /// <summary>
        /// This field is filled lazily by InlineViewComponents and then cached. It is not rebuilt
        /// afterwards.
        /// </summary>
        public List<object> _inlineViewComponents;

        private bool _showFunctionName;
        bool _isFormulaReferenceFunction;
        private RefCellViewModel _formulaReferenceCellVM;
        #endregion

        #region Constructor

        public FunctionViewModel()
        {
        }

        public FunctionViewModel(Function model, TreeElementViewModelBase dp, int indent, ITraceViewModel traceUiVm)
            : base(model, dp, indent, traceUiVm)
        {
            _showFunctionName = true;

            // Children must be assigned before InitializeReferenceFunctionVM runs, because that
            // method reads Children.Count to decide whether a reference cell is attempted.
            this.Children = new List<ArithmeticExpressionViewModel>(
                model.Select(child => new ArithmeticExpressionViewModel(child, this, indent + 1, traceUiVm))).ToList();
            InitializeReferenceFunctionVM();
        }
        #endregion

        #region Properties

        public IList<ArithmeticExpressionViewModel> Children
        {
            get { return _children; }

            private set
            {
                _children = value;
                // Every assignment also recomputes DisplayChildren, keeping only the factory
                // results that are ArithmeticExpressionViewModel instances.
                DisplayChildren = TraceTreeElementFactory.GetTreeElements(_children.Cast<object>().ToList()).OfType<ArithmeticExpressionViewModel>().ToList();
                this.OnPropertyChanged("Children");
            }
        }

        public IList<ArithmeticExpressionViewModel> DisplayChildren
        {
            get { return _displayChildren; }

            private set
            {
                _displayChildren = value;
                this.OnPropertyChanged("DisplayChildren");
            }
        }

        public override bool ContainsDisplayElement
        {
            get
            {
            return _displayChildren != null && _displayChildren.Count > 0;
            }
        }

        public override void UpdateColorAndNavPointers(ColorManager manager, ref ISheetElementViewModel prevObject, ref TreeElementViewModelBase prevElement)
        {
            base.UpdateColorAndNavPointers(manager, ref prevObject, ref prevElement);

            // inputElement starts null, so the first argument has no previous sibling element.
            // Because it is passed by ref, it then carries from one argument to the next, just as
            // prevObject does for sheet elements.
            TreeElementViewModelBase inputElement = null;
            ISheetElementViewModel firstSheetElement = null;

            //Ordering this correctly down almost the entire formula in case of INDEX(MATCH(...)) formula.
            foreach (var element in this.Children)
            {
                element.UpdateColorAndNavPointers(manager, ref prevObject, ref inputElement);
                // Only the first argument that yields a sheet element is kept. Later arguments are
                // still walked for colors and pointers.
                if (firstSheetElement == null)
                {
                    firstSheetElement = GetFirstSheetElementChildRecursively(element);
                }
            }
            // Inserts the reference cell ahead of the first sheet element. A chain P -> F becomes
            // P -> Ref -> F, with Ref.Prev set to P, F.Prev set to Ref, and P.Next set to Ref when
            // P exists.
            if (IsFormulaReferenceFunction && FormulaReferenceCellVM != null && firstSheetElement != null)
            {
                // Runs only when both the reference cell and a first sheet element exist.
                FormulaReferenceCellVM.PrevSheetObject = firstSheetElement.PrevSheetObject;
                FormulaReferenceCellVM.NextSheetObject = firstSheetElement;
                firstSheetElement.PrevSheetObject = FormulaReferenceCellVM;
                if (FormulaReferenceCellVM.PrevSheetObject != null)
                {
                    FormulaReferenceCellVM.PrevSheetObject.NextSheetObject = FormulaReferenceCellVM;
                }
            }
        }

        private ISheetElementViewModel GetFirstSheetElementChildRecursively(ArithmeticExpressionViewModel root)
        {
            // Follows only the first child at each level and assumes every expression on that path
            // has at least one child. A nested function contributes its reference cell, which may
            // be null.
            var firstChild = root.Children[0];
            if (firstChild is ISheetElementViewModel)
            {
                return firstChild as ISheetElementViewModel;
            }
            if (firstChild is FunctionViewModel)
            {
                return (firstChild as FunctionViewModel).FormulaReferenceCellVM;
            }
            if (firstChild is ArithmeticExpressionViewModel)
            {
                return GetFirstSheetElementChildRecursively(firstChild as ArithmeticExpressionViewModel);
            }
            return null;
        }

        public String Value
        {
            get
            {
                return Model.Value;
            }
        }

        public override bool IsRoot
        {
            get
            {
                return false;
            }
        }

        public override IList<object> InlineViewComponents
        {
            get
            {
                if (_inlineViewComponents == null)
                {
                    // For a Value of SUM, the list becomes "SUM(", then the aggregated argument
                    // components with "," between them, then ")".
                    _inlineViewComponents = new List<object>
                                                   {
                                                       Value + "("
                                                   };
                    _inlineViewComponents.AddRange(AggregateInlineView(Children.Cast<object>().ToList(), ","));
                    _inlineViewComponents.Add(")");
                }
                return _inlineViewComponents;
            }
        }

        public override bool _boldTopLine
        {
            get
            {
                return false;
            }
        }

        public override bool BoldEndLine
        {
            get
            {
                // The function's bottom line is bold exactly when its last displayed argument's
                // bottom line is bold, so a bold end propagates upward from nested elements.
                return DisplayChildren != null && DisplayChildren.Count > 0 && DisplayChildren.Last().BoldEndLine;
            }
        }

        public bool ShowFunctionName
        {
            get
            {
                return _showFunctionName;
            }
            set
            {
                _showFunctionName = value;
                OnPropertyChanged("ShowFunctionName");
            }
        }

        #endregion

        #region Reference function Implementation

        protected void InitializeReferenceFunctionVM()
        {

            //If there is no reference of another cell, which is in the form of brackets in function string.
            //For e.g. Vlook up (A1,B1,0)

            if (Children == null || Children.Count <= 1)
            {
                // With zero or one argument, no reference cell is resolved and the flag stays
                // false.
                this.IsFormulaReferenceFunction = false;
                return;
            }

            string functionName = this.Value;
            var refFormulaEvaluator = new ReferenceFormulaEvaluator(Helper, Model);
            if (functionName != null && refFormulaEvaluator.IsFormulaImplemented(functionName))

            {
                try
                {

                    // Formulas containing INDIRECT (checked case-insensitively) skip the trial
                    // evaluation. Other formulas are evaluated first, so evaluation errors surface
                    // before the range is resolved.
                    if (!Model.OriginalExpressionString.ToUpper().Contains("INDIRECT"))
                    {
                        try
                        {
                            Helper.EvaluateToString(Model.OriginalExpressionString);
                        }
                        catch (Exception ex)
                        {
                            // Only this exact message, for VLOOKUP or HLOOKUP, is tolerated and
                            // remembered in _hasRefFuncError. Any other failure is rethrown to the
                            // outer catch, which logs it and clears the reference state.
                            if (ex?.Message == "MELMEFEN_NAME_ERR" && (Model.Value == "VLOOKUP" || Model.Value == "HLOOKUP"))
                            {
                                _hasRefFuncError = true;
                            }
                            else
                                throw;
                        }
                    }

                    // The flag is set before the range lookup, so it stays true even when no cell
                    // range is found and FormulaReferenceCellVM remains unset.
                    IsFormulaReferenceFunction = true;
                    Range cellRange = null;
                    if (refFormulaEvaluator.TryExecuteAndGetCellRange(out cellRange))
                    {
                        var basicCell = new BasicCell(cellRange.SingleCell, new MITEZA.ExcelWrappers.ExcelAddressData(cellRange), false, null, -1, string.Empty);
                        this.FormulaReferenceCellVM = new RefCellViewModel(basicCell, this, IndentLevel + 1, TraceViewModel);
                        // After the tolerated error, the reference cell is kept only if Helper
                        // reports its address as an error cell. Otherwise the function reverts to
                        // an ordinary one.
                        if (_hasRefFuncError && !Helper.IsErrorCell(basicCell.AddressData))
                        { 
                            FormulaReferenceCellVM = null;
                            IsFormulaReferenceFunction = false;
                        }
                    }
                }
                catch (Exception ex)
                {
                    this.FormulaReferenceCellVM = null;
                    IsFormulaReferenceFunction = false;
                    FENDALIO.Logging.Logger.Default.Error(ex);
                }

            }
            else
            {
                IsFormulaReferenceFunction = false;
            }

        }

        /// <summary>
        /// Edit mode changes are ignored for function nodes.
        /// </summary>
        public override void SetFormulaEditMode(bool value, bool refreshTraceUi = true)
        {
        }

        public RefCellViewModel FormulaReferenceCellVM
        {
            get
            {
                return _formulaReferenceCellVM;
            }
            set
            {
                _formulaReferenceCellVM = value;
                OnPropertyChanged(nameof(FormulaReferenceCellVM));
                this.OnPropertyChanged("FormulaReferenceCellVM");
            }
        }

        public bool IsFormulaReferenceFunction
        {
            get
            {
                return _isFormulaReferenceFunction;
            }
            set
            {
                _isFormulaReferenceFunction = value;
                OnPropertyChanged(nameof(IsFormulaReferenceFunction));
                this.OnPropertyChanged("IsFormulaReferenceFunction");
            }
        }
        #endregion
    }
}
