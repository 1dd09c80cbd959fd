using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LanbeLio.Client.Native;
using FENDALIO.PlatformInvoke;
using LanbeLio.Client.Windows;
using FENDALIO.WindowsHelper;
using FENDALIO.ComWrappers;
using FENDALIO.ExcelWrappers;
using FENDALIO.Interfaces;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.UIHelper;
using FENDALIO.Utilities;
using FENDALIO.Utilities.Enums;
using FENDALIO.Utilities.Helper;
using System.Drawing;
using Point = System.Drawing.Point;
using FENDALIO.Logging;
using LanbeLio.OfficeFormula.UI.Windows.Sticky;
using FENDALIO.Localization;
using FENDALIO.UsageTracking;

namespace LanbeLio.OfficeFormula.UI.Windows.Forms
{
    /// <summary>
    /// Base dialog for the add-in. It positions itself relative to the host window, optionally
    /// restores its saved size and position, and records open forms per host window.
    /// </summary>
    public class BaseOfficeWinForm : Form, IOfficeForm
    {
        /// <summary>
        /// Keys under which sticky size and location are stored. Location is saved as a percentage
        /// of the host half-size rather than in pixels.
        /// </summary>
        private const string c_formSizeHeightKey = "FormHeight";
        private const string c_formSizeWidthKey = "FormWidth";
        private const string c_formLocationOffsetX = "FormLocationPercentOffsetX";
        private const string c_formLocationOffsetY = "FormLocationPercentOffsetY";

        // WndProc pre and post processors to allow derived forms to register for
        // message processing without inheriting from BaseOfficeWinForm
        private WndProcPreprocessorDelegate _wndProcPreprocessor;
        private WndProcDelegate _wndProcPostprocessor;

        public string FormId;
        private FormPropertyCollection _stickyProperties;
        private Point _initialLocation;
        private Point _initialOffset;
        private Size _initialSize;
        private Size _defaultSize;
        private bool _disposed;
        /// <summary>
        /// Keyed by host window handle. Forms are added when their handle is created and removed on
        /// dispose. These lists are static and shared by every form.
        /// </summary>
        private static Dictionary<IntPtr, List<BaseOfficeWinForm>> _windowOpenNonModalForms = new Dictionary<IntPtr, List<BaseOfficeWinForm>>();
        private static Dictionary<IntPtr, List<BaseOfficeWinForm>> _windowOpenModalForms = new Dictionary<IntPtr, List<BaseOfficeWinForm>>();

        protected bool IsRunningInOffice
        {
            get { return User32.IsWindow(OfficeApplicationWindow.Default.Handle); }
        }

        protected override void WndProc(ref Message m)
        {
            // Copied to locals first so a handler reset in the middle of a message does not cause
            // a null call.
            WndProcPreprocessorDelegate preHandler = _wndProcPreprocessor;
            if (null != preHandler)
            {
                // A preprocessor that returns true consumes the message: neither the base handling
                // nor the postprocessor runs.
                if (preHandler(ref m)) return;
            }

            base.WndProc(ref m);

            WndProcDelegate postHandler = _wndProcPostprocessor;
            if (null != postHandler)
            {
                postHandler(ref m);
            }
        }

        public void SetWndProcPreprocessor(WndProcPreprocessorDelegate handler)
        {
            _wndProcPreprocessor = handler;
        }

        public void SetWndProcPostprocessor(WndProcDelegate handler)
        {
            _wndProcPostprocessor = handler;
        }

        protected override void OnLoad(EventArgs e)
        {
            if (!DesignMode)
            {
                LoadRuntimeMode();
            }

            base.OnLoad(e);
        }

        /// <summary>
        /// This method is only designed for use with a limited set of forms in which a known set of disparate
        /// unmanaged dialogs might need to be open such that the state of the forms and data entered can be
        /// retained.  Examples of this include the MemberLookup dialog and the Historical Data dialogs.
        /// </summary>
        public static void CloseAllNonModalForms()
        {
            if (null != _windowOpenNonModalForms)
            {
                foreach (var forms in _windowOpenNonModalForms)
                {
                    // Iterates over a copy because Close can dispose the form, and disposing
                    // removes it from this same list.
                    foreach (var f in new List<BaseOfficeWinForm>(forms.Value))
                    {
                        f.Close();
                    }
                }
                
                // Cleared afterwards, so forms whose close was cancelled are no longer tracked
                // either.
                _windowOpenNonModalForms.Clear();
            }
        }

