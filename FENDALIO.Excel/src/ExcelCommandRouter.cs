/*
 * Routes Excel quick-key commands by name and numeric id to handlers on a shared
 * ExcelCommandExecutor, and can switch the undo/redo keys between Excel's own commands and a
 * multi-step handler. Initialization builds an ExcelAutomationContext and executor from the
 * application wrapper, and BuildCommandMap fills static name-to-id and id-to-delegate tables. The
 * CommandMap and CommandNameMap properties lazily copy those static tables into instance maps and
 * then overlay user-defined custom cycles. A change to the custom cycle lookup clears the instance
 * maps so the next property access rebuilds them. The executor must exist before BuildCommandMap
 * runs, because the delegates bind to it.
 */
namespace FENDALIO.Excel
{
    using FENDALIO.ExcelWrappers;
    using FENDALIO.Interfaces;
    using FENDALIO.OfficeWrappers;
    using FENDALIO.Utilities.Helper;
    using MITEZA.CommandRouter;
    using MITEZA.ExcelAutomation;
    using MITEZA.OfficeToolsManagerApi;
    using MITEZA.OfficeToolsManagerUi.QuickKeyConflictPrompt;
    using MITEZA.Settings.QuickKeySettings;
    using MITEZA.StylesAndCyclesApi;
    using System;
    using System.Collections.Generic;

    public class ExcelCommandRouter : AbstractCommandRouter
    {
        /// <summary>
        /// Static name table, filled once by BuildCommandMap and later copied into the instance
        /// maps. Despite the name it is an instance field; "static" means it holds the built-in
        /// entries that survive a rebuild.
        /// </summary>
        protected Dictionary<string, int> _staticCommandNameMap = new Dictionary<string, int>();
        /// <summary>
        /// Built-in id-to-handler table; each delegate takes a bool and returns a bool. Native
        /// Excel ids from AddNativeCommandNames have names here but no delegates.
        /// </summary>
        protected Dictionary<int, Func<bool, bool>> _staticCommandMap = new Dictionary<int, Func<bool, bool>>();

        /// <summary>
        /// Shared router instance created at type load. It does nothing useful until Initialize has
        /// supplied an application.
        /// </summary>
        public static ExcelCommandRouter Instance = new ExcelCommandRouter();
        /// <summary>
        /// Created on each InitializeInstanceFields call and used by the custom-cycle delegates and
        /// by SetApplicationInteractivityStatus.
        /// </summary>
        public ExcelAutomationContext _automationContext;
        public ExcelCommandExecutor _commandExecutor;

        /// <summary>
        /// Accepts only the FENDALIO Excel Application wrapper; any other IOfficeApplication,
        /// including null, reaches the throw. A fresh automation context is made on every call, but
        /// the executor is built only once. A second call therefore leaves the executor, and every
        /// delegate bound to it, on the first context.
        /// </summary>
        protected override void InitializeInstanceFields(IOfficeApplication application)
        {
            if (application is FENDALIO.ExcelWrappers.Application)
            {
                _automationContext = new ExcelAutomationContext((FENDALIO.ExcelWrappers.Application)application, null);
                if (_commandExecutor == null)
                {
                    _commandExecutor = new ExcelCommandExecutor(_automationContext);
                }
            }
            else
            {
                throw new Exception("Invalid application type passed to ExcelCommandRouter");
            }
        }

        /// <summary>
        /// Adds the entry to both static tables together. Dictionary.Add throws on a duplicate name
        /// or id, so a second registration of either aborts the build instead of silently replacing
        /// a handler.
        /// </summary>
        protected void AddStaticCommandRouting(string commandName, int commandId, Func<bool, bool> function)
        {
            _staticCommandNameMap.Add(commandName, commandId);
            _staticCommandMap.Add(commandId, function);
        }

        /// <summary>
        /// If QK Conflict Prompt is not disabled, prompt the user to resolve QKs being used by multiple FENDALIO AddIns.
        /// </summary>
        public virtual void ShowQuickKeyConflictPrompt()
        {
            // The scheduler decides through ShowPrompt whether the prompt is due. The same
            // scheduler is passed into the adapter so the prompt works with that same instance.
            QuickKeyConflictReminderScheduler reminderScheduler = new QuickKeyConflictReminderScheduler();
            if (reminderScheduler.ShowPrompt)
            {
                QuickKeyConflictPrompt.Show(new QuickKeyConflictAdapter(reminderScheduler));
            }
        }

        /// <summary>
        /// Initialize the router and any objects that depend on the router
        /// being configured.
        /// </summary>
        public override void Initialize(IOfficeApplication application)
        {
            // Base initialization runs first; the instance fields and maps it sets up are needed
            // before the event handler or the prompt can do anything.
            base.Initialize(application);
            // Any edit to the custom cycle lookup invalidates the instance command maps, so the
            // next access rebuilds them with the new cycles.
            FENDALIO.Settings.CustomCycleLookup.Instance.CycleContentChanged +=
                new VoidEventHandler(DynamicCommandsUpdated);

            // The conflict prompt appears only when all three settings are true: the add-in is
            // loaded, FENDALIO quick keys are enabled, and the plugin check is enabled.
            if (
                RegistryOfficeSettings.Default.IsMelmefenAddinLoaded &&
                FENDALIO.Settings.CoreSettings.Instance.EnableFENDALIOQuickKeys &&
                RegistryOfficeSettings.Default.IsMELMEFENPluginEnabledCheck
            )
            {
                this.ShowQuickKeyConflictPrompt();
            }
        }

