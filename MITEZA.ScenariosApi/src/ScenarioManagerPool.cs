using FENDALIO.ExcelWrappers;
using System;
using System.Collections.Generic;

namespace MITEZA.ScenariosApi
{
    /// <summary>
    /// Mantains a pool of ScenarioManager for each opened (and unsaved) workbook
    /// </summary>
    public class ScenarioManagerPool
    {
        private Dictionary<string, ScenarioManager> DictionaryOfScenarioManagers;
        private Application _application;
        static Lazy<ScenarioManagerPool> _instance = new Lazy<ScenarioManagerPool>(() =>
        {
            return new ScenarioManagerPool();
        });

        /// <summary>
        /// Gets the current instance
        /// </summary>
        public static ScenarioManagerPool Instance
        {
            get { return _instance.Value; }
        }

        private ScenarioManagerPool()
        {
        }

        /// <summary>
        /// When a workbook is opened under a path that already has a pooled manager, the stale
        /// manager is disposed along with its temp file and removed.
        /// </summary>
        private void WorkbookOpenEvent(Workbook workbook)
        {
            string fullFilePath = workbook.FullName;
            if (DictionaryOfScenarioManagers.ContainsKey(fullFilePath))
            {
                ScenarioManager sm = DictionaryOfScenarioManagers[fullFilePath];

                // Dispose failures are swallowed so removal from the pool always happens.
                try
                {
                    sm.SetDisposeTempFile(true);
                    sm.Dispose();
                }
                catch
                { }

                RemoveFromPool(fullFilePath);

            }
        }

        /// <summary>
        /// Initializes the pool by clearing it
        /// </summary>
        public void Initialize(Application app = null)
        {
            // Calling Initialize without an application only clears the pool; calling it again
            // with one subscribes the open handler a second time.
            if(app !=null)
            {
                _application = app;
                _application.WorkbookOpenEvent += new FENDALIO.ExcelWrappers.Application.WorkbookOpenDelegate(WorkbookOpenEvent);
            }
            // Replaces the dictionary without disposing the managers it held.
            DictionaryOfScenarioManagers = new Dictionary<string, ScenarioManager>();
        }

        /// <summary>
        /// Adds a new ScenarioManager to the pool, using its wb full path as a key
        /// </summary>
        /// <param name="sm"></param>
        public void AddScenarioManagerToPool(ScenarioManager sm)
        {
            // Dictionary.Add throws if a manager for the same workbook path is already pooled.
            DictionaryOfScenarioManagers.Add(sm.WorkbookPath(), sm);
        }

        /// <summary>
        /// Retrieves the ScenarioManager bound to the given full wb path
        /// </summary>
        /// <param name="fullFilePath"></param>
        /// <returns>The ScenarioManager bound to the workbook, or null</returns>
        public ScenarioManager GetScenarioManager(string fullFilePath)
        {
            if (DictionaryOfScenarioManagers.ContainsKey(fullFilePath))
            {
                return DictionaryOfScenarioManagers[fullFilePath];
            }

            return null;
        }

        /// <summary>
        /// Remove the ScenarioManager from the pool
        /// </summary>
        /// <param name="fullFilePath"></param>
        public void RemoveFromPool(string fullFilePath)
        {
            DictionaryOfScenarioManagers.Remove(fullFilePath);
        }

        /// <summary>
        /// Calls the Dispose method for all ScenarioManager in the pool
        /// </summary>
        public void DisposeOfAllScenarioManagers()
        {
            foreach(var pair in DictionaryOfScenarioManagers)
            {
                ScenarioManager sm = pair.Value;
                sm.Dispose();
            }

            DictionaryOfScenarioManagers.Clear();

            if (_application != null)
            {
                // Removing a new delegate instance works because delegates compare by target and
                // method.
                _application.WorkbookOpenEvent -= new FENDALIO.ExcelWrappers.Application.WorkbookOpenDelegate(WorkbookOpenEvent);
            }
        }
    }
}
