/*
 * Connects Word to the shared Office model layer, with Word-specific version data, menus, paste
 * defaults and the COM entry points. StartInternal takes the host application as a Word
 * Application and records its version and name details before running the base start. In this file
 * it is the only place that sets Word, so members that read Word need it to have run first.
 * InitializeCommandBars fills three dictionaries, created in the constructor, that
 * CommandBarButtonClicked later reads to turn a clicked button's tag into an action name for the
 * base model. The explicit IWordModel and IGObleViaWord members pass straight through to
 * OfficeModel.
 */
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using WELRINIX.Services.Common.Client.Json;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Storage.Folder;
using FENDALIO.ComWrappers;

namespace WELRINIX.Clients.Office.Word.Models
{
    [ComVisible(true)]
    [Guid("5B81A6AE-94F7-466A-825C-D6C1FF3AEBBD")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IWordModel))]
    public partial class WordModel : OfficeModel, IWordModel, FENDALIO.Interfaces.IGObleViaWord
    {
        /// <summary>
        /// Process name without the ".exe" extension, which is the form Process.GetProcessesByName
        /// expects.
        /// </summary>
        private const string _wordProcess = "WINWORD";

        /// <summary>
        /// commandBars is keyed by descriptor Id; commandBarButtons and commandBarButtonActionMap
        /// are keyed by control tag, so a button's tag is the link between its Click event and its
        /// action.
        /// </summary>
        public WordModel()
        {
            commandBars = new Dictionary<string, CommandBarPopup>();
            commandBarButtons = new Dictionary<string, CommandBarButton>();
            commandBarButtonActionMap = new Dictionary<string, string>();
        }

        #region Methods

        protected override void StartInternal(object application)
        {
            // The cast throws InvalidCastException if the host passes anything other than a Word
            // Application.
            Word = (Application)application;
            base.Handle = IntPtr.Zero;
            base.ClientVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            base.OfficeVersion = Word.Version;
            // Removes the first 10 characters without checking that they match the prefix, e.g.
            // "Microsoft Word" becomes "Word". A Name shorter than 10 characters throws
            // ArgumentOutOfRangeException.
            base.OfficeAppName = Word.Name.Remove(0, "Microsoft ".Length);
            base.OfficeAppBuild = Word.Build;
            base.OfficeAppFullName = Word.Name;

            base.StartInternal(application); //model id and used for ipc                        
        }

        #endregion

        #region Ribbon UI methods

        protected override bool IsRibbonVisible
        {
            // The ribbon follows the add-in check below, so any failure in that check hides the
            // ribbon.
            get { return IsOfficeToolsRunning; }
        }

        /// <summary>
        /// The empty override keeps the base implementation from running, so this call does nothing
        /// in Word.
        /// </summary>
        protected override void InvokeImportLatestAutobackupSettingsFromServer() {}

        private void CommandBarButtonClicked(CommandBarButton ctrl, ref bool cancel)
        {
            string actionName;
            System.Threading.Tasks.Task task = null;

            // A tag with no mapped action is ignored. The task handed back is neither awaited nor
            // inspected, and cancel is left as Word passed it.
            if (commandBarButtonActionMap.TryGetValue(ctrl.Tag, out actionName))
            {
                base.TryInvokeActionByName(actionName, null, out task);
            }
        }
        #endregion

        /// <summary>
        /// Read fresh on each access, so controls go onto whichever menu bar is active at the
        /// moment InitializeCommandBars runs.
        /// </summary>
        protected override CommandBarControls CommandBarControls => Word.CommandBars.ActiveMenuBar.Controls;

        public override bool IsOfficeToolsRunning
        {
            get
            {
                try
                {
                    string appname = "MITEZA.WordShell";
                    COMAddIns comaddins = Word.COMAddIns;
                    COMAddIn spr = null;
                    try
                    {
                        // COMAddIns.Item takes its index as a by-ref object, so the ProgID string
                        // is boxed first.
                        object appnameIndex = appname;
                        spr = comaddins.Item(ref appnameIndex);
                        if (spr != null)
                        {
                            // Connect reports whether the add-in is currently loaded, not merely
                            // registered.
                            return (spr.Connect);
                        }
                        return false;
                    }
                    catch
                    {
                        throw;
                    }
                    finally
                    {
                        // The finally block runs on both returns and on the rethrow, so both COM
                        // references are passed to SafeComRelease every time.
                        if (comaddins != null)
                        {
                            comaddins.SafeComRelease();
                        }
                        if (spr != null)
                        {
                            spr.SafeComRelease();
                        }
                    }
                }
                catch  { }

                // Reached when the outer catch swallows any exception, for example a failed Item
                // lookup. A missing or broken add-in therefore reads as not running.
                return false;
            }
        }

        public override bool IsMioRunning
        {
            get
            {
                return false;
            }
        }

        protected override IntPtr GetActiveWindowHandle()
        {
            return GetActiveWindow();
        }

        public override string OfficeLocaleName
        {
            get
            {
                // The UI language setting is an LCID that GetCultureInfo maps to a name, e.g. 1033
                // gives "en-US". An unknown LCID throws CultureNotFoundException to the caller.
                return CultureInfo.GetCultureInfo(Word.LanguageSettings[MsoAppLanguageID.msoLanguageIDUI]).Name;
            }
        }

        /// <summary>
        /// Only the Excel function channel reads a template id; a document carries none.
        /// </summary>
        public override string OfficeTemplateId
        {
            get { return null; }
        }

        protected override string GetBadIEVersionMessage()
        {
            // ResourceManager.GetString returns null when the key is absent.
            return WELRINIX.Clients.Office.Word.Resources.UserInterface.ResourceManager.GetString("UnsupportedBrowserErrorCaption");
        }

        /// <summary>
        /// Puts the legacy menus on the active menu bar: a popup per enabled command bar and a
        /// button per enabled control, whose tag leads CommandBarButtonClicked to its action.
        /// </summary>
        protected override void InitializeCommandBars(IList<WELRINIX.Clients.Office.Common.Models.CommandBar.CommandBarDescriptor> commandBarDescriptors)
        {
            foreach (var descriptor in commandBarDescriptors)
            {
                // Skipping Ids already present means a repeated call with the same descriptors
                // adds no duplicate popups.
                if (!descriptor.Enabled || commandBars.ContainsKey(descriptor.Id))
                    continue;

                // The last argument of CommandBarControls.Add is Temporary, so Word drops these
                // controls when the application closes.
                var popup = (CommandBarPopup)CommandBarControls.Add(MsoControlType.msoControlPopup, Type.Missing, Type.Missing, Type.Missing, true);
                popup.Caption = descriptor.Caption;
                popup.Tag = descriptor.Tag;
                popup.Visible = descriptor.Visible;
                commandBars.Add(descriptor.Id, popup);

                // A descriptor with null Controls gets an empty popup.
                foreach (var control in descriptor.Controls ?? new WELRINIX.Clients.Office.Common.Models.CommandBar.CommandBarControlDescriptor[0])
                {
                    // Because controls without an ActionId are skipped, every button created here
                    // has an entry in the action map.
                    if (!control.Enabled || string.IsNullOrEmpty(control.ActionId))
                        continue;

                    var button = (CommandBarButton)popup.Controls.Add(MsoControlType.msoControlButton, Type.Missing, Type.Missing, Type.Missing, true);
                    button.Caption = control.Caption;
                    button.Tag = control.Tag;
                    button.Visible = control.Visible;
                    // Assignment by indexer means a repeated tag replaces the earlier action and
                    // button entries. The earlier button stays on the menu, and its clicks resolve
                    // to the newer action.
                    commandBarButtonActionMap[control.Tag] = control.ActionId;
                    button.Click += CommandBarButtonClicked;
                    // Holding each button in a managed dictionary keeps its COM wrapper, and with
                    // it the Click subscription, from being collected.
                    commandBarButtons[control.Tag] = button;
                }
            }
        }

        public string GetDefaultPasteType()
        {
            string returnValue = DefaultPasteType.Text.ToString();
            // Example: text paste enabled, "linkSingleCellAs" stored as Picture, picture paste
            // disabled gives Text. Otherwise the stored value is returned, or the empty default
            // when nothing is stored.
            if (GetControlEnabled("pasteRangeAsTextMenuButton"))
            {
                returnValue = StorageFolderUtilities.GetStoreItemValue<string>(OfficeSettingsFolder, "linkSingleCellAs", string.Empty);
                if (returnValue == DefaultPasteType.Picture.ToString() && !GetControlEnabled("pasteRangeAsPictureMenuButton"))
                {
                    return DefaultPasteType.Text.ToString();
                }
            }
            else
            {
                returnValue = StorageFolderUtilities.GetStoreItemValue<string>(OfficeSettingsFolder, "linkRangeAs", string.Empty);
                // In range mode, disabled picture paste forces Table. If picture is enabled but
                // table is disabled, the result is Picture. Only when both are enabled is the
                // stored "linkRangeAs" value returned.
                if (!GetControlEnabled("pasteRangeAsPictureMenuButton"))
                {
                    return DefaultPasteType.Table.ToString();
                }
                else if (!GetControlEnabled("pasteRangeAsTableMenuButton"))
                {
                    return DefaultPasteType.Picture.ToString();
                }
            }
            return returnValue;
        }

        public object OfficeApiSettings()
        {
            // The JSON string is returned as object, so COM callers receive it as a variant.
            return JsonUtilities.ToJson(new WELRINIX.Clients.Office.Excel.Modeling.SettingsApiModel(this), true, false);
        }

        public override void GetCurrentProcess()
        {
            Process[] allWordProcesses = Process.GetProcessesByName(_wordProcess);
            string numberOfWordProcesses = allWordProcesses.Length.ToString();

            // Nothing is returned. The method only logs, and only when more than one Word process
            // exists, e.g. two processes log "...are 2".
            if (allWordProcesses.Length > 1)
            {
                Logger.Writer.WriteErrorMessage("Number of WORD processes running are " + numberOfWordProcesses);
            }
        }

        #region IOffice (starts with "IWordModel" due to prism hack)

        /// <summary>
        /// These explicit members are reachable only through the interface type. They and the ones
        /// below forward unchanged to OfficeModel.
        /// </summary>
        bool IWordModel.InvokeActionAsync2(string id, string closeIpcEventName)
        {
            return base.InvokeActionAsync2(id, closeIpcEventName);
        }

        bool IWordModel.InvokeActionAsync3(string id, string closeIpcEventName, string parametersJson)
        {
            return base.InvokeActionAsync3(id, closeIpcEventName, parametersJson);
        }

        void IWordModel.PromptForProxyCredentials(Uri destinationUri)
        {
            base.PromptForProxyCredentials(destinationUri);
        }

        object IWordModel.GetSetting(string key)
        {
            return base.GetSetting(key);
        }

        void IWordModel.SetSessionStoreItemValue(string storageFolderName, string storageItemId, string value)
        {
            base.SetSessionStoreItemValue(storageFolderName, storageItemId, value);
        }

        bool IWordModel.IsUiWindowOpen(string uiAction, bool treatHibernatedWindowAsOpen)
        {
            return base.IsUiWindowOpen(uiAction, treatHibernatedWindowAsOpen);
        }

        void IWordModel.InvokeViewAction(string uiAction, string actionName, string actionParametersJson)
        {
            base.InvokeViewAction(uiAction, actionName, actionParametersJson);
        }

        void FENDALIO.Interfaces.IGObleViaWord.InvokeAsyncAction(string action, string closeIpcEventName)
        {
            // The bool result of InvokeActionAsync2 is dropped.
            base.InvokeActionAsync2(action, closeIpcEventName);
        }

        void FENDALIO.Interfaces.IGObleViaWord.InvokeAction(string action, string parametersJson)
        {
            // A null close event name is passed, so this path names no IPC event to signal on
            // close.
            base.InvokeActionAsync3(action, null, parametersJson);
        }

        #endregion
    }
}
