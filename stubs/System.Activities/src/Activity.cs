// Stand-in for Windows Workflow Foundation 4 (System.Activities), which Mono lacks: an activity
// built from XAML, run by WorkflowInvoker on the inputs it is given, handing back its outputs.
using System.Collections.Generic;

namespace System.Activities
{
    public abstract class Activity
    {
        /// <summary>
        /// Runs the activity on its inputs (by argument name) and returns its outputs.
        /// </summary>
        protected internal abstract IDictionary<string, object> Execute(IDictionary<string, object> inputs);
    }
}
