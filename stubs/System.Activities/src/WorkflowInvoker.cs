// Stand-in for Windows Workflow Foundation 4 (System.Activities), which Mono lacks: runs one
// activity asynchronously on a worker thread, in the Begin/End pattern the callers use.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace System.Activities
{
    public sealed class WorkflowInvoker
    {
        private readonly Activity workflow;

        public WorkflowInvoker(Activity workflow)
        {
            if (workflow == null)
            {
                throw new ArgumentNullException("workflow");
            }

            this.workflow = workflow;
        }

        public IAsyncResult BeginInvoke(IDictionary<string, object> inputs, AsyncCallback callback, object state)
        {
            IDictionary<string, object> arguments = new Dictionary<string, object>(inputs ?? new Dictionary<string, object>());
            Task<IDictionary<string, object>> task = Task.Factory.StartNew(s => this.workflow.Execute(arguments), state);

            if (callback != null)
            {
                task.ContinueWith(t => callback(t));
            }

            return task;
        }

        /// <summary>
        /// The activity's outputs; an exception the activity threw is thrown here.
        /// </summary>
        public IDictionary<string, object> EndInvoke(IAsyncResult result)
        {
            return ((Task<IDictionary<string, object>>)result).GetAwaiter().GetResult();
        }
    }
}
