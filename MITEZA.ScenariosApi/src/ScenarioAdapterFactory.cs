/*
 * Hands out Scenario Manager adapters through a single shared instance. Initialize must first
 * receive a non-null Excel application. Each CreateAdapter call then builds a new ScenarioAdapter
 * around that same application.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.Interfaces;
using System;

namespace MITEZA.ScenariosApi
{

    public class ScenarioAdapterFactory : IAdapterFactory<IScenarioAdapter>
    {
        Application _app;

        private ScenarioAdapterFactory()
        {
        }

        public static ScenarioAdapterFactory Instance = new ScenarioAdapterFactory();

        public void Initialize(Application app)
        {
            if (app == null)
            {
                throw new ArgumentNullException("Application cannot be null");
            }

            _app = app;
        }

        public IScenarioAdapter CreateAdapter()
        {
            // Calling CreateAdapter before Initialize throws instead of building an adapter with
            // no application.
            if (_app == null)
            {
                throw new System.NullReferenceException("Factory has not been initialized");
            }

            return new ScenarioAdapter(_app);
        }
    }
}
