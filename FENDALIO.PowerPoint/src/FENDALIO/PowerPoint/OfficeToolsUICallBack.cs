using FENDALIO.PowerPointWrappers;
using System;
using System.Diagnostics;
using System.Windows.Forms;
using FENDALIO.Interfaces;
using FENDALIO.UIHelper;
using FENDALIO.Linking;
using FENDALIO.Logging;
using MITEZA.PubSub;
using MITEZA.UiOfficeComBridge;

namespace FENDALIO.PowerPoint
{
    using Settings;
    using EventArgs = System.EventArgs;
    using Timer = System.Windows.Forms.Timer;

    /// <summary>
    /// Office Tools initiializer is used to initiale all the ppt initialization step via individual items, This makes easy to manage the init from every where.
    /// </summary>
    public class OfficeToolsUICallBack : IDisposable
    {
        #region Private Members

        private const string MitezaOfficeUIAddin = "WELRINIX.Clients.Office.PowerPoint.PowerPointAddIn";

        /// <summary>
        /// Reference to application wrapper , which in turn would control all ther inner objects
        /// </summary>
        private ApplicationWrapper _applicationWrapper;

        /// <summary>
        /// The communication bridge to the UI add-in
        /// </summary>
        private PowerPointUiComBridge _uiAddin;

        /// <summary>
        /// Timer used to prevent out quick call to update to UI
        /// </summary>
        private Timer _throttleTimer;

        /// <summary>
        /// Cached throttle value
        /// </summary>
        private int? _throttleValue;

        private Subscription<string> subscription;

