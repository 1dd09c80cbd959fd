/*
 * Hosts a BaseOfficeWPFForm inside a WinForms Form, attaching itself only when the form loads. The
 * Load handler docks the host to fill the form and sizes the WPF content if it has no FormSize
 * yet; only then does it assign Child. A FormClosing that is not cancelled disposes the host,
 * which removes it from the form, unhooks both form events and detaches the child.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace LanbeLio.OfficeFormula.UI.Windows.Forms.Integration {

    public class ResizableElementHost : ElementHost {

        Form _hostingForm;
        BaseOfficeWPFForm _hostedControl;
        bool _disposed;

        public ResizableElementHost(Form hostingForm, BaseOfficeWPFForm hostedControl) {
            _hostingForm = hostingForm;
            _hostedControl = hostedControl;
            _hostingForm.Load += _hostingForm_Load;
            _hostingForm.FormClosing += _hostingForm_FormClosing;
        }

        protected override void Dispose(bool disposing) {
            // The _disposed flag limits the teardown to the first disposing call.
            if (disposing && !_disposed) {
                _disposed = true;
                if (_hostingForm != null) {
                    _hostingForm.Controls.Remove(this);
                    _hostingForm.Load -= _hostingForm_Load;
                    _hostingForm.FormClosing -= _hostingForm_FormClosing;
                }
                Child = null;
                _hostedControl = null;
            }
            base.Dispose(disposing);
        }

        void _hostingForm_FormClosing(object sender, FormClosingEventArgs e) {
            if (!e.Cancel) {
                // base.Dispose() calls the overridden Dispose(true), so the teardown above runs
                // here.
                base.Dispose();
            }
        }

        void _hostingForm_Load(object sender, EventArgs e) {
            _hostingForm.SuspendLayout();
            _hostingForm.AutoSize = false;
            AutoSize = false;
            Dock = DockStyle.Fill;
            Location = new System.Drawing.Point(0, 0);
            _hostingForm.Controls.Add(this);
            if (_hostedControl.FormSize == default(Size)) {
                _hostedControl.FormSize = GetDesiredFormSize();
            }
            Child = _hostedControl;
            _hostingForm.ResumeLayout(false);
        }

        Size GetDesiredFormSize() {
            _hostedControl.InvalidateMeasure();
            _hostedControl.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            Size desiredSize = _hostedControl.DesiredSize;
            desiredSize.Height += SystemParameters.MinimumWindowHeight;
            // Border width is half the gap between the maximized and full primary screen widths.
            // For example, 1936 and 1920 give 8, so a measured width of 300 becomes 316, then is
            // raised to MinimumWindowWidth if smaller.
            double borderWidth = (SystemParameters.MaximizedPrimaryScreenWidth - SystemParameters.FullPrimaryScreenWidth) / 2.0;
            desiredSize.Width += 2.0 * borderWidth;
            if (desiredSize.Width < SystemParameters.MinimumWindowWidth) {
                desiredSize.Width = SystemParameters.MinimumWindowWidth;
            }
            return desiredSize;
        }
    }
}
