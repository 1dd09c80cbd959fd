using System;

namespace FENDALIO.ComWrappers
{
    /// <summary>
    /// all ComWrapper classes are derived from this class
    /// </summary>
    public abstract class ComWrapperBase : IDisposable
    {
        /// <summary>
        /// True when the wrapper no longer holds an object; pools accept only such wrappers.
        /// </summary>
        public abstract bool Disposed { get; }
        public abstract void Dispose();

        public static bool DebugStatisticsDisabled { get; set; }
    }
}
