/*
 * Connects an Excel host to the shared Office model: it exposes COM events that other components
 * handle to refresh, scan, audit and convert functions, and it marshals those calls onto the main
 * UI thread. Workbook events track add-in startup and save state, and command bar clicks are
 * routed by tag to named actions or to function refreshes. The same class repairs Excel's OPEN
 * add-in registry values, reads custom workbook properties, manages a refresh progress indicator
 * and a FIFO queue of audit cell selections, and decides ribbon control visibility from the
 * current cell selection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Windows.Threading;
using System.Reflection;
using System.Windows.Forms;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.Office.Interop.Excel;
using Microsoft.Practices.Unity;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Office.Core;
using Microsoft.Win32;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Models.Controls;
using WELRINIX.Clients.Office.Common.Models.Formatting;
using WELRINIX.Clients.Office.Common.Models.Metadata;
using WELRINIX.Clients.Office.Common.Views;
using WELRINIX.Clients.Office.Excel.Resources;
using WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions;
using WELRINIX.Services.Common.Client.Json;
using WELRINIX.Clients.Office.Excel.Modeling;


namespace WELRINIX.Clients.Office.Excel.Models
{
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ComSourceInterfaces(typeof(IExcelModelActionEvents), typeof(IExcelModelFunctionEvents))]
	[ComDefaultInterface(typeof(IExcelModel))]
	[Guid("298FBD2E-7CB3-4B75-963C-6DD0727039CD")]
	public partial class ExcelModel : OfficeModel, IExcelModel, FENDALIO.Interfaces.ISNLOfficeExcel
	{
		/// <summary>
		/// The following COM source events are raised by the methods below. Each raise happens on
		/// the main thread through InvokeOnMainThread, except SubmitExecutableRequests, which is
		/// raised on the calling thread after an access token wait.
		/// </summary>
		public event SubmitExecutableRequestsDelegate SubmitExecutableRequests;
		public event TriggerFunctionRefreshDelegate TriggerFunctionRefresh;
		public event TriggerScanQueryFunctionsDelegate TriggerScanQueryFunctions;
		public event TriggerGetAuditArgumentsDelegate TriggerGetAuditArguments;
		public event TriggerEstimateFunctionConversionCostDelegate TriggerEstimateFunctionConversionCost;
		public event TriggerFunctionConversionDelegate TriggerFunctionConversion;
		public override bool MELMEFENAddinEnabled
		{
			get
			{
				return WELRINIX.Clients.Office.Common.Legacy.LanbeLioRegistrySettings.Default.ExcelAddinEnabled;
			}
		}

		/// <summary>
		/// Creates the tag-to-action and tag-to-scope maps and the audit selection queue, so
		/// command bar clicks and audit calls find empty collections rather than null.
		/// </summary>
		public ExcelModel() : base()
        {
			addinLock = new Object();
			commandBars = new Dictionary<string, CommandBarPopup>();
			commandBarButtons = new Dictionary<string, CommandBarButton>();
			commandBarButtonActionMap = new Dictionary<string, string>();
			commandBarButtonRefreshMap = new Dictionary<string, OfficeScope>();
			auditSelectionsQueue = new Queue<KeyValuePair<string, OfficeSelection>>();
        }
		IFunctionModel IExcelModel.FunctionModel { get { return this.FunctionModel; } }

		public bool SupportsMultipleAuditWindows
		{
			// Compares the versions numerically rather than as strings, so "10.0" counts as newer
			// than "9.5". A malformed version string makes Version.Parse throw.
			get { return Version.Parse(ClientVersion) >= Version.Parse(MinimumMultipleAuditDataVersion); }
		}
		
		public bool WorkbookSaveEventInProgress
		{
			get { return isWorkBookSaveInProgress; }
		}

		/// <summary>
		/// Reflects the calculation mode recorded by the last before-save event, not Excel's live
		/// setting.
		/// </summary>
		public bool IsCurrentCalcModeManual
		{
			get { return calcModeBeforeSave == XlCalculation.xlCalculationManual; }
		}

		public override void CheckInvoke3FeatureFlag()
		{
			// The local setting is passed as the default, so it applies only when the feature flag
			// service has no value of its own.
			bool localSettingsFlag = MetadataManager.GetObject<bool>(MetadataType.LocalSettings, "UseInvoke3ForRefresh");
			FunctionModel.UseInvoke3ForRefresh = FeatureFlagService.GetFeatureFlag("fflag_mios_use_invoke3_feature",
			localSettingsFlag);
		}

		public override void CheckMultiThreadingEnabled()
		{
			var multiThreadedCalculationConfig = MetadataManager.GetObject<object>(MetadataType.LocalSettings, "UseMultiThreadingConfigForRefresh");
			// The flag value is serialized to JSON and parsed back, which turns whatever object
			// the flag service or the local settings return into the typed config.
			FunctionModel.MultiThreadedCalculationConfig = JsonUtilities.ParseJson<ExcelMultiThreadedCalculationConfig>(
				JsonUtilities.ToJson(
					FeatureFlagService.GetFeatureFlag("fflag_excel_threading_config",
						multiThreadedCalculationConfig)));
			FunctionModel.AllowDataRequests = FunctionModel.AllowDataRequests;
		}

		/// <summary>
		/// Workbook creation and workbook opening both retry add-in setup while the add-ins are
		/// still uninitialized, so a failed startup check is attempted again on the user's next
		/// workbook.
		/// </summary>
		private void OnNewWorkbook(Workbook Wb)
		{
			Logger.Writer.WriteInfoMessage("OnNewWorkbook");
			if (!OfficeModel.AddInsInitialized)
			{
				Logger.Writer.WriteInfoMessage("CheckAddins Method is being Called OnNewWorkbook if the Addins are not Initialized");
				this.CheckAddins(false);
			}
		}

		private void OnWorkbookOpen(Workbook Wb)
		{
			Logger.Writer.WriteInfoMessage("OnWorkbookOpen");
			if (!OfficeModel.AddInsInitialized)
			{
				Logger.Writer.WriteInfoMessage("CheckAddins Method is being called OnWorkbookOpen if Addins are not initialized");
				this.CheckAddins(false);
			}
		}

		private void OnWorkbookBeforeSave(Workbook Wb, bool SaveAsUI, ref bool Cancel)
		{
			// Stores the calculation mode before Excel saves, so IsCurrentCalcModeManual can
			// report it while the save is in progress.
			calcModeBeforeSave = Excel.Application.Calculation;
			isWorkBookSaveInProgress = true;
		}

		private void OnWorkbookAfterSave(Workbook Wb, bool success)
		{
			// Closes any open refresh progress indicator and then clears the save flag that the
			// before-save handler set.
			StopRefreshProgressIndicator();
			isWorkBookSaveInProgress = false;
		}

		private void InitializeExcelMenu()
		{
			// The three wrap actions are updated only when all of them are registered and the
			// tools add-in is connected. Each control's visibility then follows its action's
			// enabled state.
			if (actions.ContainsKey("wrapIfError") && actions.ContainsKey("wrapWithIfError") && actions.ContainsKey("wrapWithIfErrorNew") && IsOfficeToolsRunning)
			{
				actions["wrapIfError"].UpdateEnabled(this);
				actions["wrapWithIfError"].UpdateEnabled(this);
				actions["wrapWithIfErrorNew"].UpdateEnabled(this);
				controls["wrapIfError"].Visible = actions["wrapIfError"].Enabled;
				controls["wrapWithIfError"].Visible = actions["wrapWithIfError"].Enabled;
				controls["wrapWithIfErrorNew"].Visible = actions["wrapWithIfErrorNew"].Enabled;
			}
		}

		protected override CommandBarControls CommandBarControls
		{
			get { return Excel.CommandBars.ActiveMenuBar.Controls; }
		}

		protected override void InvokeImportLatestAutobackupSettingsFromServer()
		{
			// Sends a fixed modeling API command number on the main thread dispatcher.
			int autoBackUpCommandId = 251;
			CommonUtilities.InvokeOnThread(mainThreadDispatcher, () => { OfficeModelingApiProvider.InvokeApiCommand(autoBackUpCommandId); });
		} 

		protected override bool IsRibbonVisible { get { return true; } }

		/// <summary>
		/// Looks up the button tag in the action map first and then in the refresh map. A tag
		/// present in both maps runs only the named action. Tags found in neither map are ignored.
		/// </summary>
		private void CommandBarButtonClicked(Microsoft.Office.Core.CommandBarButton ctrl, ref bool cancel)
		{
			Task backgroundTask = null;
			OfficeScope scope;
			string name;
			if (commandBarButtonActionMap.TryGetValue(ctrl.Tag, out name))
			{
				TryInvokeActionByName(name, null, out backgroundTask);
			} 
			else if (commandBarButtonRefreshMap.TryGetValue(ctrl.Tag, out scope))
			{
				// The screen refresh new-sheet button copies the active cell's formula to a new
				// sheet before refreshing. If the cell is not a screen formula, it shows a message
				// and stops, so no refresh happens.
				if (ctrl.Tag.Equals("rcscreenrefreshnewsheet", StringComparison.InvariantCultureIgnoreCase))
				{
					if (OfficeDocumentService.IsCIQSCREENFormula(OfficeDocumentService.ActiveCell))
					{
						OfficeDocumentService.CopyFormulaToNewWorkSheet();
					}
					else
					{
						string capgiq = MetadataManager.GetObject<String>(MetadataType.Text, "WELRINIXFinancialCaption");
						MessageBox.Show(MetadataManager.GetObject<String>(MetadataType.Text, "CIQSCREENRefreshErrorCaption"), capgiq);
						return;
					}
				}
                // While the DisableCIQUDF registry value is false, the three unlink tags unlink
                // formulas instead of refreshing them. Any other tag, or any tag once that value
                // is true, refreshes the mapped scope.
                if (!CommonUtilities.GetOfficeRegistryValue("DisableCIQUDF", false))
                {
                    if ((ctrl.Tag.ToLower() == "menuunlinkdatacell") || (ctrl.Tag.ToLower() == "menuunlinkdatasheet") || (ctrl.Tag.ToLower() == "menuunlinkdatawb"))
                    {
                        // A failed unlink only shows a message box. The exception is neither
                        // logged nor rethrown.
                        try { OfficeDocumentService.UnlinkMELMEFENFormulas(ctrl.Tag.ToLower()); }
                        catch
                        {
                            string capgiq = MetadataManager.GetObject<String>(MetadataType.Text, "WELRINIXFinancialCaption");
                            MessageBox.Show(MetadataManager.GetObject<String>(MetadataType.Text, "CIQSCREENUnLinkErrorCaption"), capgiq);
                        }
                    }
                    else RefreshFunctions(scope);
                }
                else RefreshFunctions(scope);
			}
		}

		protected override string GetBadIEVersionMessage()
		{
			return UserInterface.UnsupportedBrowserErrorCaption;
		}

		public override string OfficeLocaleName
		{
			// Turns the UI language LCID into a culture name, for example 1033 becomes "en-US".
			get { return CultureInfo.GetCultureInfo(Excel.LanguageSettings[MsoAppLanguageID.msoLanguageIDUI]).Name; }
		}

		public override string OfficeTemplateId
		{
			get { return Convert.ToString(GetWorkbookPropertyByName(Excel.ActiveWorkbook, PropertyWelrinixTemplateId), CultureInfo.InvariantCulture); }
		}

		/// <summary>
		/// Reports the Connect state of the COM add-in with the given ProgID. A missing add-in or
		/// any COM exception yields false, and both COM references are released in the finally
		/// block.
		/// </summary>
		public override bool IsOfficeToolsRunning
		{
			get
			{
				try
				{
					string addinProgId = "MITEZA.ExcelShell";
					COMAddIns addins = Excel.COMAddIns;
					COMAddIn addin = null;
					try
					{
						addin = addins.Item(addinProgId);
						return addin != null ? addin.Connect : false;
					}
					finally
					{
						if (addins != null)
							CommonUtilities.SafeReleaseComObject(addins);
						if (addin != null)
							CommonUtilities.SafeReleaseComObject(addin);
					}
				}
				catch (Exception)
				{
					// do nothing
				}
				return false;
			}
		}

		public void ValidateAndFixFormulaRefreshRegistryKeys()
		{
			FormulaRefreshRegistryKeyValidator.ValidateAndFixFormulaRefreshRegistryKeys();
		}

		/// <summary>
		/// Registers the add-in file, then looks the add-in up by title. If it is missing, the
		/// add-in is added again with Installed set to true. If it is present but not installed, or
		/// forceEnable is set, Installed is toggled false then true to reload it. Any failure logs
		/// an error and clears AddInsInitialized, so the workbook handlers retry setup.
		/// </summary>
		private void CheckExcelAddinInstalled(AddIns addins, string addinTitle, string addinFile, bool forceEnable)
		{
			AddIn addin = null;
			try
			{
				addins.Add(addinFile, Type.Missing);
				TryGetExcelAddin(addins, addinTitle, out addin, true);
				if (addin == null)
				{
					Logger.Writer.WriteInfoMessage("Addin not found. " + addinTitle + " enabling it by making installed property to true");
					addins.Add(addinFile, Type.Missing).Installed = true;
				}
				else if (!addin.Installed || forceEnable)
				{
					Logger.Writer.WriteInfoMessage("Disabling and enabling the addin : " + addinTitle + " by making the installed property to false and then true again");
					addin.Installed = false;
					addin.Installed = true;
				}
			}
			catch (Exception ex)
			{
				Logger.Writer.WriteErrorMessage("Unable to enable add-in: " + addinTitle + " " + ex.Message);
				OfficeModel.AddInsInitialized = false;
			}
			finally
			{
				if (addin != null)
					Marshal.ReleaseComObject(addin);
			}
		}

		/// <summary>
		/// Returns false only when the default value of the class registry entry's CLSID equals the
		/// fixed GUID shown. A missing key, any other value, or a read error all return true.
		/// </summary>
		private bool IsMelmefenProRefresh()
		{
			try
			{
				using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(@"ciqfunctions.udf\CLSID", RegistryKeyPermissionCheck.ReadSubTree))
				{
					if (key != null && ((key.GetValue("") as string)).Equals("{DE1F9AFB-3771-4B80-9EFA-E68FC3D4A19E}", StringComparison.OrdinalIgnoreCase))
					{
						Logger.Writer.WriteInfoMessage("MELMEFEN set to refresh");
						return false;
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Writer.WriteErrorMessage("Unable to get MELMEFEN Refresh Registry: " + ex?.ToString());
			}
			Logger.Writer.WriteInfoMessage("MELMEFEN Pro set to refresh");
			return true;
		}

		/// <summary>
		/// Runs one evaluation of a worksheet function on the main thread the first time only,
		/// using the nullable flag as a run-once guard. The finally block leaves the flag true even
		/// after an exception, so later calls skip the evaluation. The returned COM object is
		/// released.
		/// </summary>
		public override void EvaluateAddins()
		{
			object evaluateReturned = null;
			try
			{
				if (!EvaluateAddinsAtLogin.HasValue)
				{
					CommonUtilities.InvokeOnThread(mainThreadDispatcher, () =>
					{
						EvaluateAddinsAtLogin = true;
						evaluateReturned = Excel.Evaluate("=CIQGETDATE()");
					});
				}
			}
			catch (Exception ex)
			{
				EvaluateAddinsAtLogin = false;
				Logger.Writer.WriteErrorMessage("Unable to Evaluate Addins at startup: " + ex?.ToString());
			}
			finally
			{
				EvaluateAddinsAtLogin = true;
				CommonUtilities.SafeReleaseComObject(evaluateReturned);
			}
		}

		/// <summary>
		/// Same lookup as IsOfficeToolsRunning but for this add-in's own ProgID. It releases its
		/// COM objects with Marshal.ReleaseComObject directly.
		/// </summary>
		public override bool IsMelmefenProComAddinRunning
		{
			get
			{
				try
				{
					string addinProgId = "WELRINIX.Clients.Office.Excel.ExcelAddIn";
					COMAddIns addins = Excel.COMAddIns;
					COMAddIn addin = null;
					try
					{
						addin = addins.Item(addinProgId);
						return addin != null ? addin.Connect : false;
					}
					finally
					{
						if (addins != null)
							Marshal.ReleaseComObject(addins);
						if (addin != null)
							Marshal.ReleaseComObject(addin);
					}
				}
				catch (Exception)
				{
					// do nothing
				}
				return false;
			}
		}

		public override bool IsMioRunning
		{
			get { return false; }
		}

		/// <summary>
		/// The work runs on a background task attached to the current task's cancellation token.
		/// The window handle is read on the main thread first, and the host lookup and focus follow
		/// in a second main-thread call.
		/// </summary>
		public void FocusOnTraceUi()
		{
			System.Action focusAction = () =>
			{
				Logger.Writer.WriteInfoMessage("Acquiring active window handle");
				IntPtr hwndActiveWindow = IntPtr.Zero;
				CommonUtilities.InvokeOnThread(mainThreadDispatcher, () => { hwndActiveWindow = GetActiveWindowHandle(); });
				Logger.Writer.WriteInfoMessage("Acquired active window handle");

				string focusableActionName = ("WELRINIX.Sidebar");
				string traceUiOnePointOh = "launchTracePrecedentsUi";
				string traceUiOnePointFive = "launchTraceDependentsUi";

				Logger.Writer.WriteInfoMessage("Invoking on dispatcher");
				CommonUtilities.InvokeOnThread(mainThreadDispatcher, () => {
					Logger.Writer.WriteInfoMessage("Acquiring host");
					IBrowserHost panelHost = null;
					int handleToDisplayPaneOn = ((IntPtr)hwndActiveWindow).ToInt32();
					panelHost = GetHost(focusableActionName, handleToDisplayPaneOn);

					// The host is used when it exists and is either not set to hide on close or
					// not hibernating.
					if (panelHost != null && (!panelHost.HideOnClose || !panelHost.IsHibernating))
					{
						Logger.Writer.WriteInfoMessage("Host found");
						try
						{
							// Only a host running one of the two trace actions gets focus. Hosts
							// showing other actions are left alone.
							if (panelHost.ActionName == traceUiOnePointOh || panelHost.ActionName == traceUiOnePointFive)
							{
								Logger.Writer.WriteInfoMessage("focusing on running host");
								panelHost.SetFocus();
								Logger.Writer.WriteInfoMessage("Returning");
							}
						}
						catch (System.Runtime.Remoting.RemotingException exception)
						{
							exception.HandleException();
						}
					}
				});
			};
			Task.Factory.StartNew(() => focusAction(), CancellationToken, TaskCreationOptions.AttachedToParent, TaskScheduler.Default);
		}

		public override void UpdateControls()
		{
			// Clearing the cached allowed formats makes the next CustomAllowedFormats read fetch
			// them again. The ribbon is invalidated asynchronously through BeginInvoke, so this
			// method does not wait for the redraw.
			if (RibbonUI != null)
			{
				CustomAllowedFormats = null;
				mainThreadDispatcher.BeginInvoke(new System.Action(() => { RibbonUI.Invalidate(); }));
			}
		}

		/// <summary>
		/// This method gets the Handle of the Active window. If a COMException occurs
		/// then it gets the base handle of the Excel application.
		/// </summary>
		protected override IntPtr GetActiveWindowHandle()
		{
			IntPtr windowHandle;
			try
			{
				windowHandle = GetActiveWindow();
			}
			catch (COMException)
			{
				windowHandle = Handle;
			}
			return windowHandle;
		}

		/// <summary>
		/// Reads the strict refresh custom property from the active workbook. Only a value that
		/// bool.TryParse accepts, such as "True" or "false", counts. An empty value or text like
		/// "yes" gives false.
		/// </summary>
		private bool OfficeStrictRefreshScopeEnabled
		{
			get
			{
				var strictRefresh = Convert.ToString(GetWorkbookPropertyByName(Excel.ActiveWorkbook, PropertyWelrinixStrictRefresh), CultureInfo.InvariantCulture);
				if (string.IsNullOrEmpty(strictRefresh))
				{
					return false;
				}

				bool boolVal;
				if (!bool.TryParse(strictRefresh, out boolVal))
				{
					return false;
				}

				return boolVal;
			}
		}

		/// <summary>
		/// Matches custom document property names case-insensitively and returns the first match's
		/// value. It returns null when the workbook is null, when no property matches, or when
		/// reading the properties throws; the exception is passed to HandleException.
		/// </summary>
		private object GetWorkbookPropertyByName(Workbook wb, string propertyName)
		{
			try
			{
				if (wb == null)
				{
					return null;
				}

				foreach (DocumentProperty property in (DocumentProperties)wb.CustomDocumentProperties)
				{
					if (string.Equals(propertyName, property.Name, StringComparison.InvariantCultureIgnoreCase))
					{
						return property.Value;
					}
				}
			}
			catch (Exception ignored)
			{
				ignored.HandleException();
			}

			return null;
		}

		private void EnsureContiguousOpenKeys()
		{
			try
			{
				foreach (AddIn addIn in Excel.AddIns)
				{
					try
					{
						if (!string.IsNullOrEmpty(addIn.FullName))
						{ }
					}
					catch (Exception ignored)
					{ }
				}
			}
			catch (Exception e)
			{
				e.HandleException(false, true);
			}
		}

		/// <summary>
		/// varContext must be an object array whose elements 0, 1 and 3 are booleans. A wrong shape
		/// throws, and the outer catch handles and rethrows it.
		/// </summary>
		public void TriggerSubmitExecutableRequests(object varContext)
		{
			try
			{
				var doneEvent = new ManualResetEvent(false);
				try
				{
					var invokeParams = (object[])varContext;
					bool disallowMissingSidebars = (bool)invokeParams[0];
					bool disallowServiceEnable = (bool)invokeParams[1];
					object errorSummary = invokeParams[2];
					bool hasErrors = (bool)invokeParams[3];

					// A token is needed when missing sidebars are disallowed or data requests are
					// allowed. Otherwise the event is raised at once with hasAccessToken set to
					// true.
					bool requiresAccessToken = disallowMissingSidebars || FunctionModel.AllowDataRequests;
					bool hasAccessToken = false;
                    if (requiresAccessToken)
                    {
                        InvokeOnMainThread(() =>
						{
							InvokeWithAccessToken(
                            innerHasAccessToken =>
							{ 
                                hasAccessToken = innerHasAccessToken; 
							}, true)
                            .ContinueWith((t =>
							{
								// The continuation signals the wait handle whether or not the
								// token request succeeded, so the wait below cannot hang on a
								// failed request.
								doneEvent.Set();
							}), CancellationToken,
							TaskContinuationOptions.None, TaskScheduler.Default)
							.HandleExceptions(false);
                        });
                    }
                    else
                    {
                        hasAccessToken = true;
						doneEvent.Set();
                    }
					// Pumps messages while waiting so the main thread can still process the token
					// request dispatched above. The event is then raised with whatever token
					// result was captured, false if none was obtained.
					CommonUtilities.WaitWithMessagePump(doneEvent, CancellationToken);
					SubmitExecutableRequests(hasAccessToken, varContext);
				}
				finally
				{
					if (doneEvent != null)
					{
						((IDisposable)doneEvent).Dispose();
					}
				}
			}
			catch (Exception ex)
			{
				ex.HandleException(true, false);
				throw;
			}
		}

		public void RefreshFunctions2(OfficeScope scope, bool isCommitted = false)
		{
			InvokeOnMainThread(() =>
			{
				try
				{
					// The local setting takes priority. The workbook property is consulted only
					// when the local setting is false.
					var strictRefresh = MetadataManager.GetObject<bool>(MetadataType.LocalSettings, "EnableStrictRefreshScope");
					if (!strictRefresh)
					{
						strictRefresh = OfficeStrictRefreshScopeEnabled;
					}

					// Cell selection events are suspended for the duration of the refresh and
					// restored when the using block disposes.
					using (OfficeDocumentService.SuspendCellSelections())
					{
						var result = TriggerFunctionRefresh(strictRefresh, scope, isCommitted);
						// The refresh result is passed on only in strict mode; otherwise null is
						// sent in that slot.
						FunctionModel.NotifyFunctionRefreshComplete(new object[] { true, false, strictRefresh ? result : null, isCommitted });
					}
				}
				catch (Exception ex)
				{
					ex.HandleException();
				}
			});
		}

		public void RefreshFunctions(OfficeScope scope)
		{
			this.RefreshFunctions2(scope);
		}

		/// <summary>
		/// Refreshes with the committed flag and then signals the named IPC event so the waiting
		/// process knows the refresh call has returned.
		/// </summary>
		public void RefreshFunctions3(OfficeScope scope, bool committed, string eventName)
		{
			RefreshFunctions2(scope, committed);
			TriggerIPCEvent(eventName);
		}


		/// <summary>
		/// Returns 0 when the handler throws, because the exception is handled and the initial
		/// value is kept.
		/// </summary>
		public int EstimateConvertFunctionCost(FunctionConversionMode mode, object scope)
		{
			var estimatedCost = 0; 

			InvokeOnMainThread(() => {
				try
				{
					estimatedCost = TriggerEstimateFunctionConversionCost(mode, scope);
				}
				catch (Exception ex)
				{
					ex.HandleException();
				}
			});

			return estimatedCost;
		}

		/// <summary>
		/// Returns false when the handler throws or reports no conversion. Completion is notified
		/// only after a successful conversion.
		/// </summary>
		public bool ConvertFunctions(FunctionConversionMode mode, object scope)
		{
			var convertedFunctions = false;

			InvokeOnMainThread(() => {
				try
				{
					convertedFunctions = TriggerFunctionConversion(mode, scope);
					if (convertedFunctions)
					{
						FunctionModel.NotifyFunctionRefreshComplete(new object[] { true, false, null, false });
					}
				}
				catch (Exception ex)
				{
					ex.HandleException();
				}
			});

			return convertedFunctions;
		}

		/// <summary>
		/// The callback receives the scan result on the main thread. Any exception from the scan or
		/// the callback is wrapped in an ApplicationException.
		/// </summary>
		public void ScanQueryFunctions(Action<object[]> callback)
		{
			if (callback == null)
				throw new ArgumentNullException("callback");

            try
            {
                InvokeOnMainThread(() =>
                {
                    object[] functions = TriggerScanQueryFunctions();
                    callback(functions);
                });
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Scan failed.", ex);
            }
		}

		public void GetAuditArguments(object site, Action<object[]> callback)
		{
			if (callback == null)
				throw new ArgumentNullException("callback");

			InvokeOnMainThread(() =>
			{
				object[] arguments = TriggerGetAuditArguments(site);
				callback(arguments);
			});
		}

		/// <summary>
		/// Enables cell selection mode and queues the selection under the host id. The absolute
		/// address is returned at once, and GetAuditDataSelection hands the selection out later in
		/// FIFO order. On failure it returns an empty string and queues nothing.
		/// </summary>
		public override string SetAuditDataSelection(string hostId)
		{
			try
			{
				OfficeSelection selection = OfficeDocumentService.EnableCellSelectionMode(true, true, false);
				auditSelectionsQueue.Enqueue(new KeyValuePair<string, OfficeSelection>(hostId, selection));
				return selection.SiteAbsolute;
			}
			catch (Exception ex)
			{
				Logger.Writer.WriteInfoMessage("SetAuditDataSelection(string): Unable to set Audit Data cell selection");
				ex.HandleException();
				return "";
			}
		}

		public override string GetAuditDataSelection(string hostId = null, bool closingWindow = false)
		{
			if (auditSelectionsQueue.Count > 0)
			{
				try
				{
					// When a window closes, every entry for that host is dropped and null is
					// returned. Otherwise the oldest entry is dequeued whatever hostId was passed,
					// and its selection is returned as JSON. An empty queue returns null.
					if (hostId != null && closingWindow)
					{
						auditSelectionsQueue = new Queue<KeyValuePair<string, OfficeSelection>>(auditSelectionsQueue.Where(x => x.Key != hostId));
					}
					else
					{
						var currentQueueItem = auditSelectionsQueue.Dequeue();
						return JsonUtilities.ToJson(currentQueueItem.Value);
					}
				}
				catch (Exception ex)
				{
					Logger.Writer.WriteInfoMessage("GetAuditDataSelection(string, bool): Unable to retrieve Audit Data cell selection");
					ex.HandleException();
				}
			}
			return null;
		}

		public void PromptErrorSummary()
		{
			StopRefreshProgressIndicator();
			InvokeActionByName(errorSummaryActionName, (string)null);
		}

		public void EnableAutoSizeColumns()
		{
			FunctionModel.EnableAutoSizeColumns();
		}

		public string GetFunctionDescriptorsJson()
		{
			return JsonUtilities.ToJson(FunctionModel.Descriptors); 
		}

		public object OfficeApiSettings()
		{
			return JsonUtilities.ToJson(new SettingsApiModel(this));
		}

		public override bool SetMelmefenFormulaRefresh(bool enable)
		{
			bool result = base.SetMelmefenFormulaRefresh(enable);
			CheckFormulaRegistrySettingsOnStartup(true);
			return result;
		}

		/// <summary>
		/// The formats are cached after the first successful fetch and fetched only while the tools
		/// add-in is connected. A null result is not cached, so every read retries until a value
		/// arrives.
		/// </summary>
		public AllowedFormats CustomAllowedFormats 
		{
			get 
			{
				if ((_customAllowedFormats == null) && IsOfficeToolsRunning)
				{
					_customAllowedFormats = OfficeModelingApiProvider.GetCustomAllowedFormats();
				}
				return _customAllowedFormats;
			}
			set { _customAllowedFormats = value; }
		}

		public List<FormattingColor> GetCustomFontColors()
		{
			AllowedFormats allowedFormats = CustomAllowedFormats;
			return allowedFormats == null ? null : allowedFormats.FontColors;
		}

		public List<FormattingColor> GetCustomFillColors()
		{
			AllowedFormats allowedFormats = CustomAllowedFormats;
			return allowedFormats == null ? null : allowedFormats.FillColors;
		}

		public List<FormattingColor> GetCustomLineColors()
		{
			AllowedFormats allowedFormats = CustomAllowedFormats;
			return allowedFormats == null ? null : allowedFormats.LineColors;
		}

		/// <summary>
		/// Each color index getter returns -1 when the tools add-in is not connected, when no
		/// dropdown selection exists, or when the selected color is not in the list.
		/// </summary>
		public int GetFontColorIndex(List<FormattingColor> colors)
		{
			if (IsOfficeToolsRunning)
			{
				int? currentVal = OfficeModelingApiProvider.GetExcelFontColorDropownSelection();
				return GetColorIndex(currentVal, colors);
			}
			return -1;
		}
		public int GetFillColorIndex(List<FormattingColor> colors)
		{
			if (IsOfficeToolsRunning)
			{
				int? currentVal = OfficeModelingApiProvider.GetExcelFillColorDropownSelection();
				return GetColorIndex(currentVal, colors);
			}
			return -1;
		}

		public int GetBorderColorIndex(List<FormattingColor> colors)
		{
			if (IsOfficeToolsRunning)
			{
				int? currentVal = OfficeModelingApiProvider.GetExcelBorderColorDropownSelection();
				return GetColorIndex(currentVal, colors);
			}
			return -1;
		}

		/// <summary>
		/// Throws for an unknown control name. A hide condition that holds forces the control
		/// hidden. Otherwise, for a non-empty selection, the auditable formula and formula-only
		/// rules may change the control's stored Visible value. For example, with HideOnMultiSelect
		/// set and three cells selected, the second condition is true, so false is returned.
		/// </summary>
		public override bool EvaluateHiddenControlCondition(string name)
		{
			if (!controls.TryGetValue(name, out ControlModel ctrl))
			{
				throw new ArgumentException($"Control with name '{name}' not found.", nameof(name));
			}
			
			var range = OfficeDocumentService.EnableCellSelectionMode(true, true, false);
			bool isFormulaCell = range.Formula?.StartsWith("=") ?? false;
			// A single empty cell counts as empty; a multi-cell range never does, even if every
			// cell in it is empty.
			bool isEmptyCell = (string.IsNullOrEmpty(Convert.ToString(range.Value)) && range.Count == 1);
			
			var conditions = new List<Func<bool>>
			{
				() => ctrl.HideOnEmptyCell && isEmptyCell,
				() => ctrl.HideOnMultiSelect && !(range.Count == 1),
				() => ctrl.HideOnFormulaCell && isFormulaCell
			};

			bool isVisible = ctrl.Visible;

			if (conditions.Any(condition => condition()))
			{
				isVisible = false;
			}
			else if (!isEmptyCell)
			{
				// A formula is auditable when it starts with =spg, =melmefen or =welrinix, ignoring
				// case. With HideOnAuditableCell, auditable cells hide and other formula cells
				// show. The show-only rule gives the reverse. Non-formula cells leave Visible
				// unchanged.
				if ((ctrl.ShowOnlyOnAuditableFormulaCell && isFormulaCell) || ctrl.HideOnAuditableCell)
				{
					if (isFormulaCell)
					{
						var formula = range.Formula?.ToLower();
						if (formula?.StartsWith("=spg") == true || formula?.StartsWith("=melmefen") == true || formula?.StartsWith("=welrinix") == true)
						{
							isVisible = !ctrl.HideOnAuditableCell;
						}
						else
						{
							isVisible = ctrl.HideOnAuditableCell;
						}
					}
				}
				else if (ctrl.ShowOnlyOnFormulaCell)
				{
					// For a single cell, ShowOnlyOnFormulaCell shows the control only on a
					// formula. A multi-cell range keeps the stored Visible value.
					isVisible = (range.Count <= 1) ? isFormulaCell : isVisible;
				}
			}
			return isVisible;
		}
		
		/// <summary>
		/// Linear search returning the index of the first entry whose OleColor equals the value.
		/// For example, with the value 255 and colors whose OLE values are 0, 255 and 255, the
		/// result is 1. A null value or no match returns -1.
		/// </summary>
		private int GetColorIndex(int? colorToMatch, List<FormattingColor> colorsToMatchAgainst)
		{
			if (colorToMatch != null)
			{
				for (int i = 0; i < colorsToMatchAgainst.Count; i++)
				{
					if (colorsToMatchAgainst[i].OleColor == colorToMatch.Value)
						return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// True only when the add-in key exists under the current user. Any registry error returns
		/// false.
		/// </summary>
		private bool IsLegacyMELMEFENRunning
		{
			get
			{
				try
				{
					using (var key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Office\Excel\Addins\MELMEFENAddin.Connect", RegistryKeyPermissionCheck.ReadWriteSubTree))
					{
						if (key != null)
						{
							return true;
						}
					}
					return false;
				}
				catch (Exception)
				{
					// do nothing
				}
				return false;
			}
		}

		/// <summary>
		/// Scans the values of the Excel Options key for this Office version. Names starting with
		/// "OPEN" (case-sensitive) are checked for four required add-in entries, for blank values
		/// and for duplicate values. Returns true when any problem is found, whether or not keys
		/// were fixed, and false when everything is present, the key is missing, or an error is
		/// logged.
		/// </summary>
		private bool CheckFormulaRegistrySettingsOnStartup(bool fixKeys)
		{
			try
			{
				string excelVersion = @"Software\Microsoft\Office\" + OfficeVersion + @"\Excel\Options";
				bool melmefenUdfFound = false;
				bool sidebarFound = false;
				bool welrinixXlFound = false;
				bool melmefenToolsFound = false;
				bool openKeyFound = false;
				bool identicalValues = false;
				bool invalidOpenKeyFound = false;
				string melmefenFunctionKeyPattern = "CIQFUNCTIONS.UDF";
				string welrinixSidebarKeyPattern = "WELRINIX.CLIENTS.OFFICE.EXCEL.FUNCTIONS";
				string melmefenXlKeyPattern = "SNLXLADDIN.XLA";
				string melmefenToolsKeyPattern = "PRESCENTERAPI.XLAM";
				HashSet<string> openKeyValues = new HashSet<string>();
				using (var officeKey = Registry.CurrentUser.OpenSubKey(excelVersion, RegistryKeyPermissionCheck.ReadWriteSubTree))
				{
					if (officeKey != null)
					{
						var keyNames = officeKey.GetValueNames();
						foreach (var keyName in keyNames)
						{
							if (keyName.StartsWith("OPEN"))
							{
								if (keyName.Equals("OPEN", StringComparison.OrdinalIgnoreCase))
								{
									openKeyFound = true;
								}

								// Value text is upper-cased before matching, so the patterns match
								// in any case. One value may satisfy several patterns.
								var openKeyValue = officeKey.GetValue(keyName) as string;
								if (!string.IsNullOrWhiteSpace(openKeyValue))
								{

									if (openKeyValue.ToUpper().Contains(melmefenFunctionKeyPattern))
									{
										melmefenUdfFound = true;
									}
									if (openKeyValue.ToUpper().Contains(welrinixSidebarKeyPattern))
									{
										sidebarFound = true;
									}
									if (openKeyValue.ToUpper().Contains(melmefenXlKeyPattern))
									{
										welrinixXlFound = true;
									}
									if (openKeyValue.ToUpper().Contains(melmefenToolsKeyPattern))
									{
										melmefenToolsFound = true;
									}

									// HashSet.Add returns false for a value already seen, which
									// marks a duplicate. The set keeps one copy of it, so a
									// rewrite collapses duplicates.
									if (!openKeyValues.Add(openKeyValue))
									{
										identicalValues = true;
										Logger.Writer.WriteErrorMessage("OPEN key error: duplicate values detected");
									}
								}
								else
								{
									invalidOpenKeyFound = true;
									Logger.Writer.WriteErrorMessage("OPEN key error: empty open key value detected");
								}
							}
						}

						// Do not enable Tools registration if it is off.
						if (!melmefenToolsFound)
						{
							// A missing tools entry counts as a problem only while the tools
							// add-in is connected.
							if (!this.IsOfficeToolsRunning)
							{
								melmefenToolsFound = true;
							}
						}

						if ((!openKeyFound || !welrinixXlFound || !sidebarFound || !melmefenToolsFound || !melmefenUdfFound) || invalidOpenKeyFound || identicalValues)
						{

							if (fixKeys)
							{
								FixOpenRegistryKeys(officeKey, openKeyValues);
							}

							if (!sidebarFound)
							{
								Logger.Writer.WriteErrorMessage("OPEN key error: Missing open key - " + welrinixSidebarKeyPattern);
							}
							if (!melmefenToolsFound)
							{
								Logger.Writer.WriteErrorMessage("OPEN key error: Missing open key - " + melmefenToolsKeyPattern);
							}
							if (!welrinixXlFound)
							{
								Logger.Writer.WriteErrorMessage("OPEN key error: Missing open key - " + melmefenXlKeyPattern);
							}
							if (!melmefenUdfFound)
							{
								Logger.Writer.WriteErrorMessage("OPEN key error: Missing open key - " + melmefenFunctionKeyPattern);
							}
							if (!openKeyFound)
							{
								Logger.Writer.WriteErrorMessage("OPEN key error: OPEN key missing");
							}
							return true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Writer.WriteErrorMessage(ex);
			}
			return false;
		}


		/// <summary>
		/// Deletes every OPEN-prefixed value, then writes the collected unique values back with
		/// fresh numbering. Blank values were never collected, so they disappear. Required entries
		/// that are missing are added first; the tools entry is added only while the tools add-in
		/// is connected.
		/// </summary>
		private void FixOpenRegistryKeys(RegistryKey officeKey, HashSet<string> openKeyValues)
		{
			string welrinixXl, welrinixIPC;
			int valueCount = 0;
			foreach (var value in officeKey.GetValueNames())
			{
				if (value.StartsWith("OPEN"))
				{
					officeKey.DeleteValue(value);
				}
			}

			// The bitness of the running process picks the Program Files folder used for the two
			// file-based add-in paths.
			bool is64BitProcess = Environment.Is64BitProcess;
			welrinixXl = @"""C:\Program Files\WELRINIX Financial\SNLxl\SNLXLAddin.xla""";
			welrinixIPC = @"""C:\Program Files\ValvaLor Market Intelligence\SP LanbeLio Office Tools\Excel\PresCenterAPI.xlam""";
			if (!is64BitProcess)
			{
				welrinixXl = @"""C:\Program Files (x86)\WELRINIX Financial\SNLxl\SNLXLAddin.xla""";
				welrinixIPC = @"""C:\Program Files (x86)\ValvaLor Market Intelligence\SP LanbeLio Office Tools\Excel\PresCenterAPI.xlam""";
			}

			if (!openKeyValues.Any(v => v.ToUpper().Contains("WELRINIX.CLIENTS.OFFICE.EXCEL.FUNCTIONS")))
				openKeyValues.Add(@"/A ""WELRINIX.Clients.Office.Excel.Functions""");
			if (!openKeyValues.Any(v => v.ToUpper().Contains("CIQFUNCTIONS.UDF")))
				openKeyValues.Add(@"/A ""ciqfunctions.udf""");
			if (!openKeyValues.Any(v => v.ToUpper().Contains("SNLXLADDIN.XLA")))
				openKeyValues.Add(welrinixXl);
			if (this.IsOfficeToolsRunning && !openKeyValues.Any(v => v.ToUpper().Contains("PRESCENTERAPI.XLAM")))
			{
				openKeyValues.Add(welrinixIPC);
			}

			// Values are renumbered from zero, so three values become OPEN, OPEN1 and OPEN2 with
			// no gaps.
			foreach (string openKeyValue in openKeyValues)
			{
				SetOpenValue(officeKey, valueCount, openKeyValue);
				valueCount++;
			}

		}

		/// <summary>
		/// Excel expects the first entry to be named "OPEN" with no number. Counter 0 gives "OPEN"
		/// and counter 3 gives "OPEN3".
		/// </summary>
		private void SetOpenValue(RegistryKey officeKey, int counter, string value)
		{
			string valueToSet = "OPEN";
			if (counter != 0)
			{
				valueToSet += counter.ToString();
			}
			officeKey.SetValue(valueToSet, value, RegistryValueKind.String);
		}

		public override void LogStartupPerformance()
		{
			// Logs both startup timings once per session. Both AlreadyLogged flags must be false,
			// and both are set before writing so later calls do nothing.
			if (OfficeStartupPerformance.Default.AlreadyLogged == false && TotalStartupPerformance.Default.AlreadyLogged == false && IsPerformanceLoggingEnabled())
			{
				OfficeStartupPerformance.Default.AlreadyLogged = true;
				TotalStartupPerformance.Default.AlreadyLogged = true;
				Logger.Writer.WriteInfoMessage("[Performance] MELMEFEN Pro OfficeStartupTime [{0} ms]", OfficeModel.MELMEFENProOfficeStartupTime);
				Logger.Writer.WriteInfoMessage("[Performance] Total (MELMEFEN Pro + OfficeTools) ExcelStartupTime [{0} ms]", OfficeModel.MELMEFENProAndOfficeToolsStartupTime);
			}
		}

		public void TriggerLogRefreshPerformance()
		{
			InvokeCommand(logExcelRefreshPerformanceCommand);
		}

		public IList<IExcelRefreshPerformanceEntry> GetRefreshPerformanceMetrics()
		{
			return RefreshPerformanceLogger.GetPerformanceEntries();
		}

		/// <summary>
		/// Only logs when more than one process with the configured name is running. Each Process
		/// object returned is left undisposed.
		/// </summary>
		public override void GetCurrentProcess()
		{
			//Check for number of Excel processes running
			Process[] processes = Process.GetProcessesByName(_excelProcess);
			if (processes.Length > 1)
			{
				Logger.Writer.WriteErrorMessage("Number of EXCEL processes running are " + processes.Length.ToString());
			}
		}

		public void StartRefreshProgressIndicator()
		{
			// Creates the indicator lazily and starts it only when it is not already open, so
			// repeated calls during one refresh reuse a single indicator.
			if (RefreshProgressIndicator == null)
			{
				RefreshProgressIndicator = GetProgressBar();
			}
			 
         	if(!RefreshProgressIndicator.IsOpen())
            {
			    RefreshProgressIndicator.Start();
		    }
         }

		public void StopRefreshProgressIndicator()
		{
			// After stopping, the indicator is dropped, so the next start builds a new one with
			// the current refresh context.
			if (RefreshProgressIndicator != null && RefreshProgressIndicator.IsOpen())
			{
				RefreshProgressIndicator.Stop(GetActiveRefreshContext());
				RefreshProgressIndicator = null;
			}
		}

		private WELRINIX.Clients.Office.Common.Models.ProgressIndicator.IProgressIndicator GetProgressBar()
		{
			// When the indicator is disabled, a dummy one is returned, so callers never need a
			// null check.
			if (IsRefreshProgressIndicatorEnabled())
			{
				return new WELRINIX.Clients.Office.Common.Models.ProgressIndicator.ProgressIndicator(GetActiveRefreshContext());
			}

			return new Common.Models.ProgressIndicator.DummyProgressIndicator();
		}

		#region IExcelModel Implementations

		/// <summary>
		/// These explicit interface members forward to the base class, making base behavior
		/// reachable through IExcelModel, the default COM interface.
		/// </summary>
		bool IExcelModel.InvokeActionAsync2(string id, string closeIpcEventName)
		{
			return base.InvokeActionAsync2(id, closeIpcEventName);
		}

		bool IExcelModel.InvokeActionAsync3(string id, string closeIpcEventName, string parametersJson)
		{
			return base.InvokeActionAsync3(id, closeIpcEventName, parametersJson);
		}

		object IExcelModel.GetSetting(string key)
		{
			return base.GetSetting(key);
		}

		void IExcelModel.SetSessionStoreItemValue(string storageFolderName, string storageItemId, string value)
		{
			base.SetSessionStoreItemValue(storageFolderName, storageItemId, value);
		}

		bool IExcelModel.IsUiWindowOpen(string uiAction, bool treatHibernatedWindowAsOpen)
		{
			return base.IsUiWindowOpen(uiAction, treatHibernatedWindowAsOpen);
		}

		void IExcelModel.InvokeViewAction(string uiAction, string actionName, string actionParametersJson)
		{
			base.InvokeViewAction(uiAction, actionName, actionParametersJson);
		}

		#endregion

        #region Private Methods

        private void InvalidateRibbon()
        {
          // Invalidates synchronously on the calling thread, unlike UpdateControls, which queues
          // the invalidation on the dispatcher and also clears the format cache.
          RibbonUI.Invalidate();
        }
        #endregion

    }
}
