/*
 * Binds this model to a running PowerPoint application and answers Empower formatting queries only
 * while two COM add-ins are both connected: one found by ProgID, the other by GUID. StartInternal
 * must run first, since every other member reads the PowerPoint object it stores. Allowed and
 * custom format sets are fetched lazily and cached; UpdateControls clears both caches and asks the
 * ribbon to re-query them on the UI thread. Index getters turn the current Empower dropdown
 * selection into a position in the lists the ribbon shows. Explicit IPowerPointModel members
 * forward to the base class for external callers.
 */
namespace WELRINIX.Clients.Office.PowerPoint.Models
{
   using Microsoft.Office.Core;
   using Microsoft.Office.Interop.PowerPoint;
   using WELRINIX.Clients.Office.PowerPoint.Models.Empower;
   using System;
   using System.Collections.Generic;
   using System.Globalization;
   using System.Reflection;
   using System.Runtime.InteropServices;
   using System.Threading.Tasks;
   using System.Windows.Forms;
   using WELRINIX.Clients.Office.Common.Configuration;
   using WELRINIX.Clients.Office.Common.Models;
   using WELRINIX.Clients.Office.Common.Storage.Folder;
   using WELRINIX.Clients.Office.Excel.Modeling; 
   using WELRINIX.Services.Common.Client.Json;

   [ComVisible(true)]
   [Guid("5B81A6AE-94F7-466A-825C-D6C1FF3AEBBD")]
   [ClassInterface(ClassInterfaceType.None)]
   [ComDefaultInterface(typeof(IPowerPointModel))]
   public partial class PowerPointModel : OfficeModel, IPowerPointModel
   {
      /// <summary>
      /// Starts with empty maps for command bar popups, buttons, and the lookup from button tag to
      /// action name that CommandBarButtonClicked reads.
      /// </summary>
      public PowerPointModel()
      {
         this.commandBars = new Dictionary<String, CommandBarPopup>();
         this.commandBarButtons = new Dictionary<String, CommandBarButton>();
         this.commandBarButtonActionMap = new Dictionary<String, String>();
      }

      /// <summary>
      /// Casts the application object and records window handle and version strings before the base
      /// start runs, so they are already set when it does.
      /// </summary>
      protected override void StartInternal(
         Object application)
      {
         PowerPoint = (Microsoft.Office.Interop.PowerPoint.Application)application;
         Handle = new IntPtr(PowerPoint.HWND);
         ClientVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
         OfficeVersion = PowerPoint.Version;
         // Drops the first ten characters, the length of the prefix; for example "Microsoft
         // PowerPoint" becomes "PowerPoint". Name must be at least that long, or Remove throws.
         OfficeAppName = PowerPoint.Name.Remove(0, "Microsoft ".Length);

         base.StartInternal(application);
      }

      /// <summary>
      /// The ribbon is shown exactly when the add-in checked by IsOfficeToolsRunning is connected.
      /// </summary>
      protected override Boolean IsRibbonVisible => IsOfficeToolsRunning;

      protected override CommandBarControls CommandBarControls => PowerPoint.CommandBars.ActiveMenuBar.Controls;

      /// <summary>
      /// Looks the add-in up by ProgID. Item throws when that add-in is not registered, and the
      /// outer catch turns any such failure into false. Both COM references are released in the
      /// finally block, whichever path is taken.
      /// </summary>
      public override Boolean IsOfficeToolsRunning
      {
         get
         {
            try
            {
               object targetId = "MITEZA.PowerPointShell";
               Microsoft.Office.Core.COMAddIns addins = PowerPoint.COMAddIns;
               COMAddIn addIn = null;
               try
               {
                  // COMAddIns.Item takes its index by reference as an object, so the ProgID is
                  // held in an object local.
                  addIn = addins.Item(ref targetId);
                  return addIn != null && addIn.Connect;
               }
               catch (Exception)
               {
                  throw;
               }
               finally
               {
                  if (addins != null)
                  {
                     Marshal.ReleaseComObject(addins);
                  }
                  if (addIn != null)
                  {
                     Marshal.ReleaseComObject(addIn);
                  }
               }
            }
            catch (Exception)
            {}

            return false;
         }
         
      }

