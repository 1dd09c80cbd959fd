using System.Windows;

namespace MITEZA.PluginManager.Views
{
    /// <summary>
    /// Shown while the support mail body and the zipped logs are prepared.
    /// </summary>
    public partial class ExportLogsProgressWindow : Window
    {
        public ExportLogsProgressWindow()
        {
            InitializeComponent();
        }
    }
}