        /// <summary>
        /// Non-modal forms are checked first. The first visible one is returned, in dictionary
        /// order.
        /// </summary>
        public static BaseOfficeWinForm GetFirstActiveOpenForm()
        {
            BaseOfficeWinForm form = FindActiveForm(_windowOpenNonModalForms);
            if (null == form)
            {
                form = FindActiveForm(_windowOpenModalForms);
                if (null != form)
                    TraceLogger.Instance.Get(TraceCategory.CommonUI).TraceEvent(System.Diagnostics.TraceEventType.Verbose, (int)CommonUIEventType.FORM_INFORMATION, "Active Modal Form Found: Name =(" + form.Name + ")");
                else
                    TraceLogger.Instance.Get(TraceCategory.CommonUI).TraceEvent(System.Diagnostics.TraceEventType.Verbose, (int)CommonUIEventType.FORM_INFORMATION, "No Active Form Found");
            }
            else
                TraceLogger.Instance.Get(TraceCategory.CommonUI).TraceEvent(System.Diagnostics.TraceEventType.Verbose, (int)CommonUIEventType.FORM_INFORMATION, "Active Non Modal Form Found: Name =(" + form.Name + ")");

            return form;
        }

        /// <summary>
        /// Returns true and shows an error toast when any tracked form is visible; callers use this
        /// to block opening another form.
        /// </summary>
        public static bool CheckActiveForm()
        {
            bool returnValue = false;
            BaseOfficeWinForm form = BaseOfficeWinForm.GetFirstActiveOpenForm();
            if (null != form)
            {
                returnValue = true;
                string strformText = String.Empty;
                if(null != form.Text)
                    strformText = form.Text;
                ToastNotificationManager.Instance.Show("Please close all other open Example Markets forms before proceeding.(" + strformText + ")", ToastNotificationType.Error);
            }
            return returnValue;
        }