      /// <summary>
      /// Walks every registered add-in and compares its GUID with the constant, ignoring case; the
      /// first match decides the result through its Connect flag, and no match gives false. Unlike
      /// IsOfficeToolsRunning, exceptions from PowerPoint are not caught here and reach the caller.
      /// </summary>
      public override Boolean IsMioRunning
      {
         get 
         {
            const string metcalfId = "{A6EAC3D6-1940-4212-A97F-D6CBD7628C9C}";
            Microsoft.Office.Core.COMAddIns addins = null;

            try
            {
               addins = PowerPoint.COMAddIns;

               foreach (COMAddIn comAddIn in addins)
               {
                  try
                  {
                     if (comAddIn != null && string.Equals(comAddIn.Guid, metcalfId, StringComparison.InvariantCultureIgnoreCase))
                     {
                        return comAddIn.Connect;
                     }
                  }
                  finally
                  {
                     // Each add-in from the enumeration is released once checked, including the
                     // matching one after its Connect value has been read.
                     if (comAddIn != null)
                     {
                        Marshal.ReleaseComObject(comAddIn);
                     }
                  }
               }
            }
            finally
            {                  
               if (addins != null)
               {
                  Marshal.ReleaseComObject(addins);
                  addins = null;
               }
            }
            
            return false;
         } 
      }

      public Boolean IsEmpowerInEnterpriseMode()
      {
         return OfficeModelingApiProvider.IsEmpowerInEnterpriseMode();
      }

      /// <summary>
      /// Lazy cache: the provider is asked only when both add-ins are connected. If they are not,
      /// the field stays null and the next read tries again. Setting null forces a fresh fetch.
      /// </summary>
      public AllowedFormats EmpowerAllowedFormats
      {
         get
         {           
            if(_empowerAllowedFormats == null)
            {
               if (IsMioRunning && IsOfficeToolsRunning)
               {                 
                  _empowerAllowedFormats = OfficeModelingApiProvider.GetEmpowerAllowedFormats();
               }
            }
            return _empowerAllowedFormats;
         }
         set { _empowerAllowedFormats = value; }
      }

      public EmpowerConstants.UpdateNotificationMode GetEmpowerUpdateSettings()
      {
         if (IsMioRunning && IsOfficeToolsRunning)
         {
            return OfficeModelingApiProvider.GetEmpowerUpdateSettings();
         }
         // Dialog is the fallback whenever either add-in is not connected.
         return EmpowerConstants.UpdateNotificationMode.Dialog;
      }

      public void SetEmpowerUpdateSettings(EmpowerConstants.UpdateNotificationMode settings)
      {
         if (IsMioRunning && IsOfficeToolsRunning)
         {
            OfficeModelingApiProvider.SetEmpowerUpdateSettings(settings);
         }
      }

      /// <summary>
      /// Sorts the cached list in place and returns that same instance, so every later reader,
      /// GetEmpowerFontIndex included, sees the sorted order. Returns null when formats are
      /// unavailable or carry no font names.
      /// </summary>
      public List<string> GetEmpowerAllowedFontNames()
      {
         var allowedFormats = EmpowerAllowedFormats;
         if(allowedFormats != null && allowedFormats.FontNames != null)
         {          
            allowedFormats.FontNames.Sort();
            return allowedFormats.FontNames;
         }
         return null;
      }

      /// <summary>
      /// Returns null when formats are unavailable; otherwise it returns the cached FontColors list
      /// as stored, which may itself be null. The fill and line getters below follow the same
      /// pattern.
      /// </summary>
      public List<FormattingColor> GetEmpowerAllowedFontColors()
      {
         var allowedFormats = EmpowerAllowedFormats;
         if(allowedFormats != null)
         {
            return allowedFormats.FontColors;
         }
         return null;
      }

      public List<FormattingColor> GetEmpowerAllowedFillColors()
      {
         var allowedFormats = EmpowerAllowedFormats;
         if (allowedFormats != null)
         {
            return allowedFormats.FillColors;
         }
         return null;
      }

      public List<FormattingColor> GetEmpowerAllowedLineColors()
      {
         var allowedFormats = EmpowerAllowedFormats;
         if (allowedFormats != null)
         {
            return allowedFormats.LineColors;
         }
         return null;
      }

