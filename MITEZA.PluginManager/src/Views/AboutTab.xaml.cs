/*
 * Code-behind for the About tab. It binds the view to an AboutTabViewModel, which gathers all its
 * system details synchronously while being constructed. On the first focus it scrolls to the top,
 * and it turns a hyperlink click into a mailto link whose body is built in the background.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using MITEZA.PluginManager.ViewModel;
using System.Threading.Tasks;

namespace MITEZA.PluginManager.Views
{
    public partial class AboutTab : UserControl
    {
        private AboutTabViewModel viewModel;
        /// <summary>
        /// Makes the scroll reset happen only on the first GotFocus.
        /// </summary>
        private bool _firstTime = true;

        public AboutTab()
        {
            InitializeComponent();

            viewModel = new AboutTabViewModel();
            DataContext = viewModel;
        }

        private void UserControl_GotFocus(object sender, RoutedEventArgs e)
        {
            if (_firstTime)
            {
                _scrollbar.ScrollToTop();
                _firstTime = false;
            }
        }

        private async void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            ExportLogsProgressWindow loadingView = new ExportLogsProgressWindow();

            loadingView.Show();
            try
            {

            // The body is built on a thread-pool thread, so the UI thread stays free to show the
            // progress window meanwhile.
            var body = await Task.Run(() => ContactCSUtil.CreateBodyMessage());
            var link = e.Uri.OriginalString;

            if (!string.IsNullOrEmpty(body))
            {
                // EscapeUriString leaves "&" as it is, so each one is replaced with %26 to keep
                // ampersands in the body from splitting the mailto query.
                link = $"mailto:{Uri.EscapeUriString($"{link}?body={body}").Replace("&", "%26")}";
                loadingView.Close();
                Process.Start(link);
            }
            else if(!string.IsNullOrEmpty(ContactCSUtil.messageToBeDisplayed))
            {
                loadingView.Close();
                System.Windows.Forms.MessageBox.Show(ContactCSUtil.messageToBeDisplayed, "Fabrikam Insight");
                // Cleared so the same message is not shown again on the next click.
                ContactCSUtil.messageToBeDisplayed = string.Empty;
            }
            else
            {
                // With no body and no message, the mail link opens without a body.
                link = $"mailto:{Uri.EscapeUriString($"{link}")}";
                loadingView.Close();
                Process.Start(link);
            }     
            
            
            }
            catch (Exception ex)
            {
                // The window may already be closed if the exception came after one of the Close
                // calls.
                if (loadingView.IsVisible)
                    loadingView.Close();
                MessageBox.Show(ex.Message, "Fabrikam Insight");
            }

            e.Handled = true;
        }

       

    }
}
