#region USING REFERENCES
using System;
using System.Runtime.InteropServices;

using FENDALIO.OfficeWrappers;
using FENDALIO.PowerPointWrappers;
using FENDALIO.Settings;

using Microsoft.Office.Interop.PowerPoint;

using FENDALIO.WindowsHelper;
using FENDALIO.PlatformInvoke;
using FENDALIO.Logging;
using FENDALIO.ComWrappers;
using FENDALIO.Utilities;
using FENDALIO.SystemConfiguration;

#endregion USING REFERENCES

namespace FENDALIO.PowerPointWrappers
{
    /// <summary>
    /// Wrapper for the Microsoft.Office.Interop.PowerPoint.Application COM object.
    /// </summary>
    public partial class ApplicationWrapper : ComWrapper<Application>, IOfficeApplication, System.Windows.Forms.IWin32Window
    {
        #region Variables
        /// <summary>
        /// Static, so it is shared by every wrapper instance; it is replaced only after
        /// selection-change listeners have run.
        /// </summary>
        private static string guid = ""; // Guid to identify events from each appliaction
        /// <summary>
        /// MSOffice version
        /// </summary>
        private MsoVersion? _version;
        #endregion

        #region Ctor

        /// <summary>
        /// ApplicationWrapper Wrapper constructor takes the ComObject as an argument
        /// </summary>
        public static ApplicationWrapper CreateWrapper(Application wrappedObject)
        {
            ApplicationWrapper wrap = WrapperPoolsManager.GetWrapper(typeof(ApplicationWrapper)) as ApplicationWrapper;
            if (null == wrap)
            {
                wrap = new ApplicationWrapper(wrappedObject);
            }
            else
            {
                wrap.Initialize(wrappedObject);
            }
            return wrap;
        }

        private ApplicationWrapper(Application wrappedObject)
            : base(wrappedObject)
        {
        }

        /// <summary>
        /// Initialize the reset parameters 
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            _version = null;
            CloseOnDispose = false;
            WrappedObject.WindowSelectionChange += OnSelectionChange;
            WrappedObject.SlideSelectionChanged += OnSlideSelectionChange;
            WrappedObject.PresentationBeforeSave += PresentationBeforeSave;
        }

        #endregion Ctor
        #region EVENTS
        public delegate void SlideSelectionChangeEventDelegate(SlideRangeWrapper slides);
        public event SlideSelectionChangeEventDelegate SlideSelectionChangeEvent;
        /// <summary>
        /// The slide range wrapper is disposed as soon as the handlers return, so handlers must not
        /// keep it.
        /// </summary>
        private void OnSlideSelectionChange(SlideRange SldRange)
        {

            if (GlobalSettings.Instance.EventHandlingEnabled)
            {
                if (null != SlideSelectionChangeEvent)
                {
                    using (SlideRangeWrapper slide = SlideRangeWrapper.CreateWrapper(SldRange))
                    {
                        SlideSelectionChangeEvent(slide);
                    }
                }
            }

        }
        /// <summary>
        /// Delegate which provides arguments for handling the WindowSelectionChangeEvent
        /// </summary>
        public delegate void WindowSelectionChangeEventDelegate(SelectionWrapper selection);
        /// <summary>
        /// Event which notifies that the selection has changed.
        /// </summary>
        public event WindowSelectionChangeEventDelegate WindowSelectionChangeEvent;

        /// <summary>
        /// Nothing fires when event handling is globally disabled or no handler is attached; the
        /// selection wrapper is disposed after the handlers run.
        /// </summary>
        private void OnSelectionChange(Selection selection)
        {
           
            // Fire event only if it's enabled and some listeners are registed
            if (GlobalSettings.Instance.EventHandlingEnabled)
            {
                if (null != WindowSelectionChangeEvent)
                {
                    using (SelectionWrapper wrapperWindowSelection = SelectionWrapper.CreateWrapper(selection))
                    {
                        WindowSelectionChangeEvent(wrapperWindowSelection);
                        // A new value after each delivered change lets callers see through
                        // SelectionGuid that the selection moved on.
                        guid = Guid.NewGuid().ToString();
                    }
                }
            }
           
        }

