using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using FENDALIO.Exceptions;
using FENDALIO.IO;
using FENDALIO.OfficeAutomation;
using FENDALIO.OfficeWrappers;
using FENDALIO.PlatformInvoke;
using Constants = FENDALIO.PlatformInvoke.Constants;
using FENDALIO.PowerPointWrappers;
using FENDALIO.Utilities;
using Helper = FENDALIO.Utilities.Helper;
using MITEZA.Localization;
using MITEZA.Utilities;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace MITEZA.Automators
{
    /// <summary>
    /// Provides the basic infrastructure for automating an Office application through its
    /// COM API.
    /// </summary>
    /// <typeparam name="TApplicationObject">Type of the application object.</typeparam>
    /// <typeparam name="TFileObject">Type of the file object.</typeparam>
    /// <remarks>
    ///   A note about promptForPasswordIfProtected: This flag is currently only used within Excel. It
    ///   affects the opening functionality in that it determines whether we should prompt the user
    ///   for a password to open if the file is password protected.
    /// 
    ///   We cannot get the PowerPoint or Word select behavior (i.e. automatically prompt for the password
    ///   if it's protected) because BOTH PowerPoint and Word fail to prompt because they think it's already
    ///   open.  When you manually use the Open dialog to open, this is because they found the
    ///   file which was actually open in Protected Mode and they threw up an error that
    ///   required the user to dismiss their prompt so they could find/open the real file.
    ///   This is not a behavior we want to expose in the automators however so we've
    ///   opted to always prompt for the password in both products.
    /// 
    /// 1) For PowerPoint (see Presentations.Open in object browser):
    ///     When using WithWindow=[true|false] our file caching code finds the "protected mode"
    ///     window for the file and will NOT attempt to prompt the user to open the file.
    ///     PowerPoint does not know that the file being opened is the same as the protected mode file.
    ///     We cannot tell PowerPoint that the file is in protected mode so the only thing we can do
    ///     is raise an exception and instruct the user to cancel out of their prompt.
    /// 
    /// 2) For Word (see Documents.Open in object browser):
    ///     When using WithWindow=[true|false] the Word object model is aware of the
    ///     protected mode window and in fact, will raise the name already in use
    ///     error rather than let the user open the same file that is already in protected mode.
    /// </remarks>
    public abstract class ComApiOfficeAutomator<TApplicationObject, TFileObject> : IOfficeAutomator
        where TApplicationObject : class, IOfficeApplication
        where TFileObject : class, IFile, IDisposable
    {
        /// <summary>
        /// Set only at the end of the first Dispose, so a second call skips all cleanup even if the
        /// first one threw part way through.
        /// </summary>
        private bool _disposed = false;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="promptForPasswordIfProtected">In Excel only, determines whether we should prompt the user for the password if the file is password protected.</param>
        protected ComApiOfficeAutomator(bool promptForPasswordIfProtected)
        {
            // Stored once here and only read through PromptForPasswordIfProtected; no code shown
            // changes it after construction.
            _promptForPasswordIfProtected = promptForPasswordIfProtected;
        }

        /// <summary>
        /// Abstract method which defines the logic needed for this instance to open the
        /// application object.
        /// </summary>
        /// <param name="fullFileName">Full path to the file to open (or null if no file should be opened)</param>
        /// <returns>The opened application instance.</returns>
        protected abstract TApplicationObject OpenApplicationImpl(string fullFileName);

        /// <summary>
        /// Abstract method which defines the post-processing to be performed after a new
        /// application object has been opened.
        /// </summary>
        /// <param name="applicationOpened">Object representing the opened appliaction instance.</param>
        /// <param name="newApplicationWasCreated">Flag indicating whether a new application object was created or if the object opened was already open.</param>
        protected abstract void OnOpenApplicationFinished(TApplicationObject applicationOpened, bool newApplicationWasCreated);

        /// <summary>
        /// Check to see if the automator is initialized. Automator is said to be initialized if an instance of the
        /// Office application is open.
        /// </summary>
        /// <returns>True/false indicating whether the automator is initialized.</returns>
        public bool IsAutomatorInitialized()
        {
            return IsApplicationOpen();
        }

        /// <summary>
        /// Abstract method which defines the logic needed for the file to be opened
        /// </summary>
        /// <remarks>
        /// Not all automators are required to be tied to the name of a file.  For example,
        /// PowerPoint slide show file automation is tied only to the slide show window.  In those cases
        /// the GetOrOpenFile should NOT be used.
        /// </remarks>
        /// <param name="fullFileName">Full filename of the file to automate.</param>
        /// <returns>Common file object wrapper for the file opened.</returns>
        protected abstract TFileObject OpenFileImpl(string fullFileName);

        /// <summary>
        /// Abstract method which defines the post-processing to be performed after a file object has been
        /// opened.
        /// </summary>
        /// <param name="fileOpened">Object representing the file opened.</param>
        /// <param name="fileAlreadyOpen">True/false flag indicating whether the file was already open before the Open operation was attempted.</param>
        protected abstract void OnOpenFileFinished(TFileObject fileOpened, bool fileAlreadyOpen);

        /// <summary>
        /// Abstract method which defines the logic needed for adding a new Office document.
        /// </summary>
        /// <returns>Common file object wrapper for the file added.</returns>
        protected abstract TFileObject AddNewFileImpl();


        /// <summary>
        /// Cached application objects.  These are keyed by Hwnds because this is what the
        /// Win32 API returns.  
        /// </summary>
        protected Dictionary<IntPtr, TApplicationObject> _cachedApplicationObjects = new Dictionary<IntPtr, TApplicationObject>();


        /// <summary>
        /// Cached file objects.  These are keyed by full filename which is what office expects.
        /// </summary>
        private Dictionary<string, TFileObject> _cachedFileObjects = new Dictionary<string, TFileObject>();

        /// <summary>
        /// A flag which, when we are opening files, determines whether we should prompt the
        /// user for a password if the file is password protected.
        /// </summary>
        /// <remarks>
        /// Note that currently, this flag is only used when opening Excel files.
        /// </remarks>
        protected bool PromptForPasswordIfProtected
        {
            get { return _promptForPasswordIfProtected; }
        }
        private bool _promptForPasswordIfProtected;

        /// <summary>
        /// Is the application currently open?
        /// </summary>
        /// <returns>True/false indicating whether the automator has an instance of the Office application open.</returns>
        public bool IsApplicationOpen()
        {
            // Being initialized means only that at least one application sits in the cache;
            // nothing here checks whether that process is still alive.
            return this._cachedApplicationObjects.Count > 0;
        }

        /// <summary>The number of seconds to wait to see if the winword.exe/powerpnt.exe process exits on its own.</summary>
        private const int SECONDS_TO_WAIT_FOR_OFFICE_PROCESS_TO_TERMINATE = 5;

        /// <summary>
        /// Gets the open application.  If no open application exists then a new one is created.
        /// </summary>
        /// <param name="fullFileName">Full path to a file to open</param>
        /// <returns>Object representing the open application instance.</returns>
        public TApplicationObject GetOrOpenApplication(string fullFileName = null)
        {
            // When an application is already cached, fullFileName is ignored and no file is opened
            // by this call.
            if (!IsApplicationOpen())
            {
                //
                // Open a new application object.
                //
                TApplicationObject app = OpenApplicationImpl(fullFileName);

                // A false result means OpenApplicationImpl returned an application whose handle is
                // already cached, which cannot happen on this path while the cache is empty.
                if (!TryAddApplicationToCache(app))
                {
                    throw new InvalidOperationException(ResourceStrings.Automators_ApplicationAlreadyOpen);
                }
            }

            //
            // Application objects are keyed in the cache by Hwnd.  We just grab the first
            // app object entry since almost all scenarios dictate a single instance of the app in Excel/Word/etc.
            //
            TApplicationObject appObjectWeWant = _cachedApplicationObjects.First().Value;

            // With several cached applications the choice depends on dictionary enumeration order,
            // so callers needing a specific instance must not rely on this method.
            return appObjectWeWant;
        }

        /// <summary>
        /// Attempts to add an application object to the internal application cache.
        /// </summary>
        /// <param name="applicationToAdd">Application object to add</param>
        /// <returns>True if the application was added to the cache.  False if it was NOT added because the application process already exists in the cache.</returns>
        protected bool TryAddApplicationToCache(TApplicationObject applicationToAdd)
        {
            IntPtr hWnd;

            try
            {
                // The handle is the cache key, so it has to be read before anything is added; a
                // sandboxed (protected view) PowerPoint throws here.
                hWnd = applicationToAdd.Handle;
            }
            catch (COMException ex)
            {
                // PowerPoint in protected mode can give a COM exception with this message on the Handle property.
                // Word in protected mode gives it when .Quit() is called on it.
                if (ex.Message.IndexOf("This operation cannot be performed when PowerPoint is sandboxed.") != -1)
                {
                    // Reading the caption only works for an ApplicationWrapper; for other
                    // application types the message gets an empty caption.
                    string captionOnProtectedModeAppWindow = GetActiveWindowCaption(applicationToAdd);

                    throw new PowerPointPresentationInProtectedModeException(
                        string.Format(ResourceStrings.Office_Readiness_Error_Protected_View, captionOnProtectedModeAppWindow), ex);
                }

                // Every other COM failure, including a protected Word instance, propagates
                // unchanged.
                throw;
            }


            //
            // Look to see if the application is already open in our cache.
            //
            if (this._cachedApplicationObjects.ContainsKey(hWnd))
            {
                //
                // We're not supposed to have the same application open.
                //
                return false;
            }

            // Keyed by window handle, so two wrappers around the same application window can never
            // both be cached.
            this._cachedApplicationObjects.Add(hWnd, applicationToAdd);

            return true;
        }

        /// <summary>
        /// Determine if the file is open.
        /// </summary>
        /// <param name="fullFileName">Full path to the file to check</param>
        /// <returns>True if the file is open else returns false</returns>
        public virtual bool IsFileOpen(string fullFileName)
        {
            //
            // If we already have this file open in our cache then return true
            //
            if (IsFileAutomated(fullFileName))
            {
                // The cache check comes first because it needs no COM call; the fallback below
                // asks Office itself.
                return true;
            }

            //
            // NOTE: For Excel, this only checks single instance of excel workbook names (e.g. we don't
            // check for full names because of the scenario listed below) 
            // This is true of the other Office Automators as well
            // 
            // If we don't currently have the file opened (i.e. it might be open)
            // then ask the office app to see if the file is currently open
            // 
            return OfficeAutomator.IsFileOpen(UncPathHelper.GetFileNameForCacheKey(fullFileName));
        }

        /// <summary>
        /// Checks to see if the automator has the file open for automation.
        /// </summary>
        /// <param name="fullFileName">Full path to the file to check</param>
        /// <returns>True if the file is open else returns false</returns>
        /// <remarks>
        /// This exists so that code like the checking on startup can be made aware number of files the automator is actually automating
        /// rather than what the application has open.  For Excel, this does not check for same files with different full names.
        /// IE. Open a file using a mapped drive path and then if someone opens the file using C:\dir\file.xlsx
        /// and then wait for the check process to happen, the Automator will automate the same file twice.  
        /// </remarks>
        public virtual bool IsFileAutomated(string fullFileName)
        {
            //
            // If we already have this file open in our cache then return true
            //
            if (_cachedFileObjects.ContainsKey(UncPathHelper.GetFileNameForCacheKey(fullFileName)))
            {
                // The lookup goes through the same key normalisation as GetOrOpenFile, so
                // differently spelled paths map to one entry only where GetFileNameForCacheKey
                // makes them equal.
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the open file.  If the file is not already open then it is opened within
        /// the application object.  The application object is intialized by the automator
        /// if it's not currently initialized.
        /// </summary>
        /// <param name="fullFileName">Full path to the file to open.</param>
        /// <param name="wasFileAlreadyOpen">Will be returned as true if the file was found to be already opened before we got to it.  Will be false if we had to open it ourselves.</param>
        /// <param name="bypassPathValidation">If set to true the file check will be bypassed.  This can be useful if the file does not exist locally.  For example a web url file.</param>
        /// <returns>The open file wrapper.</returns>
        public virtual TFileObject GetOrOpenFile(string fullFileName, out bool wasFileAlreadyOpen, bool bypassPathValidation)
        {
            TFileObject fileObject;

            //
            // Try to find the file in our cache
            //
            string cacheKey = UncPathHelper.GetFileNameForCacheKey(fullFileName);
            // Starts as true and is reset below only on a cache miss, so a cache hit reports that
            // the file was already open.
            wasFileAlreadyOpen = true;

            if (!_cachedFileObjects.TryGetValue(cacheKey, out fileObject))
            {
                wasFileAlreadyOpen = false;

                // A cloud path cannot be checked with File.Exists, so validation is always skipped
                // for it, whatever the caller passed.
                if(CloudFileHelper.IsCloudPath(fullFileName))
                {
                    bypassPathValidation = true;
                }


                //
                // If we couldn't find the file then make sure it exists on the file system.
                //
                if (bypassPathValidation || File.Exists(fullFileName))
                {
                    //
                    // Open a file object
                    //
                    fileObject = OpenFileImpl(fullFileName);

                    // INTENTIONAL: This check was added because if a user copies and pastes slides from 2 different presentations then when we
                    // Open the file (ie re-import previously created PPTX file) we will try to add presentationKey again
                    if (!this._cachedFileObjects.ContainsKey(cacheKey))
                    {
                        //
                        // Cache the file object
                        //
                        this._cachedFileObjects.Add(cacheKey, fileObject);
                    }
                }
                else
                {
                    // Thrown only on a cache miss; a cached entry is returned even if the file has
                    // since been deleted from disk.
                    throw new FileNotFoundException(string.Format(ResourceStrings.Automators_SourceFileNotFound, fullFileName));
                }
            }

            return fileObject;
        }

        /// <summary>
        /// Gets the open file.  If the file is not already open then it is opened within
        /// the application object.  The application object is intialized by the automator
        /// if it's not currently initialized.  See alternate version of this method that
        /// takes an out param indicating that the file was already open.
        /// </summary>
        /// <param name="fullFileName">Full path to the file to open.</param>
        /// <param name="bypassPathValidation">If set to true the file check will be bypassed.  This can be useful if the file does not exist locally.  For example a web url file.</param>
        /// <returns>The open file wrapper.</returns>
        public virtual TFileObject GetOrOpenFile(string fullFileName, bool bypassPathValidation = false)
        {
            bool wasFileAlreadyOpen;
            // The open state is thrown away; use the overload with the out parameter when the
            // caller needs it.
            return GetOrOpenFile(fullFileName, out wasFileAlreadyOpen, bypassPathValidation);
        }

        /// <summary>
        /// Removes the file from the cache because Dispose was called.
        /// </summary>
        /// <param name="fullFileName">Full path to the file.</param>
        public void RemoveCachedFileObjectEx(string fullFileName)
        {
            // Unlike RemoveCachedFileObject, this removes the entry and also disposes the wrapper.
            TFileObject fileObject = null;

            if (this._cachedFileObjects.TryGetValue(UncPathHelper.GetFileNameForCacheKey(fullFileName), out fileObject))
            {
                //
                // Remove the file from the cache.
                //
                this._cachedFileObjects.Remove(UncPathHelper.GetFileNameForCacheKey(fullFileName));

                //
                // Force the file to be disposed.
                //
                fileObject.Dispose();
            }
        }

        /// <summary>
        /// Called by FileWrapper objects that need to be removed from the cache because they were closed externally
        /// (e.g. a Pptx file was closed but the Ppt file holds the Application object).
        /// </summary>
        public void RemoveCachedFileObject(string fullFileName)
        {
            // Removes the entry without disposing it, because the caller is the wrapper itself and
            // it is already closed; calling the Ex variant here would dispose it a second time.
            if (this._cachedFileObjects.ContainsKey(UncPathHelper.GetFileNameForCacheKey(fullFileName)))
            {
                this._cachedFileObjects.Remove(UncPathHelper.GetFileNameForCacheKey(fullFileName));
            }
        }

        /// <summary>
        /// Adds a new file using the application object.
        /// </summary>
        /// <returns>The added file object.</returns>
        public TFileObject AddNewFile()
        {
            TFileObject fileObject = AddNewFileImpl();

            // The key comes from the FullName that Office gives the new document, typically an
            // unsaved name with no directory.
            string cacheKey = UncPathHelper.GetFileNameForCacheKey(fileObject.FullName);
            
            // Add throws if that key is already cached, unlike GetOrOpenFile, which skips
            // duplicates.
            this._cachedFileObjects.Add(cacheKey, fileObject);
            return fileObject;
        }

        /// <summary>
        /// Safely disposes the resources held by the automator.  This includes closing
        /// all tracked files and the application object.
        /// </summary>
        public virtual void Dispose()
        {
            // All files are disposed before the applications, because a file wrapper may still
            // need its application open while it closes.
            if (!_disposed)
            {
                //
                // Dispose all file objects.
                //
                foreach (TFileObject fileObject in this._cachedFileObjects.Values)
                {
                    fileObject.Dispose();
                }
                this._cachedFileObjects.Clear();


                //
                // Close the app object (but only if this instance is responsible for it per APP.CloseOnDispose)
                // 
                // Note that if the APP object was the result of GetObject (i.e. automator attach scenarios) we do NOT close the app
                // per standard Office COM hosting practices.  In those cases the creator of the App object was the user
                // who created it.
                // 
                // In cases where there are extra hanging Office instance processes after close (TFS ID 29311) then we need to kill the process
                //
                foreach (TApplicationObject appObject in this._cachedApplicationObjects.Values)
                {
                    //
                    // Get a reference to the Hwnd before it goes away b/c we use that to find the process that hung.
                    //
                    IntPtr hWnd = appObject.Handle;
                    // Handle and CloseOnDispose are read before Dispose, because the wrapper may
                    // not answer either one afterwards.
                    bool closeOnDispose = appObject.CloseOnDispose;

                    appObject.Dispose();

                    // Attached applications (CloseOnDispose false) are never waited on or killed,
                    // and neither is one with a zero handle.
                    if (closeOnDispose && hWnd != IntPtr.Zero)
                    {
                        ForceExcelToCloseIfRequired(hWnd, appObject);
                    }
                }
                // Clearing the cache makes IsApplicationOpen false, so a later
                // GetOrOpenApplication would create a new instance.
                this._cachedApplicationObjects.Clear();


                //
                // Toggle dispose flag so we will never try to dispose again.
                // 
                // Non-Zero errors codes can occur if the APP is closed
                // external to our code so we always just want to not do it again
                // when we're called dispose the 2nd time.
                // 
                _disposed = true;
            }
        }

        /// <summary>
        /// This method's job is to guarantee that the winword.exe/powerpnt.exe process gets cleaned
        /// up once the automator says its done with it.  It does this by assuming that the Office 
        /// application will terminate (e.g. exit quietly) when it's told to Quit. 
        /// 
        /// Given that assumption, this method will wait some short amount of time to see if it really
        /// does exit.  If not, the process is forced to exit by killing the process.
        /// 
        /// COM+ Host will call Dispose on singletons at process termination so this code will help
        /// us avoid having winword.exe processes hanging around when we call Quit on the
        /// automation objects.
        /// </summary>
        /// <param name="hWnd">Main window handle for the Office Application object.</param>
        /// <param name="appObj">The application object being closed</param>
        private void ForceExcelToCloseIfRequired(IntPtr hWnd, IOfficeApplication appObj)
        {
            // Releases COM wrappers that no longer have references so the Office process can
            // actually exit before we start the wait below.
            ForceGarbageCollectionAndFinalization(2);

            // 
            // Get the process from its Hwnd property.
            //
            int pid = User32.GetWindowProcessId(hWnd);
            // A pid of 0 or less means the window is gone and the process cannot be found, so
            // there is nothing to wait on or kill.
            if (pid > 0)
            {
                // GetProcessById throws if the process exits between the pid lookup and this call;
                // nothing here catches that.
                Process proc = Process.GetProcessById(pid);

                // The wait is 5 seconds (5 * 1000 ms) and applies once more after WM_CLOSE, so the
                // worst case before a kill is about 10 seconds.
                if (!proc.WaitForExit(SECONDS_TO_WAIT_FOR_OFFICE_PROCESS_TO_TERMINATE * 1000))
                {
                    if (appObj.SoftKill)
                    {
                        //
                        // Cause the application object to close gracefully.
                        // (Seems that calling Quit doesn't always work for Excel in PME)
                        //
                        User32.PostMessage(hWnd, (uint)WindowMessages.Close, IntPtr.Zero, IntPtr.Zero);

                        if (!proc.WaitForExit(SECONDS_TO_WAIT_FOR_OFFICE_PROCESS_TO_TERMINATE * 1000))
                        {
                            // Kill only if the process is still running after the close message.
                            SafeKill(proc);
                        }
                    }
                    else
                    {
                        SafeKill(proc);
                    }
                }
            }
        }

        /// <summary>
        /// Any exception from Kill is swallowed, for example when the process has already exited or
        /// access is denied.
        /// </summary>
        private void SafeKill(Process proc)
        {
            try
            {
                // CANNOT USE WAIT HERE BECAUSE KILL RETURNS BEFORE THE PROC HAS BEEN KILLED
                proc.Kill();
            }
            catch
            {
                // The Kill method will fail if the process can't be terminated for whatever reason
                // so wrap it to suppress the exception.  We don't really care about the errors that might
                // occur from this call to Kill because we're just TRYING to make sure the process goes away.
                // We've already tried to exit normally anyway.
            }
        }

        /// <summary>
        /// In order to guarantee that Office processes are clean up we want to
        /// explicitly collect and finalize.  This method will do that N times.
        /// </summary>
        /// <param name="rounds">The number of rounds of GC and Finalization to do.</param>
        /// <remarks>
        /// <para>
        /// Calling GC.CollectGarbage prior to any .Quit() office method call and we will see office processes
        /// all shutdown properly.
        /// </para>
        /// <para>
        /// This method is wrapped in a static method so it can be called by other code.
        /// </para>
        /// </remarks>
        public static void ForceGarbageCollectionAndFinalization(int rounds)
        {
            // Finalizers can release further COM references, so a second round frees objects that
            // only became unreachable in the first one.
            for (int i = 0; i < rounds; i++)
            {
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }

        /// <summary>
        /// Gets the caption of the current active window for the app.
        /// </summary>
        /// <returns>The caption, or an empty string if the app is not a PowerPoint application.</returns>
        protected string GetActiveWindowCaption(TApplicationObject app)
        {
            string captionWeWant = String.Empty;

            var pptApp = app as ApplicationWrapper;
            // Only PowerPoint wrappers expose ActiveWindow; for every other type the caption stays
            // empty.
            if (pptApp != null)
            {
                using (var activeWindow = pptApp.ActiveWindow)
                {
                    captionWeWant = activeWindow.Caption;
                }
            }


            return captionWeWant;
        }
    }

    public partial class OpenPptApplicationCache
    {
        // Delegate used to process window enumeration callbacks
        public delegate bool WindowEnumProc(IntPtr hwnd, ref IntPtr lParam);

        // Windows API P/Invokes used to get information necessary for COM hosting.
        [DllImport("user32.dll", EntryPoint = "EnumWindows")]
        private static extern bool EnumWindows(WindowEnumProc func, int lParam);

        /// <summary>
        /// The ref lParam is passed through to each callback; BuildOpenApplicationCache uses it to
        /// carry the parent frame handle.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "EnumChildWindows")]
        public static extern bool EnumChildWindows(IntPtr hwnd, WindowEnumProc func, ref IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "GetClassName", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern int GetClassName(IntPtr hWnd, System.Text.StringBuilder lpClassName, int nMaxCount);

        [DllImport("user32.dll", EntryPoint = "IsWindowEnabled")]
        private static extern bool IsWindowEnabled(IntPtr hWnd);

        [DllImport("user32.dll", EntryPoint = "GetWindowTextLength")]
        private static extern int GetWindowTextLength(IntPtr hwnd);

        [DllImport("user32.dll", EntryPoint = "GetWindowText")]
        private static extern int GetWindowText(IntPtr hwnd, System.Text.StringBuilder buffer, int bufferLen);

        [DllImport("Oleacc.dll", EntryPoint = "AccessibleObjectFromWindow")]
        public static extern int AccessibleObjectFromWindow(IntPtr hwnd, uint dwObjectID, byte[] riid, out IDispatch ptr);

        [DllImport("user32.dll", EntryPoint = "GetWindowThreadProcessId", SetLastError = true)]
        public static extern int GetWindowThreadProcessId(IntPtr handle, out int processId);

        [DllImport("user32.dll", EntryPoint = "GetAncestor", ExactSpelling = true)]
        private static extern IntPtr GetAncestor(IntPtr hwnd, Constants.GetAncestorFlags flags);

        /// <summary>Gets the text of a window.</summary>
        public static string GetWindowText(IntPtr hwnd)
        {
            // One extra character leaves room for the terminating null; without it the last
            // character of the title would be cut off.
            int length = GetWindowTextLength(hwnd) + 1;
            System.Text.StringBuilder buffer = new System.Text.StringBuilder(length);
            GetWindowText(hwnd, buffer, length);
            return buffer.ToString();
        }

        /// <summary>Gets the class name of a window.</summary>
        public static string GetClassName(IntPtr hwnd)
        {
            // The buffer holds up to 256 characters; longer class names come back cut short, which
            // never matters for the PowerPoint class names compared against.
            System.Text.StringBuilder className = new System.Text.StringBuilder(256);
            GetClassName(hwnd, className, 256);
            return className.ToString();
        }
       
        /// <summary>
        /// OBJID_NATIVEOM asks AccessibleObjectFromWindow for the window's own object model instead
        /// of its accessibility object.
        /// </summary>
        const uint OBJID_NATIVEOM = 0xFFFFFFF0;

        // The interface id of IDispatch.
        readonly Guid IID_IDispatch = new Guid("{00020400-0000-0000-C000-000000000046}");

        /// <summary>For all PowerPoint Main Window Frames, return the class name used for that frame.</summary>
        private static readonly Dictionary<string, string> _PptMainWindowClasses =
            new Dictionary<string, string>()
            {
                { "PP12FrameClass", "Ppt" }, // PowerPoint 2007: Frame around the presentation view containing all other windows, not encompassing Normal view panes and other panes.
                { "PPTFrameClass", "Ppt" }    // PowerPoint 2010+
            };

        // Hashtable of currently open applications, keyed by a reference to its processID,
        // valued by an Application COM object.
        private Dictionary<int, Microsoft.Office.Interop.PowerPoint.Application> _openApplications = new Dictionary<int, Microsoft.Office.Interop.PowerPoint.Application>();

        // Obtain the every ancestor (root window) PPT window for the protected-mode windows so we can
        // find their child windows and exclude them.
        private List<IntPtr> _protectedViewModeWindows = new List<IntPtr>();

        /// <summary>
        /// Number of callers that have built the cache and not yet released it.
        /// </summary>
        private static int _referenceCount = 0;

        /// <summary>
        /// Also works as the "built" flag: it is non-null exactly while the cache holds at least
        /// one reference.
        /// </summary>
        private FENDALIO.ComWrappers.ComObjectLifetimeManager _lifetimeManager;

        /// <summary>
        /// The single instance of OpenPptApplications cache we use.
        /// </summary>
        private static readonly OpenPptApplicationCache _instance = new OpenPptApplicationCache();
        /// <summary>
        /// The cache is process-wide and has no locking, so BuildCache and ReleaseCache are meant
        /// to be called from one thread at a time.
        /// </summary>
        public static OpenPptApplicationCache Instance { get { return _instance; } }

        /// <summary>
        /// Private constructor of the singleton; use <see cref="Instance"/>.
        /// </summary>
        private OpenPptApplicationCache()
        {
        }

        /// <summary>
        /// Force the cache to build itself.
        /// If this is called twice, we simply increase a reference count against it.
        /// </summary>
        public void BuildCache()
        {
            // Only the first caller pays for the window scan; later callers reuse what it found,
            // even if PowerPoint instances started or closed in between.
            if (_lifetimeManager == null)
            {
                _lifetimeManager = new FENDALIO.ComWrappers.ComObjectLifetimeManager();
                BuildOpenApplicationCache();
            }
            _referenceCount++;
        }

        /// <summary>
        /// Force the cache to release its memory once the last reference is released.
        /// </summary>
        public void ReleaseCache()
        {
            if (_lifetimeManager != null)
            {
                _referenceCount--;
                // Clamped at zero so an extra release cannot leave a negative count that would
                // need an extra build to balance.
                if (_referenceCount <= 0)
                {
                    _referenceCount = 0;
                    // The dictionary is cleared before the lifetime manager releases the
                    // Application objects it holds, so no entry is left pointing at a released
                    // object.
                    _openApplications.Clear();

                    // Dispose of the PowerPoint.Application object references we built.
                    _lifetimeManager.Dispose();
                    _lifetimeManager = null;
                }
            }
        }

        /// <summary>
        /// Returns whether any open PowerPoint application was found when the cache was built.
        /// </summary>
        public bool IsAnyOpenApplications()
        {
            // Reflects only what the last build found; it is not refreshed until the cache is
            // released and built again.
            return _openApplications.Count > 0;
        }

        /// <summary>
        /// True between the first BuildCache and the last matching ReleaseCache.
        /// </summary>
        public bool Initialized
        {
            get
            {
                return _lifetimeManager != null;
            }
        }

        /// <summary>
        /// Checks whether the file is open in one of the cached PowerPoint applications.
        /// </summary>
        /// <param name="fullFileName">Full path to the file to check.</param>
        /// <returns>True if the file is open.</returns>
        public bool IsFileOpen(string fullFileName)
        {

            // Callers must call BuildCache first; without it there are no Application objects to
            // search.
            if (_lifetimeManager == null)
            {
                throw new NotInitializedException(ResourceStrings.Automators_PptObjectAccessReleaseCatchError);
            }


            // Assume its not the one we're looking for.
            bool isFileFound = false;

            //
            // Presentation objects require their Application object to access them, so we need
            // those objects in order to successfully search the previously opened presentations
            // for the one we're interested in.
            //
            string fileNameWithoutPath = Path.GetFileName(fullFileName);
            // Each application is searched in its own try block, so one instance that is busy or
            // gone does not stop the search of the others.
            foreach (Microsoft.Office.Interop.PowerPoint.Application openApp in _openApplications.Values)
            {
                try
                {
                    using (var lifetimeMgr = new FENDALIO.ComWrappers.ComObjectLifetimeManager())
                    {
                        var openPpts = openApp.Presentations;
                        // Every COM object read here goes into the local manager, so all of them
                        // are released when the using block ends.
                        lifetimeMgr.Add(openPpts);
                        
                        //
                        // Presentations collection provides a `Name` indexer that returns the presentation
                        // with the given file name.
                        //
                        var openPptFile = openPpts[fileNameWithoutPath];
                        lifetimeMgr.Add(openPptFile);
                        if (openPptFile != null)
                        {
                            // Case with the exact path we're looking
                            string fullFileNameOpen = openPptFile.FullName;
                            // Compared without regard to case, because Windows paths are
                            // case-insensitive.
                            if (string.Compare(fullFileName, fullFileNameOpen, ignoreCase: true) == 0)
                            {
                                isFileFound = true;
                                break;
                            }

                            // Try again using mapped path
                            string fullFileNameOpenFromMapped = UncPathHelper.ExpandMappedSharePath(fullFileNameOpen);
                            // If Office reports the file by a mapped drive path, it is expanded
                            // before the second comparison against fullFileName.
                            if (string.Compare(fullFileName, fullFileNameOpenFromMapped, ignoreCase: true) == 0)
                            {
                                isFileFound = true;
                                break;
                            }
                        }
                    }
                }
                catch (Exception) { }
            }

            return isFileFound;
        }

        /// <summary>
        /// Returns a Presentation that is not released here, so the caller owns it and must release
        /// it; returns null if no instance has the file.
        /// </summary>
        public Microsoft.Office.Interop.PowerPoint.Presentation GetPresentationRCW(string fullFileName)
        {
            if (_lifetimeManager == null)
            {
                throw new NotInitializedException(ResourceStrings.Automators_PptObjectAccessReleaseCatchError);
            }

            // All other references are released before returning,
            // so we own a local reference to the presentation file and
            // surface that to our caller.
            Microsoft.Office.Interop.PowerPoint.Presentation presFileFound = null;

            //
            // Presentation objects require their Application object to access them, so we need
            // those app objects in order to successfully search the previously opened presentations
            // for the one we're interested in.
            //
            string fileNameWithoutPath = Path.GetFileName(fullFileName);
            foreach (Microsoft.Office.Interop.PowerPoint.Application openApp in _openApplications.Values)
            {
                try
                {
                    using (var lifetimeMgr = new FENDALIO.ComWrappers.ComObjectLifetimeManager())
                    {
                        // Once a match is found it must never go into lifetimeMgr, or the caller
                        // would get an RCW that has already been released.
                        bool foundFile = false;

                        // In Office16 it doesn't switch to "real" mode unless you explicitly ask for it not to be in protected view 
                        //      see https://support.microsoft.com/en-us/kb/2815033                        
                        var protectedViewWindows = openApp.ProtectedViewWindows;
                        lifetimeMgr.Add(protectedViewWindows);
                        // Protected view windows are searched first because a file opened there is
                        // the active file but does not appear in Presentations.
                        if (protectedViewWindows != null && protectedViewWindows.Count > 0)
                        {
                            // If you open a file via the UI (or via PowerPoint.Application.Presentations.Open() directly)
                            //  then your file becomes the active file but is NOT officially opened yet (you are in protected mode).
                            //  So check the active protected view window first.
                            PowerPoint.ProtectedViewWindow activeProtectedViewWindow = null;
                            bool fetchedActiveProtectedViewWindow = false;
                            try
                            {
                                activeProtectedViewWindow = openApp.ActiveProtectedViewWindow;
                                // ActiveProtectedViewWindow throws when none is active, so success
                                // is tracked separately instead of testing for null.
                                fetchedActiveProtectedViewWindow = true;// didn't throw
                            }
                            catch (COMException)
                            {
                                // There may be no active protected view window.
                                fetchedActiveProtectedViewWindow = false;
                            }

                            if (fetchedActiveProtectedViewWindow)
                            {
                                var presFile = activeProtectedViewWindow.Presentation;
                                string fullFileNameOpen = presFile.FullName;
                                if (MatchPresentationFileNames(fullFileNameOpen, fullFileName))
                                {
                                    presFileFound = presFile; // INTENTIONAL: Don't release this RCW b/c its our return value.
                                    foundFile = true;
                                    // This break leaves the foreach over applications, not just
                                    // the current branch; the using block still releases
                                    // everything else.
                                    break;
                                }
                                else
                                {
                                    if (!foundFile)
                                    {
                                        lifetimeMgr.Add(presFile); // Not our return value, so release it.
                                    }
                                }
                            }

                            // Search protected view windows
                            for (int p = 1; p <= protectedViewWindows.Count; p++)
                            {
                                // Collection indexing here is 1-based, so p runs from 1 to Count.
                                var protectedView = (PowerPoint.ProtectedViewWindow)protectedViewWindows._Index(p);
                                lifetimeMgr.Add(protectedView);

                                var presFile = protectedView.Presentation;
                                string fullFileNameOpen = presFile.FullName;
                                if (MatchPresentationFileNames(fullFileNameOpen, fullFileName))
                                {
                                    presFileFound = presFile; // INTENTIONAL: Don't release this RCW b/c its our return value.
                                    foundFile = true;
                                    break;
                                }
                                else
                                {
                                    if (!foundFile)
                                    {
                                        lifetimeMgr.Add(presFile); // Not our return value, so release it.
                                    }
                                }
                            }
                        }

                        var openPpts = openApp.Presentations;
                        lifetimeMgr.Add(openPpts);

                        Microsoft.Office.Interop.PowerPoint.Presentation activePpt = null;
                        try
                        {
                            // ActivePresentation throws instead of returning null when no
                            // presentation is active.
                            activePpt = openApp.ActivePresentation;
                        }
                        catch (COMException) // case where there is no active presentation.
                        {
                        }

                        if (activePpt != null)
                        {
                            // Case with the exact path we're looking
                            string fullFileNameOpen = activePpt.FullName;
                            if (MatchPresentationFileNames(fullFileNameOpen, fullFileName))
                            {
                                presFileFound = activePpt; // INTENTIONAL: Don't let go of this RCW b/c its our return value.
                                foundFile = true;
                                break;
                            }
                            else
                            {
                                if (!foundFile)
                                {
                                    lifetimeMgr.Add(activePpt);
                                }
                            }
                        }


                        if (!foundFile)
                        {
                            //
                            // Presentations collection provides a `Name` indexer that returns the presentation
                            // with the given file name.
                            //
                            var openPptFile = openPpts[fileNameWithoutPath];
                            if (openPptFile != null)
                            {
                                // Case with the exact path we're looking
                                string fullFileNameOpen = openPptFile.FullName;
                                if (MatchPresentationFileNames(fullFileNameOpen, fullFileName))
                                {
                                    presFileFound = openPptFile; // INTENTIONAL: Don't let go of this RCW b/c its our return value.
                                    foundFile = true;
                                    break;
                                }
                                else
                                {
                                    if (!foundFile)
                                    {
                                        lifetimeMgr.Add(openPptFile); // Not our return value, so release it.
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception) { }
            }

            return presFileFound;
        }

        /// <summary>
        /// The mapped-path expansion runs only when the direct comparison fails, and only
        /// presentationFullName is expanded, never fullFileName.
        /// </summary>
        private bool MatchPresentationFileNames(string presentationFullName, string fullFileName)
        {
            bool isFullNameMatch = false;
            if (string.Compare(presentationFullName, fullFileName, ignoreCase: true) == 0)
            {
                isFullNameMatch = true;
            }
            // Try again using mapped path
            if (!isFullNameMatch)
            {
                string fullFileNameOpenFromMapped = UncPathHelper.ExpandMappedSharePath(presentationFullName);
                if (string.Compare(fullFileNameOpenFromMapped, fullFileName, ignoreCase: true) == 0)
                {
                    isFullNameMatch = true;
                }
            }

            return isFullNameMatch;
        }

        private bool TryToGetActiveObjectFromROT(out Microsoft.Office.Interop.PowerPoint.Application app)
        {
            bool success = false;

            // We INTENTIONALLY ignore the InvalidCastException that might occur because we want all failures to
            // cause us to build the cache ourselves.
            try
            {
                // NOTA BENE: ALWAYS must access the GetActiveObject for Office apps via the Marshal class!
                app = (Microsoft.Office.Interop.PowerPoint.Application)Marshal.GetActiveObject("PowerPoint.Application"); ;
                success = true;
            }

            // IMPORTANT - DO NOT ADD ExecutionEngineException to this list!
            //      See "ExecutionEngineException - Don't Catch These" @ https://msdn.microsoft.com/en-us/library/471edd7e.aspx?f=255&MSPPError=-2147217396
            //      Until there is a known cause and way to handle this exception, we need to assume it is non-recoverable
            
            // COMException thrown when GetActiveObject was not found in the Running Object Table (i.e. ROT).
            // TargetInvocationException occurs when GetActiveObject throws an exception including when an App in ROT used to be active
            // but has lost its "Active" status or had focus shifted from it somehow; more specifically PowerPoint.Application throws the COM E_NO_INTERFACE error.
            catch (Exception exception)
            {
                // Every other exception type is thrown again to the caller, so BuildCache fails
                // for it instead of falling back to the window scan.
                if (exception is COMException || exception is System.Reflection.TargetInvocationException)
                {
                    app = null;
                    return false;
                }
                else
                    throw;
            }

            return success;
        }

        /// <summary>
        /// Constructs the mapping between PowerPoint applications and the Presentations files they contain.
        /// </summary>
        private void BuildOpenApplicationCache()
        {
            // The exclusion list is rebuilt on every build, so windows from an earlier build never
            // hide new frames.
            _protectedViewModeWindows.Clear();

            // First check the Rot for the active one.  When running
            // multiple instances of PowerPoint simultaneously, one instance may be exposed as Active in the ROT.
            Microsoft.Office.Interop.PowerPoint.Application app = null;
            if (TryToGetActiveObjectFromROT(out app))
            {
                _lifetimeManager.Add(app);

                // In protected mode, the protected view windows are not children of the PPT App's window's proper hierarchy
                // Identify and skip past them in the enumeration below, of stray windows, based on them having the
                // PPT Application's HWND as their parent.
                Microsoft.Office.Interop.PowerPoint.ProtectedViewWindows protectedWindows = null;
                // Office 2007 has no protected view windows
                if (FENDALIO.SystemConfiguration.MsoVersionHelper.GetMsoVersion(app.Version) != FENDALIO.SystemConfiguration.MsoVersion.Office12)
                {
                    protectedWindows = app.ProtectedViewWindows;
                }
                if (protectedWindows != null)
                {
                    _lifetimeManager.Add(protectedWindows);

                    if (protectedWindows.Count > 0)
                    {
                        //
                        // Get the top-most window of each Protected Mode window so we can exclude it from view state computation.
                        // IOW, we want to treat protected mode windows as "Detached" windows to better discern
                        //  what files PowerPoint thinks of as truly open at any given time.
                        //
                        for (int w = 1; w <= protectedWindows.Count; w++)
                        {
                            var protectedMode = (Microsoft.Office.Interop.PowerPoint.ProtectedViewWindow)protectedWindows._Index(w);
                            _lifetimeManager.Add(protectedMode);

                            // Keep its root (i.e. topmost) window handle to compare with.
                            // If, instead, we use its Application.HWND, we're going to pair a
                            //  window that's normal with that of a child of the protected window.
                            //
                            IntPtr protecteWindowRoot = GetAncestor(new IntPtr(protectedMode.HWND), Constants.GetAncestorFlags.GetAncestorRoot);
                            _protectedViewModeWindows.Add(protecteWindowRoot);
                        }
                    }
                }

                // We need the Process ID to key the application by.
                int processID;
                // The application is keyed only when a non-zero thread or process id comes back; a
                // zero pair means the window is already gone.
                if (GetWindowThreadProcessId(new IntPtr(app.HWND), out processID) != 0 || processID != 0)
                {
                    // Keyed by process id, so this application and the child window of its own
                    // frame found later can never both be added.
                    if (!_openApplications.ContainsKey(processID))
                    {
                        _openApplications.Add(processID, app);
                    }
                }
            }

            // Enumerate the windows collection to be sure to find ALL runnings apps.
            // Note that we don't get an enumeration back; we get the callback
            //    we supply below called and all their handling is done in the callback.
            EnumWindows(new WindowEnumProc(OnEnumerateTopLevelWindowsForPptAutomation), 0);
        }

        /// <summary>
        /// A callback the EnumWindows executes for each top-level window it finds.
        /// </summary>
        /// <param name="hwnd">The window found.</param>
        /// <param name="lParam">Unused.</param>
        /// <returns>Always true to continue the enumeration.</returns>
        private bool OnEnumerateTopLevelWindowsForPptAutomation(IntPtr hwnd, ref IntPtr lParam)
        {
            // This is apparently the class of a PowerPoint Main Window that is open.
            string className = GetClassName(hwnd);
            // Only PowerPoint frame windows that are not roots of protected view windows are
            // examined; all other top-level windows are skipped.
            if (_PptMainWindowClasses.ContainsKey(className) && !_protectedViewModeWindows.Contains(hwnd))  // Only need to examine PPT windows.  Ignore protected mode windows.
            {
                // Examine the child windows of the PowerPoint main window
                WindowEnumProc childWindowProcessor = new WindowEnumProc(OnEnumeratePptChildWindowsForPptAutomation);

                // The parent frame handle is passed as lParam so each child window can find the
                // process id that owns it.
                EnumChildWindows(hwnd, childWindowProcessor, ref hwnd);
            }

            // Always continue the enumeration.
            return true;
        }

        /// <summary>
        /// Another callback executed for each child window, with info about enclosing window.
        /// </summary>
        /// <param name="hwnd">The child window.</param>
        /// <param name="parentHwnd">The PowerPoint main window.</param>
        /// <returns>Always true to continue the enumeration.</returns>
        private bool OnEnumeratePptChildWindowsForPptAutomation(IntPtr hwnd, ref IntPtr parentHwnd)
        {
            // Child Window "Class".  This is different on Office 2013 (15.x) and later than on older versions.
            string childWindowClassName = (((int)Helper.RegistryOfficeSettings.Default.MsoVersion) >= (int)FENDALIO.SystemConfiguration.MsoVersion.Office15) ? "mdiClass" : "paneClassDC";

            // Class for the Child window we care about for Powerpoint Automation
            if (GetClassName(hwnd) == childWindowClassName)
            {
                GetWindowText(hwnd);

                //
                // Obtain the native object model of the window through IDispatch, from which we can
                // reach the PowerPoint.Application object without creating one needlessly.
                //
                IDispatch idispatch;
                // A negative HRESULT means the window exposes no object model, and it is skipped.
                if (AccessibleObjectFromWindow(hwnd, OBJID_NATIVEOM, IID_IDispatch.ToByteArray(), out idispatch) >= 0)
                {
                    int processID;
                    // The process id is taken from the parent frame, which is the same key used
                    // for applications found in the ROT.
                    if (OpenPptApplicationCache.GetWindowThreadProcessId(parentHwnd, out processID) != 0 || processID != 0)
                    {
                        // Checking the process id first means at most one Application is added per
                        // process and no extra COM references are taken.
                        if (!_openApplications.ContainsKey(processID))
                        {
                            //
                            // "idispatch" refers to a PowerPoint window or slide show window.
                            // We need its parent Application the files are open within.
                            //
                            PowerPoint.Application app;
                            if (idispatch is PowerPoint.DocumentWindow)
                            {
                                app = ((PowerPoint.DocumentWindow)idispatch).Application;
                            }
                            else if (idispatch is PowerPoint.SlideShowWindow)
                            {
                                app = ((PowerPoint.SlideShowWindow)idispatch).Application;
                            }
                            else
                            {
                                // Throwing inside the enumeration callback ends BuildCache with an
                                // exception once the window has an object model that is neither
                                // kind of PowerPoint window.
                                throw new NotInitializedException(ResourceStrings.Automators_PptObjectAccessError);
                            }

                            // The Application is owned by the cache's lifetime manager and is
                            // released in ReleaseCache.
                            _lifetimeManager.Add(app);
                            _openApplications.Add(processID, app);
                        }
                    }
                }
            }
            // Always continue the enumeration.
            return true;
        }
    }

    public class AlreadyInitializedException : Exception
    {
        public AlreadyInitializedException(string message) : base(message)
        {
        }
    }

    public class NotInitializedException : Exception
    {
        public NotInitializedException(string message) : base(message)
        {
        }
    }

}