        /// <summary>
        /// Reuses the native ids, 152 for undo and 130 for redo, so keys already bound to those ids
        /// now reach the multi-step handlers. For example, after this call
        /// CommandNameMap["ExcelMultiStepUndo"] is 152 and CommandMap[152] is RunExcelUndoCustom.
        /// Only the instance maps change, so a later rebuild restores the native names from the
        /// static tables.
        /// </summary>
        public void RemapNativeUndoRedoQKsToMultiStepFramework()
        {
            // These names are removed first so each id stays reachable under only one name.
            // Reading CommandNameMap also builds the maps if they are empty.
            CommandNameMap.Remove("NativeExcelRedo");
            CommandNameMap.Remove("NativeExcelUndo");
            AddCommandRouting("ExcelMultiStepUndo", 152, _commandExecutor.RunExcelUndoCustom);
            AddCommandRouting("ExcelMultiStepRedo", 130, _commandExecutor.RunExcelRedoCustom);
        }

        /// <summary>
        /// Reverses RemapNativeUndoRedoQKsToMultiStepFramework. It removes the multi-step names and
        /// their delegates, then restores the native names on the same ids 130 and 152, which again
        /// have no delegate in CommandMap. Dictionary.Add throws if the native names are still
        /// present, so this call expects the remap to have been applied first.
        /// </summary>
        public void RemapMultiStepFrameworkQKToNativeUndoRedo()
        {
            CommandNameMap.Remove("ExcelMultiStepUndo");
            CommandNameMap.Remove("ExcelMultiStepRedo");
            // The delegate entries must go as well, not just the names; otherwise ids 152 and 130
            // would keep running the multi-step handlers.
            CommandMap.Remove(152);
            CommandMap.Remove(130);
            CommandNameMap.Add("NativeExcelRedo", 130);
            CommandNameMap.Add("NativeExcelUndo", 152);
        }

        /// <summary>
        /// True only when an add-in with this ProgID is found and reports Connected. The &amp;&amp;
        /// short-circuit means comlIn is read only after a successful lookup. The using block
        /// disposes the COMAddIns wrapper when the check ends.
        /// </summary>
        private static bool IsLegacyMELMEFENLoaded(FENDALIO.ExcelWrappers.Application xlApp)
        {
            using (COMAddIns comlIns = xlApp.COMAddIns)
            {
                COMAddIn comlIn;
                return comlIns.TryGetByProgId("MELMEFENAddin.Connect", out comlIn) && comlIn.Connected;
            }
        }

        /// <summary>
        /// Nulling both maps is enough to force a full rebuild, because EnsureCommandMaps rebuilds
        /// whenever either map is null. This handler is hooked to CycleContentChanged in
        /// Initialize.
        /// </summary>
        private void DynamicCommandsUpdated()
        {
            _commandMap = null;
            _commandNameMap = null;
        }

        /// <summary>
        /// Fills only the static tables; the instance maps are built later, on demand, by
        /// EnsureCommandMaps. Native names go in first, then the routed commands. Because both
        /// steps use Dictionary.Add, a name or id used twice throws.
        /// </summary>
        protected override void BuildCommandMap()
        {
            AddNativeCommandNames();
            AddStaticCommandRountings();
        }

