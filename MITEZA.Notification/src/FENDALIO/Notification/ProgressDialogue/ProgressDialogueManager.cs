/*
 * Shows a modal-free progress popup on its own STA thread and feeds it progress text through two
 * view models that the popup binds to. Callers use the shared Instance, call Initialize with the
 * host window handle, then SetTotalLinksAndStart. During the work they call IncrementLink,
 * SetElapsedTime and SetStatus, and Stop at the end. The view models are fields shared between the
 * caller's thread and the popup thread, and they are replaced with fresh instances when the popup
 * closes. Start and Stop use _isStarted and the _threadRunning event to keep a single popup thread
 * alive at a time.
 */
using System;
using System.Threading;
using FENDALIO.PlatformInvoke;
using FENDALIO.WindowsHelper;
using FENDALIO.Logging;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Threading;
using MITEZA.Notification.ProgressBar.ViewModel;
using MITEZA.Notification.ProgressBar.View;

namespace FENDALIO.Notification.ProgressDialogue
{
    public class ProgressDialogueManager
    {
        /// <summary>
        /// Lazily created shared instance, built on first access to Instance.
        /// </summary>
        private static Lazy<ProgressDialogueManager> _instance =
            new Lazy<ProgressDialogueManager>(() => new ProgressDialogueManager());
        private ProgressPopUpViewModel progressPopUpViewModelObject = new ProgressPopUpViewModel();
        private ProgressBarUserControlViewModel ProgressBarUserControlViewModelObject = new ProgressBarUserControlViewModel();
        private static Object viewModelObject = new Object();
        public static ProgressDialogueManager Instance { get { return _instance.Value; } }
        private Thread _progressDialogThread;
        private bool _isStarted = false;
        private int _currentLink = 0;
        private double _elapsedTime = 0;
        private int _totalLinks = 0;
        /// <summary>
        /// Signalled by the popup thread once the popup is opened, and watched by Start's wait
        /// loop.
        /// </summary>
        private ManualResetEvent _threadRunning = new ManualResetEvent(false);
        private static bool isValidate;
        private IntPtr _appHandle;
        private System.Drawing.Rectangle officeWndRect;
        private const int XOffset = 35;
        /// <summary>
        /// Pixel margins used to place the popup. Height and Width below are its fixed size.
        /// </summary>
        private const int YOffset = 48;
        private const int Height = 110;
        private const int Width = 360;
        public ProgressDialogueManager()
        {
            _isStarted = false;
        }

        public void Initialize(IntPtr appHandle)
        {
            _appHandle = appHandle;
            RefreshOfficeWndRect();
        }

        public void RefreshAppHandle(IntPtr appHandle)
        {
            _appHandle = appHandle;
        }

        /// <summary>
        /// Fills officeWndRect from the host window handle and falls back to a second lookup when
        /// that call throws anything other than a COMException. A COMException with the matching
        /// code is ignored without logging, and other COM codes are logged. In every failing path
        /// officeWndRect keeps its previous value.
        /// </summary>
        private void RefreshOfficeWndRect()
        {
            try
            {
                officeWndRect = User32.GetWindowRectangle(_appHandle);
            }
            catch (Exception Ex)
            {
                if (Ex is System.Runtime.InteropServices.COMException)
                {
                    if ((Ex as System.Runtime.InteropServices.COMException).ErrorCode != unchecked((int)0x800A1098)) 		
                    {
                        Logger.Default.Error(Ex);
                        return;
                    }

                }
                else
                {
                    try
                    {
                        officeWndRect = OfficeApplicationWindow.GetWindowRect();
                    }
                    catch (Exception localEx1)
                    {
                        Logger.Default.Error(localEx1);
                        return;
                    }
                }

            }

        }

        public void SetTotalLinks(int total)
        {
            _totalLinks = total;
            // Refreshes the "(current/total)" text and percentage immediately, using the current
            // count.
            SetLink(_currentLink, _totalLinks);
        }

        public void SetTotalLinksAndStart(int total, bool isValidate2 = false)
        {
            // Resetting the counters first means a restart reports "(0/total)" and a zero elapsed
            // time, not values left over from the previous run.
            _elapsedTime = 0;
            _currentLink = 0;
            SetTotalLinks(total);
            isValidate = isValidate2;
            // Start is only called when no popup is running, since Start throws on reentry.
            if (!_isStarted)
            {
                Start();
            }
        }

        public void IncrementLink()
        {
            _currentLink++;
            SetLink(_currentLink, _totalLinks);
        }

        public void ResetCurrentLink()
        {
            _currentLink = 0;
        }

        public string GetPercentage(int currentValue, int totalValue)
        {
            // A zero total returns an empty string, which avoids a division by zero. Integer
            // division truncates, so 3 of 8 gives 300/8 = 37 and returns ": 37".
            if (totalValue != 0)
            {
                return ": " + ((currentValue * 100) / totalValue).ToString();
            }
            else
            {
                return "";
            }
        }