        private static BaseOfficeWinForm FindActiveForm(Dictionary<IntPtr, List<BaseOfficeWinForm>> windowOpenForms)
        {
            foreach (List<BaseOfficeWinForm> l in windowOpenForms.Values)
            {
                foreach (BaseOfficeWinForm form in l)
                {
                    if (form.Visible)
                    {
                        return form;
                    }
                }
            }
            return null;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            try
            {
                base.OnHandleCreated(e);

                // Subclass only when running in office (not in test mode)
                if (!DesignMode && IsRunningInOffice)
                {
                    IntPtr officeHandle = OfficeApplicationWindow.Default.Handle;
                    // Only modal forms in Excel go to the modal list; everything else, including
                    // modal forms in other hosts, is tracked as non-modal.
                    if (Modal && RegistryOfficeSettings.Default.PluginType == OfficeApplicationId.Excel)
                    {
                        if (!_windowOpenModalForms.ContainsKey(officeHandle))
                            _windowOpenModalForms.Add(officeHandle, new List<BaseOfficeWinForm>());
                        _windowOpenModalForms[officeHandle].Add(this);
                    }
                    else
                    {
                        if (!_windowOpenNonModalForms.ContainsKey(officeHandle))
                            _windowOpenNonModalForms.Add(officeHandle, new List<BaseOfficeWinForm>());
                        _windowOpenNonModalForms[officeHandle].Add(this);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure here is logged and swallowed so that creating the form still succeeds.
                Logger.Default.Error(ex, "Unable to subclass form of type: " + this.GetType().ToString());
            }
        }

        private void LoadRuntimeMode()
        {
            if (!Modal)
            {
                if (IsRunningInOffice)
                {
                    MakeChild();
                }
            }
        }

        public virtual DialogResult ShowOfficeDialog()
        {
            //this ensures that the measurements happen consistently in a manner that is not dependant on the dpi aware settings
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            // With zero offsets the form is centred, or placed at its saved sticky offset.
            return this.ShowOfficeDialog(0, 0);
        }

        public DialogResult ShowOfficeDialogInExcel()
        {
            // Turn off screen updating to prevent the spreadsheet from
            // updating in the background (prevents flickering).
            ExcelState state = new ExcelState(LanbeLio.Excel.Addin.Default.GlobalApplicationWapper_DoNotDispose.GetActiveWorkbook(false));
            state.ScreenUpdating = ExcelState.ExcelStatus.False;
            state.Push();
            try
            {
                return ShowOfficeDialog();
            }
            finally
            {
                state.Pop();
            }
        }

        public virtual DialogResult ShowOfficeDialog(int xOffset, int yOffset)
        {
            TopLevel = true;

            Point location = GetSavedFormLocationOffsetOrDefault(new Point(xOffset, yOffset));
            // Right-docked uses the offset as an absolute position; otherwise the form is centred
            // on the host's screen rectangle plus the offset.
            if (BaseOfficeWPFForm.IsRightDocked)
            {
                SetFormPosition(location.X, location.Y, true);
            }
            else
            {
                SetFormPosition(false, location.X, location.Y);
            }
            
            // Must be Manual, or the Location set just above would be overridden when the dialog
            // is shown.
            StartPosition = FormStartPosition.Manual;
            return this.ShowDialog(OfficeApplicationWindow.Default);
        }

        protected override void OnShown(EventArgs e)
        {
            // Captured once the form is on screen; the close handler measures how far the user
            // moved and resized it from here.
            _initialLocation = Location;
            _initialSize = Size;

            base.OnShown(e);
        }

        public void ShowOfficeForm(IWin32Window owner = null)
        {
            //this ensures that the measurements happen consistently in a manner that is not dependant on the dpi aware settings
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ShowOfficeForm(0, 0, owner);
        }

        public void ShowOfficeForm(int xOffset, int yOffset, IWin32Window owner = null)
        {
            TopLevel = true;

            // getting the handle so that grandchildren of a form can remember it's position
            IntPtr h = Handle;

            Point location = GetSavedFormLocationOffsetOrDefault(new Point(xOffset, yOffset));
            if (BaseOfficeWPFForm.IsRightDocked)
            {
                SetFormPosition(location.X, location.Y, true);
            }
            else if(BaseOfficeWPFForm.IsIndependent)
            {
                SetFormPosition(false, location.X, location.Y);
            }
            else
            {
                // The default path positions the form relative to the host, with coordinates
                // measured from the host's client origin.
                SetFormPosition(true, location.X, location.Y);
            }

            if(null == owner)
                Show();
            else
                Show(owner);
        }

        /// <summary>
        /// Make this form a child of the excel process.
        /// </summary>
        protected void MakeChild()
        {
            if ((LanbeLio.Excel.Addin.Default.ExcelInfo != null) &&
                (RegistryOfficeSettings.Default.MsoVersion >= FENDALIO.SystemConfiguration.MsoVersion.Office2013))
            {
                // This is needed to ensure the active window is Excel before 
                // detecting the active window using GetActiveWindow. This is needed 
                // since Excel processes windows messages (search forms) behind
                // the scenes before we implicitly call GetActiveWindow and the focus
                // is not necessarily on the Excel window
                User32.SetActiveWindow(OfficeApplicationWindow.Default.Handle);
                IntPtr handleOfActiveWindow = User32.GetActiveWindow();

                // Make sure we're not setting this form as its own parent.
                if (User32.GetActiveWindow() != Handle)
                {
                    User32.SetParent(Handle, handleOfActiveWindow);
                }
            }
            else
            {
                // If we're running in Excel, set the parent of this form to be
                // the Excel process window.
                User32.SetParent(Handle, OfficeApplicationWindow.Default.Handle);
            }

            // Make sure the child doesn't have a customization container associated with it
            OnObjectCustomizationButtonsHelper.SetParentWindow(this.Handle, IntPtr.Zero);
        }

        public void MakeIndependent()
        {
            // A zero parent makes the window top-level again.
            User32.SetParent(this.Handle, IntPtr.Zero);
        }

        protected static void SafeDispose(IDisposable obj)
        {
            if (obj != null)
                obj.Dispose();
        }

        public BaseOfficeWinForm()
        {
            // By default the full type name is the key for sticky properties, so all instances of
            // a type share their saved size and position.
            FormId = GetType().FullName;
            Initialize();
        }

        public BaseOfficeWinForm(string formId)
        {
            FormId = formId;
            Initialize();
        }

        private void Initialize()
        {
            _defaultSize = base.DefaultSize;

            Icon = ThisAssembly.LoadResourceIcon("excelPlugin16.ico");
            ShowIcon = false;

            Font = new System.Drawing.Font("Tahoma", 8.25F);     // enforce font size

            Load += new EventHandler(BaseOfficeWinForm_Load);
            FormClosed += new FormClosedEventHandler(BaseOfficeWinForm_FormClosed);
            // These statics are reset whenever any form is constructed, so those flags must be set
            // after construction and before showing.
            BaseOfficeWPFForm.IsRightDocked = false;
            BaseOfficeWPFForm.IsIndependent = false;
        }

        public bool IsFormSizeSticky { get; set; }
        public bool IsFormLocationSticky { get; set; }

        public FormPropertyCollection StickyProperties
        {
            get
            {
                if (_stickyProperties == null)
                {
                    // Loaded lazily on first access and then reused for the life of the form.
                    _stickyProperties = FormPropertySaver.GetSavedProperties(FormId);
                }
                return _stickyProperties;
            }
        }

        public void SetDefaultSize(Size defaultSize)
        {
            _defaultSize = defaultSize;
        }

        #region Sticky Properties
        private void BaseOfficeWinForm_Load(object sender, EventArgs e)
        {
            if (IsFormSizeSticky)
            {
                Size = GetSavedFormSizeOrDefault();
            }
        }

        protected virtual void BaseOfficeWinForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if(null != UsageTrackingToken)
            {
                // Only OK or Yes counts as success; every other result, including closing the
                // window, is tracked as cancelled.
                if (this.DialogResult == DialogResult.OK || this.DialogResult == DialogResult.Yes)
                    UsageTracking.TrackSuccess(UsageTrackingToken);
                else
                    UsageTracking.TrackCancelled(UsageTrackingToken);
            }

            // Save sticky properties on close
            if (IsFormSizeSticky)
            {
                StickyProperties.SetProperty(c_formSizeHeightKey, Height.ToString());
                StickyProperties.SetProperty(c_formSizeWidthKey, Width.ToString());
            }

            if (IsFormLocationSticky)
            {
                // Half the change in size is added so that the centre of the form is what gets
                // saved. For example, a form moved 10 px right and widened by 40 px saves the
                // offset +30.
                int sizeChangeWidth = Size.Width - _initialSize.Width;
                int sizeChangeHeight = Size.Height - _initialSize.Height;

                int xOffset = Location.X - _initialLocation.X + _initialOffset.X + sizeChangeWidth / 2;
                int yOffset = Location.Y - _initialLocation.Y + _initialOffset.Y + sizeChangeHeight / 2;

                // Saved as a percentage of the host half-width, so the position scales when the
                // host window changes size.
                var percentOffset = ConvertPixelOffsetToPercentOffset(xOffset, yOffset);
                StickyProperties.SetProperty(c_formLocationOffsetX, percentOffset.X.ToString());
                StickyProperties.SetProperty(c_formLocationOffsetY, percentOffset.Y.ToString());
            }

            // Writes only when something was set, so forms without sticky flags do not persist
            // anything.
            if (StickyProperties.HasSetProperties)
            {
                FormPropertySaver.SaveProperties(StickyProperties);
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // Only clean up if the form was loaded in Office
            if (!_disposed && IsHandleCreated && IsRunningInOffice)
            {
                OnObjectCustomizationButtonsHelper.SetParentWindow(OfficeApplicationWindow.Default.Handle, Handle);

                #region Maintain the list of current forms

                // Modal can already be false by dispose time, so the form is looked for in both
                // lists; both removal helpers tolerate the form not being present.
                RemoveFormFromModalFormsList();
                RemoveFormFromNonModalFormsList();

                #endregion

                _disposed = true;
            }

            base.Dispose(disposing);
        }

        private void RemoveFormFromModalFormsList()
        {
            foreach (var l in _windowOpenModalForms.Values)
            {
                if (l.Contains(this))
                {
                    l.Remove(this);
                }
            }
        }

        private void RemoveFormFromNonModalFormsList()
        {
            foreach (var l in _windowOpenNonModalForms.Values)
            {
                if (l.Contains(this))
                {
                    l.Remove(this);
                }
            }
        }

        protected void SetFormPosition(bool isOfficeApplicationParent)
        {
            SetFormPosition(isOfficeApplicationParent, 0, 0);
        }

        protected void SetFormPosition(int xOffset, int yOffset, bool isRightDocked)
        {
            // Restoring a minimised host first ensures GetWindowRect returns real bounds rather
            // than the minimised ones.
            if (User32.IsWindowMinimized(OfficeApplicationWindow.Default.Handle))
            {
                User32.ShowWindow(OfficeApplicationWindow.Default.Handle, Win32API.ShowWindow.SW_SHOWRESTORE);
            }

            Rectangle rect = OfficeApplicationWindow.GetWindowRect();

            Point pt = new Point();

            // store the initial offset passed in as parameters
            _initialOffset = new Point(xOffset, yOffset);

            // A form larger than the host snaps to the host's edge; otherwise the offset is used
            // directly as the position.
            if (this.Width > rect.Width)
                pt.X = rect.Left;
            else
                pt.X = _initialOffset.X;

            if (this.Height > rect.Height)
                pt.Y = rect.Top;
            else
                pt.Y = _initialOffset.Y;

           // Need to check for negative offsets specified via xOffset and yOffset parameters
           // on the method handler, because when you have left/right navigation we don't want the
           // form to go to the very top, so the notification is properly displayed (this was
           // happening with the OfficeNotifier notifications that come through denial of service,
           // which require immediate attention)
           if (pt.X < 0)
                pt.X = 0;
           if (pt.Y < 0)
                pt.Y = 0;

           Location = pt;
        }


        protected void SetFormPosition(bool isOfficeApplicationParent, int xOffset, int yOffset)
        {
            // With no host window there is nothing to centre on, so the form keeps its current
            // location.
            if (OfficeApplicationWindow.Default.Handle == IntPtr.Zero) return;

            if (User32.IsWindowMinimized(OfficeApplicationWindow.Default.Handle))
            {
                User32.ShowWindow(OfficeApplicationWindow.Default.Handle, Win32API.ShowWindow.SW_SHOWRESTORE);
            }

            Rectangle rect = OfficeApplicationWindow.GetWindowRect();

            Point pt = new Point();

            if (this.Width > rect.Width)
                pt.X = rect.Left;
            else
            {
                // if the form is not relative to the Office application parent,
                // take into account the offset of the parent
                if (isOfficeApplicationParent)
                    pt.X = rect.Width / 2 - (this.Width / 2);
                else
                    pt.X = rect.Left + (rect.Width / 2 - (this.Width / 2));
            }

            if (this.Height > rect.Height)
                pt.Y = rect.Top;
            else
            {
                // if the form is not relative to the Office application parent,
                // take into account the offset of the parent
                if (isOfficeApplicationParent)
                    pt.Y = rect.Height / 2 - (this.Height / 2);
                else
                    pt.Y = rect.Top + (rect.Height / 2 - (this.Height / 2));
            }

            // store the initial offset passed in as parameters
            _initialOffset = new Point(xOffset, yOffset);

            // include param offset; all forms should always be adjusted relative to the
            // office application parent
            pt.X = pt.X + _initialOffset.X;
            pt.Y = pt.Y + _initialOffset.Y;

            // Need to check for negative offsets specified via xOffset and yOffset parameters
            // on the method handler, because when you have left/right navigation we don't want the
            // form to go to the very top, so the notification is properly displayed (this was
            // happening with the OfficeNotifier notifications that come through denial of service,
            // which require immediate attention)
            if (pt.X < 0)
                pt.X = 0;
            if (pt.Y < 0)
                pt.Y = 0;

            // make sure the form is not off screen (take the office parent's 
            // offset into account)
            if (!isOfficeApplicationParent)
            {
                if (pt.X < rect.Left)
                    pt.X = rect.Left;
                if (pt.Y < rect.Top)
                    pt.Y = rect.Top;
            }

            Location = pt;
        }

        protected override Size DefaultSize
        {
            get { return _defaultSize; }
        }

        private Size GetSavedFormSizeOrDefault()
        {
            Size size = DefaultSize;

            int pValue;

            string formHeightStr = StickyProperties.GetProperty(c_formSizeHeightKey);
            // Missing or unparsable values fall back to each dimension's default separately.
            if (formHeightStr != null && Int32.TryParse(formHeightStr, out pValue))
            {
                size.Height = pValue;
            }

            string formWidthStr = StickyProperties.GetProperty(c_formSizeWidthKey);
            if (formWidthStr != null && Int32.TryParse(formWidthStr, out pValue))
            {
                size.Width = pValue;
            }

            return size;
        }

        private Point GetSavedFormLocationOffsetOrDefault(Point defaultOffset)
        {
            Point offset = defaultOffset;
            if (!IsFormLocationSticky)
            {
                return offset;
            }

            double xOffsetPercent;
            double yOffsetPercent;

            string xOffsetStr = StickyProperties.GetProperty(c_formLocationOffsetX);
            string yOffsetStr = StickyProperties.GetProperty(c_formLocationOffsetY);
            // Both axes must parse, or the default offset is used for both.
            if (xOffsetStr != null && yOffsetStr != null && Double.TryParse(xOffsetStr, out xOffsetPercent) && Double.TryParse(yOffsetStr, out yOffsetPercent))
            {
                // enforce a max range on the percentages just in case any slightly out of
                // bounds values were saved
                if (xOffsetPercent > 100) xOffsetPercent = 100;
                if (xOffsetPercent < -100) xOffsetPercent = -100;
                if (yOffsetPercent > 100) yOffsetPercent = 100;
                if (yOffsetPercent < -100) yOffsetPercent = -100;

                offset = ConvertPercentOffsetToPixelOffset(xOffsetPercent, yOffsetPercent);
            }

            return offset;
        }

        private System.Windows.Point ConvertPixelOffsetToPercentOffset(int xOffset, int yOffset)
        {
            var officeWindow = OfficeApplicationWindow.GetWindowRect();
            // Integer division happens before the conversion to double. A zero width or height
            // gives a zero divisor, which results in infinity or NaN rather than an exception.
            double officeWindowHalfWidth = officeWindow.Width / 2;
            double officeWindowHalfHeight = officeWindow.Height / 2;

            // Simplifies to 100 * offset / halfWidth. For example, a 1000 px host with a 250 px
            // offset gives 50.
            double xOffsetPercent = 100 * (1 - (officeWindowHalfWidth - xOffset) / officeWindowHalfWidth);
            double yOffsetPercent = 100 * (1 - (officeWindowHalfHeight - yOffset) / officeWindowHalfHeight);

            return new System.Windows.Point(xOffsetPercent, yOffsetPercent);
        }

        private Point ConvertPercentOffsetToPixelOffset(double xOffsetPercent, double yOffsetPercent)
        {
            var officeWindow = OfficeApplicationWindow.GetWindowRect();

            // Inverse of the save conversion: 50 percent of a 1000 px host gives 250 px, truncated
            // toward zero.
            int offsetX = (int)((officeWindow.Width / 2) * (xOffsetPercent / 100));
            int offsetY = (int)((officeWindow.Height / 2) * (yOffsetPercent / 100));

            return new Point(offsetX, offsetY);
        }
        protected virtual bool PointWithInRectangle(Point p, Rectangle rect)
        {
            bool bPointWithinRectangle = false;
            if (p.X < (rect.X + rect.Width))
            {
                bPointWithinRectangle = true;
            }
            return bPointWithinRectangle;
        }

        /// <summary>
        /// Sets the usage tracking token for the form. This can be null if no tracking
        /// </summary>
        protected FENDALIO.UsageTracking.UsageTrackingToken UsageTrackingToken
        {
            get;
            set;
        }
    }
}