        public string SelectionGuid
        {
            get { return guid; }
        }
        public delegate void PresentationBeforeSaveDelegate(PresentationWrapper pres, bool cancel);
        public event PresentationBeforeSaveDelegate PresentationBeforeSaveEvent;


        /// <summary>
        /// Handlers receive cancel by value, so they cannot cancel the save through this event.
        /// </summary>
        private void PresentationBeforeSave(Microsoft.Office.Interop.PowerPoint.Presentation presentation, ref bool cancel)
        {
            if (null != PresentationBeforeSaveEvent)
            {

                using (PresentationWrapper wrapper = PresentationWrapper.CreateWrapper(presentation))
                {
                    PresentationBeforeSaveEvent(wrapper, cancel);
                }
            }
        }

        #endregion EVENTS



        /// <summary>
        /// Returns the microsoft powerpoint application.
        /// </summary>
        public Application GetUnsafeApplication()
        {
            return WrappedObject;
        }
        /// <summary>
        /// Instance of ActiveWindow
        /// </summary>
        public DocumentWindowWrapper ActiveWindow
        {
            get
            {
                // Any failure to read the active window, including when no window is open, gives
                // null.
                try
                {
                    return DocumentWindowWrapper.CreateWrapper(WrappedObject.ActiveWindow);
                }
                catch (Exception)
                {
                    // The active window has not been determined. 
                }
                return null;
            }
        }
        /// <summary>
        /// Returns the active slide or the slide under edit
        /// </summary>
        public SlideWrapper ActiveSlideWrapper
        {
            // A slide selection yields its first slide; otherwise the slide shown in the view is
            // used. When there is no active window, window is null and the resulting
            // NullReferenceException is not caught here.
            get
            {
                try
                {
                    using (DocumentWindowWrapper window = ActiveWindow)
                    {
                       
                            using (SelectionWrapper select = window.Selection)
                            {
                                if (null != select)
                                {
                                    if (select.Type == EnumsWrapper.PPTSelectionType.ppSelectionSlides)
                                    {
                                        using (SlideRangeWrapper slides = select.SlideRange)
                                        {
                                            return slides[0];
                                        }
                                    }
                                }
                            }
                        using (ViewWrapper view = window.View)
                        {
                            return view.Slide;
                        }
                       
                       
                    }
                }
                catch (COMException ex)
                {
                    // This COM error means there is no current slide and maps to null; any other
                    // COM error is rethrown.
                    const int NO_SLIDE = unchecked((int)0x80048240);
                    if (ex.ErrorCode != NO_SLIDE)
                    {
                        throw;
                    }
                }
                return null;
            }
        }
        /// <summary>
        /// Returns true if an open PowerPoint window exists.
        /// </summary>
        public bool TryGetActiveWindow(out DocumentWindowWrapper window)
        {
            window = ActiveWindow;
            return (null != window);
        }
        /// <summary>
        /// Creates a new PowerPoint Application.
        /// </summary>
        /// <param name="closeOnDispose">If <code>true</code> will close the new instance on Disploy or if <code>false</code> will just unhook from that instance. </param>
        /// <returns></returns>
        public static ApplicationWrapper CreateNewApplication(bool closeOnDispose)
        {
            // Starts a new PowerPoint process; with closeOnDispose true, Dispose quits it.
            ApplicationWrapper newApp = CreateWrapper(new ApplicationClass());
            newApp.CloseOnDispose = closeOnDispose;
            return newApp;
        }

