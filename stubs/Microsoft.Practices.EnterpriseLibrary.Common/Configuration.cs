// Stand-in for Enterprise Library 5 Common (Microsoft.Practices.EnterpriseLibrary.Common): the
// container that the blocks resolve from, the configuration builder and source that the fluent
// configuration fills, and the Unity extension that turns a configuration into registrations.
using System;
using System.Collections.Generic;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;

namespace Microsoft.Practices.EnterpriseLibrary.Common
{
    // Callers import this namespace; the stand-in has nothing of its own to put here.
    internal static class NamespaceAnchor
    {
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Common.Instrumentation
{
    // Callers import this namespace; the stand-in has nothing of its own to put here.
    internal static class NamespaceAnchor
    {
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Common.Configuration
{
    /// <summary>The locator the blocks (Logger, ExceptionPolicy) resolve their objects from.</summary>
    public static class EnterpriseLibraryContainer
    {
        private static IServiceLocator current;

        /// <summary>Until set, a locator over an empty container: nothing is configured, so lookups fail.</summary>
        public static IServiceLocator Current
        {
            get => current ?? (current = new UnityServiceLocator(new UnityContainer()));
            set => current = value;
        }
    }

    /// <summary>A configuration section that knows what to register in a container.</summary>
    public interface IContainerConfigurationSection
    {
        void RegisterIn(IUnityContainer container);
    }

    public interface IConfigurationSource
    {
        object GetSection(string sectionName);
        void Add(string sectionName, object section);
        IEnumerable<string> SectionNames { get; }
    }

    public class DictionaryConfigurationSource : IConfigurationSource
    {
        private readonly Dictionary<string, object> sections = new Dictionary<string, object>();

        public object GetSection(string sectionName) => sections.TryGetValue(sectionName, out var section) ? section : null;

        public void Add(string sectionName, object section) => sections[sectionName] = section;

        public IEnumerable<string> SectionNames => sections.Keys;
    }

    /// <summary>Collects the sections that the fluent configuration builds.</summary>
    public class ConfigurationSourceBuilder
    {
        private readonly Dictionary<string, object> sections = new Dictionary<string, object>();

        public TSection GetOrAddSection<TSection>(string sectionName) where TSection : new()
        {
            if (!sections.TryGetValue(sectionName, out var section))
                sections[sectionName] = section = new TSection();
            return (TSection)section;
        }

        public void UpdateConfigurationWithReplace(IConfigurationSource source)
        {
            foreach (var pair in sections)
                source.Add(pair.Key, pair.Value);
        }
    }

    /// <summary>Names the configuration data type of a handler or listener; read by no one here.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ConfigurationElementTypeAttribute : Attribute
    {
        public ConfigurationElementTypeAttribute(Type configurationType)
        {
            ConfigurationType = configurationType;
        }

        public Type ConfigurationType { get; }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Common.Configuration.Unity
{
    using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;

    /// <summary>Registers in the container what each section of the configuration source sets up.</summary>
    public class EnterpriseLibraryCoreExtension : UnityContainerExtension
    {
        private readonly IConfigurationSource configurationSource;

        public EnterpriseLibraryCoreExtension(IConfigurationSource configurationSource)
        {
            this.configurationSource = configurationSource;
        }

        protected override void Initialize()
        {
            foreach (var name in configurationSource.SectionNames)
                (configurationSource.GetSection(name) as IContainerConfigurationSection)?.RegisterIn(Container);
        }
    }
}
