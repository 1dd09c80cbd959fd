/*
 * Code-behind for the configuration tab, bound to a ConfigTabViewModel. The Apply handler refuses
 * to act while Excel, PowerPoint or Word is running. Otherwise it asks the view model to apply the
 * add-in changes and reports success or failure in a message box. RefreshCheckboxState lets other
 * code in the assembly reload the view model's state.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using MITEZA.PluginManager.ViewModel;
using FENDALIO.Logging;

namespace MITEZA.PluginManager.Views
{
    public partial class ConfigurationTab : UserControl
    {
        private ConfigTabViewModel viewModel;
        public ConfigurationTab()
        {
            InitializeComponent();

            viewModel = new ConfigTabViewModel();
            DataContext = viewModel;
        }

        // 'Apply' - configure addins

        private void ApplyButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Checked before applying, and the handler returns early, so no change is
                // attempted while those applications are running.
                if (RunningOfficeApplicationsViewModel.CheckForRunningProcess())
                {
                    MessageBox.Show(
                                    "Please close any instances of Excel, PowerPoint, or Word that are open before applying the changes.",
                                    "Fabrikam Insight",
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Error);
                    return;
                }
                // A true result means the changes applied; on a false result the handler shows a
                // failure message only when SubmitEnabled is true.
                if (viewModel.ApplyConfigChangesToAddins())
                {
                    MessageBox.Show(
                                    "Changes were applied successfully.",
                                    "Fabrikam Insight",
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Information);
                }
                else
                {
                    // When SubmitEnabled is false, a false result ends the handler without any
                    // message.
                    if(viewModel.SubmitEnabled)
                    {
                        MessageBox.Show(
                            "Failed to Enable/Disable one or more Add-ins. Please check error logs for more information",
                            "Fabrikam Insight",
                            MessageBoxButton.OK,
                            MessageBoxImage.Error);
                    }
                    
                }
            }
            catch (Exception exp)
            {
                // An exception is logged in full and then shown as the same failure message used
                // for a false result.
                Logger.Default.Error(exp.ToString());
                MessageBox.Show(
                                    "Failed to Enable/Disable one or more Add-ins. Please check error logs for more information",
                                    "Fabrikam Insight",
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Error);
            }
        }

        // Refresh checkbox state

        internal void RefreshCheckboxState()
        {
            viewModel.RefreshConfigurationState();
        }

    }
}
