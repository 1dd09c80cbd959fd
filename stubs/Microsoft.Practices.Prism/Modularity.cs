// Stand-in for Prism 4's modularity (Microsoft.Practices.Prism.Modularity): modules, their catalog and
// the catalog read from a XAML document.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Practices.Prism.Modularity
{
    public interface IModule
    {
        void Initialize();
    }

    public enum InitializationMode
    {
        WhenAvailable,
        OnDemand,
    }

    public class ModuleInfo
    {
        public ModuleInfo()
        {
        }

        public ModuleInfo(string name, string type, params string[] dependsOn)
        {
            ModuleName = name;
            ModuleType = type;
            foreach (var dependency in dependsOn ?? new string[0])
                DependsOn.Add(dependency);
        }

        public string ModuleName { get; set; }

        /// <summary>Assembly-qualified name of the module's type.</summary>
        public string ModuleType { get; set; }

        public Collection<string> DependsOn { get; set; } = new Collection<string>();

        public InitializationMode InitializationMode { get; set; }
    }

    public interface IModuleCatalog
    {
        IEnumerable<ModuleInfo> Modules { get; }

        void AddModule(ModuleInfo moduleInfo);

        IModuleCatalog AddModule(Type moduleType, params string[] dependsOn);
    }

    public class ModuleCatalog : IModuleCatalog
    {
        private readonly List<ModuleInfo> modules = new List<ModuleInfo>();

        public IEnumerable<ModuleInfo> Modules => modules;

        public void AddModule(ModuleInfo moduleInfo) => modules.Add(moduleInfo);

        public IModuleCatalog AddModule(Type moduleType, params string[] dependsOn)
        {
            AddModule(new ModuleInfo(moduleType.Name, moduleType.AssemblyQualifiedName, dependsOn));
            return this;
        }

        /// <summary>The modules in an order where each comes after those it depends on.</summary>
        public IEnumerable<ModuleInfo> InDependencyOrder()
        {
            // Two modules with the same name make ToDictionary throw ArgumentException. Prism 4
            // reports this as a DuplicateModuleException.
            var byName = modules.Where(m => m.ModuleName != null).ToDictionary(m => m.ModuleName);
            var ordered = new List<ModuleInfo>();
            var visiting = new HashSet<ModuleInfo>();
            void Visit(ModuleInfo module)
            {
                if (ordered.Contains(module))
                    return;
                // Prism 4 throws CyclicDependencyFoundException for a cycle and
                // ModularityException for a missing dependency. This stub throws
                // InvalidOperationException for both.
                if (!visiting.Add(module))
                    throw new InvalidOperationException(string.Format("The module {0} depends on itself through its dependencies.", module.ModuleName));
                foreach (var name in module.DependsOn)
                {
                    if (!byName.TryGetValue(name, out var dependency))
                        throw new InvalidOperationException(string.Format("The module {0} depends on {1}, which is not in the catalog.", module.ModuleName, name));
                    Visit(dependency);
                }
                ordered.Add(module);
            }
            foreach (var module in modules)
                Visit(module);
            return ordered;
        }

        /// <summary>
        /// Reads a catalog written as XAML: a ModuleCatalog root with ModuleInfo elements (attributes
        /// ModuleName, ModuleType, InitializationMode) whose ModuleInfo.DependsOn property element lists
        /// module names as child elements (e.g. sys:String).
        /// </summary>
        public static ModuleCatalog CreateFromXaml(Stream xamlStream)
        {
            if (xamlStream == null)
                throw new ArgumentNullException(nameof(xamlStream));

            var catalog = new ModuleCatalog();
            foreach (var element in XDocument.Load(xamlStream).Descendants().Where(e => e.Name.LocalName == "ModuleInfo"))
            {
                var module = new ModuleInfo
                {
                    ModuleName = (string)element.Attribute("ModuleName"),
                    ModuleType = (string)element.Attribute("ModuleType"),
                };
                var mode = (string)element.Attribute("InitializationMode");
                if (mode != null)
                    module.InitializationMode = (InitializationMode)Enum.Parse(typeof(InitializationMode), mode);
                foreach (var dependsOn in element.Elements().Where(e => e.Name.LocalName == "ModuleInfo.DependsOn"))
                    foreach (var name in dependsOn.Elements())
                        module.DependsOn.Add(name.Value.Trim());
                catalog.AddModule(module);
            }
            return catalog;
        }
    }
}
