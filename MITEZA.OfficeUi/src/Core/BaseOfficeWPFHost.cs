/*
 * Hosts WPF user controls inside WinForms forms for an Office add-in. Each BaseOfficeWPFHost
 * creates its own BaseOfficeWinHost form, identified by the control's full type name, and an
 * OfficeElementHost that docks itself in the form on Load and takes the WPF control as its child.
 * The form can then be shown modelessly, shown as a modal dialog, or embedded in a task pane
 * through TaskPaneManager. Sizes and offsets are multiplied by a DPI factor read at construction,
 * and the form is centred on a given control, on its owner or on the screen.
 * OfficeElementHostUserControl does the same for a WinForms UserControl and tears down when that
 * control's handle is destroyed.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

using FENDALIO.PlatformInvoke;
using FENDALIO.WindowsHelper;

using Microsoft.Office.Tools;

using MITEZA.OfficeToolsTaskPane;
using MITEZA.PubSub;
using MITEZA.Utilities.Helper;

using Point = System.Drawing.Point;
using Size = System.Windows.Size;
using UserControl = System.Windows.Controls.UserControl;

namespace MITEZA.OfficeUi.Core {
    /// <summary>
    /// Derived views call InitializeComponent, then set FormSize and FormStyle, and finally one of
    /// the Show methods.
    /// </summary>
    public class BaseOfficeWPFHost : UserControl, IDisposable {
        private BaseOfficeWinHost _baseHostForm;
        private OfficeElementHost _elementHost;
        private Size _formSize;
        /// <summary>
        /// Starts at 1, so scaling changes nothing until InitialiseWpfView stores the real factor.
        /// </summary>
        private double _dpiFactor = 1;
        /// <summary>
        /// The derived class's full type name. It is passed to the form and used as the key into
        /// Application.OpenForms, so instances of the same class count as the same window for the
        /// single-instance check.
        /// </summary>
        private string _formId;
        /// <summary>
        /// Horizontal offset, in unscaled pixels, added when positioning relative to the right-hand
        /// command bar dock.
        /// </summary>
        private const int OFFSET_CHILDWINDOW_INTASKPANE = 5;
        public delegate void FormClosingDelegate(object sender, FormClosingEventArgs e);

        public BaseOfficeWPFHost() {
            InitialiseWpfView();
        }

        public BaseOfficeWPFHost(string windowTitle = "") {
            InitialiseWpfView(windowTitle);
        }

        private void InitialiseWpfView(string windowTitle = "") {
            // Read before anything is sized, because FormSize and the task pane width multiply by
            // it.
            _dpiFactor = UIScalingHelper.SetDPIFactor();
            _formId = GetType().FullName;

            _baseHostForm = new BaseOfficeWinHost(_formId, windowTitle);
            // Subscribed before the element host subscribes its own FormClosing handler, so
            // OnFormClosing runs first. The element host's handler then skips disposal if the
            // close was cancelled, and its _disposed flag ignores a second Dispose.
            _baseHostForm.FormClosing += OnFormClosing;
            _elementHost = new OfficeElementHost(_baseHostForm, this);

            // Subscribed after the element host's Load handler, so on Load the host is already in
            // the form and holding the child when OnFormLoad makes it the active control.
            _baseHostForm.Load += OnFormLoad;
        }

        /// <summary>
        /// Gives focus to the element host when the form loads. ResumeLayout(false) resumes without
        /// forcing an immediate layout pass.
        /// </summary>
        protected virtual void OnFormLoad(object sender, EventArgs e) {
            _baseHostForm.SuspendLayout();
            _baseHostForm.ActiveControl = _elementHost;
            _baseHostForm.ResumeLayout(false);
        }

        public event FormClosingDelegate WindowClosing;
        /// <summary>
        /// Raises WindowClosing. Subscribers can set e.Cancel to keep the form open, and
        /// OnFormClosing checks that flag right after this call.
        /// </summary>
        protected void OnWinClosed(object sender, FormClosingEventArgs e) {
            if (WindowClosing != null) {
                WindowClosing(sender, e);
            }
        }

        /// <summary>
        /// Need to be overridden in ADD_IN code when there is a need to implement CustomDispose method
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void OnFormClosing(object sender, FormClosingEventArgs e) {
            OnWinClosed(sender, e);
            if (e.Cancel) {
                return;
            }
            // Unhooks both form handlers and disposes the element host, which calls this control's
            // Dispose through its Child. An override that skips base leaves these handlers
            // attached and the host undisposed.
            _baseHostForm.Load -= OnFormLoad;
            _baseHostForm.FormClosing -= OnFormClosing;
            _elementHost.Dispose();
        }

        /// <summary>
        /// WPF has two possibilities: Either set the parent through code-behind, or user: the Parent=\"{x:Null}\" resource in XAML
        /// </summary>
        public void UnparentWindow() {
            // Native SetParent with a zero handle detaches the form's window from any parent
            // window so it stands on the desktop.
            User32.SetParent(_baseHostForm.Handle, IntPtr.Zero);
        }

        /// <summary>
        /// For closing a dialog window with a result
        /// </summary>
        /// <param name="result"></param>
        public void Close(DialogResult result) {
            // Setting DialogResult before Close makes a pending ShowDialog return this value.
            _baseHostForm.DialogResult = result;
            _baseHostForm.Close();
        }

        public virtual void Close() {
            _baseHostForm?.Close();
        }

        /// <summary>
        /// Closes a task pane with a given key
        /// </summary>
        /// <param name="taskPaneKey"></param>
        public void CloseTaskPane(string taskPaneKey) {
            TaskPaneManager.Instance.CloseTaskPane(taskPaneKey);
        }

        /// <summary>
        /// Shows the form
        /// </summary>
        /// <param name="owner">The owner to display in front of</param>
        /// <param name="isMultipleInstancesAllowed">Whether displaying multiple instances is allowed</param>
        public void ShowOfficeForm(BaseOfficeWinHost owner = null, bool isMultipleInstancesAllowed = false) {
            // If a form with the same name is already open and multiple instances are not allowed,
            // that form is restored and activated, and this one is not shown.
            if (ShouldOpenForm(isMultipleInstancesAllowed)) {
                if (owner != null) {
                    _baseHostForm.Owner = owner;
                }

                // Broadcasts on this topic so toast notifications are dismissed before the form
                // appears.
                PubSubManager.NotifyBroadcast("General:KillToastNotifications", this);
                CenterToParentOrScreen();
                _baseHostForm.Show(owner);
            }
        }

        /// <summary>
        /// Shown in front of provided user control
        /// </summary>
        /// <param name="controlToCenterOn"></param>
        public void ShowOfficeForm(BaseOfficeWinHostUserControl controlToCenterOn) {
            //close toast notification
            PubSubManager.NotifyBroadcast("General:KillToastNotifications", this);
            // This overload skips the single-instance check and sets no owner. It positions the
            // form relative to the given control.
            CenterToParentOrScreen(controlToCenterOn);
            _baseHostForm.Show();
        }

        /// <summary>
        /// Creates a form with the specified user control hosted inside, then hosts it into the task pane
        /// </summary>
        /// <param name="TaskPaneKey"></param>
        /// <param name="takPaneWidth"></param>
        public void ShowOfficeFormInTaskPane(string TaskPaneKey, int takPaneWidth = 400) {
            // Returns early if a pane with this key already exists, so the form is never embedded
            // twice.
            if (TaskPaneManager.Instance.TryGetExistingTaskPane(TaskPaneKey, out _)) {
                return;
            }
            // A form must be non-top-level before WinForms lets it be added as a child control.
            // DockStyle.Fill makes it fill the wrapper UserControl handed to the task pane.
            _baseHostForm.TopLevel = false;
            _baseHostForm.Location = new Point(0, 0);
            _baseHostForm.FormBorderStyle = FormBorderStyle.None;
            _baseHostForm.Visible = true;
            _baseHostForm.AutoSize = true;
            _baseHostForm.Dock = DockStyle.Fill;
            // CenterToWinHostForm reads this flag on forms owned by this one to position them
            // relative to the right dock instead of to this form.
            _baseHostForm.IsTaskPane = true;
            var parentUserControl = new System.Windows.Forms.UserControl();
            parentUserControl.Controls.Add(_baseHostForm);
            // The width is DPI-scaled; for example, 400 at factor 1.25 becomes 500.
            takPaneWidth = GetCorrectedDimensionAsPerResoultion(takPaneWidth);
            TaskPaneManager.Instance.AddTaskPane(parentUserControl, TaskPaneKey, true, takPaneWidth);
        }

        /// <summary>
        /// Shows the form as a dialog
        /// </summary>
        /// <param name="owner">The owner that owns this form</param>
        /// <param name="controlToCenterOn">Used to calculate center and show this form there</param>
        /// <returns></returns>
        public DialogResult ShowOfficeDialog(BaseOfficeWinHost owner = null, BaseOfficeWinHostUserControl controlToCenterOn = null) {
            if (owner != null) {
                _baseHostForm.Owner = owner;
            }

            PubSubManager.NotifyBroadcast("General:KillToastNotifications", this);
            CenterToParentOrScreen(controlToCenterOn);
            // ShowDialog blocks until the form closes. The form is disposed right after, and a
            // disposed form cannot be shown again, so an instance shows as a dialog once.
            var result = _baseHostForm.ShowDialog();
            _baseHostForm.Dispose();
            return result;
        }

        /// <summary>
        /// Empty by default. The element host calls it while disposing, so derived views put their
        /// cleanup here.
        /// </summary>
        public virtual void Dispose() {
            // Custom dispose container method
        }

        /// <summary>
        /// The Form that hosts this WPF Form
        /// </summary>
        public BaseOfficeWinHost ContainerForm {
            get { return _baseHostForm; }
        }

        /// <summary>
        /// The size of this form
        /// </summary>
        public Size FormSize {
            get { return _formSize; }
            // Keeps the unscaled size but applies a DPI-scaled pixel size to the form; for
            // example, 300 by 190 at factor 1.5 gives 450 by 285.
            set {
                _formSize = value;
                var width = GetCorrectedDimensionAsPerResoultion(Convert.ToInt32(_formSize.Width));
                var height = GetCorrectedDimensionAsPerResoultion(Convert.ToInt32(_formSize.Height));
                _baseHostForm.Size = new System.Drawing.Size(width, height);
            }
        }

        /// <summary>
        /// The Border Style for this form
        /// </summary>
        public FormBorderStyle FormStyle {
            get { return _baseHostForm.FormBorderStyle; }
            set { _baseHostForm.FormBorderStyle = value; }
        }

        public bool ShowOnTop {
            get { return _baseHostForm.TopMost; }
            set { _baseHostForm.TopMost = value; }
        }

        public bool Minimize {
            get { return _baseHostForm.MinimizeBox; }
            set { _baseHostForm.MinimizeBox = value; }
        }

        public bool Maximize {
            get { return _baseHostForm.MaximizeBox; }
            set { _baseHostForm.MaximizeBox = value; }
        }

        #region private functions

        /// <summary>
        /// Centers the form to the ribbon container
        /// </summary>
        private void CenterToWinHostUserControl(BaseOfficeWinHostUserControl controlToCenterOn) {
            // FindWindowEx looks for the child of the Office main window with class
            // MsoCommandBarDock and title MsoDockRight; that window's screen rectangle gives the
            // origin.
            var ribbonBounds = User32.GetWindowRectangle(User32.FindWindowEx(OfficeApplicationWindow.Default.Handle,
                IntPtr.Zero, "MsoCommandBarDock", "MsoDockRight"));
            // Centres the form across the control's size from the dock's top-left corner, plus the
            // scaled offset. For example, with the dock at (1500, 100), a 400 by 600 control, a
            // 300 by 200 form and factor 1: X = 1500 + 5 + 50 = 1555 and Y = 100 + 200 = 300.
            Point location = new Point(
                ribbonBounds.Left + GetCorrectedDimensionAsPerResoultion(OFFSET_CHILDWINDOW_INTASKPANE) +
                (controlToCenterOn.Width - _baseHostForm.Width) / 2,
                 ribbonBounds.Top + (controlToCenterOn.Height - _baseHostForm.Height) / 2
                );
            _baseHostForm.Location = location;
        }

        /// <summary>
        /// Sets the location of the form to be centered to the screen
        /// </summary>
        private void CenterToScreen() {
            // Uses the working area of the screen that holds the form. Math.Max keeps the top-left
            // corner inside that area when the form is larger; for example, an area at (0, 0) that
            // is 1920 wide with a 2000-wide form gives X = max(0, -40) = 0.
            var scr = Screen.FromControl(_baseHostForm);
            var area = scr.WorkingArea;

            var screenCenter = new Point {
                X = Convert.ToInt32(Math.Max(area.X,
                area.X + (area.Width - _baseHostForm.Width) / 2)),
                Y = Convert.ToInt32(Math.Max(area.Y,
                area.Y + (area.Height - _baseHostForm.Height) / 2))
            };

            _baseHostForm.Location = screenCenter;
        }

        /// <summary>
        /// Centers the form to the WinHostForm container provided
        /// </summary>
        private void CenterToWinHostForm() {
            // Assumes the owner is a BaseOfficeWinHost, because the result of the as-cast is
            // dereferenced. A task pane owner is handled like the control case, using the owner's
            // size against the right dock.
            if ((_baseHostForm.Owner as BaseOfficeWinHost).IsTaskPane) {
                var ribbonBounds = User32.GetWindowRectangle(User32.FindWindowEx(OfficeApplicationWindow.Default.Handle,
                    IntPtr.Zero, "MsoCommandBarDock", "MsoDockRight"));
                Point locationFromTaskPane = new Point(
                    ribbonBounds.Left + GetCorrectedDimensionAsPerResoultion(OFFSET_CHILDWINDOW_INTASKPANE)
                    + (_baseHostForm.Owner.Width - _baseHostForm.Width) / 2,
                     ribbonBounds.Top + (_baseHostForm.Owner.Height - _baseHostForm.Height) / 2);
                _baseHostForm.Location = locationFromTaskPane;
                return;
            }

            // Shifts the form down by half the owner's non-client height; for example, an owner
            // Height of 500 with ClientSize.Height 460 adds 20.
            int fixOwnerBorderHeight = ((_baseHostForm.Owner.Height - _baseHostForm.Owner.ClientSize.Height) / 2);
            Point location = new Point(_baseHostForm.Owner.Left + (_baseHostForm.Owner.Width - _baseHostForm.Width) / 2,
                                     _baseHostForm.Owner.Top + fixOwnerBorderHeight + (_baseHostForm.Owner.Height - _baseHostForm.Height) / 2);
            _baseHostForm.Location = location;
        }

        /// <summary>
        /// A common location logic for showing the form
        /// </summary>
        private void CenterToParentOrScreen(BaseOfficeWinHostUserControl controlToCenterOn = null) {
            // Order of preference: an explicit control, then the screen when there is no owner,
            // otherwise the owner form.
            if (controlToCenterOn != null) {
                CenterToWinHostUserControl(controlToCenterOn);
                return;
            }

            if (_baseHostForm.Owner == null) {
                CenterToScreen();
                return;
            }

            CenterToWinHostForm();
        }

        /// <summary>
        /// Whether the form being attempted to open is already open. If so, simply bring it forward.
        /// </summary>
        /// <returns></returns>
        private bool IsAlreadyOpen() {
            // The OpenForms indexer looks up a form by Name and returns null when none matches. A
            // minimized match is restored before it is activated.
            if (System.Windows.Forms.Application.OpenForms[_formId] != null) {
                var openForm = System.Windows.Forms.Application.OpenForms[_formId];
                if (openForm.WindowState == System.Windows.Forms.FormWindowState.Minimized) {
                    openForm.WindowState = System.Windows.Forms.FormWindowState.Normal;
                }

                openForm.Activate();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Whether the form should open, based on the isMultipleInstancesAllowed supplied from a consumer
        /// </summary>
        /// <param name="isMultipleInstancesAllowed"></param>
        /// <returns></returns>
        private bool ShouldOpenForm(bool isMultipleInstancesAllowed) {
            // IsAlreadyOpen runs first in every case, so an existing form is restored and
            // activated even when multiple instances are allowed and a new one opens as well. The
            // method returns false only when a match exists and multiple instances are not
            // allowed.
            if (IsAlreadyOpen() && !isMultipleInstancesAllowed) {
                return false;
            }

            return true;
        }

        private int GetCorrectedDimensionAsPerResoultion(int domension) {
            // Multiplies by the DPI factor and rounds with Math.Round's default to-even rule; for
            // example, 5 at 1.5 is 7.5, which becomes 8, while 2.5 would become 2.
            return Convert.ToInt32(Math.Round(domension * _dpiFactor));
        }

        #endregion private functions
    }


    /// <summary>
    /// Used for hosting a WPF User control inside a windows form
    /// </summary>
    public class OfficeElementHostUserControl : ElementHost {
        private System.Windows.Forms.UserControl _hostingForm;
        private BaseOfficeWPFHostTaskPane _hostedControl;
        private bool _disposed;

        /// <summary>
        /// On the wrapper's Load, the host docks itself inside the wrapper and adopts the WPF
        /// control as its child. When the wrapper's handle is destroyed, the host disposes itself.
        /// </summary>
        public OfficeElementHostUserControl(System.Windows.Forms.UserControl hostingForm,
                                BaseOfficeWPFHostTaskPane hostedControl) {
            _hostingForm = hostingForm;
            _hostedControl = hostedControl;

            _hostingForm.HandleDestroyed += HostingFormDestroyed;
            _hostingForm.Load += HostingFormLoaded;
        }

        void HostingFormDestroyed(object sender, EventArgs e) {
            Dispose();
        }

        void HostingFormLoaded(object sender, EventArgs e) {
            _hostingForm.SuspendLayout();
            _hostingForm.AutoSize = false;
            AutoSize = false;
            Dock = DockStyle.Fill;
            Location = new System.Drawing.Point(0, 0);
            _hostingForm.Controls.Add(this);
            Child = _hostedControl;
            _hostingForm.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing) {
            // The _disposed flag makes repeated Dispose calls clean up only once.
            if (disposing && !_disposed) {
                _disposed = true;
                if (_hostingForm != null) {
                    // Removes itself from the wrapper and unhooks both handlers before disposing
                    // the child.
                    _hostingForm.Controls.Remove(this);
                    _hostingForm.Load -= HostingFormLoaded;
                    _hostingForm.HandleDestroyed -= HostingFormDestroyed;
                }

                // Disposes the hosted WPF control through its own Dispose, then clears Child and
                // the field so this host releases it.
                if (Child != null) {
                    (Child as BaseOfficeWPFHostTaskPane).Dispose();
                }

                Child = null;
                _hostedControl = null;
            }

            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Form counterpart of the host above. It docks into the form on Load and disposes itself on
    /// FormClosing unless the close was cancelled.
    /// </summary>
    public class OfficeElementHost : ElementHost {
        private Form _hostingForm;
        private BaseOfficeWPFHost _hostedControl;
        private bool _disposed;

        public OfficeElementHost(Form hostingForm,
                                 BaseOfficeWPFHost hostedControl) {
            _hostingForm = hostingForm;
            _hostedControl = hostedControl;

            _hostingForm.Load += _hostingForm_Load;
            _hostingForm.FormClosing += _hostingForm_FormClosing;
        }

        private void _hostingForm_FormClosing(object sender, FormClosingEventArgs e) {
            // Skips disposal when an earlier handler, such as BaseOfficeWPFHost.OnFormClosing
            // after a WindowClosing subscriber, has cancelled the close.
            if (!e.Cancel) {
                Dispose();
            }
        }

        private void _hostingForm_Load(object sender, EventArgs e) {
            _hostingForm.SuspendLayout();
            _hostingForm.AutoSize = false;
            AutoSize = false;
            Dock = DockStyle.Fill;
            Location = new Point(0, 0);
            _hostingForm.Controls.Add(this);
            Child = _hostedControl;
            _hostingForm.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing) {
            if (disposing && !_disposed) {
                _disposed = true;
                if (_hostingForm != null) {
                    _hostingForm.Controls.Remove(this);
                    _hostingForm.Load -= _hostingForm_Load;
                    _hostingForm.FormClosing -= _hostingForm_FormClosing;
                }
                // Calls BaseOfficeWPFHost.Dispose, which is virtual and empty unless a derived
                // view overrides it.
                if (Child != null) {
                    (Child as BaseOfficeWPFHost).Dispose();
                }
                Child = null;
                _hostedControl = null;
            }
            base.Dispose(disposing);
        }
    }
}
