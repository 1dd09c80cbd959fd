using FENDALIO.OfficeAutomation;
using System;
using MITEZA.Localization;
using FENDALIO.WordWrappers;
namespace MITEZA.WordAutomation
{
    /// <summary>
    /// Holds the Word application used by automation actions
    /// </summary>
    public class WordAutomationContext
    {

        /// <summary>
        /// Creates a context for the given Word application
        /// </summary>
        /// <param name="wordApplication">The Word application to wrap</param>
        public WordAutomationContext(ApplicationWrapper wordApplication)
        {
            // Rejecting null here lets WordApplication be read without a null check; the action
            // class still checks it anyway.
            if (wordApplication == null)
            {
                throw new ArgumentNullException(ResourceStrings.WordApplicationCannotBeNullError);
            }

            WordApplication = wordApplication;
        }

        /// <summary>
        /// The wrapped Word application
        /// </summary>
        public ApplicationWrapper WordApplication
        {
            get;
            // Private setter: the application is fixed when the context is created and cannot be
            // replaced later.
            private set;
        }
    }
}
