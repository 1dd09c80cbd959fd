using MITEZA.PluginManager.Views;
using System;

namespace MITEZA.PluginManager.ViewModel
{
    /// <summary>
    /// Wraps the progress window. Creating an instance shows the window with View Log and Close
    /// disabled until ProgressCompleted is called.
    /// </summary>
    public class ProgressWindowViewModel
    {
        private ProgressWindow progressWindow;

        public ProgressWindowViewModel()
        {
            progressWindow = new ProgressWindow();
            InitializeProgressWindow();
        }

        #region Helper Methods
        private void InitializeProgressWindow()
        {
            progressWindow.ViewLog.IsEnabled = false;
            progressWindow.CloseProgressWindow.IsEnabled = false;
            progressWindow.MILoadingBar.Visibility = System.Windows.Visibility.Visible;
            progressWindow.Show();
        }
        #endregion

        /// <summary>
        /// Updates the title of the progress bar
        /// <params>
        /// <param name="message">Title of the progress window</param>
        /// </params>
        /// </summary>
        public void UpdateProgressTitleMessage(string message)
        {
            // Blank titles are ignored so the previous title stays visible.
            if (!String.IsNullOrWhiteSpace(message))
            {
                progressWindow.ProgressBarTitle.Text = message;
            }
        }

        /// <summary>
        /// Updates the message during the progress of a given activity
        /// <params>
        /// <param name="message">Progress Status Message to be displayed</param>
        /// </params>
        /// </summary>
        public void UpdateProgressStatusMessage(string message)
        {
            //Some tests don't return any result and just ask the user to navigate to a site instead, so we need this empty check
            if (!String.IsNullOrWhiteSpace(message))
            {
                progressWindow.ProgressBarStatusMessage.Text = message;
            }
        }


        /// <summary>
        /// Hides the loading bar and enables View Log and Close. The window never closes itself, so
        /// the user has to close it.
        /// </summary>
        public void ProgressCompleted()
        {
            progressWindow.MILoadingBar.Visibility = System.Windows.Visibility.Hidden;
            progressWindow.ViewLog.IsEnabled = true;
            progressWindow.CloseProgressWindow.IsEnabled = true;
        }
    }
}
