/*
 * Wraps a Word Window, exposing its view, panes, selection and state, and resolves the native
 * window handle, which this wrapper computes itself. Handle is computed once and cached until
 * Dispose. It searches by the window caption with a suffix that depends on IsOffice2013OrHigher,
 * and if that throws it temporarily renames the application to a unique caption and searches for
 * that instead. Each caption search tries an exact class-and-caption match, then a search of the
 * current process's windows, then the process's main window.
 */
using System.Runtime.InteropServices;
using FENDALIO.ComWrappers;
using FENDALIO.Logging;
using FENDALIO.OfficeWrappers;
using FENDALIO.PlatformInvoke;
using Microsoft.Office.Interop.Word;
using Selection = Microsoft.Office.Interop.Word.Selection;
using static FENDALIO.WindowsHelper.OfficeApplicationWindow;
using FENDALIO.WordWrappers.Utils;
#pragma warning disable 618

namespace FENDALIO.WordWrappers
{
    public class WindowWrapper : ComWrapper<Microsoft.Office.Interop.Word.Window>, IWindow
    {
        /// <summary>
        /// Set as the application caption only while GetApplicationWindowHandle searches for it,
        /// then replaced by the previous caption.
        /// </summary>
        private const string UniqueCaption = "A48B33E4-6CFD-4C5F-A5EF-5076694C9861";

        /// <summary>
        /// COMException code that GetWindowHandleByCaption treats as expected and does not log.
        /// </summary>
        private const int WindowNotFoundErrorCode = -2146824040;

        /// <summary>
        /// Cached result of Handle; zero means not yet resolved.
        /// </summary>
        private nint _handle;

        public static WindowWrapper CreateWrapper(Microsoft.Office.Interop.Word.Window wrappedObject)
        {
            WindowWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(WindowWrapper)) as WindowWrapper;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new WindowWrapper(wrappedObject);
            }

            return wrapper;
        }

        public override void Dispose()
        {
            // Cleared before the base dispose so that a pooled instance re-initialized for another
            // window does not return this window's handle.
            _handle = System.IntPtr.Zero;

            base.Dispose();
        }

        //--------------------------------------------
        // Constructor
        //--------------------------------------------
        private WindowWrapper(Microsoft.Office.Interop.Word.Window wrappedObject)
            : base(wrappedObject)
        {
        }

        public SelectionWrapper Selection
        {
            get { return SelectionWrapper.CreateWrapper(WrappedObject.Selection); }
        }

        /// <summary>
        /// Returns a wrapper for the Panes collection.
        /// </summary>
        public PanesWrapper Panes
        {
            get { return PanesWrapper.CreateWrapper(WrappedObject.Panes); }
        }

        /// <summary>
        /// Returns a wrapper for the active pane.
        /// </summary>
        public PaneWrapper ActivePane
        {
            get { return PaneWrapper.CreateWrapper(WrappedObject.ActivePane); }
        }

        public ViewWrapper View
        {
            get { return ViewWrapper.CreateWrapper(WrappedObject.View); }
        }

        public bool Visible
        {
            get { return WrappedObject.Visible; }
            set { WrappedObject.Visible = value; }
        }

        public void Activate()
        {
            WrappedObject.Activate();
        }

        public bool Active
        {
            get { return WrappedObject.Active; }
        }

        public void SetFocus()
        {
            WrappedObject.SetFocus();
        }

        public string Caption
        {
            get { return WrappedObject.Caption.ToString(); }
            set { WrappedObject.Caption = value; }
        }

        public WdWindowState WindowState
        {
            get { return WrappedObject.WindowState; }
            set { WrappedObject.WindowState = value; }
        }

        /// <summary>
        /// Gets/sets if the envelope is visible in the Word window.
        /// </summary>
        public bool EnvelopeVisible
        {
            get { return WrappedObject.EnvelopeVisible; }
            set { WrappedObject.EnvelopeVisible = value; }
        }

        public float Width
        {
            // Returns Word's usable width rather than the full window width, and Height does the
            // same for height.
            get { return WrappedObject.UsableWidth; }
        }

        public float Height
        {
            get { return WrappedObject.UsableHeight; }
        }
        
        /// <summary>
        /// Plain stored flag with no link to the Word window.
        /// </summary>
        public bool Focusable { get; set; }

        public ApplicationWrapper Application
        {
            get { return ApplicationWrapper.CreateWrapper(WrappedObject.Application); }
        }

        public nint Handle
        {
            get
            {
                // A zero result is not cached, so the lookup runs again on the next read.
                if (_handle == System.IntPtr.Zero)
                {
                    try
                    {
                        _handle = GetCurrentActiveWindowHandle(WrappedObject);
                    }
                    catch (System.Exception)
                    {
                        // Reached only when building the caption or another step outside the
                        // search throws, since GetWindowHandleByCaption catches its own errors and
                        // returns zero instead.
                        using (var app = Application)
                        {
                            _handle = GetApplicationWindowHandle(app);
                        }
                    }
                }
                return _handle;
            }
        }

        private nint GetCurrentActiveWindowHandle(Microsoft.Office.Interop.Word.Window w)
        {
            // A window captioned "Report" is looked up as "Report - Word" when
            // IsOffice2013OrHigher is true.
            string wndCaption = IsOffice2013OrHigher ? w.Caption + " - Word" : w.Caption + " - Microsoft Word";
            return GetWindowHandleByCaption(wndCaption);
        }

        private nint GetApplicationWindowHandle(ApplicationWrapper application)
        {
            // GetWindowHandleByCaption catches its own exceptions, so the old caption is restored
            // even when the search fails.
            string oldCaption = application.Caption;

            application.Caption = UniqueCaption;

            nint hWnd = GetWindowHandleByCaption(application.Caption);

            application.Caption = oldCaption;

            return hWnd;
        }

        private nint GetWindowHandleInexactCaption(string wndCaption)
        {
            nint hWnd = System.IntPtr.Zero;
            try
            {
                MainWindowFinder window = new MainWindowFinder();
                // Errors from this search are logged and treated as not found.
                hWnd = window.FindMainWindow(System.Diagnostics.Process.GetCurrentProcess().Id, wndCaption);
            }
            catch (System.Exception ex)
            {
                Logger.Default.Error(ex);
            }

            if (hWnd == System.IntPtr.Zero)
            {
                // Last resort when neither search found a window.
                hWnd = System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle;
            }
            return hWnd;
        }

        private nint GetWindowHandleByCaption(string wndCaption)
        {
            nint hWnd = System.IntPtr.Zero;
            try
            {
                // Exact match on the window class name and full caption; zero means not found and
                // leads to the inexact search.
                hWnd = User32.FindWindow("OpusApp", wndCaption);

                if (hWnd == System.IntPtr.Zero)
                {
                    hWnd = GetWindowHandleInexactCaption(wndCaption);
                }
            }
            catch (COMException ex)
            {
                // In every failure path the method returns zero, and only errors other than
                // WindowNotFoundErrorCode are logged.
                if (ex.ErrorCode != WindowNotFoundErrorCode)
                {
                    Logger.Default.Error(ex);
                }
            }
            catch (System.Exception ex)
            {
                Logger.Default.Error(ex);
            }
            return hWnd;
        }
    }
}
