namespace WELRINIX.Clients.Office.Common
{
    /// <summary>
    /// Default of the "UseMultiThreadingConfigForRefresh" setting: the threads Excel calculates with
    /// during a function refresh, for automatic and manual calculation; a count of 0 leaves Excel's own.
    /// The add-in reads it as JSON, so the property names are the ones it parses.
    /// </summary>
    public class MultiThreadingConfigForRefresh
    {
        public MultiThreadingConfigForRefresh()
        {
            Auto = new ThreadingConfig();
            Manual = new ThreadingConfig();
        }

        public ThreadingConfig Auto { get; set; }

        public ThreadingConfig Manual { get; set; }

        public class ThreadingConfig
        {
            public int ThreadCount { get; set; }
        }
    }
}
