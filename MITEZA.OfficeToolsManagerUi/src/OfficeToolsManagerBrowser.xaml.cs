/*
 * Hosts the tools manager pages in a WPF navigation browser inside an office window. The
 * adapter-factory constructor creates a private PubSubManager and subscribes NavigateTo and
 * NavigateBack to the "General:OtmNavigation" and "General:OtmNavigateBack" topics. It then
 * navigates to the home page, and pages publish on those topics to move forward or back. After
 * each navigation the journal's back stack is copied, reversed, into the BackStack dependency
 * property. Closing the window first runs an auto-backup export, and Dispose undoes the
 * subscriptions and the Navigated handler and disposes the home page.
 */
using Microsoft.Win32;
using MITEZA.Settings.PerformanceLogger;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace MITEZA.OfficeToolsManagerUi
{
    /// <summary>
    /// Interaction logic for OfficeToolsManagerBrowser.xaml
    /// </summary>
    public partial class OfficeToolsManagerBrowser : OfficeUi.Core.BaseOfficeWPFHost
    {
        private OfficeToolsManager _homePage;

        #region Constructors

        public OfficeToolsManagerBrowser()
            : base(Localization.ResourceStrings.General_OfficeToolsManager_WindowTitle)
        {
            InitializeComponent();
        }

        public OfficeToolsManagerBrowser(FENDALIO.Interfaces.IAdapterFactory<FENDALIO.Interfaces.IOfficeToolsManagerAdapter> adapterFactory)
            : this()
        {
            this.FormSize = new System.Windows.Size(1015, 850);
            this.Navigator = new PubSub.PubSubManager();
            // Topic strings must match exactly in Dispose's Unsubscribe calls, or the handlers
            // stay attached to the navigator.
            this.Navigator.Subscribe("General:OtmNavigation", this.NavigateTo);
            this.Navigator.Subscribe("General:OtmNavigateBack", this.NavigateBack);
            _homePage = new OfficeToolsManager(adapterFactory, this.Navigator);
            this._browser.NavigationService.Navigate(_homePage);
            // The handler is attached after the first Navigate call.
            this._browser.NavigationService.Navigated += NavigationService_Navigated;
        }

        #endregion

        #region Dependency Properties

        /// <summary>
        /// BackStack is a dependency property so XAML can bind to the journal list.
        /// </summary>
        public static readonly DependencyProperty BackStackProperty
            = DependencyProperty.Register("BackStack", typeof(System.Collections.IEnumerable), typeof(OfficeToolsManagerBrowser));

        #endregion

        #region Public Properties

        public System.Collections.IEnumerable BackStack
        {
            get { return (System.Collections.IEnumerable)this.GetValue(BackStackProperty); }
            set { this.SetValue(BackStackProperty, value); }
        }
        #endregion

        #region Event Handlers

        private void NavigationService_Navigated(object sender, NavigationEventArgs e)
        {
            if (this._browser.BackStack != null)
            {
                // A new reversed sequence is assigned on every navigation, so the property changes
                // and bindings refresh; a null journal back stack leaves the previous value in
                // place.
                this.BackStack = this._browser.BackStack.Cast<JournalEntry>().Reverse();
            }
        }

        /// <summary>
        /// Going back keeps the earlier pages on the back stack; the page just left goes to the
        /// forward stack, which the next navigation clears. At the first page there is nothing to
        /// go back to, so the window closes and disposes itself.
        /// </summary>
        private void NavigateBack(object sender, PubSub.Message e)
        {
            if (_browser.NavigationService.CanGoBack)
            {
                this._browser.NavigationService.GoBack();
            }
            else
            {
                // Close runs before Dispose, so OnFormClosing still sees a live home page and can
                // export the auto backup.
                Close();
                Dispose();
            }
        }

        private void NavigateTo(object sender, PubSub.Message e)
        {
            // Messages whose Content is not a FrameworkElement are ignored.
            if (e.Content is FrameworkElement view)
            {
                this._browser.NavigationService.Navigate(view);
            }
        }

        #endregion

        public PubSub.PubSubManager Navigator { get; private set; }

        #region Public Methods

        /// <summary>
        /// Unhooks handlers before disposing the home page so no navigation message reaches a
        /// disposed view model.
        /// </summary>
        public override void Dispose()
        {
            this._browser.NavigationService.Navigated -= NavigationService_Navigated;
            this.Navigator.Unsubscribe("General:OtmNavigation", this.NavigateTo);
            this.Navigator.Unsubscribe("General:OtmNavigateBack", this.NavigateBack);
            this._homePage.Dispose();
            base.Dispose();
        }

        public void ShowOfficeForm(AutomationActionPerformanceLogger performanceLogger = null)
        {
            // Shows the window before queuing the log call.
            base.ShowOfficeForm(null, false);

            // Input priority runs below Loaded and Render, so the logged time covers showing the
            // window up to the point where the dispatcher reaches input work; a null logger makes
            // the callback do nothing.
            this.Dispatcher.BeginInvoke(
                System.Windows.Threading.DispatcherPriority.Input,
                new Action(() =>
                {
                    performanceLogger?.LogAndResetStopwatch();
                }));
        }

        public override void OnFormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // A fresh logger times only the backup export, which runs before the base closing
            // logic.
            var performanceLogger = new PerformanceLogger();
            performanceLogger.Start();

            //Exporting auto backup settings to server
            _homePage.ViewModel.AutobackupSettings();
            performanceLogger.LogAndResetStopwatch("Export Auto Backup Settings to Server on OTM Close");

            base.OnFormClosing(sender, e);
        }
        #endregion
    }
}
