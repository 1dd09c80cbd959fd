// Stand-in for PowerPoint's presentations and their windows (Microsoft.Office.Interop.PowerPoint): presentations
// are created, opened from and saved to files, and closed; each window shows one slide and holds a selection.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public partial class PresentationsImpl
    {
        internal readonly List<PresentationImpl> Items = new List<PresentationImpl>();
        private int created;

        public int Count => Items.Count;

        public Presentation this[object Index]
        {
            get
            {
                if (Index is string name)
                {
                    PresentationImpl found = Items.Find(p => string.Equals(p.Name, name, System.StringComparison.OrdinalIgnoreCase)
                        || string.Equals(p.FullName, name, System.StringComparison.OrdinalIgnoreCase));
                    if (found == null)
                    {
                        throw Fail("Presentations.Item : Item " + name + " not found in the Presentations collection.");
                    }
                    return found;
                }
                int index = ToIndex(Index);
                if (index < 1 || index > Items.Count)
                {
                    throw Fail("Presentations.Item : Integer out of range.");
                }
                return Items[index - 1];
            }
        }

        public IEnumerator GetEnumerator() => Items.GetEnumerator();

        public Presentation Add(MsoTriState WithWindow = MsoTriState.msoTrue)
        {
            created++;
            PresentationImpl presentation = New<PresentationImpl>();
            presentation.Init("Presentation" + created, "", false, WithWindow != MsoTriState.msoFalse);
            return presentation;
        }

        public Presentation Open(string FileName, MsoTriState ReadOnly = MsoTriState.msoFalse, MsoTriState Untitled = MsoTriState.msoFalse, MsoTriState WithWindow = MsoTriState.msoTrue)
        {
            string fullName = System.IO.Path.GetFullPath(FileName);
            if (!File.Exists(fullName))
            {
                throw Fail("Presentations.Open : PowerPoint could not open the file.");
            }
            PresentationImpl presentation = New<PresentationImpl>();
            presentation.Init(System.IO.Path.GetFileName(fullName), Untitled == MsoTriState.msoTrue ? "" : System.IO.Path.GetDirectoryName(fullName),
                ReadOnly == MsoTriState.msoTrue, false);
            PresentationFile.Load(presentation, fullName);
            presentation.ShowWindow(WithWindow != MsoTriState.msoFalse);
            return presentation;
        }
    }

    public partial class PresentationImpl
    {
        internal readonly List<DocumentWindowImpl> WindowList = new List<DocumentWindowImpl>();
        internal SlidesImpl SlidesImpl;
        private string name;
        private string path;
        private bool readOnly;
        internal int NextSlideId = 256;

        internal void Init(string name, string path, bool readOnly, bool withWindow)
        {
            this.name = name;
            this.path = path;
            this.readOnly = readOnly;
            SlidesImpl = New<SlidesImpl>();
            PageSetupImpl pageSetup = (PageSetupImpl)PageSetup;
            pageSetup.SlideWidth = 960;
            pageSetup.SlideHeight = 540;
            MasterImpl master = (MasterImpl)SlideMaster;
            foreach (string layout in new[] { "Title Slide", "Title and Content", "Title Only", "Blank" })
            {
                CustomLayoutImpl customLayout = master.New<CustomLayoutImpl>();
                customLayout.Name = layout;
                ((CustomLayoutsImpl)master.CustomLayouts).Items.Add(customLayout);
            }
            ((PresentationsImpl)App.Presentations).Items.Add(this);
            ShowWindow(withWindow);
        }

        internal void ShowWindow(bool withWindow)
        {
            if (withWindow && WindowList.Count == 0)
            {
                NewWindow();
            }
        }

        public Slides Slides => SlidesImpl;

        public string Name => name;

        public string Path => path;

        public string FullName => path.Length == 0 ? name : System.IO.Path.Combine(path, name);

        public MsoTriState ReadOnly => readOnly ? MsoTriState.msoTrue : MsoTriState.msoFalse;

        public DocumentWindows Windows
        {
            get
            {
                DocumentWindowsImpl windows = New<DocumentWindowsImpl>();
                windows.Items.AddRange(WindowList);
                return windows;
            }
        }

        public DocumentWindow NewWindow()
        {
            DocumentWindowImpl window = New<DocumentWindowImpl>();
            window.Init(this);
            WindowList.Add(window);
            App.ActiveWindowImpl = window;
            return window;
        }

        public bool CanCheckIn()
        {
            // A presentation from the file system is not on a document server, so it cannot be checked in.
            return false;
        }

        public void Save()
        {
            if (path.Length == 0)
            {
                throw Fail("Presentation.Save : The presentation has no file name; use SaveAs.");
            }
            if (readOnly)
            {
                throw Fail("Presentation.Save : The presentation is read-only.");
            }
            if (App.RaiseBeforeSave(this))
            {
                return;
            }
            PresentationFile.Write(this, FullName);
        }

        /// <summary>
        /// FileFormat and EmbedTrueTypeFonts are ignored: this stub always writes its own package,
        /// while PowerPoint saves in the requested format.
        /// </summary>
        public void SaveAs(string FileName, PpSaveAsFileType FileFormat = PpSaveAsFileType.ppSaveAsDefault, MsoTriState EmbedTrueTypeFonts = MsoTriState.msoTriStateMixed)
        {
            string fullName = System.IO.Path.GetFullPath(FileName);
            if (App.RaiseBeforeSave(this))
            {
                return;
            }
            name = System.IO.Path.GetFileName(fullName);
            path = System.IO.Path.GetDirectoryName(fullName);
            readOnly = false;
            PresentationFile.Write(this, fullName);
        }

        /// <summary>
        /// No PresentationClose event is raised here, unlike PowerPoint, which raises it when a
        /// presentation closes.
        /// </summary>
        public void Close()
        {
            ((PresentationsImpl)App.Presentations).Items.Remove(this);
            bool wasActive = WindowList.Contains(App.ActiveWindowImpl);
            WindowList.Clear();
            if (wasActive)
            {
                DocumentWindowImpl next = null;
                foreach (PresentationImpl presentation in ((PresentationsImpl)App.Presentations).Items)
                {
                    if (presentation.WindowList.Count > 0)
                    {
                        next = presentation.WindowList[0];
                        break;
                    }
                }
                App.ActiveWindowImpl = next;
            }
        }

        public SlideShowWindow SlideShowWindow => throw Fail("Presentation.SlideShowWindow : The presentation is not running a slide show.");
    }

    public partial class DocumentWindowsImpl
    {
        internal readonly List<DocumentWindowImpl> Items = new List<DocumentWindowImpl>();

        public int Count => Items.Count;

        public DocumentWindow this[int Index]
        {
            get
            {
                if (Index < 1 || Index > Items.Count)
                {
                    throw Fail("DocumentWindows.Item : Integer out of range.");
                }
                return Items[Index - 1];
            }
        }

        public IEnumerator GetEnumerator() => Items.GetEnumerator();

        public object _Index(int Index) => this[Index];
    }

    public partial class DocumentWindowImpl
    {
        internal PresentationImpl PresentationImpl;
        internal SelectionImpl SelectionImpl;
        internal ViewImpl ViewImpl;

        internal void Init(PresentationImpl presentation)
        {
            PresentationImpl = presentation;
            SelectionImpl = New<SelectionImpl>();
            SelectionImpl.Window = this;
            ViewImpl = New<ViewImpl>();
            ViewImpl.Window = this;
            ViewType = PpViewType.ppViewNormal;
            WindowState = PpWindowState.ppWindowMaximized;
            Width = presentation.PageSetup.SlideWidth;
            Height = presentation.PageSetup.SlideHeight;
            PanesImpl panes = (PanesImpl)Panes;
            foreach (PpViewType paneView in new[] { PpViewType.ppViewThumbnails, PpViewType.ppViewSlide, PpViewType.ppViewNotesPage })
            {
                PaneImpl pane = panes.New<PaneImpl>();
                pane.Window = this;
                pane.Set(nameof(Pane.ViewType), paneView);
                panes.Items.Add(pane);
            }
            ActivePaneImpl = panes.Items[1];
        }

        internal PaneImpl ActivePaneImpl;

        public Presentation Presentation => PresentationImpl;

        public Selection Selection => SelectionImpl;

        public View View => ViewImpl;

        public Pane ActivePane => ActivePaneImpl;

        public string Caption => PresentationImpl.Name;

        /// <summary>
        /// Always 0 in this stub; PowerPoint gives the window's handle.
        /// </summary>
        public int HWND => 0;

        public MsoTriState Active => App.ActiveWindowImpl == this ? MsoTriState.msoTrue : MsoTriState.msoFalse;

        public void Activate()
        {
            App.ActiveWindowImpl = this;
        }
    }

    public partial class PanesImpl
    {
        internal readonly List<PaneImpl> Items = new List<PaneImpl>();

        public int Count => Items.Count;

        /// <summary>
        /// Without a range check, an index outside 1..Count gives the list's
        /// ArgumentOutOfRangeException, where PowerPoint raises an "Integer out of range" COM
        /// error.
        /// </summary>
        public Pane this[int Index] => Items[Index - 1];
    }

    public partial class PaneImpl
    {
        internal DocumentWindowImpl Window;

        public MsoTriState Active => Window.ActivePaneImpl == this ? MsoTriState.msoTrue : MsoTriState.msoFalse;

        public void Activate()
        {
            Window.ActivePaneImpl = this;
        }
    }

    public partial class ViewImpl
    {
        internal DocumentWindowImpl Window;
        private SlideImpl slide;

        internal SlideImpl SlideImpl
        {
            get
            {
                if (slide != null && slide.SlidesImpl == null)
                {
                    slide = null;
                }
                if (slide == null && Window.PresentationImpl.SlidesImpl.Items.Count > 0)
                {
                    slide = Window.PresentationImpl.SlidesImpl.Items[0];
                }
                return slide;
            }
        }

        public object Slide
        {
            get
            {
                if (SlideImpl == null)
                {
                    throw Fail("View.Slide : The view shows no slide.");
                }
                return SlideImpl;
            }
            set { GotoSlide(((SlideImpl)value).SlideIndex); }
        }

        public void GotoSlide(int Index)
        {
            SlideImpl target = (SlideImpl)Window.PresentationImpl.SlidesImpl[Index];
            slide = target;
            Window.SelectionImpl.SelectSlide(target);
        }

        internal void Show(SlideImpl target)
        {
            slide = target;
        }
    }

    /// <summary>The stand-in opens every presentation for editing, so no window is in protected view.</summary>
    public partial class ProtectedViewWindowsImpl
    {
        public int Count => 0;

        public object _Index(int Index) => throw Fail("ProtectedViewWindows.Item : Integer out of range.");

        public IEnumerator GetEnumerator() => new List<ProtectedViewWindow>().GetEnumerator();
    }

    public partial class SlideShowWindowsImpl
    {
        /// <summary>
        /// No slide show ever runs in this stub, so the count is always 0; PowerPoint counts the
        /// running slide shows.
        /// </summary>
        public int Count => 0;

        public SlideShowWindow this[int Index] => throw Fail("SlideShowWindows.Item : Integer out of range.");
    }
}
