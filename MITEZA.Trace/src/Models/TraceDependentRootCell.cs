/*
 * Root of a dependents trace. It holds the dependent cells found so far and a count of further
 * dependents. MoreLoaded appends a later batch and adopts that batch's count. Any nonzero count,
 * including -1, reports that more dependents remain.
 */
using MITEZA.ExcelWrappers;
using System.Collections.Generic;

namespace MITEZA.Trace.Models
{
    public class TraceDependentRootCell : ExpandableCell
    {
        public override TraceObjectType TraceType => TraceObjectType.DependentRootCell;

        public List<BasicCell> Dependents;
        public int AdditionalDependents = -1;

        public TraceDependentRootCell(FENDALIO.ExcelWrappers.Cell cell, List<BasicCell> dependents, int moreDependents) : base(cell, null, true, null, -1, string.Empty)
        {
            this.Parent = null;
            this.AdditionalDependents = moreDependents;
            this.Dependents = dependents;
        }

        public bool HasMoreDependents => AdditionalDependents != 0;

        public void MoreLoaded(TraceDependentsContainer more)
        {
            AdditionalDependents = more.AdditionalDependents;
            Dependents.AddRange(more);
        }
    }
}