        /// <summary>
        /// Try to get the active window in the Application object
        /// </summary>
        /// <param name="app">PowerPoint application object</param>
        /// <param name="windowWrapper">Active PowerPoint Window; <code>null</code> if no active window</param>
        /// <returns>true if an active PowerPoint window could be found, otherwise false</returns>
        public static bool TryGetActiveWindow(Application app, out DocumentWindowWrapper windowWrapper)
        {
            // The windows collection taken here is released when the lifetime manager is disposed,
            // whatever path the method takes.
            using (ComObjectLifetimeManager lifetimeManager = new ComObjectLifetimeManager())
            {
                bool activeWindowFound = false;
                windowWrapper = null;

                try
                {
                        DocumentWindows wins = app.Windows  ;
                        lifetimeManager.Add(wins);

                        // Checking the count first avoids touching ActiveWindow when no window is
                        // open; COM errors still give false.
                        if (app.Windows.Count > 0)
                        {
                            Microsoft.Office.Interop.PowerPoint.DocumentWindow winExcel = app.ActiveWindow;
                            if (null != winExcel)
                            {
                                windowWrapper = DocumentWindowWrapper.CreateWrapper(winExcel);
                                activeWindowFound = true;
                            }
                        }
                }
                catch (COMException)
                {
                    // ignore error, if we don't have an active window 
                    activeWindowFound = false;
                }
                return activeWindowFound;
            }
        }
        /// <summary>
        /// The full path of the file active powerpoint file
        /// Null if no active file
        /// </summary>
        public string CurrentFilePath
        {
            get
            {
                // Any failure, such as no open presentation, is logged and gives null.
                try
                {
                    using (PresentationWrapper wrapperPPT = this.ActivePresentation)
                    {
                        return wrapperPPT.Path;
                    }
                }
                catch (Exception ex)
                {
                    TraceLogger.Instance.Get(TraceCategory.ComAddIn).TraceInformation("Exception in CurrentFilePath for PowerPoint application: " + ex.Message);
                }
                return null;
            }
        }
        /// <summary>
        /// PowerPoint ActivePresentation attached to the current Powerpoint Application
        /// </summary>
        public PresentationWrapper ActivePresentation
        {
            get { return PresentationWrapper.CreateWrapper(WrappedObject.ActivePresentation); }
        }
        /// <summary>
        /// Try to get the active presentation in the Application object
        /// </summary>
        /// <param name="wrap">Active presentation; <code>null</code> if no active presentation</param>
        /// <returns>true if an active presentation could be found, otherwise false</returns>
        public bool TryGetActivePresentation(out PresentationWrapper wrap)
        {

            // Reading ActivePresentation throws when nothing is open, so every exception counts as
            // "no presentation".
            try
            {
                wrap = ActivePresentation;
                return true;
            }
            catch
            {
                wrap = null;
                return false;
            }
        }
        /// <summary>
        /// Active presentation open?
        /// </summary>
        public bool ExistsActivePresentation()
        {
            // Only existence matters here, so the wrapper obtained for the check is always
            // disposed.
            PresentationWrapper wrapperPPT = null;

            try
            {
                return TryGetActivePresentation(out wrapperPPT);
            }
            finally
            {
                if (null != wrapperPPT)
                {
                    wrapperPPT.Dispose();
                }
            }
        }
        /// <summary>
        /// Visibility of the powerpoint application
        /// </summary>
        public EnumsWrapper.MsoTriState Visible
        {
            get { return (EnumsWrapper.MsoTriState)WrappedObject.Visible; }
            set { WrappedObject.Visible = (Microsoft.Office.Core.MsoTriState)value; }
        }
        /// <summary>
        /// Disable or enable the visual refresh of the powerpoint application
        /// </summary>
        public bool ScreenUpdating
        {
            // LockWindowUpdate locks one window at a time; passing IntPtr.Zero releases the lock,
            // and UpdateWindow then repaints PowerPoint.
            set
            {
                IntPtr hwndPowerpoint = OfficeApplicationWindow.Default.PowerPointHandle;
                if (hwndPowerpoint != IntPtr.Zero)
                {
                    if (!value)
                    {
                        User32.LockWindowUpdate(hwndPowerpoint);
                    }
                    else
                    {
                        User32.LockWindowUpdate(IntPtr.Zero);
                        User32.UpdateWindow(hwndPowerpoint);
                    }
                }
                else
                {
                    // Without a window handle the request is only logged and redraw stays
                    // unchanged.
                    TraceLogger.Instance.Get(TraceCategory.ComAddIn).TraceInformation("No Window handle found for PowerPoint application: " + this.Handle.ToString());
                }
            }
        }
        /// <summary>
        /// Causes the PresentationViewType for the active window to refresh the display of the object.
        /// </summary>
        public void RefreshPreview()
        {
            // Switching to another view type and back forces a redraw. Slide sorter goes through
            // normal view, and any other view goes through slide sorter.
            using (DocumentWindowWrapper window = this.ActiveWindow)
            {
                EnumsWrapper.PPTViewType viewType = window.ViewType;
                if (viewType == EnumsWrapper.PPTViewType.ppViewSlideSorter)
                {
                    window.ViewType = EnumsWrapper.PPTViewType.ppViewNormal;
                }
                else
                {
                    window.ViewType = EnumsWrapper.PPTViewType.ppViewSlideSorter;
                }
                window.ViewType = viewType;
            }
        }

