// Stand-in for PowerPoint itself (Microsoft.Office.Interop.PowerPoint.ApplicationClass): an in-memory PowerPoint
// with presentations, document windows, the selection of the active window and a clipboard of shapes and slides.
// It raises WindowSelectionChange, SlideSelectionChanged and PresentationBeforeSave when its state changes; shown
// (Visible), it is the running PowerPoint of the OLE active-object table.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;
using Microsoft.Office.Core.StandIn;

namespace Microsoft.Office.Interop.PowerPoint
{
    public partial class ApplicationClass
    {
        private readonly PresentationsImpl presentations;
        private DocumentWindowImpl activeWindow;
        private readonly List<StandInObject> clipboard = new List<StandInObject>();
        private int undoEntries;
        private readonly COMAddInsStandIn comAddIns;
        private readonly CommandBarsStandIn commandBars;

        public ApplicationClass()
        {
            App = this;
            presentations = New<PresentationsImpl>();
            comAddIns = new COMAddInsStandIn(this);
            commandBars = new CommandBarsStandIn(this);
            Set(nameof(WindowState), PpWindowState.ppWindowNormal);
            Set(nameof(DisplayAlerts), PpAlertLevel.ppAlertsAll);
        }

        public event EApplication_WindowSelectionChangeEventHandler WindowSelectionChange;
        public event EApplication_SlideSelectionChangedEventHandler SlideSelectionChanged;
        public event EApplication_PresentationBeforeSaveEventHandler PresentationBeforeSave;

        public string Name => "Microsoft PowerPoint";

        /// <summary>
        /// A fixed version here; PowerPoint reports the version that is installed.
        /// </summary>
        public string Version => "16.0";

        // The stand-in has one build of its version.
        public string Build => Version;

        public LanguageSettings LanguageSettings => new LanguageSettingsStandIn(this);

        /// <summary>
        /// Always 0 in this stub, where PowerPoint answers the handle of its main window.
        /// </summary>
        public int HWND => 0;

        public Presentations Presentations => presentations;

        /// <summary>The COM add-ins loaded into this PowerPoint; a host adds them as Office would load them.</summary>
        public COMAddIns COMAddIns => comAddIns;

        public CommandBars CommandBars => commandBars;

        public Presentation ActivePresentation
        {
            get
            {
                if (activeWindow == null)
                {
                    throw Fail("Application.ActivePresentation : No active presentation.");
                }
                return activeWindow.PresentationImpl;
            }
        }

        public DocumentWindow ActiveWindow
        {
            get
            {
                if (activeWindow == null)
                {
                    throw Fail("Application.ActiveWindow : No windows are open.");
                }
                return activeWindow;
            }
        }

        public ProtectedViewWindow ActiveProtectedViewWindow => throw Fail("Application.ActiveProtectedViewWindow : No protected view windows are open.");

        public DocumentWindows Windows
        {
            get
            {
                DocumentWindowsImpl windows = New<DocumentWindowsImpl>();
                foreach (PresentationImpl presentation in presentations.Items)
                {
                    windows.Items.AddRange(presentation.WindowList);
                }
                return windows;
            }
        }

        /// <summary>
        /// Always a new, empty collection in this stub, which runs no slide shows; PowerPoint lists
        /// the windows of its running slide shows.
        /// </summary>
        public SlideShowWindows SlideShowWindows => New<SlideShowWindowsImpl>();

        public ProtectedViewWindows ProtectedViewWindows => New<ProtectedViewWindowsImpl>();

        public void Activate()
        {
            Set(nameof(Visible), MsoTriState.msoTrue);
        }

        private int activeObjectCookie;

        /// <summary>
        /// A PowerPoint shown to the user is the running PowerPoint: the first time, it is registered in the OLE
        /// active-object table, as a started PowerPoint does (Quit revokes it); without OLE beside the assembly
        /// nothing is registered.
        /// </summary>
        public MsoTriState Visible
        {
            get => Get<MsoTriState>(nameof(Visible));
            set
            {
                if (value == MsoTriState.msoTrue && activeObjectCookie == 0)
                {
                    try
                    {
                        Guid clsid;
                        if (CLSIDFromProgID("PowerPoint.Application", out clsid) == 0)
                        {
                            RegisterActiveObject(this, ref clsid, 0, out activeObjectCookie);
                        }
                    }
                    catch (DllNotFoundException)
                    {
                    }
                    catch (EntryPointNotFoundException)
                    {
                    }
                }
                Set(nameof(Visible), value);
            }
        }

        [DllImport("ole32.dll", CharSet = CharSet.Unicode)]
        private static extern int CLSIDFromProgID(string progId, out Guid clsid);

        [DllImport("oleaut32.dll")]
        private static extern int RegisterActiveObject([MarshalAs(UnmanagedType.IUnknown)] object punk, ref Guid clsid, int flags, out int cookie);

        [DllImport("oleaut32.dll")]
        private static extern int RevokeActiveObject(int cookie, IntPtr reserved);

        /// <summary>
        /// Here Quit only closes the open presentations and revokes the active-object registration,
        /// and the object stays usable, whereas PowerPoint itself exits.
        /// </summary>
        public void Quit()
        {
            foreach (PresentationImpl presentation in new List<PresentationImpl>(presentations.Items))
            {
                presentation.Close();
            }
            if (activeObjectCookie != 0)
            {
                RevokeActiveObject(activeObjectCookie, IntPtr.Zero);
                activeObjectCookie = 0;
            }
        }

        /// <summary>Marks where the next undo step begins; the stand-in keeps no undo history beyond the count.</summary>
        public void StartNewUndoEntry()
        {
            undoEntries++;
        }

        internal DocumentWindowImpl ActiveWindowImpl
        {
            get { return activeWindow; }
            set
            {
                if (activeWindow != value)
                {
                    activeWindow = value;
                    if (value != null)
                    {
                        RaiseSelectionChange(value.SelectionImpl);
                    }
                }
            }
        }

        internal List<StandInObject> Clipboard => clipboard;

        internal void RaiseSelectionChange(SelectionImpl selection)
        {
            if (selection.Window == activeWindow)
            {
                WindowSelectionChange?.Invoke(selection);
            }
        }

        internal void RaiseSlideSelectionChanged(SlideRangeImpl slides)
        {
            SlideSelectionChanged?.Invoke(slides);
        }

        internal bool RaiseBeforeSave(PresentationImpl presentation)
        {
            bool cancel = false;
            PresentationBeforeSave?.Invoke(presentation, ref cancel);
            return cancel;
        }
    }
}
