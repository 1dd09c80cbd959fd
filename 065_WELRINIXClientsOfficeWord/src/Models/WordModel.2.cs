using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Microsoft.Office.Core;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using WELRINIX.Clients.Office.Common.Logging;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Models.Actions;
using WELRINIX.Clients.Office.Common.Models.Deployment;
using WELRINIX.Clients.Office.Common.Naming;
using WELRINIX.Clients.Office.Common.Remote;
using WELRINIX.Clients.Office.Common.Storage.Folder;
using WELRINIX.Clients.Office.Common.Views;
using WELRINIX.Clients.Office.Excel.Modeling;
using WELRINIX.Services.Common.Client.Json;
using MessageBox = System.Windows.Forms.MessageBox;

namespace WELRINIX.Clients.Office.Word.Models {
   /// <summary>
   /// The model that is shared among all views regarding Word.
   /// </summary>
   [ClassInterface(ClassInterfaceType.None)]
   [ComVisible(true)]
   [ComDefaultInterface(typeof(IWordModel))]
   [Guid("5B81A6AE-94F7-466A-825C-D6C1FF3AEBBD")]
   public class WordModel : OfficeModel, IWordModel {
      public Microsoft.Office.Interop.Word.Application Word { get; private set; }

      public WordModel() {
         commandBars = new Dictionary<string, CommandBarPopup>();
         commandBarButtons = new Dictionary<string, CommandBarButton>();
         commandBarButtonActionMap = new Dictionary<string, string>();
      }

      protected override void StartInternal(object application) {
         Word = (Microsoft.Office.Interop.Word.Application)application;
         // Handle starts at zero here rather than holding Word's main window handle.
         Handle = IntPtr.Zero;
         ClientVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
         OfficeVersion = Word.Version;
         // Word reports its name with a leading vendor word; removing that prefix leaves the bare
         // application name, which assumes the name always starts with it and throws if it is
         // shorter.
         OfficeAppName = Word.Name.Remove(0, "Microsoft ".Length);
         // The base start runs only after Word, the versions and the app name are set, so anything
         // it does can rely on them.
         base.StartInternal(application);
      }

      protected override bool IsRibbonVisible {
         get { return IsOfficeToolsRunning; }
      }

      /// <summary>
      /// Gets the root menu bar from Word that will be parent of the ribbon exposed.
      /// </summary>
      protected override CommandBarControls CommandBarControls {
         get { return Word.CommandBars.ActiveMenuBar.Controls; }
      }

      /// <summary>
      /// Indicates if the add-in component is running in Word.
      /// </summary>
      public override bool IsOfficeToolsRunning {
         // Any failure, including the rethrow below and a missing add-in, ends in false, so
         // callers never see an exception from this check.
         get {
            try {
               object progId = "MITEZA.WordShell";
               COMAddIns addIns = Word.COMAddIns;
               COMAddIn addIn = null;
               try {
                  // Item takes the ProgID by ref as an object, so it is held in an object local
                  // rather than passed as a literal.
                  addIn = addIns.Item(ref progId);
                  // A registered but disconnected add-in counts as not running; only a loaded one
                  // returns true.
                  return (addIn != null) && addIn.Connect;
               } catch (Exception) {
                  throw;
               } finally {
                  // Both COM references are released on every path, including the early return, so
                  // Word does not keep them alive.
                  if (addIns != null) {
                     Marshal.ReleaseComObject(addIns);
                  }
                  if (addIn != null) {
                     Marshal.ReleaseComObject(addIn);
                  }
               }
            } catch (Exception) {
            }

            return false;
         }
      }

      protected override IntPtr GetActiveWindowHandle() {
         return GetActiveWindow();
      }