        /// <summary>
        /// Returns the active presentations that are open.
        /// </summary>
        /// <returns>Wrapper object describing the active presentations.</returns>
        /// <exception cref="NoActivePresentationsException">Thrown if no presentation is open.</exception>
        public PresentationsWrapper GetActivePresentations()
        {
            PresentationsWrapper presentation = Presentations;

            if (null == presentation)
            {
                throw new NoActivePresentationsException();
            }
            return presentation;
        }
        /// <summary>
        /// Provides the collection of presentations within this application or, if this property is applied to a Presentation object, the collection of all presentations belonging to the same application as the presentation.
        /// </summary>
        public PresentationsWrapper Presentations
        {
            get
            {
                Microsoft.Office.Interop.PowerPoint.Presentations presentations = WrappedObject.Presentations;
                return (presentations == null) ? null : PresentationsWrapper.CreateWrapper(presentations);
            }
        }
        /// <summary>
        /// Returns a Windows collection Windows (DocumentWindows represents the collection of all open windows. The Windows collection contains Window objects.
        /// </summary>
        public DocumentWindowsWrapper Windows
        {
            get
            {
                return DocumentWindowsWrapper.CreateWrapper(WrappedObject.Windows);
            }
        }
        /// <summary>
        /// Returns the shape range wrapper for the active shape
        /// </summary>
        /// <returns>Shape range wrapper; <code>null</code> if the selection is not a shape</returns>
        public ShapeRangeWrapper GetActiveShapes()
        {
            // A child shape range, meaning shapes selected inside a group, takes priority over the
            // top-level shape range. Any error gives null.
            try
            {
                using (DocumentWindowWrapper window = ActiveWindow)
                {
                    using (SelectionWrapper selection = window.Selection)
                    {
                        if (null != selection)
                        {
                            if (selection.HasShapeRange() && !selection.HasChildShapeRange)
                            {
                                return selection.ShapeRange;
                            }
                            else if (selection.HasChildShapeRange)
                            {
                                return selection.ChildShapeRange;
                            }
                        }
                        return null;
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the shape range wrapper for the active shape
        /// </summary>
        /// <returns>Shape range wrapper; <code>null</code> if the selection is not a non-grouped shape</returns>
        public ShapeRangeWrapper GetNonGroupedActiveShapes()
        {
            // Shapes selected inside a group give null instead of their range.
            try
            {
                using (DocumentWindowWrapper window = ActiveWindow)
                {
                    using (SelectionWrapper selection = window.Selection)
                    {
                        if (null != selection)
                        {
                            if (selection.HasShapeRange() && !selection.HasChildShapeRange)
                            {
                                return selection.ShapeRange;
                            }
                        }
                        return null;
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Returns/Sets whether PowerPoint displays alert messages while a macro is running (for example, the message that appears when you're about to delete a sheet). True if PowerPoint displays alert messages.
        /// </summary>
        public EnumsWrapper.PPTAlertLevel DisplayAlerts
        {
            get { return (EnumsWrapper.PPTAlertLevel)WrappedObject.DisplayAlerts; }
            set { WrappedObject.DisplayAlerts = (Microsoft.Office.Interop.PowerPoint.PpAlertLevel)value; }
        }
        /// <summary>
        /// Name of the Application object.
        /// </summary>
        public string Name
        {
            get { return WrappedObject.Name; }
        }
        /// <summary>
        /// Returns/Sets the state of the main Microsoft PowerPoint window.
        /// </summary>
        public EnumsWrapper.PPTWindowState WindowState
        {
            get { return (EnumsWrapper.PPTWindowState)WrappedObject.WindowState; }
            set { WrappedObject.WindowState = (Microsoft.Office.Interop.PowerPoint.PpWindowState)value; }
        }
        /// <summary>
        /// Returns the collection of slide show windows that are currently open.
        /// </summary>
        public SlideShowWindowsWrapper SlideShowWindows
        {
            get
            {
                return SlideShowWindowsWrapper.CreateWrapper(WrappedObject.SlideShowWindows);
            }
        }
        

        /// <summary>
        /// Returns a reference to the collection of COMAddIn objects represented by the specified Microsoft PowerPoint application.
        /// </summary>
        public COMAddIns COMAddIns
        {
            get { return FENDALIO.PowerPointWrappers.COMAddIns.CreateWrapper(WrappedObject.COMAddIns); }
        }

        /// <summary>
        /// Make active
        /// </summary>
        public void Activate()
        {
            WrappedObject.Activate();
        }

        /// <summary>
        /// Returns the hwnd of the current powerpoint application
        /// </summary>
        public IntPtr Handle
        {
            get { return new IntPtr(WrappedObject.HWND); }
        }

        /// <summary>
        /// Determines whether the powerpoint has been embedded into application.
        /// </summary>
        public bool IsEmbeddedObject
        {
            // Looks for a visible "childClass" window, in turn under the active Word window, the
            // active Excel window and then PowerPoint's own MDI window tree. The first host found
            // decides the result.
            get
            {
                IntPtr hParent = IntPtr.Zero;
                IntPtr hActiveWindow = User32.GetActiveWindow();
                IntPtr hSub = IntPtr.Zero;
                IntPtr hWord = OfficeApplicationWindow.Default.WordHandle;

                // Word and Excel are checked only when they are visible and also the active
                // window; a missing handle at any step leads to false.
                if (hWord != IntPtr.Zero)
                {
                    if ((User32.IsWindowVisible(hWord)) && (hWord == hActiveWindow))
                    {
                        hParent = User32.FindWindowEx(hWord, IntPtr.Zero, "_WwF", null);
                        hParent = User32.FindWindowEx(hParent, IntPtr.Zero, "_WwB", null);
                        hParent = User32.FindWindowEx(hParent, IntPtr.Zero, "_WwG", null);
                        hSub = User32.FindWindowEx(hParent, IntPtr.Zero, "childClass", null);
                        if (hSub != IntPtr.Zero)
                        {
                            return User32.IsWindowVisible(hSub);
                        }
                        else
                        {
                            return false;
                        }
                    }
                }

                hWord = OfficeApplicationWindow.Default.ExcelHandle;
                if (hWord != IntPtr.Zero)
                {
                    if (User32.IsWindowVisible(hWord) && (hWord == hActiveWindow))
                    {
                        hParent = User32.FindWindowEx(hWord, IntPtr.Zero, "XLDESK", null);
                        hParent = User32.FindWindowEx(hParent, IntPtr.Zero, "EXCEL7", null);
                        hSub = User32.FindWindowEx(hParent, IntPtr.Zero, "childClass", null);
                        if (hSub != IntPtr.Zero)
                        {
                            return User32.IsWindowVisible(hSub);
                        }
                        else
                        {
                            return false;
                        }
                    }
                }

                if (this.Handle != System.IntPtr.Zero)
                {
                    hParent = User32.FindWindowEx(this.Handle, IntPtr.Zero, "MDIClient", null);
                    hParent = User32.FindWindowEx(hParent, IntPtr.Zero, "mdiClass", null);
                    hParent = User32.FindWindowEx(hParent, IntPtr.Zero, "paneClassDC", null);
                    hSub = User32.FindWindowEx(hParent, IntPtr.Zero, "childClass", null);
                    if (hSub != IntPtr.Zero)
                    {
                        return User32.IsWindowVisible(hSub);
                    }
                    else
                    {
                        return false;
                    }
                }
                return false;
            }
        }

           /// <summary>
        /// Determines if the wrapper should close the object on dispose
        /// </summary>
        public bool CloseOnDispose { get; set; }
        /// <summary>
        /// Premits to control the shutdown mode
        /// </summary>
        public bool SoftKill { get; set; }

        /// <summary>
        /// Returns the version of Office being used. Read-only String.
        /// </summary>
        public string Version
        {
            // A COM failure is logged and returns an empty string instead of throwing.
            get
            {
                // COM exception could be thrown.   -2147467259 error code could be caught 
                // by the caller and retried.
                try
                {
                    return WrappedObject.Version;
                }
                catch (COMException ex)
                {
                    Logging.Logger.Default.Error("Unable get version: " + ex);
                    return String.Empty;
                }
            }
        }
        /// <summary>
        /// Parsed version number information
        /// </summary>
        public MsoVersion MsoVersion
        {
            // Parsed once and cached until Initialize clears the cache on reuse. If the version
            // read fails, the parse gets an empty string.
            get
            {
                if (!_version.HasValue)
                {
                    _version = MsoVersionHelper.GetMsoVersion(Version);
                }
                return _version.Value;
            }
        }
        /// <summary>
        /// Termination of oject.
        /// </summary>
        public void Quit()
        {
            WrappedObject.Quit();
        }
        /// <summary>
        /// Closes the object.
        /// </summary>
        public void Close()
        {
            Quit();
        }
        /// <summary>
        /// Cancels last changes
        /// </summary>
        public void Undo()
        {
        }
        /// <summary>
        /// Returns or sets the CommandBars collection for the specified Microsoft Office instance.
        /// </summary>
        public FENDALIO.OfficeWrappers.CommandBars CommandBars
        {
            get { return FENDALIO.OfficeWrappers.CommandBars.CreateWrapper(WrappedObject.CommandBars); }
        }

        /// <summary>
        /// True if the file is generated by Protected View.
        /// </summary>
        public bool IsProtectedView
        {
            // Versions up to 12 have no Protected View and return false. A sandboxed host returns
            // true. Otherwise, reading ActiveProtectedViewWindow throws when no such window
            // exists, which gives false.
            get
            {
                if (MsoVersion <= MsoVersion.Version12)
                {
                    return false;
                }

                // Is the application hosting a sandboxed document in Protected View with the
                // Windows Preview Handler turned on
                if (WrappedObject.IsSandboxed)
                {
                    return true;
                }

                // determine if Protected Mode is active and this window is a protected view window
                bool isProtectedView = false;
                try
                {
                    using (ProtectedViewWindowWrapper protectedViewWindow = ProtectedViewWindowWrapper.CreateWrapper(WrappedObject.ActiveProtectedViewWindow))
                    {
                        isProtectedView = true;
                    }
                }
                catch
                {
                    isProtectedView = false;
                }

                return isProtectedView;
            }
        }

        /// <summary>
        /// Used to determine when there is an open window.
        /// </summary>
        public bool IsWindowActive
        {
            // False only when there are no windows or the active window read fails with the "no
            // slide" COM error. Other failures are logged, or ignored for other COM errors, and
            // still give true.
            get
            {
                try
                {
                    using (DocumentWindowsWrapper windows = this.Windows)
                    {
                        if (windows.Count == 0)
                        {
                            return false;
                        }
                    }
                    using(FENDALIO.PowerPointWrappers.DocumentWindowWrapper doc = this.ActiveWindow)
                    {
                        //Acces to doc so if no windows active it releases the resources
                    }

                }
                catch (Exception ex)
                {
                    if (ex is COMException)
                    {
                        if (unchecked((int)0x80048240) == ((COMException)ex).ErrorCode)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        Logging.Logger.Default.Error(ex);
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Quits PowerPoint before releasing the wrapped object, and only when CloseOnDispose is
        /// set. The quit goes through Algorithm.Try so that base disposal still runs.
        /// </summary>
        public override void Dispose()
        {
            if (null != WrappedObject)
            {
                WrappedObject.WindowSelectionChange -= OnSelectionChange;
                WrappedObject.SlideSelectionChanged -= OnSlideSelectionChange;
                WrappedObject.PresentationBeforeSave -= PresentationBeforeSave;
            }
            if (CloseOnDispose && null != WrappedObject)
            {
                Algorithm.Try(new Action(Quit));
            }
            base.Dispose();
        }

        /// <summary>
        /// Marks the start of a custom undo entry in the Undo list. You can use the StartNewUndoEntry method to make it easier for the user to undo larger macros
        /// </summary>
        public void StartNewUndoEntry()
        {
             WrappedObject.StartNewUndoEntry();
        }

    }
}
