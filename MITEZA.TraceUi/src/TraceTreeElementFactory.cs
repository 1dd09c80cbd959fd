using MITEZA.Trace.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MITEZA.TraceUi
{
    #region Factory
    /// <summary>
    /// Provides variations on creating View Model tree elements from trace models.
    /// </summary>
    internal static class TraceTreeElementFactory
    {
        /// <summary>
        /// KnownReturnType returns tree elements, but is typed as one of the view model tree elements.
        /// </summary>
        public static List<TKnownReturnType> GetTraceElements<TKnownReturnType>(IEnumerable<IExpression> models, TreeElementViewModelBase dp, int indent, ITraceViewModel traceUiVm)
        {
            // Entries that are not TKnownReturnType are dropped silently, including the raw values
            // that GetTraceElement returns as plain objects.
            return GetTraceElements(models, dp, indent, traceUiVm).OfType<TKnownReturnType>().ToList();
        }

        /// <summary>
        /// This is the way to add all of the relative indent, parents, and inter-element sibling stuff that is required in order to draw the appropriate lines in xaml.
        /// It allows full control over what you want the sibling/parent information to be, and is essential for drawing otherwise hidden objects in a 
        /// FunctionViewModel's InlineViewComponents collection
        /// </summary>
        public static List<object> GetTraceElements(IEnumerable<IExpression> models, TreeElementViewModelBase dp, int indent, ITraceViewModel traceUiVm)
        {
            // Order is kept and every child gets the same parent and indent; a raw model gives its
            // Value rather than a view model, hence List of object.
            return models.Select(child => GetTraceElement(child, dp, indent, traceUiVm)).ToList();
        }

        public static object GetTraceElement(IExpression model, TreeElementViewModelBase dp, int indent, ITraceViewModel traceUiVm)
        {
            // Named ranges and list objects both become RangeViewModel and are cast to ListRange;
            // a type with no case throws.
            switch (model.TraceType)
            {
                case TraceObjectType.ArithmeticExpression:
                    return new ArithmeticExpressionViewModel(model as ArithmeticExpression, dp, indent,traceUiVm);
                case TraceObjectType.ConstantCell:
                    return new BasicCellViewModel(model as BasicCell, dp, indent, traceUiVm);
                case TraceObjectType.FormulaCell:
                    return new FormulaCellViewModel(model as FormulaCell, dp, indent, traceUiVm);
                case TraceObjectType.TableRange:
                    return new RangeViewModel(model as ListRange, dp, indent, traceUiVm);
                case TraceObjectType.ListRange:
                    return new RangeViewModel(model as ListRange, dp, indent, traceUiVm);
                case TraceObjectType.Function:
                    return new FunctionViewModel(model as Function, dp, indent, traceUiVm);
                case TraceObjectType.Literal:
                    return model.Value;
                default:
                    throw new NotImplementedException();
            }
        }
        
        /// <summary>
        /// Leaves out plain values and tree elements with no display row, so only row-producing
        /// elements remain, in their original order.
        /// </summary>
        public static List<TreeElementViewModelBase> GetTreeElements(IList<object> elements)
        {
            var treeElements = new List<TreeElementViewModelBase>();
            foreach (object element in elements)
            {
                var etvmb = element as TreeElementViewModelBase;
                if (etvmb != null && etvmb.ContainsDisplayElement)
                    treeElements.Add(etvmb);
            }
            return treeElements;
        }
    }
    #endregion
}
