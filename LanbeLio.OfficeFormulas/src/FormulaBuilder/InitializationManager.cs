/*
 * A lazily created, process-wide initialization singleton that starts the loading of every
 * reference data set the formula builder needs. EnsureDefault creates the single instance under a
 * lock, with double-checked locking. Both Initialize and Default go through that path, so either
 * may be called first. EnsureInitialized requests each reference data type and the metric search
 * data, resets a settings flag, and then marks the reference data as initialized.
 */
using System.Threading;
using FENDALIO.Logging;
using FENDALIO.Settings;
using LanbeLio.Client;

namespace LanbeLio.OfficeFormulas.FormulaBuilder
{
    public class InitializationManager
    {
        static InitializationManager _default;
        static object _sync = new object();
        bool _initialized;

        static void EnsureDefault()
        {
            // The first check skips the lock once the instance exists. The second check, inside
            // the lock, stops two racing threads from both creating one.
            if (_default == null)
            {
                lock (_sync)
                {
                    if (_default == null)
                    {
                        var manager = new InitializationManager();
                        // The barrier ensures the constructed manager is fully written before its
                        // reference is published to _default.
                        Thread.MemoryBarrier();

                        _default = manager;
                    }
                }
            }
        }

        public static void Initialize()
        {
            EnsureDefault();
        }

        public static InitializationManager Default
        {
            get
            {
                EnsureDefault();

                return _default;
            }
        }

        public bool Initialized { get { return _initialized; } }
        public bool IsRefDataInitialized { get; set; }

        public void EnsureInitialized()
        {
            // Every request uses IfNeeded, and nothing here waits on the results of these calls.
            RefDataManager.Default.AsyncEnsureRefData(RefDataType.ExchangeAndIndexMap, RefDataManager.DataRefreshMode.IfNeeded);
            RefDataManager.Default.AsyncEnsureRefData(RefDataType.Industry, RefDataManager.DataRefreshMode.IfNeeded);
            RefDataManager.Default.AsyncEnsureRefData(RefDataType.Security, RefDataManager.DataRefreshMode.IfNeeded);
            RefDataManager.Default.AsyncEnsureRefData(RefDataType.Report, RefDataManager.DataRefreshMode.IfNeeded);

            MetricSearchDataManager.Default.AsyncEnsureMetricSearchData();

            RefDataManager.Default.AsyncEnsureRefData(RefDataType.BusinessDescription, RefDataManager.DataRefreshMode.IfNeeded);
            RefDataManager.Default.AsyncEnsureRefData(RefDataType.PortfolioName, RefDataManager.DataRefreshMode.IfNeeded);
            RefDataManager.Default.AsyncEnsureRefData(RefDataType.PortfolioFilter, RefDataManager.DataRefreshMode.IfNeeded);
            RefDataManager.Default.AsyncEnsureRefData(RefDataType.Contributor, RefDataManager.DataRefreshMode.IfNeeded);

            RefDataManager.Default.AsyncEnsureRefData(RefDataType.FilingDateType, RefDataManager.DataRefreshMode.IfNeeded);
            RefDataManager.Default.AsyncEnsureRefData(RefDataType.SubType, RefDataManager.DataRefreshMode.IfNeeded);

            // IsRefDataInitialized is set, and the completion message is logged, as soon as the
            // last request call returns.
            CoreSettings.Instance.LegacyLanbeLioFormulasExpired = false;

            IsRefDataInitialized = true;

            Logger.Default.Info("All Refdata has been initialized. EnsureInitialized is complete.");
        }


    }
}
