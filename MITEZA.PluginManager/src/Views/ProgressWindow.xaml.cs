/*
 * Code-behind for a progress window with no title bar. Its buttons close the window or open the
 * diagnostics log, and a left mouse press anywhere on the window drags it.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MITEZA.PluginManager.Views
{
    public partial class ProgressWindow : Window
    {
        public ProgressWindow()
        {
            InitializeComponent();
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void ViewLogButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same log path as the diagnostics tab's View Log handler, so both must change
                // together.
                System.Diagnostics.Process.Start(FENDALIO.SystemConfiguration.UserData.UserLocalAppDataDirectory + "\\PluginManager\\Plugin Manager Diagnostics Log.txt");
            }
            catch(Exception )
            {
                // Passing this as the owner keeps the message box above the progress window.
                MessageBox.Show(this, "No Diagnostics Log file available. Please run a diagnostics test.", "Fabrikam Insight", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        } 

        /// <summary>
        /// DragMove throws unless the left button is down, which is why the other buttons are
        /// filtered out.
        /// </summary>
        private void ProgressWindow_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The window has no title bar, so a left mouse press anywhere on it drags the window.
            if (e.ChangedButton == MouseButton.Left)
                DragMove();
        }

    }
}
