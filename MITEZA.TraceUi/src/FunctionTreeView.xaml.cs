namespace MITEZA.TraceUi
{
    /// <summary>
    /// Interaction logic for FunctionTreeView.xaml
    /// </summary>
    public partial class FunctionTreeView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// All behavior is defined in XAML bindings to the function view model.
        /// </summary>
        public FunctionTreeView()
        {
            InitializeComponent();
        }
    }
}
