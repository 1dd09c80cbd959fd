// Stand-in for Office's COM add-in list, ribbon and custom task panes: the add-ins a host loads,
// the ribbon UI object handed to an add-in's onLoad callback and the task panes its factory makes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Microsoft.Office.Core.StandIn
{
    public class COMAddInStandIn : OfficeObject, COMAddIn
    {
        public COMAddInStandIn(object application, COMAddIns parent, string progId, string guid, string description) : base(application)
        {
            this.Parent = parent;
            this.ProgId = progId;
            this.Guid = guid ?? System.Guid.Empty.ToString("B").ToUpperInvariant();
            this.Description = description ?? progId;
        }

        public string Description { get; set; }
        public string ProgId { get; private set; }
        public string Guid { get; private set; }
        public bool Connect { get; set; }
        public object Object { get; set; }
        public object Parent { get; private set; }
    }

    public class COMAddInsStandIn : OfficeObject, COMAddIns
    {
        private readonly List<COMAddIn> addIns = new List<COMAddIn>();

        public COMAddInsStandIn(object application) : base(application)
        {
        }

        public int Count { get { return this.addIns.Count; } }

        public object Parent { get { return this.Application; } }

        /// <summary>Registers an add-in as Office's add-in key would; the host connects it.</summary>
        public COMAddInStandIn Add(string progId, string guid, string description)
        {
            COMAddInStandIn addIn = new COMAddInStandIn(this.Application, this, progId, guid, description);
            this.addIns.Add(addIn);
            return addIn;
        }

        /// <summary>By 1-based position or by ProgId, as Office looks it up.</summary>
        public COMAddIn Item(ref object Index)
        {
            if (Index is string progId)
            {
                COMAddIn addIn = this.addIns.FirstOrDefault(a => string.Equals(a.ProgId, progId, StringComparison.OrdinalIgnoreCase));
                if (addIn == null)
                {
                    throw new ArgumentException("No COM add-in " + progId);
                }

                return addIn;
            }

            return this.addIns[Convert.ToInt32(Index) - 1];
        }

        /// <summary>
        /// This does nothing here. In Office it re-reads the registered add-ins into the list.
        /// </summary>
        public void Update()
        {
        }

        public IEnumerator GetEnumerator()
        {
            return this.addIns.ToList().GetEnumerator();
        }
    }

    public class RibbonControlStandIn : IRibbonControl
    {
        public RibbonControlStandIn(string id, string tag, object context)
        {
            this.Id = id;
            this.Tag = tag;
            this.Context = context;
        }

        public string Id { get; private set; }
        public object Context { get; private set; }
        public string Tag { get; private set; }
    }

    public class RibbonUIStandIn : IRibbonUI
    {
        /// <summary>True after Invalidate, until the host re-reads the callbacks and clears it.</summary>
        public bool AllInvalidated { get; set; }

        /// <summary>Controls invalidated one by one since the host last re-read them.</summary>
        public HashSet<string> InvalidatedControls { get; } = new HashSet<string>();

        public string ActiveTab { get; private set; }

        /// <summary>
        /// Office re-queries every ribbon callback by itself. Here this only sets a flag, and the
        /// host must act on it and clear it.
        /// </summary>
        public void Invalidate()
        {
            this.AllInvalidated = true;
        }

        public void InvalidateControl(string ControlID)
        {
            this.InvalidatedControls.Add(ControlID);
        }

        public void InvalidateControlMso(string ControlID)
        {
            this.InvalidatedControls.Add(ControlID);
        }

        public void ActivateTab(string ControlID)
        {
            this.ActiveTab = ControlID;
        }
    }

    public class CustomTaskPaneStandIn : CustomTaskPane
    {
        private bool visible;
        private MsoCTPDockPosition dockPosition = MsoCTPDockPosition.msoCTPDockPositionRight;

        public CustomTaskPaneStandIn(object application, string title, object contentControl, object window)
        {
            this.Application = application;
            this.Title = title;
            this.ContentControl = contentControl;
            this.Window = window;
            this.Width = 300;
            this.Height = 400;
        }

        public event _CustomTaskPaneEvents_VisibleStateChangeEventHandler VisibleStateChange;
        public event _CustomTaskPaneEvents_DockPositionStateChangeEventHandler DockPositionStateChange;

        public string Title { get; private set; }
        public object Application { get; private set; }
        public object Window { get; private set; }
        public object ContentControl { get; private set; }
        /// <summary>
        /// Width and Height can be set in any dock position here. Office rejects Height while the
        /// pane docks left or right, and rejects Width while it docks top or bottom.
        /// </summary>
        public int Height { get; set; }
        public int Width { get; set; }
        public MsoCTPDockPositionRestrict DockPositionRestrict { get; set; }
        public bool Deleted { get; private set; }

        public bool Visible
        {
            get { return this.visible; }
            set
            {
                if (this.visible != value)
                {
                    this.visible = value;
                    this.VisibleStateChange?.Invoke(this);
                }
            }
        }

        public MsoCTPDockPosition DockPosition
        {
            get { return this.dockPosition; }
            set
            {
                if (this.dockPosition != value)
                {
                    this.dockPosition = value;
                    this.DockPositionStateChange?.Invoke(this);
                }
            }
        }

        public void Delete()
        {
            this.Visible = false;
            this.Deleted = true;
            (this.ContentControl as IDisposable)?.Dispose();
        }
    }

    /// <summary>
    /// Makes task panes as Office's factory does: the content is a new instance of the class that
    /// CTPAxID names (its ProgId attribute or its full name), looked up in the loaded assemblies.
    /// </summary>
    public class CTPFactoryStandIn : ICTPFactory
    {
        private readonly object application;

        public CTPFactoryStandIn(object application)
        {
            this.application = application;
        }

        public List<CustomTaskPaneStandIn> Panes { get; } = new List<CustomTaskPaneStandIn>();

        public CustomTaskPane CreateCTP(string CTPAxID, string CTPTitle, object CTPParentWindow)
        {
            Type type = FindClass(CTPAxID);
            if (type == null)
            {
                throw new ArgumentException("No class registered as " + CTPAxID);
            }

            CustomTaskPaneStandIn pane = new CustomTaskPaneStandIn(this.application, CTPTitle, Activator.CreateInstance(type), CTPParentWindow);
            this.Panes.Add(pane);
            return pane;
        }

        public static Type FindClass(string progId)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }

                foreach (Type type in types)
                {
                    if (!type.IsClass || type.IsAbstract)
                    {
                        continue;
                    }

                    System.Runtime.InteropServices.ProgIdAttribute attribute = type.GetCustomAttributes(typeof(System.Runtime.InteropServices.ProgIdAttribute), false).FirstOrDefault() as System.Runtime.InteropServices.ProgIdAttribute;
                    if (string.Equals(type.FullName, progId, StringComparison.OrdinalIgnoreCase)
                        || (attribute != null && string.Equals(attribute.Value, progId, StringComparison.OrdinalIgnoreCase)))
                    {
                        return type;
                    }
                }
            }

            return null;
        }
    }

    /// <summary>The languages of the Office install: the process's UI culture.</summary>
    public class LanguageSettingsStandIn : OfficeObject, LanguageSettings
    {
        public LanguageSettingsStandIn(object application) : base(application)
        {
        }

        public int this[MsoAppLanguageID Id]
        {
            get { return Id == MsoAppLanguageID.msoLanguageIDInstall ? CultureInfo.InstalledUICulture.LCID : CultureInfo.CurrentUICulture.LCID; }
        }
    }

    public class DocumentPropertyStandIn : DocumentProperty
    {
        private readonly DocumentPropertiesStandIn owner;

        public DocumentPropertyStandIn(DocumentPropertiesStandIn owner, string name, object value)
        {
            this.owner = owner;
            this.Name = name;
            this.Value = value;
        }

        public string Name { get; set; }
        public object Value { get; set; }

        public void Delete()
        {
            this.owner.Remove(this);
        }
    }

    public class DocumentPropertiesStandIn : DocumentProperties
    {
        private readonly List<DocumentProperty> properties = new List<DocumentProperty>();

        public int Count { get { return this.properties.Count; } }

        public DocumentProperty this[object Index]
        {
            get
            {
                if (Index is string name)
                {
                    DocumentProperty property = this.properties.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
                    if (property == null)
                    {
                        throw new ArgumentException("No document property " + name);
                    }

                    return property;
                }

                return this.properties[Convert.ToInt32(Index) - 1];
            }
        }

        /// <summary>
        /// LinkToContent, Type and LinkSource are ignored here. Office stores the property's type
        /// and its link source.
        /// </summary>
        public DocumentProperty Add(string Name, bool LinkToContent, object Type, object Value, object LinkSource)
        {
            if (this.properties.Any(p => string.Equals(p.Name, Name, StringComparison.OrdinalIgnoreCase)))
            {
                throw new ArgumentException("The document property " + Name + " exists.");
            }

            DocumentPropertyStandIn property = new DocumentPropertyStandIn(this, Name, Value);
            this.properties.Add(property);
            return property;
        }

        internal void Remove(DocumentProperty property)
        {
            this.properties.Remove(property);
        }

        public IEnumerator GetEnumerator()
        {
            return this.properties.ToList().GetEnumerator();
        }
    }

    /// <summary>
    /// Office's file dialog. No one sits at this desktop to pick a file: Show answers "cancelled"
    /// (0) unless the host has queued the paths a user would pick.
    /// </summary>
    public class FileDialogStandIn : OfficeObject, FileDialog, FileDialogSelectedItems
    {
        private readonly List<string> selected = new List<string>();

        public FileDialogStandIn(object application, MsoFileDialogType type) : base(application)
        {
            this.DialogType = type;
            this.InitialFileName = string.Empty;
        }

        /// <summary>Paths the host hands the next Show as the user's pick.</summary>
        public static Queue<string[]> Picks { get; } = new Queue<string[]>();

        /// <summary>Paths Execute ran the dialog's action on (open or save as).</summary>
        public List<string> Executed { get; } = new List<string>();

        public string Title { get; set; }
        public string InitialFileName { get; set; }
        public bool AllowMultiSelect { get; set; }
        public FileDialogSelectedItems SelectedItems { get { return this; } }
        public MsoFileDialogType DialogType { get; private set; }

        public int Show()
        {
            this.selected.Clear();
            if (Picks.Count == 0)
            {
                return 0;
            }

            this.selected.AddRange(Picks.Dequeue());
            return -1;
        }

        /// <summary>
        /// This opens and saves nothing and only records the picked paths. Office carries out the
        /// dialog's action on them.
        /// </summary>
        public void Execute()
        {
            this.Executed.AddRange(this.selected);
        }

        int FileDialogSelectedItems.Count { get { return this.selected.Count; } }

        public string Item(int Index)
        {
            return this.selected[Index - 1];
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.selected.ToList().GetEnumerator();
        }
    }
}
