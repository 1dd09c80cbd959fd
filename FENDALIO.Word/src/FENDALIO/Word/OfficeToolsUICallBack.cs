using System;
using System.Diagnostics;
using System.Windows.Forms;
using FENDALIO.WordWrappers;
using FENDALIO.IPC.SharedMemory;
using FENDALIO.Linking;
using Core = FENDALIO.Settings;
using FENDALIO.Interfaces;
using MITEZA.UiOfficeComBridge;
using MITEZA.PubSub;
using FENDALIO.UIHelper;
using FENDALIO.Settings;

namespace FENDALIO.Word
{
    /// <summary>
    /// The access point for the Word IGObleVia instance (which is the Office UI - that is return from a call to Word.O)
    /// </summary>
    public class OfficeToolsUICallBack : IDisposable
    {
        /// <summary>
        /// The instance of the Word IGObleVia instance
        /// </summary>
        private static Lazy<OfficeToolsUICallBack> _instance = new Lazy<OfficeToolsUICallBack>(() => new OfficeToolsUICallBack());

        private const string MitezaOfficeUIAddin = "WELRINIX.Clients.Office.Word.WordAddIn";

        private ApplicationWrapper _applicationWrapper;

        private WordUiComBridge _uiAddin;

        private Timer _throttleTimer;

        private int? _throttleValue;

        private Subscription<string> _subscription;

        /// <summary>
        /// Gets this class as a singleton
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
        /// Initializes the specified current presentation.
        /// </summary>
        /// <param name="applicationWrapper">The current application.</param>
        public void Initialize(ApplicationWrapper applicationWrapper)
        {
            _applicationWrapper = applicationWrapper;
            // A Windows Forms timer raises Tick on the UI thread, so it is only touched through
            // MainUiThreadInvoker below.
            _throttleTimer = new Timer();
            _throttleTimer.Tick += ThrottleTimerTick;
            // Clipboard and selection events both feed the same throttle, so the timer must exist
            // before either is wired.
            SetUpClipBoardEvents();
            SetUpSelectionEvents();

            // Dispose unsubscribes with this token, so it must be kept.
            _subscription = EventAggregator.getInstance().Subscribe<string>(HighlightLinksStatusSubscription);

            CoreSettings.Instance.IsMELMEFENUserValidateEvent += IsMELMEFENUserValidated;
        }

        private void IsMELMEFENUserValidated()
        {
            Trace.WriteLine("================OfficeToolsUICallBack:  IsMELMEFENUserValidated Called");
            InvalidateUIRibbon();
        }

        /// <summary>
        /// Starts the throttle timer.
        /// </summary>
        private void StartThrottleTimer()
        {
            // Stop then restart pushes the deadline out on each event, so a burst of changes gives
            // one ribbon refresh after the last event plus the interval.
            FENDALIO.UIHelper.MainUiThreadInvoker.Default.Invoke(() =>
            {
                _throttleTimer.Stop();
                _throttleTimer.Interval = GetThrottleValue();
                _throttleTimer.Start();
            });
        }

        /// <summary>
        /// Sets up clip board events.
        /// </summary>
        private void SetUpClipBoardEvents()
        {
            // Called once before subscribing so the ribbon also reflects clipboard state that
            // existed before the add-in started.
            OnLinkClipBoardChanged();
            LinkClipboard.Instance.Subscribe(OnLinkClipBoardChanged);
        }

        /// <summary>
        /// Called when [link clip board changed].
        /// </summary>
        private void OnLinkClipBoardChanged()
        {
            StartThrottleTimer();
        }

        /// <summary>
        /// Throttle Timer Tick
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void ThrottleTimerTick(object sender, EventArgs e)
        {
            // Stopped first so the timer fires once per burst instead of repeating every interval.
            _throttleTimer.Stop();
            InvalidateUIRibbon();
        }

        /// <summary>
        /// Gets the throttle value.
        /// </summary>
        /// <returns>Some throttle value</returns>
        private int GetThrottleValue()
        {
            // The setting is read once and cached for the life of the instance; later changes to
            // it are not picked up.
            if (_throttleValue.HasValue)
            {
                return _throttleValue.Value;
            }

            // Default of five seconds, used when no bridge exists or the setting cannot be read or
            // converted.
            int value = 5000;

            try
            {
                if (UIAddIn != null)
                {
                    // Floored at 250 ms so a small or zero setting cannot make the ribbon refresh
                    // near-continuously; a setting of 100 gives 250, 800 stays 800.
                    value = Math.Max(Convert.ToInt32(UIAddIn.GetSetting("ThrottleInvalidateRibbonMilliseconds")), 250);
                }
            }
            catch
            {
                // Any failure, including a missing or non-numeric setting, falls back to the
                // default rather than breaking the event path.
                value = 5000;
            }

            _throttleValue = value;

            return value;
        }

        /// <summary>
        /// Sets the up selection events.
        /// </summary>
        private void SetUpSelectionEvents()
        {
            _applicationWrapper.SelectionChange += OnSelectionChange;
        }

        /// <summary>
        /// Called when [selection change].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void OnSelectionChange(object sender, EventArgs e)
        {
            StartThrottleTimer();
        }

        /// <summary>
        /// Gets Word IGObleVia instance
        /// </summary>
        private IGObleViaWord UIAddIn
        {
            get
            {
                // The bridge is created lazily on first use; this getter never returns null once
                // it has run.
                if (_uiAddin == null)
                {
                    _uiAddin = new WordUiComBridge(_applicationWrapper);
                }

                return _uiAddin;
            }
        }

        /// <summary>
        /// Invalidates the UI ribbon.
        /// </summary>
        private void InvalidateUIRibbon()
        {
            if (UIAddIn != null)
            {
                // Each request gets a fresh id so separate async invalidations are
                // distinguishable.
                string requestId = Guid.NewGuid().ToString();
                UIAddIn.InvokeAsyncAction("invalidateRibbon", requestId);
            }
        }

        /// <summary>
        /// Highlight Links Status Subscription
        /// </summary>
        /// <param name="invalidateRibbonNotifier">
        /// invalidate ribbon notifier
        /// </param>
        private void HighlightLinksStatusSubscription(string invalidateRibbonNotifier)
        {
            // The aggregator delivers every string message, so only this exact token triggers a
            // refresh.
            if (invalidateRibbonNotifier == "InValidateUIRibbon")
            {
                this.InvalidateUIRibbon();
            }
        }

        /// <summary>
        /// Disposes all held disposable resources
        /// </summary>
        void IDisposable.Dispose()
        {
            LinkClipboard.Instance.Unsubscribe(OnLinkClipBoardChanged);
            _applicationWrapper.SelectionChange -= OnSelectionChange;
            // The application wrapper is disposed here as well, so it cannot be used after this
            // object is disposed.
            _applicationWrapper.Dispose();
            _throttleTimer.Dispose();
            Core.CoreSettings.Instance.IsMELMEFENUserValidateEvent -= IsMELMEFENUserValidated;
            EventAggregator.getInstance().UnSubscribe(_subscription);
            // The bridge exists only if UIAddIn was ever read.
            if (_uiAddin != null)
            {
                _uiAddin.Dispose();
            }
        }
    }
}
