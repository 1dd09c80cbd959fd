using System;
using System.Globalization;
using System.Threading;

namespace FENDALIO.SystemConfiguration
{
    /// <summary>
    /// Class that lets you quickly use a specific culture in your code, but wraps the existing culture
    /// around it in a using block
    /// </summary>
    public class CultureContext : IDisposable
    {
        // The active thread
        private Thread _thread;

        // The original culture
        private CultureInfo _originalCulture;

        public CultureContext(CultureInfo cultureToUse)
            : this(cultureToUse, false)
        {
        }

        /// <summary>
        /// With forceNoop true nothing is captured, so Dispose restores nothing and the culture
        /// stays as it is.
        /// </summary>
        public CultureContext(CultureInfo cultureToUse, bool forceNoop)
        {
            if (forceNoop == false)
            {
                this._thread = Thread.CurrentThread;
                // The thread is stored so Dispose restores the culture on that thread even if it
                // is called from another one.
                this._originalCulture = CultureInfo.CurrentCulture;

                // Set the current thread's culture to the new one
                this._thread.CurrentCulture = cultureToUse;
            }
        }

        /// <summary>
        /// Makes sure any of the objects being used gets disposed (in our case, only the culture settings)
        /// </summary>
        public void Dispose()
        {
            // If the original culture settings are there, put them back
            if (this._originalCulture != null)
            {
                // Only CurrentCulture is swapped; CurrentUICulture is never changed or restored.
                this._thread.CurrentCulture = this._originalCulture;
            }
        }
    }
}