      /// <summary>
      /// Cached apart from the Empower formats and gated by the same two add-in checks; null
      /// through the setter forces a refetch.
      /// </summary>
      public AllowedFormats CustomAllowedFormats
      {
         get
         {
            if (_customAllowedFormats == null)
            {
               if (IsMioRunning && IsOfficeToolsRunning)
               {
                  _customAllowedFormats = OfficeModelingApiProvider.GetCustomAllowedFormats();
               }
            }
            return _customAllowedFormats;
         }
         set { _customAllowedFormats = value; }
      }

      public List<FormattingColor> GetCustomFontColors()
      {
         var allowedFormats = CustomAllowedFormats;
         if (allowedFormats != null)
         {
            return allowedFormats.FontColors;
         }
         return null;
      }

      public List<FormattingColor> GetCustomFillColors()
      {
         var allowedFormats = CustomAllowedFormats;
         if (allowedFormats != null)
         {
            return allowedFormats.FillColors;
         }
         return null;
      }

      public List<FormattingColor> GetCustomLineColors()
      {
         var allowedFormats = CustomAllowedFormats;
         if (allowedFormats != null)
         {
            return allowedFormats.LineColors;
         }
         return null;
      }
      public bool EnableEmpowerFontDropdown()
      {
         // Short-circuit order means the provider is consulted only after both add-in checks pass.
         return IsMioRunning && IsOfficeToolsRunning && OfficeModelingApiProvider.EnableEmpowerFontDropdown();
      }
      
      /// <summary>
      /// Gives -1 when either add-in is off, no font list exists, or the selection is not in the
      /// list. Example: sorted list [Arial, Calibri] and selection "Calibri" give 1.
      /// </summary>
      public Int32 GetEmpowerFontIndex()
      {
         Int32 index = -1;

         if (IsMioRunning && IsOfficeToolsRunning)
         {          
            var selectedFont = OfficeModelingApiProvider.GetEmpowerDropdownSelection();
            // List.IndexOf compares strings ordinally, so a selection that differs only in case is
            // not found.
            index = this.GetEmpowerAllowedFontNames()?.IndexOf(selectedFont) ?? -1;
         }
        
         return index;
      }

      /// <summary>
      /// Maps the provider's selected font colour into the caller's list; the fill and line
      /// variants below differ only in which selection they read.
      /// </summary>
      public Int32 GetFontColorIndex(List<FormattingColor> colors)
      {
         if(IsMioRunning && IsOfficeToolsRunning)
         {
            var fontColor = OfficeModelingApiProvider.GetEmpowerFontColorDropownSelection();

            return GetColorIndex(fontColor, colors);
         }
         return -1;
      }

      public Int32 GetFillColorIndex(List<FormattingColor> colors)
      {
         if (IsMioRunning && IsOfficeToolsRunning)
         {
            var fillColor = OfficeModelingApiProvider.GetEmpowerFillColorDropdownSelection();

            return GetColorIndex(fillColor, colors);
         }
         return -1;
      }

      public Int32 GetLineColorIndex(List<FormattingColor> colors)
      {
         if (IsMioRunning && IsOfficeToolsRunning)
         {
            var lineColor = OfficeModelingApiProvider.GetEmpowerLineColorDropdownSelection();

            return GetColorIndex(lineColor, colors);
         }
         return -1;
      }

