using System.Threading.Tasks;
using FENDALIO.Logging;

namespace FENDALIO.UsageTracking
{
    /// <summary>
    /// A static class used to extend all tasks to output any errors thrown by a task to the solution logging service.
    /// </summary>
    public static class TaskExtensions
    {
        /// <summary>
        /// This method extends a task to log errors only if any are thrown by the task.
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public static Task LogErrors(this Task t)
        {
            // OnlyOnFaulted means the continuation never runs for successful or cancelled tasks;
            // the original task is returned so callers can still await it.
            t.ContinueWith(t1 => { if (t1.Exception != null) { Logger.Default.Error(t1.Exception); } }, TaskContinuationOptions.OnlyOnFaulted);
            return t;
        }


        /// <summary>
        /// This method extends a task to log errors only if any are thrown by the task.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <returns></returns>
        public static Task<T> LogErrors<T>(this Task<T> t)
        {
            // Same as the non-generic form; the result value passes through untouched.
            t.ContinueWith(t1 => { if (t1.Exception != null) { Logger.Default.Error(t1.Exception); } }, TaskContinuationOptions.OnlyOnFaulted);
            return t;
        }
    }
}
