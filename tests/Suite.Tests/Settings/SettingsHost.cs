using System;
using FENDALIO.Settings;
using MITEZA.Settings;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.InterceptionExtension;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Storage.Folder;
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
                    // the settings store keeps the folder it first resolved: tests that start a host
                    // API point the locator at their own container and dispose it afterwards
                    StorageFolderWrapper.StaticMethodsWrapper = new StaticStorageMethodsWrapper(ServiceLocator.Current.GetInstance<StorageFolder>("settings\\office"));
                    // the host API hands on the client version that the UI add-in reports
                    CoreSettings.Instance.OfficeApiSettings = new OfficeApiSettings { ClientVersion = "1.0.22067.0", FriendlyClientVersion = "22.6" };
                    _container = container;
                }
            }
        }
    }
}
