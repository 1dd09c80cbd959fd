/*
 * Hosts the big-range warning in an Office WPF host window. The constructor builds the view, binds
 * a BigRangeWarningViewModel that carries the given title, message and checkbox text, and fixes
 * the window at 500 by 257 with no border.
 */
using MITEZA.OfficeUi.Core;

namespace MITEZA.Trace.ConfirmationDialog
{
    /// <summary>
    /// Interaction logic for BigRangeWarningConfirmationDialog.xaml
    /// </summary>
    public partial class BigRangeWarningConfirmationDialog : BaseOfficeWPFHost
    {
        private double _formWidth = 500;
        private double _formHeight = 257;

#pragma warning disable CA2214 // Do not call overridable methods in constructors
        public BigRangeWarningConfirmationDialog(string title, string message, string checkboxMessage) : base(title)
        {
            InitializeComponent();
            DataContext = new BigRangeWarningViewModel(title, message, checkboxMessage);
            FormSize = new System.Windows.Size(_formWidth, _formHeight);
            FormStyle = System.Windows.Forms.FormBorderStyle.None;
        }

#pragma warning restore CA2214 // Do not call overridable methods in constructors
        /// <summary>
        /// The body is empty and does not call base.Dispose, so disposing this dialog runs nothing.
        /// </summary>
        public override void Dispose()
        {
            //Do Nothing
        }

    }
}