        /// <summary>
        /// Registers names for Excel's own commands as name-to-id pairs only, with no handler
        /// delegate. Undo (152) and redo (130) are among them, which is what the remap methods swap
        /// in and out.
        /// </summary>
        private void AddNativeCommandNames()
        {
            try
            {
                _staticCommandNameMap.Add("NativeExcelCalculateSheet", 78);
                _staticCommandNameMap.Add("NativeExcelCloseFile", 80);
                _staticCommandNameMap.Add("NativeExcelCopy", 82);
                _staticCommandNameMap.Add("NativeExcelCut", 85);
                _staticCommandNameMap.Add("NativeExcelFind", 86);
                _staticCommandNameMap.Add("NativeExcelFinishEntry", 87);
                _staticCommandNameMap.Add("NativeExcelHighlightCellDependents", 90);
                _staticCommandNameMap.Add("NativeExcelHighlightCellPrecedents", 91);
                _staticCommandNameMap.Add("NativeExcelHighlightDown", 92);
                _staticCommandNameMap.Add("NativeExcelHighlightLeft", 93);
                _staticCommandNameMap.Add("NativeExcelHighlightRight", 94);
                _staticCommandNameMap.Add("NativeExcelHighlightUp", 95);
                _staticCommandNameMap.Add("NativeExcelArrayFormula", 96);
                _staticCommandNameMap.Add("NativeExcelMoveBottomRight", 105);
                _staticCommandNameMap.Add("NativeExcelMoveA1", 106);
                _staticCommandNameMap.Add("NativeExcelMoveUpSelection", 107);
                _staticCommandNameMap.Add("NativeExcelNextWorkbook", 109);
                _staticCommandNameMap.Add("NativeExcelNextWorksheet", 110);
                _staticCommandNameMap.Add("NativeExcelPageLeft", 113);
                _staticCommandNameMap.Add("NativeExcelPageRight", 114);
                _staticCommandNameMap.Add("NativeExcelPaste ", 115);
                _staticCommandNameMap.Add("NativeExcelPrevWorkbook", 117);
                _staticCommandNameMap.Add("NativeExcelPrevWorksheet", 118);
                _staticCommandNameMap.Add("NativeExcelPrintFile", 120);
                _staticCommandNameMap.Add("NativeExcelQuickMoveDown", 121);
                _staticCommandNameMap.Add("NativeExcelQuickMoveLeft", 122);
                _staticCommandNameMap.Add("NativeExcelQuickMoveRight", 123);
                _staticCommandNameMap.Add("NativeExcelQuickMoveUp", 124);
                _staticCommandNameMap.Add("NativeExcelQuickSelectDown", 125);
                _staticCommandNameMap.Add("NativeExcelQuickSelectLeft", 126);
                _staticCommandNameMap.Add("NativeExcelQuickSelectRight", 127);
                _staticCommandNameMap.Add("NativeExcelQuickSelectUp", 128);
                _staticCommandNameMap.Add("NativeExcelSaveFile", 135);
                _staticCommandNameMap.Add("NativeExcelSelectColumn", 137);
                _staticCommandNameMap.Add("NativeExcelSelectRow", 138);
                _staticCommandNameMap.Add("NativeExcelSelectCurrentAndNextSheet", 139);
                _staticCommandNameMap.Add("NativeExcelSelectCurrentAndPrevSheet", 140);
                _staticCommandNameMap.Add("NativeExcelSelectToA1", 141);
                _staticCommandNameMap.Add("NativeExcelSelectToColA", 142);
                _staticCommandNameMap.Add("NativeExcelShowControl", 143);
                _staticCommandNameMap.Add("NativeExcelShowFormatCells", 145);
                _staticCommandNameMap.Add("NativeExcelShowRightClick", 148);
                _staticCommandNameMap.Add("NativeExcelRedo", 130);
                _staticCommandNameMap.Add("NativeExcelUndo", 152);
            }
            catch(Exception ex)
            {
                // Wraps any failure, such as a duplicate key from Add, so the message says which
                // map was being built; the original exception is kept as the inner exception.
                throw new Exception("ExcelCommandRouter: Error Building Command Name Map(" + ex.Message + ")", ex);
            }
        }

