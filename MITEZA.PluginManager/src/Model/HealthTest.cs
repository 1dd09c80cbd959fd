using System;
using System.Text;

namespace MITEZA.PluginManager.Model
{
    /// <summary>
    /// Base for each health check. Test() sets its result and state, and Fix() uses what Test()
    /// recorded.
    /// </summary>
    public abstract class HealthTest
    {
        /// <summary>
        /// Default ctor
        /// </summary>
        public HealthTest()
        {
        }

        /// <summary>
        /// Name of the test
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Message describing the failure found by the test
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Indicates if this health test can be fixed
        /// </summary>
        public HealthTestFixable Fixable { get; set; }

        /// <summary>
        /// Indicates if the test was completed to success, failure or if it couldn't be completed.
        /// </summary>
        public bool TestNotCompleted { get; set; }

        /// <summary>
        /// Indicates if the workflow should abort when testing this workflow has failed
        /// </summary>
        public bool PromptToAbortUponFailure { get; set; }

        /// <summary>
        /// Run the test and return a bool indicating the result of the test.
        /// </summary>
        /// <param name="disableErrorMessages">Boolean to disable any error messages.</param>
        /// <returns>Boolean indicating pass status.</returns>
        public abstract bool Test(bool disableErrorMessages = false);

        /// <summary>
        /// Run the fix and return a bool indicating the result of the test.
        /// </summary>
        /// <returns>Boolean indicating fix status.</returns>
        public abstract bool Fix();

        /// <summary>
        /// Formats an exception and its inner exceptions recursively. level counts the depth,
        /// starting from the caller's value, and output stops once it passes 5. Any error inside
        /// formatting is returned as text, never thrown.
        /// </summary>
        protected string FormatException(Exception e, string message, int level)
        {
            try
            {
                if (level > 5)
                {
                    // Reports level - 1, the last level that was actually written out.
                    return string.Format("More InnerExceptions beyond level {0}", (level - 1).ToString());
                }

                StringBuilder errorText = new StringBuilder();

                if ((e != null) && (!string.IsNullOrEmpty(e.Source)))
                    errorText.AppendFormat("Exception Source  :   {0}", e.Source);

                if (!string.IsNullOrEmpty(message))
                    errorText.AppendFormat("Message           :   {0}", message);

                errorText.AppendLine();

                if (e != null)
                {
                    errorText.AppendLine(e.ToString());
                }

                errorText.AppendLine();

                if ((e != null) && (e.InnerException != null))
                {
                    errorText.Append(FormatException(e.InnerException, null, level + 1));
                }

                return errorText.ToString();
            }
            catch (Exception exc)
            {
                return string.Format("Caught exception in Logger:{0}{1}{2}",
                    System.Environment.NewLine, System.Environment.NewLine, exc.ToString());
            }
        }
    }
}