        /// <summary>
        /// The singleton instance of this class
        /// </summary>
        private static Lazy<OfficeToolsUICallBack> _instance = new Lazy<OfficeToolsUICallBack>(
                () => new OfficeToolsUICallBack());
        #endregion
        /// <summary>
        /// Returns the singleton instance of this class
        /// </summary>
        public static OfficeToolsUICallBack Instance
        {
            get { return _instance.Value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OfficeToolsUICallBack"/> class.
        /// </summary>
        public OfficeToolsUICallBack()
        {
        }

        /// <summary>
        /// Step1
        /// Passes the application wrapper and registers the events, this should not intialize any com related requests
        /// </summary>
        /// <param name="applicationWrapper"></param>
        public void Initialize(ApplicationWrapper applicationWrapper)
        {
            // The timer must exist before the clipboard setup below, because that setup
            // immediately calls StartThrottleTimer.
            _throttleTimer = new Timer();
            // Reference to the application object
            _applicationWrapper = applicationWrapper;

            _throttleTimer.Tick += ThrottleTimerTick;

            setUpClipBoardEvents();
            setUpSelectionEvents();

            subscription = EventAggregator.getInstance().Subscribe<string>(HighlightLinksStatusSubscription);
            CoreSettings.Instance.IsMELMEFENUserValidateEvent += IsMELMEFENUserValidated;
        }

        /// <summary>
        /// Sets up link clipboard events.
        /// </summary>
        private void setUpClipBoardEvents()
        {
            // One refresh is scheduled right away so the ribbon reflects the clipboard state at
            // startup, before any change event arrives.
            OnLinkClipBoardChanged();
            LinkClipboard.Instance.Subscribe(OnLinkClipBoardChanged);
        }


        /// <summary>
        /// Resets the throttle timer
        /// </summary>
        private void StartThrottleTimer()
        {
            // A Windows Forms timer has to be started on the UI thread, so every restart is
            // marshalled there. Callers can raise events from any thread.
            MainUiThreadInvoker.Default.Invoke((MethodInvoker)(() =>
            {
                // Stop then Start restarts the countdown, so a burst of changes gives one ribbon
                // refresh after the last one. For example, selections at 0 ms and 3000 ms with a
                // 5000 ms interval give a single refresh at 8000 ms.
                _throttleTimer.Stop();
                _throttleTimer.Interval = GetThrottleValue();
                _throttleTimer.Start();
            }));
        }

        /// <summary>
        /// Called when the link clipboard changes
        /// </summary>
        private void OnLinkClipBoardChanged()
        {
            StartThrottleTimer();
        }

        /// <summary>
        /// Handles the Tick (is called) event of the ThrottleTimer control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="T:System.EventArgs"/> instance containing the event data.</param>
        private void ThrottleTimerTick(object sender, EventArgs e)
        {
            // Stopped first so that each burst produces exactly one refresh rather than one every
            // interval.
            _throttleTimer.Stop();
            InvalidateUIRibbon();
        }

        /// <summary>
        /// Gets the throttle value.
        /// </summary>
        private int GetThrottleValue()
        {
            // The value is read only once. Later changes to the setting take effect only after
            // restart, and a failed read fixes the value at the default.
            if (_throttleValue.HasValue)
            {
                return _throttleValue.Value;
            }

            int value = 5000; //  default to five seconds

            try
            {
                if (UIAddIn != null)
                {
                    // The setting is floored at 250 ms, so for example a value of 100 becomes 250.
                    // A missing or non-numeric setting throws, and the 5000 ms default is kept.
                    value = Math.Max(Convert.ToInt32(UIAddIn.GetSetting("ThrottleInvalidateRibbonMilliseconds")), 250);
                }
            }
            catch (Exception ex)
            {
                Logger.Default.Info(ex.StackTrace);
            }

            _throttleValue = value;
            return value;
        }

        /// <summary>
        /// Sets up selection events.
        /// </summary>
        private void setUpSelectionEvents()
        {
            _applicationWrapper.WindowSelectionChangeEvent += OnSelectionChange;
        }

        /// <summary>
        /// Called when the selection changes
        /// </summary>
        /// <param name="selection">The selection.</param>
        private void OnSelectionChange(SelectionWrapper selection)
        {
            StartThrottleTimer();
        }

        /// <summary>
        /// Event called when the MELMEFEN User Id Gets into Cache
        /// </summary>
        private void IsMELMEFENUserValidated()
        {
            // User validation bypasses the throttle and refreshes the ribbon at once.
            Trace.WriteLine("================OfficeToolsUICallBack:  IsMELMEFENUserValidated Called");
            InvalidateUIRibbon();
        }

        /// <summary>
        /// Provide an easy to manage object to access UI Add-in to perform various actions
        /// </summary>
        private IGObleViaPowerPoint UIAddIn
        {
            get
            {
                if (_uiAddin == null)
                {
                    // The bridge is created lazily on first use, so it can never be null here. The
                    // null checks elsewhere therefore always pass.
                    _uiAddin = new PowerPointUiComBridge(_applicationWrapper);
                }

                return _uiAddin;
            }
        }

        /// <summary>
        /// Tells the UI Addin to invalidate the UI
        /// </summary>
        private void InvalidateUIRibbon()
        {
            if (UIAddIn != null)
            {
                // Each request gets a fresh id so that separate invalidations are not treated as
                // the same message.
                string msgId = Guid.NewGuid().ToString();
                UIAddIn.InvokeAsyncAction("invalidateRibbon", msgId);
            }
        }

        /// <summary>
        /// Called when the highlight links status changed
        /// </summary>
        private void HighlightLinksStatusSubscription(string invalidateRibbonNotifier)
        {
            switch (invalidateRibbonNotifier)
            {
                // Only this exact notifier string triggers a refresh; every other string published
                // on the aggregator is ignored.
                case "InValidateUIRibbon":
                    InvalidateUIRibbon();
                    break;
            }
        }

        void IDisposable.Dispose()
        {
            // Dispose assumes Initialize has run; otherwise the timer and the wrapper are null. It
            // also disposes the application wrapper that was passed in, so the caller must not
            // keep using that wrapper.
            _throttleTimer.Tick -= ThrottleTimerTick;
            _throttleTimer.Dispose();
            LinkClipboard.Instance.Unsubscribe(OnLinkClipBoardChanged);

            _applicationWrapper.WindowSelectionChangeEvent -= OnSelectionChange;

            EventAggregator.getInstance().UnSubscribe(subscription);
            CoreSettings.Instance.IsMELMEFENUserValidateEvent -= IsMELMEFENUserValidated;

            _applicationWrapper.Dispose();
            if (_uiAddin != null)
            {
                _uiAddin.Dispose();
            }
        }

    }
}
