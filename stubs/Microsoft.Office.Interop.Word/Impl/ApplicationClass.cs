// Stand-in for Word itself (Microsoft.Office.Interop.Word.ApplicationClass): an in-memory Word with documents,
// one window per document and its selection, and a clipboard of text. It raises WindowSelectionChange when the
// selection of the active window changes.
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;
using Microsoft.Office.Core.StandIn;

namespace Microsoft.Office.Interop.Word
{
    public partial class ApplicationClass
    {
        private readonly DocumentsImpl documents;
        private readonly COMAddInsStandIn comAddIns;
        private readonly CommandBarsStandIn commandBars;
        internal WindowImpl ActiveWindowImpl;
        internal string Clipboard;
        private readonly List<string> undoRecords = new List<string>();

        public ApplicationClass()
        {
            App = this;
            documents = New<DocumentsImpl>();
            comAddIns = new COMAddInsStandIn(this);
            commandBars = new CommandBarsStandIn(this);
            Set(nameof(DisplayAlerts), WdAlertLevel.wdAlertsAll);
            Set(nameof(ScreenUpdating), true);
            Set(nameof(Caption), "Word");
        }

        public event ApplicationEvents4_WindowSelectionChangeEventHandler WindowSelectionChange;

        public string Name => "Microsoft Word";

        public string Version => "16.0";

        // The stand-in has one build of its version.
        public string Build => Version;

        public LanguageSettings LanguageSettings => new LanguageSettingsStandIn(this);

        public Documents Documents => documents;

        /// <summary>The COM add-ins loaded into this Word; a host adds them as Office would load them.</summary>
        public COMAddIns COMAddIns => comAddIns;

        public CommandBars CommandBars => commandBars;

        public FileDialog get_FileDialog(MsoFileDialogType FileDialogType) => new FileDialogStandIn(this, FileDialogType);

        public Document ActiveDocument => ActiveWindowImpl?.DocumentImpl ?? throw Fail("Application.ActiveDocument : This command is not available because no document is open.");

        public Window ActiveWindow => ActiveWindowImpl ?? throw Fail("Application.ActiveWindow : This command is not available because no document is open.");

        public Selection Selection => ActiveWindowImpl?.SelectionImpl ?? throw Fail("Application.Selection : This command is not available because no document is open.");

        public ProtectedViewWindow ActiveProtectedViewWindow => throw Fail("Application.ActiveProtectedViewWindow : No protected view window is open.");

        public Windows Windows
        {
            get
            {
                WindowsImpl windows = New<WindowsImpl>();
                foreach (DocumentImpl document in documents.Items)
                {
                    windows.Items.Add(document.WindowImpl);
                }
                return windows;
            }
        }

        public void Activate()
        {
            Set(nameof(Visible), true);
        }

        private int activeObjectCookie;

        /// <summary>
        /// A Word shown to the user is the running Word: the first time, it is registered in the OLE active-object
        /// table, as a started Word is (Quit revokes it); without OLE beside the assembly nothing is registered.
        /// </summary>
        public bool Visible
        {
            get
            {
                return Get<bool>(nameof(Visible));
            }
            set
            {
                if (value && activeObjectCookie == 0)
                {
                    try
                    {
                        System.Guid clsid;
                        if (CLSIDFromProgID("Word.Application", out clsid) == 0)
                        {
                            RegisterActiveObject(this, ref clsid, 0, out activeObjectCookie);
                        }
                    }
                    catch (System.DllNotFoundException)
                    {
                    }
                    catch (System.EntryPointNotFoundException)
                    {
                    }
                }
                Set(nameof(Visible), value);
            }
        }

        /// <summary>Closes the documents without saving them and ends this Word (it is no longer the running Word).</summary>
        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            documents.Items.Clear();
            ActiveWindowImpl = null;
            if (activeObjectCookie != 0)
            {
                RevokeActiveObject(activeObjectCookie, System.IntPtr.Zero);
                activeObjectCookie = 0;
            }
        }

        [DllImport("ole32.dll", CharSet = CharSet.Unicode)]
        private static extern int CLSIDFromProgID(string progId, out System.Guid clsid);

        [DllImport("oleaut32.dll")]
        private static extern int RegisterActiveObject([MarshalAs(UnmanagedType.IUnknown)] object punk, ref System.Guid clsid, int flags, out int cookie);

        [DllImport("oleaut32.dll")]
        private static extern int RevokeActiveObject(int cookie, System.IntPtr reserved);

        // Office measures in points: 72 to the inch, 72 / 2.54 to the centimetre, 12 to a line.
        public float PointsToInches(float Points) => Points / 72f;

        public float InchesToPoints(float Inches) => Inches * 72f;

        public float PointsToCentimeters(float Points) => Points * 2.54f / 72f;

        public float CentimetersToPoints(float Centimeters) => Centimeters * 72f / 2.54f;

        public float PointsToLines(float Points) => Points / 12f;

        public float LinesToPoints(float Lines) => Lines * 12f;

        public void ScreenRefresh()
        {
            // The stand-in draws nothing, so there is nothing to refresh.
        }

        /// <summary>The names of the custom undo records started so far.</summary>
        internal List<string> UndoRecords => undoRecords;

        internal void RaiseSelectionChange(SelectionImpl selection)
        {
            if (selection.Window == ActiveWindowImpl)
            {
                WindowSelectionChange?.Invoke(selection);
            }
        }
    }

    public partial class UndoRecordImpl
    {
        private string current;

        public void StartCustomRecord(string Name = "")
        {
            current = Name;
        }

        public void EndCustomRecord()
        {
            if (current != null)
            {
                App.UndoRecords.Add(current);
                current = null;
            }
        }
    }
}
