/*
 * Shows a small modal loading window on a thread-pool thread while work runs, then closes it and
 * returns foreground focus to a given window. Start marks it open and shows the dialog. Stop marks
 * it closed and, once the window handle exists, closes it on the window's own thread and logs how
 * long it was visible. If Stop comes before the window is shown, OnShown sees the closed flag and
 * closes it at once.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using WELRINIX.Clients.Office.Common.Properties;
using WELRINIX.Clients.Office.Common.Views;


namespace WELRINIX.Clients.Office.Common.Models.ProgressIndicator
{
    public partial class ProgressIndicator : Form, IProgressIndicator
    {
        private IntPtr _intPtr { get; set; }
        private bool _isOpen { get; set; }
        private Stopwatch perfWatch;

        public ProgressIndicator(IntPtr intPtr)
        {
            _intPtr = intPtr;
            _isOpen = false;
            InitializeComponent();
            InitializeResources();
        }

        public void Start()
        {
            _isOpen = true;

            // ShowDialog blocks, so it runs on a thread-pool thread and the window's message loop
            // lives there; the stopwatch starts before the dialog so Stop can read it once the
            // handle exists.
            Task.Run(() =>
            {
                perfWatch = Stopwatch.StartNew();
                BringToFront();
                ShowDialog();
            });
        }

        public void Stop(IntPtr intPtr)
        {
            _isOpen = false;
            _intPtr = intPtr;

            // Without a handle there is nothing to invoke on; the close is then left to OnShown.
            if (IsHandleCreated)
            {
                // BeginInvoke runs the close on the dialog's thread, because Stop may be called
                // from another thread.
                this.BeginInvoke((Action)(() => FormClose()));
                perfWatch.Stop();
                Logger.Writer.WriteVerboseMessage("Progress Indicator visible for {0} ms", perfWatch.ElapsedMilliseconds);
            }
        }

        public bool IsOpen()
        {
            return _isOpen;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Covers a Stop that arrived before the dialog was shown.
            if (!_isOpen)
            {
                FormClose();
            }
        }

        private void InitializeResources()
        {
            this.Text = Resources.RefreshProgressMessage;
            this.lbl_loadingMsg.Text = Resources.LoadingLabel;
            this.img_Loading.Image = Resources.LoaderImage;
        }

        private void FormClose()
        {
            // Focus goes back to the window handle given at construction, or the one given to the
            // latest Stop, before the dialog closes.
            ViewUtilities.SetForegroundWindow(this._intPtr.ToInt32());
            Close();
        }

        private void BringToFront()
        {
            this.Focus();
            base.BringToFront();
            // Reading Handle here creates the window handle before ShowDialog if it does not yet
            // exist.
            ViewUtilities.SetForegroundWindow(this.Handle.ToInt32());
        }

        public void DisposeProgressIndicator()
        {
            base.Dispose();
        }
    }
}
