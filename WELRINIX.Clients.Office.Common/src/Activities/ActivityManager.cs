/*
 * Caches workflow definitions loaded from XAML under a name and runs them asynchronously. Register
 * parses the XAML for a name once, and Execute then runs that definition with a fresh
 * WorkflowInvoker for each call. Every access to the shared dictionary is locked, so registration
 * and execution can happen on different threads.
 */
using System.Activities;
using System.Activities.XamlIntegration;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace WELRINIX.Clients.Office.Common.Activities
{
    public class ActivityManager
    {
        private readonly Dictionary<string, Activity> activities;

        public ActivityManager()
        {
            activities = new Dictionary<string, Activity>();
        }

        public bool Exists(string name)
        {
            lock (activities)
            {
                return activities.ContainsKey(name);
            }
        }

        public void Register(string name, string xaml)
        {
            lock (activities)
            {
                // A second Register call with a name already present keeps the first definition
                // and does not parse the new XAML.
                if (!activities.ContainsKey(name))
                {
                    using (StringReader stringReader = new StringReader(xaml))
                    {
                        Activity activity = ActivityXamlServices.Load(stringReader);

                        activities.Add(name, activity);
                    }
                }
            }
        }

        public Task<IDictionary<string, object>> Execute(string name, IDictionary<string, object> inputs = null)
        {
            WorkflowInvoker workflowInvoker = null;

            lock (activities)
            {
                // An unregistered name throws KeyNotFoundException here, to the caller at once,
                // rather than through the returned task.
                workflowInvoker = new WorkflowInvoker(activities[name]);
            }

            // The task's result is the workflow's output-argument dictionary, and a failing
            // workflow faults the task.
            Task<IDictionary<string, object>> executionTask = Task.Factory.FromAsync(workflowInvoker.BeginInvoke, workflowInvoker.EndInvoke, inputs, null);

            executionTask.HandleExceptions();

                return executionTask;
            }
    }
}
