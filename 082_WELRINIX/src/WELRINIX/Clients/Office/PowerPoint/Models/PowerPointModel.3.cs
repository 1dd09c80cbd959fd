using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Practices.Prism.Commands;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Models.Actions;
using WELRINIX.Clients.Office.Common.Models.Metadata;
using WELRINIX.Clients.Office.Common.Models.Results;
using WELRINIX.Clients.Office.Common.Properties;
using WELRINIX.Clients.Office.Common.Storage.Folder;
using WELRINIX.Clients.Office.Excel.Modeling;
using WELRINIX.Services.Common.Client.Json;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace WELRINIX.Clients.Office.PowerPoint.Models
{
    /// <summary>
    /// COM-visible model for PowerPoint; callers outside .NET see only the members of
    /// IPowerPointModel, since no class interface is generated.
    /// </summary>
    [Guid("5B81A6AE-94F7-466A-825C-D6C1FF3AEBBD")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IPowerPointModel))]
    [ComVisible(true)]
    public class PowerPointModel : OfficeModel, IPowerPointModel
    {
        /// <summary>
        /// These three maps start empty in the constructor, and CommandBarButtonClicked reads only
        /// the action map.
        /// </summary>
        private readonly Dictionary<string, Microsoft.Office.Core.CommandBarPopup> commandBars;
        private readonly Dictionary<string, Microsoft.Office.Core.CommandBarButton> commandBarButtons;
        private readonly Dictionary<string, string> commandBarButtonActionMap;

        public enum DefaultPasteType
        {
            Text,
            Picture,
            Table
        }

        public PowerPointModel() : base()
        {
            commandBars = new Dictionary<string, Microsoft.Office.Core.CommandBarPopup>();
            commandBarButtons = new Dictionary<string, Microsoft.Office.Core.CommandBarButton>();
            commandBarButtonActionMap = new Dictionary<string, string>();
        }

        public Application PowerPoint { get; private set; }

        protected override void StartInternal(object application)
        {
            // The cast throws InvalidCastException if the host passes anything other than a
            // PowerPoint Application, before any state is set.
            PowerPoint = (Application)application;

            Handle = new IntPtr(PowerPoint.HWND);
            ClientVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            OfficeVersion = PowerPoint.Version;
            // Strips the leading "Microsoft " from the application name, so "Microsoft PowerPoint"
            // becomes "PowerPoint". Remove throws if the name is shorter than that prefix.
            OfficeAppName = PowerPoint.Name.Remove(0, "Microsoft ".Length);
            // The base start runs last so it sees Handle and the version fields already filled in.
            base.StartInternal(application);
        }

        /// <summary>
        /// The ribbon is shown only while the shell add-in is connected.
        /// </summary>
        protected override bool IsRibbonVisible
        {
            get { return IsOfficeToolsRunning; }
        }

        protected override Microsoft.Office.Core.CommandBarControls CommandBarControls
        {
            get { return PowerPoint.CommandBars.ActiveMenuBar.Controls; }
        }


        /// <summary>
        /// True only when the named COM add-in is registered and connected. A missing add-in or any
        /// COM failure gives false instead of an exception.
        /// </summary>
        public override bool IsOfficeToolsRunning
        {
            get
            {
                try
                {
                    string addInFileName = "MITEZA.PowerPointShell";

                    var couriers = PowerPoint.COMAddIns;
                    Microsoft.Office.Core.COMAddIn shellCourier = null;
                    try
                    {
                        object fileName = addInFileName;
                        // Item throws rather than returning null when no add-in has this name; the
                        // outer catch turns that into false.
                        shellCourier = couriers.Item(ref fileName);
                        return shellCourier != null && shellCourier.Connect;
                    }
                    catch (Exception ex)
                    {
                        throw;
                    }
                    finally
                    {
                        // Both COM references are released on every path, so repeated polling does
                        // not pile up runtime callable wrappers.
                        if (couriers != null) Marshal.ReleaseComObject(couriers);
                        if (shellCourier != null) Marshal.ReleaseComObject(shellCourier);
                    }
                }
                catch (Exception ex)
                {
                }
                return false;
            }
        }

        /// <summary>
        /// Falls back to the main window handle when no presentation window is active or PowerPoint
        /// cannot be reached.
        /// </summary>
        protected override IntPtr GetActiveWindowHandle()
        {
            try
            {
                if (PowerPoint != null && PowerPoint.ActiveWindow != null)
                    return new IntPtr(PowerPoint.ActiveWindow.HWND);
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                // PowerPoint may not be available, return model handle.
            }
            return Handle;
        }

        #region Command Bar Controls
        private void CommandBarButtonClicked(Microsoft.Office.Core.CommandBarButton ctrl, ref bool cancel)
        {
            // Clicks on buttons whose tag has no mapped action are ignored, and the task is not
            // awaited.
            if (commandBarButtonActionMap.TryGetValue(ctrl.Tag, out string actionName))
            {
                Task task;
                TryInvokeActionByName(actionName, null, out task);
            }
        }

        #endregion

        /// <summary>
        /// Single-cell links use the linkSingleCellAs setting, but fall back to Text when Picture
        /// is stored and disabled. Range links use linkRangeAs, unless Picture or Table is
        /// disabled. A stored value outside the enum names is returned unchanged.
        /// </summary>
        public string GetDefaultPasteType()
        {
            string defaultPasteType = DefaultPasteType.Text.ToString();
            // The paste-as-text button being enabled is taken to mean a single cell is selected.
            if (GetControlEnabled("pasteAsTextMenuButton"))
            {
                // An unset setting yields an empty string, which is returned as is.
                defaultPasteType = StorageFolderUtilities.GetStoreItemValue(OfficeSettingsFolder, "linkSingleCellAs", string.Empty);

                if (defaultPasteType == DefaultPasteType.Picture.ToString() && !GetControlEnabled("pasteAsPictureMenuButton"))
                {
                    defaultPasteType = DefaultPasteType.Text.ToString();
                }
            }
            else
            {
                defaultPasteType = StorageFolderUtilities.GetStoreItemValue(OfficeSettingsFolder, "linkRangeAs", string.Empty);

                // If picture is disabled (hyperlinks are disabled), then use table
                if (!GetControlEnabled("pasteAsPictureMenuButton"))
                {
                    // Disabled Picture takes precedence over disabled Table, so Table is returned
                    // even if both are off.
                    return DefaultPasteType.Table.ToString();
                }
                // If table is disabled (range selection limits are met), 
                // then don't try to convert to a table, paste picture.
                if (!GetControlEnabled("pasteAsTableMenuButton"))
                {
                    return DefaultPasteType.Picture.ToString();
                }
            }
            return defaultPasteType;
        }

        #region API Bridge methods
        public object OfficeApiSettings()
        {
            SettingsApiModel i = new SettingsApiModel(this);
            // Serialized with pretty printing and the property names left as declared, not
            // camel-cased.
            return JsonUtilities.ToJson(i, prettyPrint: true, useCamelCasing: false);
        }
        #endregion API Bridge methods

        #region IPowerPointModel
        /// <summary>
        /// Explicit implementations forward to the base model so COM callers reach them through
        /// IPowerPointModel.
        /// </summary>
        bool IPowerPointModel.InvokeActionAsync2(string actionName, string argument)
        {
            return InvokeActionAsync2(actionName, argument);
        }

        bool IPowerPointModel.InvokeActionAsync3(string actionName, string argument1, string argument2)
        {
            return InvokeActionAsync3(actionName, argument1, argument2);
        }

        void IPowerPointModel.PromptForProxyCredentials(Uri proxyUri)
        {
            PromptForProxyCredentials(proxyUri);
        }

        void IPowerPointModel.SecuritySynchronizationComplete()
        {
            SecuritySynchronizationComplete();
        }

        object IPowerPointModel.GetSetting(string settingName)
        {
            return GetSetting(settingName);
        }

        void IPowerPointModel.SetSessionStoreItemValue(string storeId, string key, string value)
        {
            SetSessionStoreItemValue(storeId, key, value);
        }

        bool IPowerPointModel.IsUiWindowOpen(string actionName, bool visibleOnly)
        {
            return IsUiWindowOpen(actionName, visibleOnly);
        }

        void IPowerPointModel.InvokeViewAction(string hostId, string actionName, string arguments)
        {
            InvokeViewAction(hostId, actionName, arguments);
        }
        #endregion
    }
}
