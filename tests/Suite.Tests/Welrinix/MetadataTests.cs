using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.InterceptionExtension;
using WELRINIX.Clients.Office.Common.Models.Metadata;
using Xunit;

namespace Suite.Tests.Welrinix
{
    public class MetadataTests
    {
        /// <summary>
        /// The settings provider as the add-in modules and the host program register it: the
        /// assembly's .settings file first, then the built-in dictionary.
        /// </summary>
        internal static MetadataManager CreateManager(IUnityContainer container, IDictionary<string, object> defaults)
        {
            // The interceptor and behaviours registered below need the Interception extension.
            container.AddNewExtension<Interception>();
            container.RegisterType<MetadataSettingsBehavior>("SettingsProvider", new InjectionConstructor(typeof(MetadataTests).Assembly));
            container.RegisterType<MetadataDictionaryBehavior>("SettingsProvider", new InjectionConstructor(defaults));
            // The settings behaviour is listed before the dictionary one, so a value in the
            // .settings file wins over the default: 42 is read, not 5.
            container.RegisterType<IMetadataProvider, MetadataProvider>("SettingsProvider", new ContainerControlledLifetimeManager(),
                new InjectionConstructor(MetadataType.Settings),
                new Interceptor<InterfaceInterceptor>(),
                new InterceptionBehavior<MetadataSettingsBehavior>("SettingsProvider"),
                new InterceptionBehavior<MetadataDictionaryBehavior>("SettingsProvider"));
            // One manager per container; after construction, Add receives the named provider.
            container.RegisterType<MetadataManager>(new ContainerControlledLifetimeManager(),
                new InjectionMethod("Add", new ResolvedParameter<IMetadataProvider>("SettingsProvider")));
            return container.Resolve<MetadataManager>();
        }

        [Fact]
        public void SettingsFileOverridesTheBuiltInDefaults()
        {
            // The settings file sits beside the test assembly, named as the assembly's path plus
            // ".settings"; finally deletes it so later tests see only the defaults.
            var settingsFile = new Uri(typeof(MetadataTests).Assembly.CodeBase).LocalPath + ".settings";
            File.WriteAllText(settingsFile, "<configuration><appSettings><RemoteHostCloseDelay>42</RemoteHostCloseDelay></appSettings></configuration>");
            try
            {
                using (var container = new UnityContainer())
                {
                    var manager = CreateManager(container, new Dictionary<string, object> { { "RemoteHostCloseDelay", 5 }, { "RemoteHostCallbackFrequency", 7 } });

                    Assert.Equal(42, manager.GetObject<int>(MetadataType.Settings, "RemoteHostCloseDelay"));
                    // A GlobalSettings query also finds the value that exists only in the
                    // dictionary: 7.
                    Assert.Equal(7, manager.GetObject<int>(MetadataType.GlobalSettings, "RemoteHostCallbackFrequency"));
                    // An unknown name gives default(int), 0, and UserInterface gives null even for
                    // a known name.
                    Assert.Equal(0, manager.GetObject<int>(MetadataType.Settings, "NotASetting"));
                    Assert.Null(manager.GetObject<string>(MetadataType.UserInterface, "RemoteHostCloseDelay"));
                }
            }
            finally
            {
                File.Delete(settingsFile);
            }
        }
    }
}
