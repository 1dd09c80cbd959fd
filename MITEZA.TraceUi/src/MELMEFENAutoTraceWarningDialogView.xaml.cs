/*
 * Hosts the auto-trace warning dialog in a borderless form of 400 by 200; the helper constructor
 * attaches a MELMEFENAutoTraceWarningDialogViewModel as DataContext.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using MITEZA.Localization;
using MITEZA.OfficeUi.Core;
using MITEZA.Trace;
using Size = System.Windows.Size;

namespace MITEZA.TraceUi
{
    /// <summary>
    /// Interaction logic for MELMEFENAutoTraceWarningDialogView.xaml
    /// </summary>
    public partial class MELMEFENAutoTraceWarningDialogView : BaseOfficeWPFHost, IDisposable
    {
       
        private double _formWidth = 400;
        private double _formHeight = 200;
       
        public MELMEFENAutoTraceWarningDialogView(string windowTitle = "")
            : base(windowTitle)
        {
            InitializeComponent();
            // FormSize and FormStyle are set after InitializeComponent, using the two size fields.
            FormSize = new Size(_formWidth, _formHeight);
            FormStyle = FormBorderStyle.None;
        }

        /// <summary>
        /// Chains to the title constructor with an empty title before attaching the view model.
        /// </summary>
        public MELMEFENAutoTraceWarningDialogView(ITraceHelper helper) : this(string.Empty)
        {
            DataContext = new MELMEFENAutoTraceWarningDialogViewModel(helper);
        }

        /// <summary>
        /// Implements IDisposable
        /// </summary>
        public override void Dispose()
        {
        }
    }
}