        public void SetLink(int currentValue, int totalValue)
        {
            // For example, 3 of 8 gives "(3/8)".
            string linkValue = "(" + currentValue +
                               "/" +
                               totalValue
                              +")";
            ProgressBarUserControlViewModelObject.SlideOrPageNumber = linkValue;
            ProgressBarUserControlViewModelObject.Percentage = GetPercentage(currentValue, totalValue);
        }

        public void SetElapsedTime(double linktime)
        {
            _elapsedTime += linktime;
            // The average time per completed link times the total number of links. After 2 of 5
            // links with 150000 ms elapsed, this is 75000 * 5 = 375000 ms.
            double estimatedTimeLeft = (_elapsedTime / _currentLink) * _totalLinks;
            double elapsedTimeSec=Math.Round(_elapsedTime / 1000);
            double estimatedTimeLeftSec = Math.Round(estimatedTimeLeft / 1000);
            double elapsedTimeMin= Math.Floor(elapsedTimeSec / 60);
            double estimatedTimeLeftMin = Math.Floor(estimatedTimeLeftSec / 60);
            double elasedTimeSec   = elapsedTimeSec % 60;
            double totalTimeSec = estimatedTimeLeftSec % 60;
            // Continuing the example, 150 s and 375 s are formatted as minutes and zero-padded
            // seconds, giving "2:30 / 6:15".
            string timeValue = elapsedTimeMin + ":" + elasedTimeSec.ToString("00") +
                    " / " + estimatedTimeLeftMin + ":" + totalTimeSec.ToString("00");

            ProgressBarUserControlViewModelObject.Time = timeValue;
        }

        public void SetStatus(string label, string linkName = "", string slideNum = "")
        {
            ProgressBarUserControlViewModelObject.Title = label;
            ProgressBarUserControlViewModelObject.SubTitle = linkName + " " + slideNum;
        }

        /// <summary>
        /// Throws if already started. Blocks the caller until the popup thread has opened the
        /// popup or has ended.
        /// </summary>
        public virtual void Start()
        {
            if (_isStarted)
            {
                throw new Exception("Progress Dialog Reentrancy Detected.");
            }
            _isStarted = true;

            // Clears any signal left from an earlier run so the wait below blocks until this
            // thread's popup is open.
            _threadRunning.Reset();

            _progressDialogThread = new Thread(() =>
            {
                // Installs a dispatcher context on the new thread so WPF work started from the
                // popup runs on this thread's dispatcher.
                SynchronizationContext.SetSynchronizationContext(new DispatcherSynchronizationContext(Dispatcher.CurrentDispatcher));
                ProgressBarPopUp popUp = new ProgressBarPopUp()
                {
                    DataContext = progressPopUpViewModelObject
                };
                progressPopUpViewModelObject.LoadedControl = ProgressBarUserControlViewModelObject;
                RefreshOfficeWndRect();
                progressPopUpViewModelObject.Rectangle = new Rect(officeWndRect.Left, officeWndRect.Top, officeWndRect.Width, officeWndRect.Height); ;
                progressPopUpViewModelObject.Height = Height;
                progressPopUpViewModelObject.Width = Width;
                // For a host window 800 px high this gives 800 - 110 - 48 = 642. The horizontal
                // offset is always -360 - 35 = -395.
                progressPopUpViewModelObject.VerticalOffset = officeWndRect.Height - progressPopUpViewModelObject.Height - YOffset;
                progressPopUpViewModelObject.HorizonalOffset = -progressPopUpViewModelObject.Width - XOffset;
                progressPopUpViewModelObject.IsOpen = true;
                popUp.Closed += (object sender2, EventArgs e2) =>
                {
                    // Fresh view models make the next Start begin with empty text. Shutting down
                    // the dispatcher makes Dispatcher.Run return, so the thread ends and Stop's
                    // Join can succeed.
                    progressPopUpViewModelObject = new ProgressPopUpViewModel();
                    ProgressBarUserControlViewModelObject= new ProgressBarUserControlViewModel();
                    popUp.Dispatcher.InvokeShutdown(); 
                };
                _threadRunning.Set();
                // Runs the message loop for the popup until the Closed handler shuts it down.
                Dispatcher.Run();

            });
            // WPF elements need an STA thread.
            _progressDialogThread.SetApartmentState(ApartmentState.STA);
            _progressDialogThread.Start();
            // Also stops waiting when the popup thread has ended without opening the popup.
            while (!_threadRunning.WaitOne(50) && _progressDialogThread.IsAlive)
            {
            }

        }

        public void Stop()
        {
            // Closing goes through the view model's IsOpen flag, not the popup object, because the
            // popup belongs to the other thread.
            CloseForm();
            if (_progressDialogThread != null && _isStarted)
            {

                // Waits up to 2 s for the popup thread to finish its message loop, and aborts it
                // if it has not.
                if (!_progressDialogThread.Join(2000))
                {
                    _progressDialogThread.Abort();
                }
                _threadRunning.Reset();
            }

            _isStarted = false;
        }

        private void CloseForm()
        {
            progressPopUpViewModelObject.IsOpen = false;
        }



    }
}