        /// <summary>
        /// Each method group becomes a Func&lt;bool, bool&gt; bound to the current
        /// _commandExecutor. The executor must already exist, or creating the delegates fails and
        /// the catch below wraps the error. Names and ids are kept unique by Dictionary.Add in
        /// AddStaticCommandRouting.
        /// </summary>
        private void AddStaticCommandRountings()
        {
            try
            {
                AddStaticCommandRouting("DisplayToastNotification", 3, _commandExecutor.RunDisplayToastOAA);
                AddStaticCommandRouting("DisplayToastError", 65, _commandExecutor.RunDisplayToastOAAError);
                AddStaticCommandRouting("DisplayToastWarning", 66, _commandExecutor.RunDisplayToastOAAWarning);
                AddStaticCommandRouting("DisplayToastSuccess", 67, _commandExecutor.RunDisplayToastOAASuccess);
                AddStaticCommandRouting("ExportSettings", 156, _commandExecutor.ExportSettingsAutomationAction);
                AddStaticCommandRouting("ImportSettings", 158, _commandExecutor.ImportSettingsAutomationAction);
                AddStaticCommandRouting("CopyWithLink", 4, _commandExecutor.RunCopyAutomationAction);
                AddStaticCommandRouting("DecreaseZoom", 7, _commandExecutor.RunDecreaseZoomAutomationAction);
                AddStaticCommandRouting("IncreaseZoom", 8, _commandExecutor.RunIncreaseZoomAutomationAction);
                AddStaticCommandRouting("ToggleGridlines", 13, _commandExecutor.RunToggleGridlinesAutomationAction);
                AddStaticCommandRouting("FirstSheet", 21, _commandExecutor.RunFirstSheetAutomationAction);
                AddStaticCommandRouting("LastSheet", 22, _commandExecutor.RunLastSheetAutomationAction);
                AddStaticCommandRouting("DecreaseFontSize", 11, _commandExecutor.RunDecreaseFontSizeCommand);
                AddStaticCommandRouting("IncreaseFontSize", 12, _commandExecutor.RunIncreaseFontSizeCommand);
                AddStaticCommandRouting("ShiftDecimalLeft", 5, _commandExecutor.RunShiftDecimalLeftCommand);
                AddStaticCommandRouting("ShiftDecimalRight", 6, _commandExecutor.RunShiftDecimalRightCommand);
                AddStaticCommandRouting("DecreaseIndent", 9, _commandExecutor.RunDecreaseIndentCommand);
                AddStaticCommandRouting("IncreaseIndent", 10, _commandExecutor.RunIncreaseIndentCommand);
                AddStaticCommandRouting("TogglePageBreaks", 14, _commandExecutor.RunTogglePageBreaksCommand);
                AddStaticCommandRouting("ShowTraceDependentArrows", 15, _commandExecutor.RunShowTraceDependentArrowsCommand);
                AddStaticCommandRouting("ShowTracePrecendentArrows", 16, _commandExecutor.RunShowTracePrecedentArrowsCommand);
                AddStaticCommandRouting("CleverCopyRight", 17, _commandExecutor.RunCleverCopyRightCommand);
                AddStaticCommandRouting("CleverCopyDown", 18, _commandExecutor.RunCleverCopyDownCommand);
                AddStaticCommandRouting("CopyRangeProperties", 253, _commandExecutor.RunCopyRangePropertiesCommand);
                AddStaticCommandRouting("ConditionalWrappingIsError", 19, _commandExecutor.RunConditionalWrappingIsErrorCommand);
                AddStaticCommandRouting("ConditionalWrappingIsZero", 20, _commandExecutor.RunConditionalWrappingIsZeroCommand);
                AddStaticCommandRouting("ConditionalWrappingIfError", 257, _commandExecutor.RunConditionalWrappingIfErrorCommand);
                AddStaticCommandRouting("DeleteRow", 23, _commandExecutor.RunDeleteRowCommand);
                AddStaticCommandRouting("DeleteColumn", 24, _commandExecutor.RunDeleteColumnCommand);
                AddStaticCommandRouting("InsertRow", 25, _commandExecutor.RunInsertRowCommand);
                AddStaticCommandRouting("InsertColumn", 26, _commandExecutor.RunInsertColumnCommand);
                AddStaticCommandRouting("MoveRowUp", 202, _commandExecutor.RunMoveRowUpCommand);
                AddStaticCommandRouting("MoveRowDown", 203, _commandExecutor.RunMoveRowDownCommand);
                AddStaticCommandRouting("MoveColumnLeft", 244, _commandExecutor.RunMoveColumnLeftCommand);
                AddStaticCommandRouting("MoveColumnRight", 245, _commandExecutor.RunMoveColumnRightCommand);
                AddStaticCommandRouting("BlueBlackCycle", 27, _commandExecutor.RunBlueBlackCycleCommand);
                AddStaticCommandRouting("FontColorCycle", 28, _commandExecutor.RunFontColorCycleCommand);
                AddStaticCommandRouting("NumberCycle", 29, _commandExecutor.RunNumberCycleCommand);
                AddStaticCommandRouting("HideColumn", 43, _commandExecutor.HideColumnCommand);
                AddStaticCommandRouting("HideRow", 44, _commandExecutor.HideRowCommand);
                AddStaticCommandRouting("UnHideColumn", 34, _commandExecutor.UnHideColumnCommand);
                AddStaticCommandRouting("UnHideRow", 35, _commandExecutor.UnHideRowCommand);
                AddStaticCommandRouting("IncreaseDecimal", 30, _commandExecutor.RunIncreaseDecimalCommand);
                AddStaticCommandRouting("DecreaseDecimal", 31, _commandExecutor.RunDecreaseDecimalCommand);
                AddStaticCommandRouting("PercentCycle", 32, _commandExecutor.RunPercentCycleCommand);
                AddStaticCommandRouting("CurrencyCycle", 33, _commandExecutor.RunCurrencyCycleCommand);
                AddStaticCommandRouting("CharacterCaseCycle", 37, _commandExecutor.RunCharacterCaseCylceCommand);
                AddStaticCommandRouting("VerticalAlignmentCycle", 42, _commandExecutor.RunVerticalAlignmentCycleCommand);
                AddStaticCommandRouting("FillColorCycle", 39, _commandExecutor.RunFillColorCycleCommand);
                AddStaticCommandRouting("UnderlineCycle", 41, _commandExecutor.RunUnderlineCycleCommand);
                AddStaticCommandRouting("ClearArrows", 48, _commandExecutor.RunClearArrowsCommand);
                AddStaticCommandRouting("AutomaticHeaderDetect", 45, _commandExecutor.AutomaticHeaderDetectAction);
                AddStaticCommandRouting("ColumnHeaderDetect", 47, _commandExecutor.GetColumnHeaderAutomationAction);
                AddStaticCommandRouting("RowHeaderDetect", 46, _commandExecutor.GetRowHeaderAutomationAction);
                AddStaticCommandRouting("ZoomCycle", 49, _commandExecutor.ZoomCycleAutomationAction);
                AddStaticCommandRouting("BorderCycle", 52, _commandExecutor.RunBorderCycleCommand);
                AddStaticCommandRouting("LaunchOfficeToolsManager", 53, _commandExecutor.RunLaunchOfficeToolsManagerCommand);
                AddStaticCommandRouting("ColumnWidthCycle", 50, _commandExecutor.ColumnWidthCycleAutomationAction);
                AddStaticCommandRouting("MultipleCycle", 55, _commandExecutor.RunMultipleCycleCommand);
                AddStaticCommandRouting("RowHeightCycle", 51, _commandExecutor.RowHeightCycleAutomationAction);
                AddStaticCommandRouting("HorizontalAlignmentCycle", 38, _commandExecutor.RunHorizontalAlignmentAutomationAction);
                AddStaticCommandRouting("DateCycle", 54, _commandExecutor.RunDateCycleCommand);
                AddStaticCommandRouting("FitToPptShape", 56, _commandExecutor.RunFitToPptShapeCommand);
                AddStaticCommandRouting("FitToWordShape", 57, _commandExecutor.RunFitToWordShapeCommand);
                AddStaticCommandRouting("LaunchTraceDependents", 59, _commandExecutor.LaunchTraceDependentsAutomationAction);
                AddStaticCommandRouting("LaunchTracePrecedents", 58, _commandExecutor.LaunchTracePrecedentsAutomationAction);
                AddStaticCommandRouting("CleanUpUnUsedStyles", 238, _commandExecutor.CleanUpUnUsedStylesAutomationAction);
                AddStaticCommandRouting("PasteExactFormulas", 61, _commandExecutor.RunPasteExactFormulasAutomationAction);
                AddStaticCommandRouting("PasteRangeProperties", 254, _commandExecutor.RunPasteRangePropertiesAutomationAction);
                AddStaticCommandRouting("FontNameCycle", 62, _commandExecutor.FontNameCycleCommand);
                AddStaticCommandRouting("YearCycle", 63, _commandExecutor.YearCycleCommand);
                AddStaticCommandRouting("Login", 71, _commandExecutor.InvokeLogin);
                AddStaticCommandRouting("PasteCellReferences", 68, _commandExecutor.RunPasteCellReferencesAutomationAction);
                AddStaticCommandRouting("BinaryNumberCycle", 69, _commandExecutor.BinaryNumberCycleCommand);
                AddStaticCommandRouting("SumBorderCycle", 70, _commandExecutor.SumBorderCycleCommand);
                AddStaticCommandRouting("AutoColorSelection", 72, _commandExecutor.RunAutoColorSelectionAutomationAction);
                AddStaticCommandRouting("AutoColorWorkSheet", 73, _commandExecutor.RunAutoColorWorksheetAutomationAction);
                AddStaticCommandRouting("AutoColorWorkBook", 74, _commandExecutor.RunAutoColorWorkbookAutomationAction);
                AddStaticCommandRouting("SendExcelToPPTAsPicture", 157, _commandExecutor.SendExcelToPPTAsPicture);
                AddStaticCommandRouting("SendExcelToPPTAsChart", 242, _commandExecutor.SendToPPTAsChart);
                AddStaticCommandRouting("LaunchAuditData", 170, _commandExecutor.LaunchAuditDataUIOfficeDialog);
                AddStaticCommandRouting("RefreshSelection", 159, _commandExecutor.RefreshSelectedCells);
                AddStaticCommandRouting("RefreshSelectedSheet", 160, _commandExecutor.RefreshEntireSheet);
                AddStaticCommandRouting("RefreshWorkBook", 161, _commandExecutor.RefreshAllSheets);
                AddStaticCommandRouting("LaunchDataWizard", 162, _commandExecutor.LaunchDataWizard);
                AddStaticCommandRouting("LaunchFunctionBuilder", 163, _commandExecutor.LaunchFunctionBuilder);
                AddStaticCommandRouting("LaunchFieldSelector", 164, _commandExecutor.LaunchFieldSelectorDialog);
                AddStaticCommandRouting("LaunchMITemplates", 165, _commandExecutor.LaunchMITemplates);
                AddStaticCommandRouting("LaunchCustomFormulas", 166, _commandExecutor.LaunchCustomFormulasDialog);
                AddStaticCommandRouting("LaunchEmbedQueries", 167, _commandExecutor.LaunchEmbedQueriesDialog);
                AddStaticCommandRouting("LaunchMISettings", 169, _commandExecutor.LaunchMISettingsDialog);
                AddStaticCommandRouting("FocusOnTraceUi", 171, _commandExecutor.FocusOnTraceUiAutomationAction);
                AddStaticCommandRouting("RefreshTrace", 172, _commandExecutor.RefreshTrace);
                AddStaticCommandRouting("SendExcelToWdAsPicture", 173, _commandExecutor.SendExcelToWdAsPicture);
                AddStaticCommandRouting("SendExcelToWdAsText", 174, _commandExecutor.SendExcelToWdAsText);
                AddStaticCommandRouting("SendExcelToWdAsTable", 175, _commandExecutor.SendExcelToWdAsTable);
                AddStaticCommandRouting("SendExcelToPPTAsTable", 177, _commandExecutor.SendToPPTAsTable);
                AddStaticCommandRouting("SendExcelToPPTAsText", 178, _commandExecutor.SendToPPTAsText);
                AddStaticCommandRouting("CloseTrace", 176, _commandExecutor.CloseTracePane);
                AddStaticCommandRouting("RefreshObleViaFunctions", 196, _commandExecutor.RefreshObleViaFunctions);
                AddStaticCommandRouting("LaunchChartBuilder", 201, _commandExecutor.LaunchChartBuilder);
                AddStaticCommandRouting("RefreshMITEZAChart", 206, _commandExecutor.RefreshMITEZAChart);
                AddStaticCommandRouting("EditMITEZAChart", 205, _commandExecutor.EditMITEZAChart);
                AddStaticCommandRouting("ValidateChartingGroup", 218, _commandExecutor.ValidateChartingGroup);
                AddStaticCommandRouting("LaunchScenarioManager", 204, _commandExecutor.LaunchScenarioManager);
                AddStaticCommandRouting("LaunchTaskPaneChartBuilder", 250, _commandExecutor.LaunchTaskPaneChartBuilder);
                // Some entries with native-style names route to executor handlers, while other
                // native names were registered without a delegate in AddNativeCommandNames.
                AddStaticCommandRouting("NativeExcelSelectAll", 136, _commandExecutor.RunSelectAll);
                AddStaticCommandRouting("NativeExcelCloseWindow", 81, _commandExecutor.NativeCloseWindow);
                AddStaticCommandRouting("NativeExcelBold", 76, _commandExecutor.NativeBold);
                AddStaticCommandRouting("NativeExcelBold2", 179, _commandExecutor.NativeBold2);
                AddStaticCommandRouting("NativeExcelBorderOutline", 182, _commandExecutor.NativeExcelBorderOutline);
                AddStaticCommandRouting("NativeExcelCalculateAllWorkbooks", 77, _commandExecutor.NativeCalculateAllWorkbooks);
                AddStaticCommandRouting("NativeExcelCopyDown", 83, _commandExecutor.NativeCopyDown);
                AddStaticCommandRouting("NativeExcelCopyRight", 84, _commandExecutor.NativeCopyRight);
                AddStaticCommandRouting("NativeExcelCreateDataTable", 185, _commandExecutor.NativeExcelCreateDataTable);
                AddStaticCommandRouting("NativeExcelCreateDataTable2", 186, _commandExecutor.NativeExcelCreateDataTable2);
                AddStaticCommandRouting("NativeExcelGoTo", 88, _commandExecutor.NativeGoTo);
                AddStaticCommandRouting("NativeExcelGroupRowsColumns", 89, _commandExecutor.NativeGroupRowsColumns);
                AddStaticCommandRouting("NativeExcelHideColumns", 187, _commandExecutor.NativeExcelHideColumns);
                AddStaticCommandRouting("NativeExcelHideRows", 188, _commandExecutor.NativeExcelHideRows);
                AddStaticCommandRouting("NativeExcelInsertHyperLink", 190, _commandExecutor.NativeExcelInsertHyperLink);
                AddStaticCommandRouting("NativeExcelInsertSumFormula", 101, _commandExecutor.NativeInsertSumFormula);
                AddStaticCommandRouting("NativeExcelItalics", 154, _commandExecutor.NativeItalics);
                AddStaticCommandRouting("NativeExcelNewFile", 108, _commandExecutor.NativeNewFile);
                AddStaticCommandRouting("NativeExcelOpenFile", 112, _commandExecutor.NativeOpenFile);
                AddStaticCommandRouting("NativeExcelPasteSpecial", 116, _commandExecutor.NativePasteSpecial);
                AddStaticCommandRouting("NativeExcelRecheckCalcWorkbooks", 129, _commandExecutor.NativeRecheckCalcWorkbooks);
                AddStaticCommandRouting("NativeExcelRemoveBorders", 131, _commandExecutor.NativeRemoveBorders);
                AddStaticCommandRouting("NativeExcelReplace", 132, _commandExecutor.NativeReplace);
                AddStaticCommandRouting("NativeExcelShowDeleteCells", 144, _commandExecutor.NativeShowDeleteCells);
                AddStaticCommandRouting("NativeExcelShowInsertCells", 146, _commandExecutor.NativeShowInsertCells);
                AddStaticCommandRouting("NativeExcelShowNameManager", 147, _commandExecutor.NativeShowNameManager);
                AddStaticCommandRouting("NativeExcelShowHideOutlineSymbols", 149, _commandExecutor.NativeShowHideOutlineSymbols);
                AddStaticCommandRouting("NativeExcelStrikethrough", 191, _commandExecutor.NativeExcelStrikethrough);
                AddStaticCommandRouting("NativeExcelToggleCellFormula", 151, _commandExecutor.NativeToggleCellFormula);
                AddStaticCommandRouting("NativeExcelToggleFullScreen", 192, _commandExecutor.NativeExcelToggleFullScreen);
                AddStaticCommandRouting("NativeExcelUnderline", 155, _commandExecutor.NativeUnderline);
                AddStaticCommandRouting("NativeExcelUngroupRowsColumns", 153, _commandExecutor.NativeUngroupRowsColumns);
                AddStaticCommandRouting("NativeExcelUnhideColumns", 194, _commandExecutor.NativeExcelUnhideColumns);
                AddStaticCommandRouting("NativeExcelUnhideRows", 195, _commandExecutor.NativeExcelUnhideRows);
                AddStaticCommandRouting("AutoBackUpSettings", 197, _commandExecutor.AutoBackUPSettingsAutomationAction);
                AddStaticCommandRouting("CaptureCellStyle", 198, _commandExecutor.CaptureCellStyle);
                AddStaticCommandRouting("ApplyCapturedStyles", 199, _commandExecutor.ApplyCellStyle);
                AddStaticCommandRouting("ClearCapturedStyles", 200, _commandExecutor.ClearCellStyle);
                AddStaticCommandRouting("PasteValueAndNumberFormat", 207, _commandExecutor.PasteValueAndNumberFormat);
                AddStaticCommandRouting("PasteValuesAndColumnWidth", 208, _commandExecutor.PasteValuesAndColumnWidth);
                AddStaticCommandRouting("PasteFormulasAndColumnWidth", 209, _commandExecutor.PasteFormulasAndColumnWidth);
                AddStaticCommandRouting("NativeExcelPasteFormulas", 211, _commandExecutor.NativePasteFormulas);
                AddStaticCommandRouting("NativeExcelPasteValues", 212, _commandExecutor.NativePasteValues);
                AddStaticCommandRouting("NativeExcelPasteFormats", 213, _commandExecutor.NativePasteFormats);
                AddStaticCommandRouting("NativeExcelPasteNoBorders", 214, _commandExecutor.NativePasteNoBorders);
                AddStaticCommandRouting("NativeExcelPasteAsPicture", 215, _commandExecutor.NativePasteAsPicture);
                AddStaticCommandRouting("NativeExcelPasteAsLinkedPicture", 216, _commandExecutor.NativePasteAsLinkedPicture);
                AddStaticCommandRouting("LaunchAutoColorCycleSettings", 219, _commandExecutor.RunLaunchAutocolorcycleSettings);
                AddStaticCommandRouting("IdentifierLookup", 232, _commandExecutor.LaunchIdentifierLookup);
                AddStaticCommandRouting("CleanUpTool", 60, _commandExecutor.CleanUpTool);
                AddStaticCommandRouting("LaunchWebsite1", 239, _commandExecutor.LaunchWebsite1);
                AddStaticCommandRouting("LaunchWebsite2", 240, _commandExecutor.LaunchWebsite2);
                AddStaticCommandRouting("LaunchWebsite3", 241, _commandExecutor.LaunchWebsite3);
                AddStaticCommandRouting("WrapText", 243, _commandExecutor.WrapText);
                AddStaticCommandRouting("ExpandRows", 246, _commandExecutor.ExpandRows);
                AddStaticCommandRouting("CollapseRows", 247, _commandExecutor.CollapseRows);
                AddStaticCommandRouting("ExpandColumns", 248, _commandExecutor.ExpandColumns);
                AddStaticCommandRouting("CollapseColumns", 249, _commandExecutor.CollapseColumns);
                AddStaticCommandRouting("LaunchMELMEFENFormulaBuilder", 252, _commandExecutor.RunFormulaBuilder);
                AddStaticCommandRouting("LaunchMELMEFENFormulaBuilderOnRightClick", 259, _commandExecutor.RunMELMEFENFormulaBuilderOnRightClick);
                AddStaticCommandRouting("LaunchMELMEFENScreenBuilderOnRightClick", 260, _commandExecutor.RunMELMEFENScreenBuilderOnRightClick);
                AddStaticCommandRouting("LeaderDots", 255, _commandExecutor.LeaderDots);
                AddStaticCommandRouting("NumberToggle", 256, _commandExecutor.RunNumberToggleCommand);
                AddStaticCommandRouting("NativeSetPrintArea", 258, _commandExecutor.RunSetPrintArea);
                AddStaticCommandRouting("MELMEFENRefreshSelection", 235, _commandExecutor.MELMEFENRefreshSelectedCells);
                AddStaticCommandRouting("MELMEFENRefreshSelectedSheet", 236, _commandExecutor.MELMEFENRefreshSelectedSheet);
                AddStaticCommandRouting("MELMEFENRefreshWorkBook", 237, _commandExecutor.MELMEFENRefreshWorkBook);
            }
            catch (Exception ex)
            {
                // Any failure is rethrown with a router-specific message and the original as inner
                // exception, so a half-filled static table is not used quietly.
                throw new Exception("ExcelCommandRouter: Error Building Command Map(" + ex.Message + ")", ex);
            }
        }

