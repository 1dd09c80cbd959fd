using System;
using FENDALIO.Settings;
using FENDALIO.Utilities;
using MITEZA.Settings;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.InterceptionExtension;
using Suite.Tests.AddIns;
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
    /// client version the UI add-in hands on.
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
                    // the client version the UI add-in reports (its own assembly's), handed on as the tools' start
                    // takes it (FENDALIO.PowerPoint PowerPointApi.InitializeOfficeApiSettings): the add-in's settings read through
                    // its COM add-in object, connected as Office connects it (in a domain of its own), and parsed
                    CoreSettings.Instance.OfficeApiSettings = JsonUtilities.ParseJson<OfficeApiSettings>(AddInConnectTests.Run("PowerPoint")["settings"]);
                    _container = container;
                }
            }
        }
    }
}
