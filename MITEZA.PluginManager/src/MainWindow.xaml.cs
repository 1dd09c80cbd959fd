using MITEZA.PluginManager.ViewModel;
using System.Windows;

namespace MITEZA.PluginManager
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();

            // Force the tabcontroller to load
            _tabControl.SelectedIndex = 1;
            // Selecting Configuration first makes WPF create that tab's content and raises
            // ConfigurationTabItem_Selected, so the checkboxes are filled at start-up. The window
            // then opens on Diagnostics.
            _tabControl.SelectedIndex = 0;
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // DragMove throws unless the left button is down, hence the check.
            if (e.ChangedButton == System.Windows.Input.MouseButton.Left)
            {
                DragMove();
            }
        }

        private void Window_PreviewMouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            e.Handled = true; // Set this to true to prevent the context menu to show when the right button is clicked
        }

        private void ConfigurationTabItem_Selected(object sender, RoutedEventArgs e)
        {
            ConfigurationTabContent.RefreshCheckboxState();
        }
    }
}
