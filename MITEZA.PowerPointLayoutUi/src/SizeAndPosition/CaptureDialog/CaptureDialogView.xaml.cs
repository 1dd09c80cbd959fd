using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Core;

namespace MITEZA.PowerPointLayoutUi.SizeAndPosition.CaptureDialog
{
    /// <summary>
    /// Interaction logic for CaptureDialogView.xaml
    /// </summary>
    public partial class CaptureDialogView : BaseOfficeWPFHost, IDisposable
    {
        #region Members

        /// <summary>
        /// Fixed 320 x 315 size for the borderless capture form.
        /// </summary>
        private double _formWidth = 320; // The width of the form.
        private double _formHeight = 315; // The height of the form.

        #endregion

        public CaptureDialogView()
        {
            InitializeComponent();

            this.FormSize = new System.Windows.Size(_formWidth, _formHeight);
            this.FormStyle = System.Windows.Forms.FormBorderStyle.None;
        }

        /// <summary>
        /// Left empty so disposing the host releases nothing here.
        /// </summary>
        public override void Dispose()
        {
        }
    }
}