      /// <summary>
      /// Linear search that returns the first entry whose OleColor equals the selection. Example:
      /// OleColors [255, 65280] matched against 65280 give 1. A null selection gives -1 without
      /// touching the list; otherwise the list must be non-null.
      /// </summary>
      private Int32 GetColorIndex(Int32? colorToMatch, List<FormattingColor> colorsToMatchAgainst)
      {
         if(colorToMatch != null)
         {
            for (var i = 0; i < colorsToMatchAgainst.Count; i++)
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
         // Nothing happens before the ribbon is loaded, and in that case the caches are left as
         // they are.
         if (this.RibbonUI != null)
         {
            // force re-query of allowed fonts, in case Empower data has been fetched
            // for the first time at this point (we want the font list the user has, not the one used last time)
            this.EmpowerAllowedFormats = null;
            this.CustomAllowedFormats = null;
            // Because this call was being raised on the database thread, the callbacks for the controls were being invoked
            // on that thread. They really should be invoked on the main UI thread.
            this.mainThreadDispatcher.BeginInvoke(new Action(() => {this.RibbonUI.Invalidate(); } ));
         }
      }

      /// <summary>
      /// Falls back to the main window handle captured in StartInternal when there is no active
      /// window or it cannot be read.
      /// </summary>
      protected override IntPtr GetActiveWindowHandle()
      {
         try
         {
            if (this.PowerPoint != null)
            {
               if (PowerPoint.ActiveWindow != null)
               {
                  return new IntPtr(PowerPoint.ActiveWindow.HWND);
               }
            }
         }
         catch (COMException)
         {
            // since PowerPoint.ActiveWindow will work one minute and not the next, as the window switched, 
            // catch exception of not getting a handle right now, and let it go to the default.
         }

         return this.Handle; 
      }

      /// <summary>
      /// Uses the clicked control's Tag to find an action name. Unknown tags are ignored, the task
      /// produced by the invocation is dropped, and cancel is never changed.
      /// </summary>
      private void CommandBarButtonClicked(
         CommandBarButton ctrl,
         ref bool cancel)
      {
         string action;
         Task taskAction = null;
         if (commandBarButtonActionMap.TryGetValue(ctrl.Tag, out action))
         {
            base.TryInvokeActionByName(action, null, ref taskAction);
         }
      }

      #region Overrides

      /// <summary>
      /// Turns PowerPoint's UI language ID into a culture name, for example 1033 into "en-US".
      /// </summary>
      public override String OfficeLocaleName => CultureInfo.GetCultureInfo(
         culture: PowerPoint.LanguageSettings[MsoAppLanguageID.msoLanguageIDUI]).Name;

      #endregion

      #region public methods
      /// <summary>
      /// Text is the default. When text paste is enabled, the stored single-cell choice is used,
      /// except that Picture falls back to Text if picture paste is disabled. Otherwise the stored
      /// range choice is used. If picture paste is disabled the result is Table, and if table paste
      /// is disabled it is Picture.
      /// </summary>
      public string GetDefaultPasteType()
      {
         string selectedPasteType = DefaultPasteType.Text.ToString();
         if(base.GetControlEnabled("pasteAsTextMenuButton"))
         {           
            selectedPasteType = StorageFolderUtilities.GetStoreItemValue<string>(OfficeSettingsFolder, "linkSingleCellAs", string.Empty);
            if(selectedPasteType == DefaultPasteType.Picture.ToString() && !base.GetControlEnabled("pasteAsPictureMenuButton"))
            {
               return DefaultPasteType.Text.ToString();
            }          
         }
         else
         {
            selectedPasteType = StorageFolderUtilities.GetStoreItemValue<string>(OfficeSettingsFolder, "linkRangeAs", string.Empty);
            if (!base.GetControlEnabled("pasteAsPictureMenuButton"))
            {
               return DefaultPasteType.Table.ToString();
            }
            else if (!base.GetControlEnabled("pasteAsTableMenuButton"))
            {
               return DefaultPasteType.Picture.ToString();
            }
         }
         return selectedPasteType;
      }

      public object OfficeApiSettings()
      {
         // Serializes a settings model built from this instance into JSON for API callers.
         return JsonUtilities.ToJson(new SettingsApiModel(this), true, false);
      }

      #endregion

      #region Interface Methods For External Invocation by AddInWrapper (assembly config files are not loaded for ReverseInterop .NET Addin; adds overloads with named arguments to match IDE methods)
      /// <summary>
      /// These explicit implementations expose base members through IPowerPointModel, so callers
      /// holding only the interface can reach them.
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

      object IPowerPointModel.GetSetting(
         string key)
      {
         return GetSetting(key);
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
      #endregion

      /// <summary>
      /// Invalidates on the calling thread, unlike UpdateControls, which dispatches to the UI
      /// thread; RibbonUI must be set first.
      /// </summary>
      private void RefreshRibbon()
      {
         this.RibbonUI.Invalidate();
      }
   }
}
