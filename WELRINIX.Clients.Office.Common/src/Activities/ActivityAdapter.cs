/*
 * Exposes one named workflow to COM callers and runs it in the background. Callers fill the
 * workflow's arguments through Inputs, which wraps the private inputs dictionary, and then call
 * Execute, which returns at once. When the ActivityManager task ends, the continuation sets either
 * Outputs or ErrorText and then asks the browser to invalidate the given monitor id. That
 * invalidation is the caller's cue that results are ready to read.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using WELRINIX.Clients.Office.Common.Views;

namespace WELRINIX.Clients.Office.Common.Activities
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("C48D5E82-E54E-48FA-928B-EA60DF739D72")]
    [ComDefaultInterface(typeof(IActivityAdapter))]
    public class ActivityAdapter
        : IActivityAdapter
    {
        private readonly ActivityManager activityManager;
        private readonly string name;
        private readonly IBrowser browser;
        /// <summary>
        /// This is the same dictionary that Inputs wraps, so values set through Inputs.SetParameter
        /// are the ones Execute passes to the workflow.
        /// </summary>
        private readonly Dictionary<string, object> inputs;

        public ActivityAdapter(ActivityManager activityManager, IBrowser browser, string name)
        {
            this.activityManager = activityManager;
            this.name = name;
            this.browser = browser;

            inputs = new Dictionary<string, object>();

            Inputs = new ActivityParametersAdapter(inputs);
        }

        public string ErrorText { get; private set; }
        public IActivityParametersAdapter Inputs { get; private set; }
        public IActivityParametersAdapter Outputs { get; private set; }

        /// <summary>
        /// Asynchronously begins workflow execution.
        /// Set ErrorText to exception message on end of execution if execution fails, otherwise, sets Outputs to activity return value.
        /// </summary>
        public void Execute(string monitorId)
        {
            Logger.Writer.WriteInfoMessage("Invoking ActivityAdapter::Excecute('{0}')", name);

            activityManager.Execute(name, inputs).ContinueWith(t =>
            {
                try
                {
                    // Reading t.Result rethrows a faulted workflow's exception inside an
                    // AggregateException, which sends failures to the catch block instead of
                    // setting Outputs.
                    Outputs = new ActivityParametersAdapter(t.Result);
                }
                catch (Exception e)
                {
                    e.HandleException();
                    ErrorText = e.Message;
                }
                finally
                {
                    Logger.Writer.WriteInfoMessage("Invoked ActivityAdapter::Excecute('{0}')", name);
                }

                // This runs after both success and failure, on the continuation's thread rather
                // than the caller's, so the monitor is always signalled once per Execute.
                browser.InvalidateObservable(monitorId);
            });
        }
    }
}
