using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using MITEZA.OfficeUi;
using MITEZA.PubSub;
using MITEZA.Trace;
using MITEZA.Trace.Models;

namespace MITEZA.TraceUi
{
    /// <summary>
    /// Base for every row and sub-element of the trace tree: holds the parent link, indentation and
    /// line styling shared by the grid.
    /// </summary>
    public abstract class TreeElementViewModelBase : NotifyPropertyChanged, IDisposable
    {
        #region Constants
        protected const int SHARED_LEFT_MARGIN = 8;
        protected const int STANDARD_INDENTATION = 9;
        #endregion

        #region Data Members

        public bool IsLastDisplayChild;
        protected int IndentLevel;

        private FormulaEditBoxViewModel _editBox;
        protected bool _inFormulaEditMode;
        #endregion

        #region Initializers
        public TreeElementViewModelBase() { }
        #endregion
                
        #region Formula Editting Methods

        public abstract void SetFormulaEditMode(bool value, bool refreshTraceUi = true);

        #endregion

        #region Universal Properties

        public ITraceViewModel TraceViewModel { get; set; }

        public PubSubManager PubSub
        {
            get { return TraceViewModel.PubSub; }
        }
        protected ITraceHelper Helper
        {
            get { return TraceViewModel.Helper; }
        }

        public TreeElementViewModelBase DirectParent { get; set; }
        protected TreeElementViewModelBase PrevVisualSibling { get; set; }

        public FormulaEditBoxViewModel FormulaEditBox { get { return _editBox; } set { _editBox = value; OnPropertyChanged("FormulaEditBox"); } }

        public bool InFormulaEditMode { get { return _inFormulaEditMode; } }

        #endregion
        
        #region Tree Element Methods/Props

        #region Alignment Stuff

        public abstract bool _boldTopLine { get; }

        /// <summary>
        /// A top line is bold when this element asks for it, or when the previous visual element
        /// ends in a bold line, so adjacent rows agree on the shared border.
        /// </summary>
        public bool BoldTopLine
        {
            get
            {
                return (_boldTopLine ||
                (PrevVisualSibling != null && PrevVisualSibling.BoldEndLine)
                 );
            }
        }

        /// <summary>
        /// Most elemenets are of a default color, but arbitrary elements can be given custom colors to overwrite the parent's
        /// ( For example the parameters of a function have a color that sets them apart).
        /// And the final function parameter terminates with a parenthesis line which is the same color as the parent and differnt from itself.
        /// This allows the color access
        /// </summary>
        public virtual Brush TopLineColor
        {
            get
            {
                return (BoldTopLine) ? ColorManager.AlmostBlack_525252 : ColorManager.Gray_bfbfbf;
            }
        }

        public abstract bool BoldEndLine { get; }

        public virtual Brush BotLineColor
        {
            get
            {
                return (BoldEndLine) ? ColorManager.AlmostBlack_525252 : ColorManager.Gray_bfbfbf;
            }
        }

        /// <summary>
        /// Walks up through non-sheet parents such as functions or arithmetic to the nearest sheet
        /// element; null at the root.
        /// </summary>
        public ISheetElementViewModel SheetObjectParent
        {
            get
            {
                if (DirectParent == null)
                    return null;

                else if (DirectParent is ISheetElementViewModel)
                    return DirectParent as ISheetElementViewModel;

                else return DirectParent.SheetObjectParent;
            }
        }

        public abstract bool IsRoot { get; }
        #endregion

        #region Representation in Tree Datagrid

        public int IndentationValue
        {
            get
            {
                // The root is flush left; others are 8 + 9 per level, e.g. indent 2 gives 26.
                return (IsRoot) ? 0 : SHARED_LEFT_MARGIN + IndentLevel * STANDARD_INDENTATION;
            }
        }

        public virtual bool ContainsDisplayElement { get { return false; } }
        #endregion
        #region Color Navigation, etc. Ui Stuff

        /// <summary>
        /// Must be called in display order: each element records the one before it as its visual
        /// sibling and then becomes the predecessor of the next.
        /// </summary>
        public virtual void UpdateColorAndNavPointers(ColorManager manager, ref ISheetElementViewModel prevObject, ref TreeElementViewModelBase prevElement)
        {
            PrevVisualSibling = prevElement;
            prevElement = this;
        }

        #endregion

        #region Inline Hide/Show Display
        public abstract IList<object> InlineViewComponents
        {
            get;
        }

        /// <summary>
        /// By default most objects are already displayable inline this will cause ranges for example to show their reference cells on collapse
        /// </summary>
        protected static List<Object> AggregateInlineView(IList<object> children)
        {
            return AggregateInlineView(children, null);
        }

        /// <summary>
        /// Consolidates all of the child element's inline hide/show string components into one standard list.
        /// If a component is a string, it is passed through. If not a string (ie. an IExpression) it is cast as
        /// a TreeElementViewModelBase and its InlineViewComponents is iterated onto the end of the result list.
        /// </summary>
        protected static List<Object> AggregateInlineView(IList<object> children, string seperator)
        {
            var result = new List<object>();
            for (int i = 0; i < children.Count; i++)
            {
                var child = children[i];
                var explicitChild = child as TreeElementViewModelBase;
                if (explicitChild == null)
                    result.Add(child); //add the child if it is a string
                else if (explicitChild != null)
                result.AddRange(explicitChild.InlineViewComponents); //otherwise add its components
                // The separator only goes between children, never after the last one; a null or
                // empty separator adds none.
                if (!string.IsNullOrEmpty(seperator) && i + 1 != children.Count)
                    result.Add(seperator);
            }
            return result;
        }

        #endregion

        public virtual void Dispose()
        {
           
        }

        #endregion
    }

    public abstract class TreeElementViewModelBase<TModel> : TreeElementViewModelBase
        where TModel : IExpression
    {
        public TModel Model;
        public Guid Id { get { return Model.Id; } }
        /// <summary> Constructor: assigns parent node and model object in the tree, and this tree elements indentation level </summary>
        public TreeElementViewModelBase() { }

        public TreeElementViewModelBase(TModel model, TreeElementViewModelBase parent, int indent, ITraceViewModel traceUiVm)
        {
            DirectParent = parent;
            Model = model;
            IndentLevel = indent;
            TraceViewModel = traceUiVm;
            // Subscribes on the shared PubSub from the constructor, so TraceViewModel must already
            // be set; Dispose removes the subscription.
            this.PubSub.Subscribe("TraceUI:UpdateBorderColor", InvalidateLineColor);
        }

        public override void Dispose()
        {
            this.PubSub.Unsubscribe("TraceUI:UpdateBorderColor", InvalidateLineColor);
            base.Dispose();
        }

        /// <summary>
        /// A border-colour update just re-raises both line colours so the bindings read them again.
        /// </summary>
        private void InvalidateLineColor(object sender, Message message)
        {
            OnPropertyChanged("BotLineColor");
            OnPropertyChanged("TopLineColor");
        }
    }
}
