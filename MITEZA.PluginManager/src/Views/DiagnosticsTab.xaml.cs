/*
 * Code-behind for the diagnostics tab. It creates three view models but binds only
 * DiagnosticsTabViewModel; the other two are used only by the button handlers. Each handler either
 * calls into a view model or opens a file under the user's local app data through the shell. Each
 * catches any exception and shows a localized message box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using MITEZA.PluginManager.ViewModel;
using MITEZA.Localization;

namespace MITEZA.PluginManager.Views
{
    public partial class DiagnosticsTab : UserControl
    {
        private DiagnosticsTabViewModel viewModel;
        /// <summary>
        /// Not bound to the view; used only by the clear-cache and clear-app-data handlers.
        /// </summary>
        private ClearCacheAppDataViewModel clearCacheAppDataViewModel;
        private ReportingDataViewModel reportingDataViewModel;

        public DiagnosticsTab()
        {
            InitializeComponent();

            viewModel = new DiagnosticsTabViewModel();
            clearCacheAppDataViewModel = new ClearCacheAppDataViewModel();
            reportingDataViewModel = new ReportingDataViewModel();
            DataContext = viewModel;
        }

        private void RunDiagnosticsButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                viewModel.RunDiagnostics();
            }
            catch (Exception exp)
            {
                // Only the exception message is logged here, not the full exception text.
                FENDALIO.Logging.Logger.Default.Error("Diagnostics failed to run: " + exp.Message);
                MessageBox.Show(ResourceStrings.PluginManager_DiagnosticsFailureMessage,"Fabrikam Insight", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void ViewLogButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Starting a file path opens it in its associated application; a missing log file
                // throws and leads to the warning below.
                System.Diagnostics.Process.Start(FENDALIO.SystemConfiguration.UserData.UserLocalAppDataDirectory + "\\PluginManager\\Plugin Manager Diagnostics Log.txt");
            }
            catch (Exception )
            {
                MessageBox.Show(ResourceStrings.PluginManager_ViewLogFailureMessage , "Fabrikam Insight", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }


        private void ClearCacheButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // ClearBrowserCache logs its own delete failures, so this catch only sees
                // exceptions it lets through, such as one from its prompt.
                clearCacheAppDataViewModel.ClearBrowserCache();

            }
            catch (Exception exp)
            {
                FENDALIO.Logging.Logger.Default.Error(exp.ToString());
                MessageBox.Show(ResourceStrings.PluginManager_ClearIeCacheFailureMessage, "Fabrikam Insight", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void ClearAppDataButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                clearCacheAppDataViewModel.ClearIsolatedStorage();
            }
            catch(Exception exp)
            {
                FENDALIO.Logging.Logger.Default.Error(exp.ToString());
                MessageBox.Show(ResourceStrings.PluginManager_ClearAppDataFailureMessage, "Fabrikam Insight", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void GenerateReportButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // MainWindowHandle is IntPtr.Zero when the process has no main window, and then
                // the progress dialog is not started.
                IntPtr hwnd = System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle;

                if (hwnd != IntPtr.Zero)
                {
                    FENDALIO.Notification.ProgressDialogue.ProgressDialogueManager.Instance.Initialize(hwnd);
                    FENDALIO.Notification.ProgressDialogue.ProgressDialogueManager.Instance.SetStatus("Generating report", "", "");
                    FENDALIO.Notification.ProgressDialogue.ProgressDialogueManager.Instance.Start();
                }
             
                reportingDataViewModel.WriteReportingData();
                // Opens the report once it is written, using the same fixed path scheme as the
                // diagnostics log.
                System.Diagnostics.Process.Start(FENDALIO.SystemConfiguration.UserData.UserLocalAppDataDirectory + "\\PluginManager\\Plugin Manager Report.txt");
            }
            catch (Exception exp)
            {
                FENDALIO.Logging.Logger.Default.Error(exp.ToString());
                MessageBox.Show(ResourceStrings.PluginManager_GenerateReportFailureMessage, "Fabrikam Insight", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                // Stop runs in every outcome, including when Initialize and Start were skipped
                // because the handle was zero.
                FENDALIO.Notification.ProgressDialogue.ProgressDialogueManager.Instance.Stop();
            }
        }

    }
}
