// Stand-in for the VBA editor's object model (Microsoft.Vbe.Interop): the editor, the VBA projects
// of open workbooks, their components and code modules, holding the code text a host puts in them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Vbe.Interop
{
    public interface VBE
    {
        VBProjects VBProjects { get; }
    }

    public interface VBProjects : IEnumerable
    {
        int Count { get; }
        VBProject Item(object index);
    }

    public interface VBProject
    {
        string Name { get; set; }
        string FileName { get; }
        VBComponents VBComponents { get; }
    }

    public interface VBComponents : IEnumerable
    {
        int Count { get; }
        VBComponent Item(object index);
    }

    public interface VBComponent
    {
        string Name { get; set; }
        CodeModule CodeModule { get; }
    }

    public interface CodeModule
    {
        string Name { get; }
        int CountOfLines { get; }
        string get_Lines(int StartLine, int Count);
        void AddFromString(string String);
    }

    public class VBEStandIn : VBE, VBProjects
    {
        private readonly List<VBProject> projects = new List<VBProject>();

        public VBProjects VBProjects { get { return this; } }

        public int Count { get { return this.projects.Count; } }

        public VBProject Add(VBProject project)
        {
            this.projects.Add(project);
            return project;
        }

        public void Remove(VBProject project)
        {
            this.projects.Remove(project);
        }

        public VBProject Item(object index)
        {
            if (index is string name)
            {
                return this.projects.First(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
            }

            return this.projects[Convert.ToInt32(index) - 1];
        }

        public IEnumerator GetEnumerator()
        {
            return this.projects.ToList().GetEnumerator();
        }
    }

    public class VBProjectStandIn : VBProject, VBComponents
    {
        private readonly List<VBComponent> components = new List<VBComponent>();
        private readonly Func<string> fileName;

        /// <param name="fileName">The workbook's full name, read when asked (it changes on save as).</param>
        public VBProjectStandIn(Func<string> fileName)
        {
            this.fileName = fileName;
            this.Name = "VBAProject";
        }

        public string Name { get; set; }
        public string FileName { get { return this.fileName(); } }
        public VBComponents VBComponents { get { return this; } }
        public int Count { get { return this.components.Count; } }

        /// <summary>
        /// Takes the component's name, unlike VBComponents.Add in the VBA editor, which takes a
        /// component type and gives the component a default name.
        /// </summary>
        public VBComponent Add(string name)
        {
            VBComponent component = new VBComponentStandIn(name);
            this.components.Add(component);
            return component;
        }

        public VBComponent Item(object index)
        {
            if (index is string name)
            {
                return this.components.First(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
            }

            return this.components[Convert.ToInt32(index) - 1];
        }

        public IEnumerator GetEnumerator()
        {
            return this.components.ToList().GetEnumerator();
        }
    }

    public class VBComponentStandIn : VBComponent, CodeModule
    {
        private readonly List<string> lines = new List<string>();

        public VBComponentStandIn(string name)
        {
            this.Name = name;
        }

        public string Name { get; set; }
        public CodeModule CodeModule { get { return this; } }
        public int CountOfLines { get { return this.lines.Count; } }

        /// <summary>Lines StartLine .. StartLine+Count-1 (1-based), joined as the editor gives them.</summary>
        public string get_Lines(int StartLine, int Count)
        {
            if (StartLine < 1 || Count < 0 || StartLine - 1 + Count > this.lines.Count)
            {
                throw new ArgumentOutOfRangeException("StartLine");
            }

            return string.Join("\r\n", this.lines.Skip(StartLine - 1).Take(Count));
        }

        public void AddFromString(string String)
        {
            // Appends at the end of the module, while the VBA editor's AddFromString inserts the
            // text before the module's first procedure.
            this.lines.AddRange((String ?? string.Empty).Replace("\r\n", "\n").Split('\n'));
        }
    }
}