        /// <summary>
        /// Copies the static tables entry by entry into the fresh instance maps. The delegates are
        /// shared, but the dictionaries are separate, so later Remove or indexer writes on the
        /// instance maps leave the static tables untouched. Keys are unique in the source and the
        /// targets start empty, so Add cannot collide here.
        /// </summary>
        private void CopyStaticCommands()
        {
            try
            {
                // Ids and delegates are copied before names; both maps must be filled before
                // dynamic commands overlay them.
                foreach (KeyValuePair<int, Func<bool, bool>> kvp in _staticCommandMap)
                {
                    _commandMap.Add(kvp.Key, kvp.Value);
                }

                foreach (KeyValuePair<string, int> kvp in _staticCommandNameMap)
                {
                    _commandNameMap.Add(kvp.Key, kvp.Value);
                }
            }
            catch (Exception ex)
            {
                // Wrapped like the build errors so a failed copy names its stage.
                throw new Exception("ExcelCommandRouter: Error copying Static Command maps(" + ex.Message + ")", ex);
            }
        }

        /// <summary>
        /// Appends any custom user-defined cycles to the command map.
        ///
        /// This method *must* be called after all of the built-in
        /// commands have been mapped; if it is not all custom cycles
        /// will be overridden by built-in commands.
        /// </summary>
        protected void AppendDynamicCommands()
        {
            try
            {
                // Append the command map with any custom cycles the
                // user has mapped.
                foreach (KeyValuePair<string, CustomFormatCycle> kvp in FENDALIO.Settings.CustomCycleLookup.Instance)
                {
                    // Copied into a variable declared inside the loop body, so each delegate
                    // created below captures its own cycle, not the last one enumerated.
                    CustomFormatCycle cycle = kvp.Value;
                    // Cycles whose KeyMask is blank, whitespace or "-" are skipped and get no name
                    // or id in the maps.
                    if (!string.IsNullOrWhiteSpace(cycle.KeyMask) && cycle.KeyMask != "-")
                    {
                        // The indexer assigns instead of adding, so a cycle whose Id or
                        // ExcelCommandId matches a built-in entry replaces it. This is why the
                        // method must run after the static copy. Reading the properties here goes
                        // back through EnsureCommandMaps, which returns the maps unchanged once
                        // they hold entries.
                        this.CommandNameMap[cycle.Id] = cycle.ExcelCommandId;
                        // The delegate ignores its bool input. It runs the cycle as a range format
                        // cycle on the current automation context, passing the fixed name
                        // "FontNameCycle" and category "FORMATTING" for every custom cycle, with
                        // false as the last argument.
                        this.CommandMap[cycle.ExcelCommandId] = delegate(bool input)
                        {
                            // This is just 1 way that you can run your cycle,
                            // it just hinges on whether your cycle works fine
                            // on a per-cell basis.
                            new RangeFormatCycleAutomationAction(
                                _automationContext,
                                "FontNameCycle",
                                "FORMATTING",
                                cycle,
                                false
                            ).Execute();

                            // Always reports true, whatever Execute did; an exception from Execute
                            // passes straight out of the delegate.
                            return true;
                        };
                    }
                }
            }
            catch (Exception ex)
            {
                // Any error while enumerating the lookup or writing the maps is rethrown with the
                // build message and the original as inner exception.
                throw new Exception("ExcelCommandRouter: Error Building Command Map(" + ex.Message + ")", ex);
            }
        }

