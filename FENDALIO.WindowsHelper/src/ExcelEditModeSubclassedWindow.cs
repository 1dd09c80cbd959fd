namespace FENDALIO.WindowsHelper
{
    using System;
    using FENDALIO.Logging;
    using FENDALIO.PlatformInvoke;
    using MITEZA.Localization;

    /// <summary>
    /// Represents an Excel window responsible for indicating (via winproc) that the window is entering or leaving edit
    ///   mode.
    /// </summary>
    public abstract class ExcelEditModeSubclassedWindow : SubclassedWindow
    {
        #region Private Fields

        /// <summary>
        /// Magic Window Message when entering edit mode.
        /// </summary>
        private const int EnteringEditableWindow = 0x0007;

        /// <summary>
        /// Magic Window Message when leaving edit mode.
        /// </summary>
        private const int LeavingEditableWindow = 0x0008;

        /// <summary>
        /// Stores the handle of the Excel Application's Window
        /// </summary>
        private readonly IntPtr _xlApplicationHwnd;
        #endregion Private Fields

        #region Public Events

        /// <summary>
        /// Occurs when the backing window goes into edit mode.
        /// </summary>
        public event EventHandler GotFocus;

        /// <summary>
        /// Occurs when the backing window goes out of edit mode
        /// </summary>
        public event EventHandler LostFocus;

        #endregion Public Events

        #region Public Properties

        /// <summary>
        /// Gets a value indicating whether Excel is in edit mode (i.e. someone performed pseudo magic, and got the win
        ///   proc to pass this NativeWindow a message from excel).
        /// </summary>
        public bool IsExcelInEditMode { get; private set; }

        /// <summary>
        /// Gets the hwnd represnting the active excel application window.
        /// </summary>
        protected IntPtr ExcelApplicationHwnd
        {
            get { return this._xlApplicationHwnd; }
        }

        #endregion Public Properties

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelEditModeSubclassedWindow"/> class.
        /// Sets up a hook using the magic window message constants to determine entering and leaving
        ///   of the edit event.
        /// </summary>
        /// <param name="xlApplicationHwnd">Hwnd of the excel applicaiton whose edit mode is observed.</param>
        protected ExcelEditModeSubclassedWindow(IntPtr xlApplicationHwnd)
        { 
            this._xlApplicationHwnd = xlApplicationHwnd;
            // The subclass's FindWindowHandle runs from this base constructor, before the derived
            // constructor's body, so it may rely only on ExcelApplicationHwnd.
            this.InitObservation();
        }
        #endregion Constructors

        #region Abstract Methods

        /// <summary>
        /// Sub-class is required to override this method.
        /// </summary>
        /// <returns>Returns the desired window handle.</returns>
        protected abstract IntPtr FindWindowHandle();
        #endregion Abstract Methods

        #region Protected Methods

        /// <summary>
        /// Prepares the window for edit mode observation by subclassing a native window.
        /// </summary>
        protected internal void InitObservation()
        {
            IntPtr window = this.FindWindowHandle();

            if (window == IntPtr.Zero)
            {
                // Construction fails outright when the target window is missing, so a hook never
                // exists without a subclassed window.
                throw new ApplicationException(ResourceStrings.WindowsHelper_ExcelSubclassWindowNotFound);
            }

            // After this call, messages for the window reach the WinProc override.
            this.AssignHandle(window);
        }

        /// <summary>
        /// Toggles <see cref="IsExcelInEditMode"/>.
        /// </summary>
        /// <param name="enabled">Value passed from WinProc about the state of edit mode.</param>
        protected void OnEditModeChange(bool enabled)
        {
            // Only transitions raise events; repeating the same message keeps the state and raises
            // nothing.
            if (!this.IsExcelInEditMode && enabled)
            {
                this.IsExcelInEditMode = true;
                this.RaiseEvent(this.GotFocus);
            }
            else if (this.IsExcelInEditMode && !enabled)
            {
                this.IsExcelInEditMode = false;
                this.RaiseEvent(this.LostFocus);
            }
        }

        /// <summary>
        /// Raises an event and does nothing if there are no subscribers.
        /// </summary>
        /// <param name="eventHandler">Event handler to raise.</param>
        protected void RaiseEvent(Delegate eventHandler)
        {
            if (eventHandler == null)
            {
                return;
            }

            // Each subscriber is invoked separately, so one that throws does not stop the others;
            // those exceptions are swallowed without logging.
            Delegate[] clientList = eventHandler.GetInvocationList();

            foreach (var client in clientList)
            {
                try
                {
                    client.DynamicInvoke(this, EventArgs.Empty);
                }
                catch
                {
                }
            }
        }
        #endregion Protected Methods

        #region SubclassedWindow Overrides

        /// <summary>
        /// Hooks the WinProc for edit mode notifications and defers to the original implementer.
        /// </summary>
        /// <param name="hWnd"> The hwnd of the window.</param>
        /// <param name="msg"> Message being retrieved.</param>
        /// <param name="wParam"> Additional information for the window message.</param>
        /// <param name="lParam"> Additional information for the window message.</param>
        /// <param name="uIdSubclass"> The is of this subclass.</param>
        /// <param name="dwRefData"> Reference data.</param>
        /// <returns>Result form the executed message.</returns>
        protected override int WinProc(IntPtr hWnd, IntPtr msg, IntPtr wParam, IntPtr lParam, IntPtr uIdSubclass, IntPtr dwRefData)
        {
            try
            {
                // These message values are compared directly; 7 and 8 match WM_SETFOCUS and
                // WM_KILLFOCUS, which is why the events are named GotFocus and LostFocus.
                if (msg == (IntPtr)EnteringEditableWindow)
                {
                    this.OnEditModeChange(true);
                }
                else if (msg == (IntPtr)LeavingEditableWindow)
                {
                    this.OnEditModeChange(false);
                }
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex);
            }

            // The message is always passed on to the original procedure, even after an exception,
            // so the hooked window keeps working.
            return base.WinProc(hWnd, msg, wParam, lParam, uIdSubclass, dwRefData);
        }

        #endregion SubclassedWindow Overrides
    }
}
