/*
 * PowerPoint version of MiCycleManager: it only names the storage item and the embedded default
 * resource. Loading, filling in missing defaults, caching and change events all come from the base
 * class.
 */
using FENDALIO.Interfaces;
using FENDALIO.Logging;
using FENDALIO.Utilities;
using Newtonsoft.Json;

namespace FENDALIO.Settings
{
    public class PowerpointCycleManager : MiCycleManager
    {
        private const string CYCLE_DEFAULT_RESOURCE_NAME = "Resources.DefaultPowerPointQuickKeyCycleSettings.json";

        protected PowerpointCycleManager()
        {
        }

		private static PowerpointCycleManager _instance;

        /// <summary>
        /// Lazily created singleton; the protected constructor leaves this as the only way in from
        /// outside a subclass.
        /// </summary>
        public static PowerpointCycleManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new PowerpointCycleManager();
                }
                return _instance;
            }
        }

        protected override string CycleSettingsStorageIdentifier { get { return "pptQuickKeyCycleSettings"; } }

        protected override string DefaultCycleSettingsResourceName { get { return CYCLE_DEFAULT_RESOURCE_NAME; } }
    }
}