        /// <summary>
        /// Rebuilds when either instance map is null or empty. Null follows DynamicCommandsUpdated;
        /// empty covers maps that were never filled. A rebuild always starts from new dictionaries,
        /// so it drops earlier edits to the instance maps, including those from the remap methods.
        /// If the static tables are still empty, nothing is copied, and the next access checks
        /// again.
        /// </summary>
        private void EnsureCommandMaps()
        {
            if (this._commandMap == null || this._commandNameMap == null ||
                _commandNameMap.Count == 0 || _commandMap.Count == 0)
            {
                // Both maps are replaced together, so names and delegates come from the same
                // rebuild.
                _commandMap = new Dictionary<int, Func<bool, bool>>();
                _commandNameMap = new Dictionary<string, int>();

                // Copy static command mappings into instance command maps.
                CopyStaticCommands();

                // Must append any dynamic commands after built-in logic has
                // been executed; otherwise, user cycles may get
                // overridden by built-in commands.
                AppendDynamicCommands();
            }
        }

        /// <summary>
        /// Lazily built id-to-handler map. Every read triggers the rebuild check, so callers always
        /// see maps that include the current custom cycles.
        /// </summary>
        protected override Dictionary<int, Func<bool, bool>> CommandMap
        {
            get
            {
                EnsureCommandMaps();
                return this._commandMap;
            }
        }

        /// <summary>
        /// Lazily built name-to-id map. It shares the rebuild path with CommandMap, so the two stay
        /// consistent after a rebuild.
        /// </summary>
        protected override Dictionary<string, int> CommandNameMap
        {
            get
            {
                EnsureCommandMaps();
                return this._commandNameMap;
            }
        }

        /// <summary>
        /// Supplies the Excel-specific quick-key manager singleton, rather than a new instance, for
        /// every read.
        /// </summary>
        protected override QuickKeyManager KeyBindingManager
        {
            get
            {
                return ExcelQuickKeyManager.Instance;
            }
        }

        /// <summary>
        /// Sets the status of the application as 'interactive' or not.
        /// If passed false, the application will not allow users to interact with the workbook, using mouse only.
        /// Users can still interact with the workbook using quickkeys, and other add-ins, etc.
        /// </summary>
        public override void SetApplicationInteractivityStatus(bool status)
        {
            // Writes only when the value would change, so repeated calls with the same status do
            // not touch the application property. It needs _automationContext, which
            // InitializeInstanceFields sets, and throws if called earlier.
            if (_automationContext.ExcelApplication.Interactive != status)
            {
                _automationContext.ExcelApplication.Interactive = status;
            }
        }
    }
}
