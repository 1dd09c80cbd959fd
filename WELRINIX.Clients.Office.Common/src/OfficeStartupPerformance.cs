/*
 * Provides two process-wide stopwatches, one for Office startup and one for total startup. Each is
 * a Stopwatch subclass that carries an extra AlreadyLogged flag. Each Default getter creates its
 * instance on first access and returns the same one afterwards. The getters never start the
 * stopwatch; callers start and stop it.
 */
using System.Diagnostics;

namespace WELRINIX.Clients.Office.Common
{
    /// <summary>
    /// PerformanceStopwatch
    /// </summary>
    public class PerformanceStopwatch : Stopwatch
    {
        bool _alreadyLogged;

        public PerformanceStopwatch() : base()
        {
            // A new instance is not running, since the Stopwatch constructor does not start
            // timing, and is marked as not yet logged.
            _alreadyLogged = false;
        }

        /// <summary>
        /// Property to capture if the performance data has already been logged. 
        /// </summary>
        public bool AlreadyLogged
        {
            get { return _alreadyLogged; }
            set { _alreadyLogged = value; }
        }
    }

    /// <summary>
    /// OfficeStartupPerformance
    /// </summary>
    public sealed class OfficeStartupPerformance
    {
        private static PerformanceStopwatch _default = null;
        private static readonly object padlock = new object();

        /// <summary>
        /// Default Property
        /// </summary>
        public static PerformanceStopwatch Default
        {
            get
            {
                lock (padlock)
                {
                    // The null check and the creation both sit inside the lock, so two threads
                    // cannot each create a separate stopwatch.
                    if (_default == null)
                    {
                        _default = new PerformanceStopwatch();
                    }
                    return _default;
                }
            }
        }
    }

    /// <summary>
    /// TotalStartupPerformance
    /// </summary>
    public sealed class TotalStartupPerformance
    {
        private static PerformanceStopwatch _default = null;
        private static readonly object padlock = new object();

        /// <summary>
        /// Default Property
        /// </summary>
        public static PerformanceStopwatch Default
        {
            get
            {
                lock (padlock)
                {
                    // This class has its own padlock and instance, so the total-startup timer runs
                    // independently of the Office-startup one.
                    if (_default == null)
                    {
                        _default = new PerformanceStopwatch();
                    }
                    return _default;
                }
            }
        }
    }
}