      //Event Handlers
      /// <summary>
      /// Handles clicking a command bar button.
      /// </summary>
      /// <param name="ctrl">data structure to store control used to activate the handler.</param>
      /// <param name="cancel">whether to cancel click or not.</param>
      private void CommandBarButtonClicked(CommandBarButton ctrl, ref bool cancel) {
         string actionName;

         // Buttons whose tag has no mapped action are ignored silently; the returned task is not
         // awaited.
         if (commandBarButtonActionMap.TryGetValue(ctrl.Tag, out actionName)) {
            Task task;

            TryInvokeActionByName(actionName, null, out task);
         }
      }

      public enum DefaultPasteType {
         Text,
         Picture,
         Table
      }

      /// <summary>
      /// Returns one of the DefaultPasteType names, or the raw stored setting, which is empty when
      /// nothing has been saved.
      /// </summary>
      public string GetDefaultPasteType() {
         string defaultPasteType = DefaultPasteType.Text.ToString();

         // When text paste is enabled the single-cell setting decides, and it falls back to Text
         // only if it asks for Picture while Picture is disabled.
         if (GetControlEnabled("pasteRangeAsTextMenuButton")) {
            defaultPasteType = StorageFolderUtilities.GetStoreItemValue<string>(OfficeSettingsFolder, "linkSingleCellAs", String.Empty);

            if (defaultPasteType == DefaultPasteType.Picture.ToString() && !GetControlEnabled("pasteRangeAsPictureMenuButton")) {
               return DefaultPasteType.Text.ToString();
            }
         } else {
            // Otherwise the range setting decides, but a disabled Picture forces Table, and a
            // disabled Table forces Picture. Picture is checked first, so with both disabled the
            // result is Table.
            defaultPasteType = StorageFolderUtilities.GetStoreItemValue<string>(OfficeSettingsFolder, "linkRangeAs", String.Empty);
            if (!GetControlEnabled("pasteRangeAsPictureMenuButton")) {
               return DefaultPasteType.Table.ToString();
            } else if (!GetControlEnabled("pasteRangeAsTableMenuButton")) {
               return DefaultPasteType.Picture.ToString();
            }
         }

         return defaultPasteType;
      }

      public object OfficeApiSettings()
      {
          SettingsApiModel model = new SettingsApiModel(this);
          // The settings model is serialized to JSON and returned as an object so COM callers
          // receive it as a string.
          return JsonUtilities.ToJson(model, true, false);
      }

      /// <summary>
      /// The explicit IWordModel members below pass straight through to the base model, exposing
      /// those calls on the COM interface.
      /// </summary>
      bool IWordModel.InvokeActionAsync2(string action, string dataSource) {
         return base.InvokeActionAsync2(action, dataSource);
      }

      bool IWordModel.InvokeActionAsync3(string action, string dataSource, string parameters) {
         return base.InvokeActionAsync3(action, dataSource, parameters);
      }

      void IWordModel.PromptForProxyCredentials(Uri proxyUri) {
         base.PromptForProxyCredentials(proxyUri);
      }

      void IWordModel.SecuritySynchronizationComplete() {
         base.SecuritySynchronizationComplete();
      }

      object IWordModel.GetSetting(string key) {
         return base.GetSetting(key);
      }

      void IWordModel.SetSessionStoreItemValue(string folderName, string itemName, string itemValue) {
         base.SetSessionStoreItemValue(folderName, itemName, itemValue);
      }

      bool IWordModel.IsUiWindowOpen(string windowId, bool clickIfOpen) {
         return base.IsUiWindowOpen(windowId, clickIfOpen);
      }

      void IWordModel.InvokeViewAction(string actionName, string viewId, string eventAssociationId) {
         base.InvokeViewAction(actionName, viewId, eventAssociationId);
      }

      private readonly Dictionary<string, CommandBarPopup> commandBars;
      private readonly Dictionary<string, CommandBarButton> commandBarButtons;
      private readonly Dictionary<string, string> commandBarButtonActionMap;

      [DllImport("user32.dll", CharSet = CharSet.Auto, ExactSpelling = true)]
      private static extern IntPtr GetActiveWindow();
   }
}
