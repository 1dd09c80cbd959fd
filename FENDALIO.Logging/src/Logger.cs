/*
 * Lazily creates one shared Log4netLogger and returns it from Default as an ILogger;
 * double-checked locking makes concurrent first calls create only one.
 */
using System.Threading;

namespace FENDALIO.Logging
{
    public class Logger
    {
        private static object _sync = new object();

        private static ILogger _default;

        private static void EnsureDefault()
        {
            if (_default == null)
            {
                lock (_sync)
                {
                    if (_default == null)
                    {
                        var temp = new Log4netLogger();

                        // Keeps the constructor's writes from moving after publication to
                        // _default, so the unlocked check never sees a half-built logger.
                        Thread.MemoryBarrier();

                        _default = temp;
                    }
                }
            }
        }

        public static ILogger Default
        {
            get
            {
                EnsureDefault();
                return _default;
            }
        }
    }
}
