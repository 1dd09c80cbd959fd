using System;
using System.Threading;
using FENDALIO.ExcelWrappers;
using FENDALIO.Logging;
using MITEZA.Localization;
using FENDALIO.Notification;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.Notification.ProgressDialogue;
using FENDALIO.Linking;
using MITEZA.Notification;
using MITEZA.WindowsHelper;

namespace MITEZA.ExcelAutomation
{
    /// <summary>
    /// Context object to track global info needed by ExcelAutomationActions
    /// </summary>
    public class ExcelAutomationContext
    {
        /// <summary>
        /// Created lazily by the PromptManager getter when none was supplied.
        /// </summary>
        private PromptManager _promptManager;

        /// <summary>
        /// Application specific context parameters
        /// </summary>
        public object ContextParameters { get; set; }

        /// <summary>
        /// Gets or sets the application-specific return value
        /// </summary>
        public object ReturnData { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelAutomationContext" /> class from the specified values.
        /// </summary>
        /// <param name="excelApplication">Excel application</param>
        /// <param name="promptManager"></param>
        public ExcelAutomationContext(Application excelApplication, PromptManager promptManager = null)
        {
            // The application is required; every action reads ExcelApplication without a null
            // check.
            if (excelApplication == null)
            {
                throw new ArgumentNullException(ResourceStrings.OfficeAutomation_ExcelAppNull);
            }

            // A null prompt manager is allowed here because the getter creates one on first use.
            PromptManager = promptManager;
            ExcelApplication = excelApplication;
        }


        /// <summary>
        /// Gets the Excel application
        /// </summary>
        public Application ExcelApplication { get; private set; }

        /// <summary>
        /// Gets the execution readiness state prior to executing an Excel Automation Action
        /// </summary>
        /// <param name="wb">workbook</param>
        /// <returns>ExcelState instance that captures the workbook characteristic</returns>
        public virtual ExcelState GetExcelState(Workbook wb)
        {
            return new ExcelState(wb);
        }

        /// <summary>
        /// Gets the logger that should be used for logging purposes
        /// </summary>
        /// <returns>Logger that should be used for loggin purposes</returns>
        public virtual ILogger GetLogger()
        {
            return FENDALIO.Logging.Logger.Default;
        }

        /// <summary>
        /// Gets whether all readiness tests should be run
        /// </summary>
        public virtual bool ShouldRunAllReadinessChecks
        {
            // Defaults to running all checks; subclasses can override this, for example in tests.
            get { return true; }
        }

        /// <summary>
        /// Gets ToastNotificationManager instance
        /// </summary>
        public virtual ToastNotificationManager ToastNotificationManager
        {
            get
            {
                return ToastNotificationManager.Instance;
            }
        }

        /// <summary>
        /// Gets the ProgressDialogueManager instance
        /// </summary>
        public virtual ProgressDialogueManager ProgressDialogueManager
        {
            get
            {
                return ProgressDialogueManager.Instance;
            }
        }

        /// <summary>
        /// Never returns null: a default PromptManager is created on first access.
        /// </summary>
        public PromptManager PromptManager
        {
            get
            {
                if (_promptManager == null)
                {
                    _promptManager = new PromptManager();
                }
                return _promptManager;
            }
            private set
            {
                _promptManager = value;
            }
        }

        /// <summary>
        /// Common implementation for wrapping WaitHandle.WaitOne
        /// </summary>
        /// <param name="mutex">Mutex to acquire</param>
        /// <param name="timeout">time out period</param>
        /// <returns>true if the mutex is acquired</returns>
        public virtual bool AcquireMutex(Mutex mutex, int timeout)
        {
            // Returns false when the timeout expires; the caller must release only after a true
            // result.
            return mutex.WaitOne(timeout);
        }

        /// <summary>
        /// Common implementation for wrapping Mutex.ReleaseMutex
        /// </summary>
        /// <param name="mutex">Mutex to release</param>
        public virtual void ReleaseMutex(Mutex mutex)
        {
            // Must be called on the thread that acquired the mutex, or Mutex raises an exception.
            mutex.ReleaseMutex();
        }

        /// <summary>
        /// Common implementation for wrapping ExcelUtils.IsWorkbookCopyable
        /// </summary>
        /// <param name="wb">workbook to check if it can be linked</param>
        /// <param name="showPrompt">whether or not to show a prompt</param>
        public virtual bool IsWorkbookCopyable(Workbook wb, bool showPrompt = true)
        {
            // showPrompt is ignored; true is always passed.
            return ExcelUtils.IsWorkbookCopyable(wb, true);
        }

        /// <summary>
        /// Gets a string that identifies the clipboard owner name if it's Excel
        /// </summary>
        /// <param name="clipboardOwner"></param>
        public virtual bool GetClipboardOwner(out string clipboardOwner)
        {
            // Returns the owner through the out value; the bool result comes from
            // ClipboardWrapper.
            return ClipboardWrapper.GetClipboardOwner(out clipboardOwner);
        }
    }

}
