/*
 * A batch of dependent cells plus a count of further dependents. Only zero means none remain, so
 * the default -1 reads as "more".
 */
using System.Collections.Generic;

namespace MITEZA.Trace.Models
{
    public class TraceDependentsContainer : List<BasicCell>
    {
        public int AdditionalDependents;

        public bool HasMoreDependents => AdditionalDependents != 0;

        public TraceDependentsContainer()
        {
            AdditionalDependents = -1;
        }

        public TraceDependentsContainer(IEnumerable<BasicCell> dependents, int moreDependents) : base(dependents)
        {
            AdditionalDependents = moreDependents;
        }
    }
}
