/*
 * Gives a template for running one action over a set of links. Execute runs PreExecuteTasks, then
 * the subclass's ExecuteForEachLink. If the pre-step throws, the exception is logged and each link
 * is reported as failed through GeneratePreTaskErrorForEachLink instead. PostExecuteTasks runs in
 * a finally block whatever happened.
 */
using FENDALIO.Linking.Interfaces;
using FENDALIO.Logging;
using System;

namespace FENDALIO.Linking
{
	public abstract class LinkActionInvoker<TLinkActionResult> : ILinkActionInvoker<TLinkActionResult>, ILinkActionInvoker 
        where TLinkActionResult : class
    {
        ILinkCollection _linksToActOn;

        public LinkActionInvoker(ILinkCollection linksToActOn)
        {
            _linksToActOn = linksToActOn;
        }

        public ILinkCollection Links
        {
            get
            {
                return _linksToActOn;
            }
        }

        public void Execute()
        {
            // Runs with no completion callback, so subclasses must accept a null callback.
            Execute(null);
        }

        public void Execute(Action<TLinkActionResult> onLinkActionCompleteCallback)
        {
            bool executed = true;
            // The outer try makes PostExecuteTasks run even when ExecuteForEachLink or the error
            // reporting throws; those exceptions still reach the caller after cleanup.
            try
            {
                try
                {
                    this.PreExecuteTasks();
                }
                catch (Exception ex)
                {
                    Logger.Default.Error(ex.Message + ": " + ex.StackTrace.ToString());
                    GeneratePreTaskErrorForEachLink(onLinkActionCompleteCallback, ex);
                    // Skips the per-link action, since the pre-step did not finish.
                    executed = false;
                }

                if (executed)
                {
                    this.ExecuteForEachLink(onLinkActionCompleteCallback);
                }
            }
            finally
            {
                this.PostExecuteTasks();                
            }

        }

        protected abstract void ExecuteForEachLink(Action<TLinkActionResult> onLinkActionCompleteCallback);

        protected abstract void GeneratePreTaskErrorForEachLink(Action<TLinkActionResult> onLinkActionCompleteCallback, Exception e);

        protected virtual void PreExecuteTasks()
        {
        }

        protected virtual void PostExecuteTasks()
        {
        }
    }
}
