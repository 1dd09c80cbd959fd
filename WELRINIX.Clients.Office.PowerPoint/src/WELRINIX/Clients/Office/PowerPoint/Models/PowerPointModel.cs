/*
 * Connects the shared Office model to a running PowerPoint instance. StartInternal stores the
 * application object, window handle and version details before the base start runs. Most
 * formatting and settings members first check the IsMioRunning and IsOfficeToolsRunning add-in
 * probes, and only ask OfficeModelingApiProvider when both succeed. The two allowed-format sets
 * are cached in fields until UpdateControls clears them and queues a ribbon invalidation on the
 * main thread. Legacy menu buttons map their tags to action ids through commandBarButtonActionMap,
 * which the click handler reads, and the explicit interface members pass COM calls straight to the
 * base class.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.Unity;
using Microsoft.Office.Core;
using System.Diagnostics;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Models.Formatting;
using WELRINIX.Clients.Office.Common.Storage.Folder;
using Microsoft.Office.Interop.PowerPoint;
using WELRINIX.Services.Common.Client.Json;
using WELRINIX.Clients.Office.Excel.Modeling;
using FENDALIO.ComWrappers;

namespace WELRINIX.Clients.Office.PowerPoint.Models
{
    [ComVisible(true)]
    [Guid("5B81A6AE-94F7-466A-825C-D6C1FF3AEBBD")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IPowerPointModel))]
    public partial class PowerPointModel : OfficeModel, IPowerPointModel, FENDALIO.Interfaces.IGObleViaPowerPoint
    {
        /// <summary>
        /// Process.GetProcessesByName takes a name without the ".exe" extension, so this is the
        /// bare executable name that GetCurrentProcess counts.
        /// </summary>
        private const string _powerPointProcess = "POWERPNT";
        /// <summary>
        /// Cache for the Empower format set; null means not loaded yet, so the property getter
        /// tries the provider again on its next read.
        /// </summary>
        private AllowedFormats _empowerAllowedFormats;
        /// <summary>
        /// Cache for the custom format set, with the same null-means-reload rule as the field
        /// above.
        /// </summary>
        private AllowedFormats _customAllowedFormats;

        /// <summary>
        /// Creates the three empty maps that InitializeCommandBars fills and
        /// CommandBarButtonClicked reads; they must exist before any menu is built.
        /// </summary>
        public PowerPointModel()
        {
            commandBars = new Dictionary<string, CommandBarPopup>();
            commandBarButtons = new Dictionary<string, CommandBarButton>();
            commandBarButtonActionMap = new Dictionary<string, string>();
        }

        protected override void StartInternal(object application)
        {
            // The cast throws InvalidCastException if the host object is not a PowerPoint
            // Application.
            PowerPoint = (Microsoft.Office.Interop.PowerPoint.Application)application;
            // The main window handle kept here is what GetActiveWindowHandle falls back to.
            Handle = new IntPtr(PowerPoint.HWND);
            ClientVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            OfficeVersion = PowerPoint.Version;
            // Strips the fixed prefix by its length, so an application name of "Microsoft
            // PowerPoint" becomes "PowerPoint"; a name shorter than the prefix would make Remove
            // throw.
            OfficeAppName = PowerPoint.Name.Remove(0, "Microsoft ".Length);
            OfficeAppBuild = PowerPoint.Build;
            OfficeAppFullName = PowerPoint.Name;
            // All fields above are assigned before the base start runs.
            base.StartInternal(application);
        }

        /// <summary>
        /// Empty override, so PowerPoint does not run the base import of autobackup settings.
        /// </summary>
        protected override void InvokeImportLatestAutobackupSettingsFromServer()
        {
            return;
        }

        protected override bool IsRibbonVisible
        {
            // Each read repeats the COM add-in lookup in IsOfficeToolsRunning; nothing is cached.
            get { return IsOfficeToolsRunning; }
        }

        protected override CommandBarControls CommandBarControls
        {
            // Fetched again through COM on every read, and this reference is not released here.
            get { return PowerPoint.CommandBars.ActiveMenuBar.Controls; }
        }

        public override bool IsOfficeToolsRunning
        {
            get
            {
                // Any exception from the lookup, for example when no add-in is registered under
                // this ProgID, lands in the outer catch and the property returns false.
                try
                {
                    // Office Tools is present
                    object myAppProgId = "MITEZA.PowerPointShell";

                    COMAddIns comAddIns = null;
                    COMAddIn comAddIn = null;
                    try
                    {
                        comAddIns = this.PowerPoint.COMAddIns;
                        comAddIn = comAddIns.Item(ref myAppProgId);
                        if (comAddIn != null)
                            return comAddIn.Connect;
                        else return false;
                    }
                    catch (Exception)
                    {
                        // Rethrowing lets the finally block release both COM references before the
                        // outer catch swallows the error.
                        throw;
                    }
                    finally
                    {
                        if (comAddIns != null)
                            comAddIns.SafeComRelease();
                        if (comAddIn != null)
                            comAddIn.SafeComRelease();
                    }
                }
                catch
                {
                    // intentionally empty, we just want to catch the exception
                }
                return false;
            }
        }

        public override bool IsMioRunning
        {
            get
            {
                // Unlike the ProgID lookup above, this add-in is found by comparing each add-in's
                // Guid string, case-insensitively.
                var myAppProgId = "{A6EAC3D6-1940-4212-A97F-D6CBD7628C9C}";

                COMAddIns comAddIns = null;
                try
                {
                    comAddIns = this.PowerPoint.COMAddIns;
                    // Exceptions during enumeration are not caught here, so they reach the caller,
                    // whereas IsOfficeToolsRunning turns them into false.
                    foreach (COMAddIn item in comAddIns)
                    {
                        try
                        {
                            if (item != null && String.Equals(item.Guid, myAppProgId, StringComparison.InvariantCultureIgnoreCase))
                            {
                                // Returns the connection state of the first matching add-in; the
                                // finally blocks still release this item and the collection before
                                // control leaves.
                                return item.Connect;
                            }
                        }
                        finally
                        {
                            if (item != null)
                                item.SafeComRelease();
                        }
                    }
                }
                finally
                {
                    if (comAddIns != null)
                    {
                        comAddIns.SafeComRelease();
                        comAddIns = null;
                    }
                }
                // Reached only when no add-in's Guid matches.
                return false;
            }
        }

        public bool IsEmpowerInEnterpriseMode()
        {
            return this.OfficeModelingApiProvider.IsEmpowerInEnterpriseMode();
        }

        public AllowedFormats EmpowerAllowedFormats
        {
            get
            {
                // IsMioRunning is checked first and && stops there, so the ProgID lookup runs only
                // when that add-in is present. If either check fails or the provider returns null,
                // the field stays null and the next read tries again.
                if (_empowerAllowedFormats == null && IsMioRunning && IsOfficeToolsRunning)
                    _empowerAllowedFormats = this.OfficeModelingApiProvider.GetEmpowerAllowedFormats();
                return _empowerAllowedFormats;
            }
            set
            {
                _empowerAllowedFormats = value;
            }
        }

        public EmpowerConstants.UpdateNotificationMode GetEmpowerUpdateSettings()
        {
            if (IsMioRunning && IsOfficeToolsRunning)
                return this.OfficeModelingApiProvider.GetEmpowerUpdateSettings();

            // AlwaysRemind is the fallback whenever either add-in is absent.
            return EmpowerConstants.UpdateNotificationMode.AlwaysRemind;
        }

        public void SetEmpowerUpdateSettings(EmpowerConstants.UpdateNotificationMode settings)
        {
            // When either add-in is absent the new setting is dropped without any error.
            if (IsMioRunning && IsOfficeToolsRunning)
                this.OfficeModelingApiProvider.SetEmpowerUpdateSettings(settings);
        }

        public List<string> GetEmpowerAllowedFontNames()
        {
            var formats = EmpowerAllowedFormats;
            if (formats != null && formats.FontNames != null)
            {
                // Sorts the cached list in place, so every later caller, including
                // GetEmpowerFontIndex, sees names in sorted order.
                formats.FontNames.Sort();
                return formats.FontNames;
            }
            else return null;
        }

        public List<FormattingColor> GetEmpowerAllowedFontColors()
        {
            var formats = EmpowerAllowedFormats;
            // Returns the cached list itself, not a copy; null when no format set could be loaded.
            if (formats != null)
                return formats.FontColors;
            else return null;
        }

        public List<FormattingColor> GetEmpowerAllowedFillColors()
        {
            var formats = EmpowerAllowedFormats;
            if (formats != null)
                return formats.FillColors;
            else return null;
        }

        public List<FormattingColor> GetEmpowerAllowedLineColors()
        {
            var formats = EmpowerAllowedFormats;
            if (formats != null)
                return formats.LineColors;
            else return null;
        }

        public AllowedFormats CustomAllowedFormats
        {
            get
            {
                // Same lazy load and retry-on-null rule as EmpowerAllowedFormats.
                if (_customAllowedFormats == null && IsMioRunning && IsOfficeToolsRunning)
                    _customAllowedFormats = this.OfficeModelingApiProvider.GetCustomAllowedFormats();
                return _customAllowedFormats;
            }
            set
            {
                _customAllowedFormats = value;
            }
        }

        public List<FormattingColor> GetCustomFontColors()
        {
            var formats = CustomAllowedFormats;
            if (formats != null)
                return formats.FontColors;
            else return null;
        }

        public List<FormattingColor> GetCustomFillColors()
        {
            var formats = CustomAllowedFormats;
            if (formats != null)
                return formats.FillColors;
            else return null;
        }

        public List<FormattingColor> GetCustomLineColors()
        {
            var formats = CustomAllowedFormats;
            if (formats != null)
                return formats.LineColors;
            else return null;
        }

        public bool EnableEmpowerFontDropdown()
        {
            // && stops early, so the provider is asked only when both add-ins are running.
            return IsMioRunning && IsOfficeToolsRunning && this.OfficeModelingApiProvider.EnableEmpowerFontDropdown();
        }

        public int GetEmpowerFontIndex()
        {
            // Stays -1 when an add-in is absent, no font list exists, or the selected name is not
            // in the list.
            int index = -1;
            if (IsMioRunning && IsOfficeToolsRunning)
            {
                var fontName = this.OfficeModelingApiProvider.GetEmpowerDropdownSelection();
                // Uses the sorted list, so the index matches that order: with ["Arial", "Calibri"]
                // and selection "Calibri", the result is 1.
                var fontNames = GetEmpowerAllowedFontNames();
                if (fontNames != null)
                    index = fontNames.IndexOf(fontName);
            }
            return index;
        }

        public int GetFontColorIndex(List<FormattingColor> colors)
        {
            if (IsMioRunning && IsOfficeToolsRunning)
            {
                var fontColor = this.OfficeModelingApiProvider.GetEmpowerFontColorDropownSelection();
                // The caller's color list, not the cached set, is what the selection is matched
                // against.
                int indexFont = GetColorIndex(fontColor, colors);
                return indexFont;
            }
            return -1;
        }

        public int GetFillColorIndex(List<FormattingColor> colors)
        {
            if (IsMioRunning && IsOfficeToolsRunning)
            {
                var fillColor = this.OfficeModelingApiProvider.GetEmpowerFillColorDropdownSelection();
                int indexFill = GetColorIndex(fillColor, colors);
                return indexFill;
            }
            return -1;
        }

        public int GetLineColorIndex(List<FormattingColor> colors)
        {
            if (IsMioRunning && IsOfficeToolsRunning)
            {
                var lineColor = this.OfficeModelingApiProvider.GetEmpowerLineColorDropdownSelection();
                int indexLine = GetColorIndex(lineColor, colors);
                return indexLine;
            }
            return -1;
        }

        /// <summary>
        /// Linear search on OleColor that returns the first match. For a selection of 255 against
        /// OleColors [0, 255, 255], the result is 1. A null selection gives -1.
        /// </summary>
        private int GetColorIndex(int? colorToMatch, List<FormattingColor> colorsToMatchAgainst)
        {
            if (colorToMatch != null)
            {
                for (int i = 0; i < colorsToMatchAgainst.Count; i++)
                {
                    if (colorsToMatchAgainst[i].OleColor == colorToMatch.Value)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        public override void UpdateControls()
        {
            // With no ribbon, nothing happens and both caches keep their old values.
            if (RibbonUI != null)
            {
                // The PowerPoint user control needs to be informed that some global has changed, and to reevaluate
                // all controls.  However, PowerPoint contains windows that Eclipse does not, namely, the dialogs.  Right
                // now the host does not communicate when a new dialog has been opened.  That means that even though we
                // remotely invalidate the entire surface, it will not affect the newly-opened pane/dialog.
                //
                // In the past, we attempted to send a Settings Update message, but right now the PowerPoint UserControl subscribes to
                // more messages, and it's too many points of failure.  Instead, we want to send the "invalidate" miscellaneous
                // operation.  In an effort to not mess with the implementation of the system overall, we can just call Ribbon.Invalidate().
                EmpowerAllowedFormats = null;
                // Clearing both caches makes the next read of either property fetch fresh formats
                // from the provider.
                CustomAllowedFormats = null;
                // BeginInvoke queues the invalidation on the main thread and returns at once, so
                // UpdateControls does not wait for the redraw.
                mainThreadDispatcher.BeginInvoke(new Action(() =>
                {
                    RibbonUI.Invalidate();
                }));
            }
        }

        protected override IntPtr GetActiveWindowHandle()
        {
            try
            {
                // ActiveWindow is read twice through COM, once for the null check and once for its
                // handle.
                if (PowerPoint != null && PowerPoint.ActiveWindow != null)
                {
                    return new IntPtr(PowerPoint.ActiveWindow.HWND);
                }
            }
            catch (COMException)
            {
                // Sometimes, if a file is currently being uploaded, PowerPoint will throw a COM exception.
                // Intentionally empty, so that we can avoid throwing exceptions and simply return Handle.
            }
            // Used when there is no active window or a COMException occurred; other exception
            // types still reach the caller.
            return Handle;
        }

        private void CommandBarButtonClicked(CommandBarButton ctrl, ref bool cancel)
        {
            string actionName;
            System.Threading.Tasks.Task actionTask = null;
            // Clicks on buttons whose tag has no mapped action are ignored. The returned task is
            // not awaited, and cancel is left unchanged.
            if (commandBarButtonActionMap.TryGetValue(ctrl.Tag, out actionName))
                TryInvokeActionByName(actionName, null, out actionTask);
        }

        public override string OfficeLocaleName
        {
            get
            {
                // LanguageSettings gives the UI language as an LCID, which is converted to a
                // culture name, for example 1033 to "en-US". GetCultureInfo throws for an LCID it
                // does not know.
                return System.Globalization.CultureInfo.GetCultureInfo(PowerPoint.LanguageSettings[MsoAppLanguageID.msoLanguageIDUI]).Name;
            }
        }

        /// <summary>
        /// Only the Excel function channel reads a template id; a presentation carries none.
        /// </summary>
        public override string OfficeTemplateId
        {
            get { return null; }
        }

        protected override string GetBadIEVersionMessage()
        {
            // Looks up the caption text by its resource key in the current UI culture.
            return WELRINIX.Clients.Office.PowerPoint.Resources.UserInterface.ResourceManager.GetString("UnsupportedBrowserErrorCaption");
        }

        /// <summary>
        /// Puts the legacy menus on the active menu bar: a popup per enabled command bar and a
        /// button per enabled control, whose tag leads CommandBarButtonClicked to its action.
        /// </summary>
        protected override void InitializeCommandBars(IList<WELRINIX.Clients.Office.Common.Models.CommandBar.CommandBarDescriptor> commandBarDescriptors)
        {
            foreach (var descriptor in commandBarDescriptors)
            {
                // Skipping ids already in commandBars keeps repeated calls from adding duplicate
                // popups.
                if (!descriptor.Enabled || commandBars.ContainsKey(descriptor.Id))
                    continue;

                // The final true is Office's Temporary flag, so the popup is not kept once the
                // application closes.
                var popup = (CommandBarPopup)CommandBarControls.Add(MsoControlType.msoControlPopup, Type.Missing, Type.Missing, Type.Missing, true);
                popup.Caption = descriptor.Caption;
                popup.Tag = descriptor.Tag;
                popup.Visible = descriptor.Visible;
                commandBars.Add(descriptor.Id, popup);

                // A descriptor with null Controls is treated as having no controls.
                foreach (var control in descriptor.Controls ?? new WELRINIX.Clients.Office.Common.Models.CommandBar.CommandBarControlDescriptor[0])
                {
                    // Controls without an ActionId are skipped, since a click on them would have
                    // nothing to invoke.
                    if (!control.Enabled || string.IsNullOrEmpty(control.ActionId))
                        continue;

                    var button = (CommandBarButton)popup.Controls.Add(MsoControlType.msoControlButton, Type.Missing, Type.Missing, Type.Missing, true);
                    button.Caption = control.Caption;
                    button.Tag = control.Tag;
                    button.Visible = control.Visible;
                    // Both maps are keyed by Tag, so a later control with the same tag replaces
                    // the earlier entry here and in commandBarButtons.
                    commandBarButtonActionMap[control.Tag] = control.ActionId;
                    button.Click += CommandBarButtonClicked;
                    commandBarButtons[control.Tag] = button;
                }
            }
        }

        public string GetDefaultPasteType()
        {
            // The default paste_as type follows the corresponding "link_..._as" setting if available.
            // If the "link_..._as" setting is "picture", but the "as_picture" option is not available,
            // the "text" option is used instead.
            var defaultPasteType = DefaultPasteType.Text.ToString();

            // Whether the text paste button is enabled decides which stored setting applies: the
            // single-cell one or the range one.
            if (this.GetControlEnabled("pasteAsTextMenuButton"))
            {
                // paste "single cell" as...
                defaultPasteType = StorageFolderUtilities.GetStoreItemValue<string>(this.OfficeSettingsFolder, "linkSingleCellAs", string.Empty);
                // If picture is default, but not available, then revert to text
                if (defaultPasteType == DefaultPasteType.Picture.ToString() && !this.GetControlEnabled("pasteAsPictureMenuButton"))
                    return DefaultPasteType.Text.ToString();
            }
            else
            {
                // paste "range" as...
                defaultPasteType = StorageFolderUtilities.GetStoreItemValue<string>(this.OfficeSettingsFolder, "linkRangeAs", string.Empty);
                // Check for available "paste as picture" - if not available, then use table type
                if (!this.GetControlEnabled("pasteAsPictureMenuButton"))
                    return DefaultPasteType.Table.ToString();
                // Check for available "paste as table" - if not available, then use picture type
                if (!this.GetControlEnabled("pasteAsTableMenuButton"))
                    return DefaultPasteType.Picture.ToString();
            }

            return defaultPasteType;
        }

        public object OfficeApiSettings()
        {
            // Serializes a settings snapshot built from this model; the result is returned as an
            // object so COM callers can read it.
            return JsonUtilities.ToJson(new SettingsApiModel(this), true, false);
        }

        public override void GetCurrentProcess()
        {
            Process[] prs = Process.GetProcessesByName(_powerPointProcess);
            // Only logs when more than one PowerPoint process exists; nothing is returned or
            // changed.
            if (prs.Length > 1)
            {
                Logger.Writer.WriteErrorMessage("Number of POWERPOINT processes running are " + prs.Length);
            }
        }

        /// <summary>
        /// The explicit IPowerPointModel members from here on expose base-class behavior to COM
        /// callers and forward their arguments unchanged.
        /// </summary>
        bool IPowerPointModel.InvokeActionAsync2(string id, string closeIpcEventName)
        {
            return base.InvokeActionAsync2(id, closeIpcEventName);
        }

        bool IPowerPointModel.InvokeActionAsync3(string id, string closeIpcEventName, string parametersJson)
        {
            return base.InvokeActionAsync3(id, closeIpcEventName, parametersJson);
        }

        void IPowerPointModel.PromptForProxyCredentials(Uri destinationUri)
        {
            base.PromptForProxyCredentials(destinationUri);
        }

        object IPowerPointModel.GetSetting(string key)
        {
            return base.GetSetting(key);
        }

        void IPowerPointModel.SetSessionStoreItemValue(string storageFolderName, string storageItemId, string value)
        {
            base.SetSessionStoreItemValue(storageFolderName, storageItemId, value);
        }

        bool IPowerPointModel.IsUiWindowOpen(string uiAction, bool treatHibernatedWindowAsOpen)
        {
            return base.IsUiWindowOpen(uiAction, treatHibernatedWindowAsOpen);
        }

        void IPowerPointModel.InvokeViewAction(string uiAction, string actionName, string actionParametersJson)
        {
            base.InvokeViewAction(uiAction, actionName, actionParametersJson);
        }

        void FENDALIO.Interfaces.IGObleViaPowerPoint.InvokeAsyncAction(string action, string closeIpcEventName)
        {
            // The boolean result of the base call is discarded, because this interface method
            // returns void.
            base.InvokeActionAsync2(action, closeIpcEventName);
        }

        void FENDALIO.Interfaces.IGObleViaPowerPoint.InvokeAction(string action, string parametersJson)
        {
            // Maps to the three-argument action call with a null close event name, and the result
            // is again discarded.
            base.InvokeActionAsync3(action, null, parametersJson);
        }
    }
}
