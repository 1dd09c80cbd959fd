using System;
using FENDALIO.Settings;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.InterceptionExtension;
using WELRINIX.Clients.Office.Common;
using Xunit;

namespace Suite.Tests.Settings
{
    // The settings store, the QuickKey managers and the signed-in provider are process-wide: the
    // classes that change them run alone, one after another.
    [CollectionDefinition("Settings", DisableParallelization = true)]
    public class SettingsCollection
    {
    }

    /// <summary>
    /// Sets up the settings stores as an add-in does at start: the storage folders registered in
    /// the container, the service locator pointed at it (a configuration of the test run) and the
    /// client version handed on.
    /// </summary>
    internal static class SettingsHost
    {
        private static readonly object Sync = new object();
        private static IUnityContainer _container;

        public static void Start()
        {
            lock (Sync)
            {
                if (_container == null)
                {
                    var container = new UnityContainer();
                    container.AddNewExtension<Interception>();
                    container.RegisterStorage("SuiteTests.Settings." + Guid.NewGuid().ToString("N"), secure: false);
                    ServiceLocator.SetLocatorProvider(() => new UnityServiceLocator(container));
                    // the host API hands on the client version that the UI add-in reports
                    CoreSettings.Instance.OfficeApiSettings = new OfficeApiSettings { ClientVersion = "1.0.22067.0", FriendlyClientVersion = "22.6" };
                    _container = container;
                }
            }
        }
    }
}
