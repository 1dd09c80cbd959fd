namespace FENDALIO.Excel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using MITEZA.ExcelAutomation;
    using MITEZA.ExcelCopyPasteApi;
    using MITEZA.ExcelFormattingApi;
    using MITEZA.ExcelOfficeToolsManagerApi;
    using MITEZA.TraceApi;
    using MITEZA.StylesAndCyclesApi;
    using MITEZA.OfficeLinking;
    using FENDALIO.Automation;
    using FENDALIO.ExcelLinking;
    using FENDALIO.OfficeAutomation;
    using FENDALIO.Interfaces;
    using MITEZA.ExcelCharting;
    using MITEZA.ExcelCharting.AutomationAction;
    using MITEZA.ScenariosApi;
    using MITEZA.ExcelLinking.AutomationAction;
    using FENDALIO.ExcelWrappers;
    using MITEZA.UiOfficeComBridge;

    /// <summary>
    /// Dispatches each ribbon or hotkey command to its automation action. Every public command
    /// takes the same flag: true asks only whether the command can run (for ribbon enabling), false
    /// runs it. A true result from a run means only that the call returned without throwing.
    /// </summary>
    public class CommandExecutor
    {
        /// <summary>
        /// Store the Automation Context
        /// </summary>
        private ExcelAutomationContext _automationContext;

        /// <summary>
        /// quick key settings from the config
        /// </summary>
        private QuickKeySettings _quickKeySettings;

        /// <summary>
        /// Initializes a new instance of the <see cref="CommandExecutor"/> class.
        /// </summary>
        /// <param name="automationContext">automationContext</param>
        /// <param name="quickKeySettings">QuickKeySettings</param>
        public CommandExecutor(ExcelAutomationContext automationContext, QuickKeySettings quickKeySettings)
        {
            _automationContext = automationContext;
            _quickKeySettings = quickKeySettings;
            // The action map is a shared singleton, so each new executor re-initializes it with
            // these settings and context, and every cycle command here reads from whatever
            // instance was initialized last.
            QuickKeyAutomationActionMap.Instance.Initialize(quickKeySettings, _automationContext);
        }

        /// <summary>
        /// This method tests the 'DisplayMessage' command that is part of the sample of the
        /// MITEZA Automation Framework. The DisplayMessageAA command shows a message block.
        /// This method assumes that a reference to the Tools libraries has been made.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
        /// <returns>
        /// returns true if the command is executed successfully.
        /// </returns>
        public bool RunDisplayMessageAA(bool onlyCheckIfCanExecute = false)
        {
            // We first create a DisplayMessageAA object that allows us to then call any of the
            // methods that belong to that object.
            // This DisplayMessageAA object was created in the Tools library.
            DisplayMessageAA displayMessageAutomationAction = new DisplayMessageAA();
            
            // A check builds the action only to ask CanExecuteAction; nothing is executed on this
            // path.
            if (onlyCheckIfCanExecute == true)
            {
                // CanExecuteAction is a method that lives in the Tools library.
                // We pass in 'true' to indicate that we don't want to show an error when we execute
                // the action. We just want to know if the action can be executed.
                bool toolRunStatus = displayMessageAutomationAction.CanExecuteAction(true);
                // This status comes straight from the action, so the ribbon can be disabled by a
                // false result.
                return toolRunStatus;
            }
            else
            {
                // Execute is a method that lives in the Tools library:
                // This is the method that executes the command.
                displayMessageAutomationAction.Execute();

                // When the command is executed rather than checked, true is returned.
                return true;
            }
        }

        /// <summary>
        /// Shows a message to the Office user.
        /// This method asumes that a reference to the Office Tools libraries has been made.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
        /// <returns>
        /// returns true if the command is executed successfully.
        /// </returns>
        public bool RunDisplayMessageOAA(bool onlyCheckIfCanExecute = false)
        {
            DisplayMessageOAA oaa = new DisplayMessageOAA();

            // Since there's no "CanExecute" check the 'onlyCheckIfCanExecute' is not supported.
            // True is always returned.
            oaa.Execute();

            return true;
        }

        /// <summary>
        /// Shows a message to the Office user.
        /// This method asumes that a reference to the Office Tools libraries has been made.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
        /// <returns>
        /// returns true if the command is executed successfully.
        /// </returns>
        public bool RunDisplayToastOAA(bool onlyCheckIfCanExecute = false)
        {
            DisplayToastOAA oaa = new DisplayToastOAA();
            
            // Since there's no "CanExecute" check the 'onlyCheckIfCanExecute' is not supported.
            // True is always returned.
            oaa.Execute();

            return true;
        }

        /// <summary>
        /// Shows a message to the Office user.
        /// This method asumes that a reference to the Office Tools libraries has been made.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
        /// <returns>
        /// returns true if the command is executed successfully.
        /// </returns>
        public bool RunDisplayToastOAAError(bool onlyCheckIfCanExecute = false)
        {
            DisplayToastOAAError oaa = new DisplayToastOAAError();

            // Since there's no "CanExecute" check the 'onlyCheckIfCanExecute' is not supported.
            // True is always returned.
            oaa.Execute();

            return true;
        }

        /// <summary>
        /// Shows a message to the Office user.
        /// This method asumes that a reference to the Office Tools libraries has been made.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
        /// <returns>
        /// returns true if the command is executed successfully.
        /// </returns>
        public bool RunDisplayToastOAAWarning(bool onlyCheckIfCanExecute = false)
        {
            DisplayToastOAAWarning oaa = new DisplayToastOAAWarning();

            // Since there's no "CanExecute" check the 'onlyCheckIfCanExecute' is not supported.
            // True is always returned.
            oaa.Execute();

            return true;
        }

        /// <summary>
        /// Shows a message to the Office user.
        /// This method asumes that a reference to the Office Tools libraries has been made.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
        /// <returns>
        /// returns true if the command is executed successfully.
        /// </returns>
        public bool RunDisplayToastOAASuccess(bool onlyCheckIfCanExecute = false)
        {
            DisplayToastOAASuccess oaa = new DisplayToastOAASuccess();

            // Since there's no "CanExecute" check the 'onlyCheckIfCanExecute' is not supported.
            // True is always returned.
            oaa.Execute();

            return true;
        }

        /// <summary>
        /// AutoBackUPSettingsAutomationAction used to create new backup file
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool AutoBackUPSettingsAutomationAction(bool onlyCheckIfCanExecute = false)
        {
            try
            {
                AutoBackUpSettingsAutomationAction actionToCall = new AutoBackUpSettingsAutomationAction();
                actionToCall.Execute();
            }
            catch (FENDALIO.Exceptions.ExportActionFailedException)
            {
                // Only this export failure type maps to false; any other exception propagates to
                // the caller.
                return false;
            }

            return true;
        }

        /// <summary>
        /// ExportSettingsAutomationAction opens "Export Settings" dialogue
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool ExportSettingsAutomationAction(bool onlyCheckIfCanExecute = false)
        {
            try
            {
                ExportSettingsAutomationAction actionToCall = new ExportSettingsAutomationAction();
                actionToCall.Execute();
            }
            catch (FENDALIO.Exceptions.ExportActionFailedException)
            {
                // Only this export failure type maps to false; any other exception propagates to
                // the caller.
                return false;
            }

            return true;
        }

        /// <summary>
        /// ImportSettingsAutomationAction opens "Import Settings" dialogue
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool ImportSettingsAutomationAction(bool onlyCheckIfCanExecute = false)
        {
            try
            {
                ImportSettingsAutomationAction actionToCall = new ImportSettingsAutomationAction();
                actionToCall.Execute();
            }
            catch (FENDALIO.Exceptions.ImportActionFailedException)
            {
                // Here the import failure type is the one mapped to false; other exceptions
                // propagate.
                return false;
            }

            return true;
        }

        /// <summary>
        /// AutomaticHeaderDetectAction used when user try to detect auto header functionality 
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool AutomaticHeaderDetectAction(bool onlyCheckIfCanExecute = false)
        {
            // A null header kind is passed here, while the column and row variants pass "column"
            // and "row".
            AutomaticHeaderDetectionAutomationAction actionToCall = new AutomaticHeaderDetectionAutomationAction(this._automationContext, null);
            actionToCall.Execute();
            return true;
        }

        /// <summary>
        /// GetColumnHeaderAutomationAction used when user wants to detect or create column header functionality
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool GetColumnHeaderAutomationAction(bool onlyCheckIfCanExecute = false)
        {
            AutomaticHeaderDetectionAutomationAction actionToCall = new AutomaticHeaderDetectionAutomationAction(this._automationContext, "column");
            actionToCall.Execute();
            return true;
        }

        /// <summary>
        /// GetRowHeaderAutomationAction used when user wants to detect or create row header functionality
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool GetRowHeaderAutomationAction(bool onlyCheckIfCanExecute = false)
        {
            AutomaticHeaderDetectionAutomationAction actionToCall = new AutomaticHeaderDetectionAutomationAction(this._automationContext, "row");
            actionToCall.Execute();
            return true;
        }

        /// <summary>
        /// FocusOnTraceUiAutomationAction changes the focus to trace ui control
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool FocusOnTraceUiAutomationAction(bool onlyCheckIfCanExecute = false)
        {
            FocusOnTraceUiAutomationAction actionToCall = new FocusOnTraceUiAutomationAction(this._automationContext);
            actionToCall.Execute();
            return true;
        }

        /// <summary>
        /// LaunchTracePrecedentsAutomationAction shows the precedents for the selected range.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality</param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool LaunchTracePrecedentsAutomationAction(bool onlyCheckIfCanExecute = false)
        {
            LaunchTracePrecedentsAutomationAction actionToCall = new LaunchTracePrecedentsAutomationAction(this._automationContext);
            actionToCall.Execute();
            return true;
        }

        /// <summary>
        /// LaunchTraceDependentsAutomationAction shows the dependents for the selected range.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality</param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool LaunchTraceDependentsAutomationAction(bool onlyCheckIfCanExecute = false)
        {
            LaunchTraceDependentsAutomationAction actionToCall = new LaunchTraceDependentsAutomationAction(this._automationContext);
            actionToCall.Execute();
            return true;
        }

        /// <summary>
        /// CleanUpUnUsedStyles  remove all styles from the custom styles dictionary which are 
        /// not currently found in any cell in the workbook
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality</param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool CleanUpUnUsedStylesAutomationAction(bool onlyCheckIfCanExecute = false)
        {
            CleanUpUnUsedStylesAutomationAction actionToCall = new CleanUpUnUsedStylesAutomationAction(this._automationContext);
            actionToCall.Execute();
            return true;
        }

        /// <summary>
        /// RunCopyAutomationAction used when user tries Copy the range as Chart/Image
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality</param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool RunCopyAutomationAction(bool onlyCheckIfCanExecute = false)
        {
            // The copy action is built from the Excel application rather than the whole automation
            // context.
            if (onlyCheckIfCanExecute == true)
            {
                CopyAutomationAction actionToCall = new CopyAutomationAction(this._automationContext);
                return actionToCall.CanExecuteAction(true);
            }
            else
            { 
                CopyAutomationAction actionToCall = new CopyAutomationAction(this._automationContext);
                actionToCall.Execute();
                return true;
            }
        }

        /// <summary>
        /// RunDecreaseZoomAutomationAction used when user tries to decrease the zoom of excel sheet
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality</param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool RunDecreaseZoomAutomationAction(bool onlyCheckIfCanExecute = false)
        {
            DecreaseZoomAutomationAction actionToCall = new DecreaseZoomAutomationAction(this._automationContext);
            actionToCall.Execute();
            return true;
        }
        
        /// <summary>
        /// RunIncreaseZoomAutomationAction used when user tries to increase the zoom of excel sheet
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality</param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool RunIncreaseZoomAutomationAction(bool onlyCheckIfCanExecute = false)
        {
            IncreaseZoomAutomationAction actionToCall = new IncreaseZoomAutomationAction(this._automationContext);
            actionToCall.Execute();
            return true;
        }

        /// <summary>
        /// RunToggleGridlinesAutomationAction used when either its require to show or remove grid lines
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality</param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool RunToggleGridlinesAutomationAction(bool onlyCheckIfCanExecute = false)
        {
            ToggleGridlinesAutomationAction actionToCall = new ToggleGridlinesAutomationAction(this._automationContext);
            actionToCall.Execute();
            return true;
        }

        /// <summary>
        /// RunFirstSheetAutomationAction used when user wants to activate the first sheet
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality</param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool RunFirstSheetAutomationAction(bool onlyCheckIfCanExecute = false)
        {
            FirstSheetAutomationAction actionToCall = new FirstSheetAutomationAction(this._automationContext);
            actionToCall.Execute();
            return true;
        }

        /// <summary>
        /// RunLastSheetAutomationAction used when user wants to activate the last sheet
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality</param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool RunLastSheetAutomationAction(bool onlyCheckIfCanExecute = false)
        {
            LastSheetAutomationAction actionToCall = new LastSheetAutomationAction(this._automationContext);
            actionToCall.Execute();
            return true;
        }
        
        /// <summary>
        /// run command for native excel decrease font size 
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool RunDecreaseFontSizeCommand(bool onlyCheckIfCanExecute = false)
        {
            // A check returns true without building an action, so this command always reports it
            // can run.
            if (onlyCheckIfCanExecute == false)
            { 
                NativeExcelFunctionalityAutomationAction actionToCall = new NativeExcelFunctionalityAutomationAction(this._automationContext, ExcelidMso.NativeExcelFontSizeDecrease, "DecreaseFontSize", "FORMATTING");
                actionToCall.Execute();
            }

            return true;
        }

        /// <summary>
        /// run command for native excel increase font size 
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool RunIncreaseFontSizeCommand(bool onlyCheckIfCanExecute = false)
        {
            // A check returns true without building an action, so this command always reports it
            // can run.
            if (onlyCheckIfCanExecute == false)
            {
                NativeExcelFunctionalityAutomationAction actionToCall = new NativeExcelFunctionalityAutomationAction(this._automationContext, ExcelidMso.NativeExcelFontSizeIncrease, "IncreaseFontSize", "FORMATTING");
                actionToCall.Execute();
            }

            return true;
        }

        /// <summary>
        /// Used for Shift decimal left
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool RunShiftDecimalLeftCommand(bool onlyCheckIfCanExecute = false)
        {
            ShiftDecimalCommand actionToCall = new ShiftDecimalCommand(this._automationContext, true);
            actionToCall.Invoke();
            return true;
        }

        /// <summary>
        /// Used for Shift decimal right      
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns> true if the requested action succeeds otherwise false </returns>
        public bool RunShiftDecimalRightCommand(bool onlyCheckIfCanExecute = false)
        {
            ShiftDecimalCommand actionToCall = new ShiftDecimalCommand(this._automationContext, false);
            actionToCall.Invoke();
            return true;
        }

        /// <summary>
        /// run command to decrease the indent of the selected cell 
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool RunDecreaseIndentCommand(bool onlyCheckIfCanExecute = false)
        {
            IncreaseDecreaseIndentCommand actionToCall = new IncreaseDecreaseIndentCommand(this._automationContext, false);
            actionToCall.Invoke();
            return true;
        }

        /// <summary>
        /// run command to increase the indent of the selected cell 
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool RunIncreaseIndentCommand(bool onlyCheckIfCanExecute = false)
        {
            IncreaseDecreaseIndentCommand actionToCall = new IncreaseDecreaseIndentCommand(this._automationContext, true);
            actionToCall.Invoke();
            return true;
        }

        /// <summary>
        /// Used for Show/Hide Page Break
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool RunTogglePageBreaksCommand(bool onlyCheckIfCanExecute = false)
        {
            TogglePageBreaksCommand actionToCall = new TogglePageBreaksCommand(this._automationContext);
            actionToCall.Invoke();
            return true;
        }

        /// <summary>
        /// This method shows all the Trace dependents arrows of the selected cell
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
        /// <returns>success status of the command execution</returns>
        public bool RunShowTraceDependentArrowsCommand(bool onlyCheckIfCanExecute = false)
        {
            ShowRangeTracerArrowsDependentsAA showRangeTracerArrowsDependentsAA = new ShowRangeTracerArrowsDependentsAA(this._automationContext);
            showRangeTracerArrowsDependentsAA.Invoke();

            return true;
        }

        /// <summary>
        /// This method shows all the Trace Precedents arrows of the selected cell
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
        /// <returns>success status of the command execution</returns>
        public bool RunShowTracePrecedentArrowsCommand(bool onlyCheckIfCanExecute = false)
        {
            ShowRangeTracerArrowsPrecedentsAA showRangeTracerArrowsPrecedentsAA = new ShowRangeTracerArrowsPrecedentsAA(this._automationContext);
            showRangeTracerArrowsPrecedentsAA.Invoke();

            return true;
        }

        /// <summary>
        /// This method executes the Clever Copy Right command from the Office Tools Manager tool.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag to only check if this command can execute.</param>
        /// <returns>this method always returns true.</returns>
        public bool RunCleverCopyRightCommand(bool onlyCheckIfCanExecute = false)
        {
            CleverCopyRightCommand cleverCopyRightCommand = new CleverCopyRightCommand(this._automationContext);
            cleverCopyRightCommand.Invoke();

            return true;
        }

        /// <summary>
        /// This method executes the Clever Copy Down command from the Office Tools Manager tool.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag to only check if this command can execute.</param>
        /// <returns>this method always returns true.</returns>
        public bool RunCleverCopyDownCommand(bool onlyCheckIfCanExecute = false)
        {
            CleverCopyDownCommand cleverCopyDownCommand = new CleverCopyDownCommand(this._automationContext);
            cleverCopyDownCommand.Invoke();

            return true;
        }

        /// <summary>
        /// This method executes the first wrapping cycle.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag to only check if this command can execute.</param>
        /// <returns>this method always returns true.</returns>
        public bool RunConditionalWrappingIsErrorCommand(bool onlyCheckIfCanExecute = false)
        {
            // The formula template wraps the selected expression through {0}; this value and the
            // command name are passed along with it.
            string newValue = "NA";
            ConditionalWrappingCommand conditionalWrappingCommand = new ConditionalWrappingCommand(this._automationContext, "ISERROR({0})", newValue, "ConditionalWrappingIsError", "FORMULAS");
            conditionalWrappingCommand.Invoke();

            return true;
        }

        /// <summary>
        /// This method executes the second wrapping cycle.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag to only check if this command can execute.</param>
        /// <returns>this method always returns true.</returns>
        public bool RunConditionalWrappingIsZeroCommand(bool onlyCheckIfCanExecute = false)
        {
            // Same wrapping as the error cycle, but the template tests for zero and the value
            // passed with it is an empty string.
            string newValue = "";
            ConditionalWrappingCommand conditionalWrappingCommand = new ConditionalWrappingCommand(this._automationContext, "{0}=0", newValue, "ConditionalWrappingIsZero", "FORMULAS");
            conditionalWrappingCommand.Invoke();

            return true;
        }

        /// <summary>
        /// This method executes the Delete Row command from the Office Tools Manager tool.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag to only check if this command can execute.</param>
        /// <returns>this method always returns true.</returns>
        public bool RunDeleteRowCommand(bool onlyCheckIfCanExecute = false)
        {
            DeleteRowAutomationAction deleteRowAutomationAction = new DeleteRowAutomationAction(this._automationContext);
            deleteRowAutomationAction.Execute();

            return true;
        }

        /// <summary>
        /// This method executes the Delete Column command from the Office Tools Manager tool.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag to only check if this command can execute.</param>
        /// <returns>this method always returns true.</returns>
        public bool RunDeleteColumnCommand(bool onlyCheckIfCanExecute = false)
        {
            DeleteColumnAutomationAction deleteColumnAutomationAction = new DeleteColumnAutomationAction(this._automationContext);
            deleteColumnAutomationAction.Execute();

            return true;
        }

        /// <summary>
        /// This method executes the Insert Row Enhanced Tools command from the Productivity Enhancer tool.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag to only check if this command can execute.</param>
        /// <returns>this method always returns true.</returns>
        public bool RunInsertRowCommand(bool onlyCheckIfCanExecute = false)
        {
            InsertRowColumnCommand insertRowColumnCommand = new InsertRowColumnCommand(this._automationContext, RangeType.Row);
            insertRowColumnCommand.Invoke();

            return true;
        }

        /// <summary>
        /// This method executes the Insert Column Enhanced Tools command from the Productivity Enhancer tool.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag to only check if this command can execute.</param>
        /// <returns>this method always returns true.</returns>
        public bool RunInsertColumnCommand(bool onlyCheckIfCanExecute = false)
        {
            InsertRowColumnCommand insertRowColumnCommand = new InsertRowColumnCommand(this._automationContext, RangeType.Column);
            insertRowColumnCommand.Invoke();

            return true;
        }

        /// <summary>
        /// This method executes the Move Row up Enhanced Tools command from the Productivity Enhancer tool.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag to only check if this command can execute.</param>
        /// <returns>this method always returns true.</returns>
        public bool RunMoveRowUpCommand(bool onlyCheckIfCanExecute = false)
        {
            MoveRowCommand moveRowDownCommand = new MoveRowCommand(this._automationContext, MoveRowCommand.MoveType.UP);
            moveRowDownCommand.Invoke();

            return true;
        }

        /// <summary>
        /// This method executes the Move Row down Enhanced Tools command from the Productivity Enhancer tool.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag to only check if this command can execute.</param>
        /// <returns>this method always returns true.</returns>
        public bool RunMoveRowDownCommand(bool onlyCheckIfCanExecute = false)
        {
            MoveRowCommand moveRowDownCommand = new MoveRowCommand(this._automationContext, MoveRowCommand.MoveType.DOWN);
            moveRowDownCommand.Invoke();

            return true;
        }

        /// <summary>
        /// This method executes the Blue Black Cycle Enhanced Tools command from the Productivity Enhancer tool.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag to only check if this command can execute.</param>
        /// <returns>this method always returns true.</returns>
        public bool RunBlueBlackCycleCommand(bool onlyCheckIfCanExecute = false)
        {
            // The key must match an entry the action map built during Initialize; an unknown key
            // makes the dictionary lookup throw rather than return false.
            QuickKeyAutomationActionMap.Instance.CycleInstances["BlueBlackCycle"].Execute();

            return true;
        }

        /// <summary>
        /// This method executes the Font Color Cycle Enhanced Tools command from the Productivity Enhancer tool.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag to only check if this command can execute.</param>
        /// <returns>this method always returns true.</returns>
        public bool RunFontColorCycleCommand(bool onlyCheckIfCanExecute = false)
        {
            // Same lookup rule as the other cycles: the name must exist in CycleInstances.
            QuickKeyAutomationActionMap.Instance.CycleInstances["FontColorCycle"].Execute();

            return true;
        }

        /// <summary>
        /// This method executes the Number Cycle Enhanced Tools command from the Productivity Enhancer tool.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag to only check if this command can execute.</param>
        /// <returns>this method always returns true.</returns>
        public bool RunNumberCycleCommand(bool onlyCheckIfCanExecute = false)
        {
            // Same lookup rule as the other cycles: the name must exist in CycleInstances.
            QuickKeyAutomationActionMap.Instance.CycleInstances["NumberCycle"].Execute();

            return true;
        }

        /// <summary>
        /// This method executes the Unhide Column Enhanced Tools command from the Productivity Enhancer tool.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag to only check if this command can execute.</param>
        /// <returns>this method always returns true.</returns>
        public bool UnHideColumnCommand(bool onlyCheckIfCanExecute = false)
        {
            UnHideRowColumnCommand unHideRowColumnCommand = new UnHideRowColumnCommand(this._automationContext, RangeType.Column);
            unHideRowColumnCommand.Invoke();

            return true;
        }

        /// <summary>
        /// This method executes the Unhide Row Enhanced Tools command from the Productivity Enhancer tool.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag to only check if this command can execute.</param>
        /// <returns>this method always returns true.</returns>
        public bool UnHideRowCommand(bool onlyCheckIfCanExecute = false)
        {
            UnHideRowColumnCommand unHideRowColumnCommand = new UnHideRowColumnCommand(this._automationContext, RangeType.Row);
            unHideRowColumnCommand.Invoke();

            return true;
        }

        /// <summary>
        /// This method executes the Hide Column Enhanced Tools command from the Productivity Enhancer tool.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag to only check if this command can execute.</param>
        /// <returns>this method always returns true.</returns>
        public bool HideColumnCommand(bool onlyCheckIfCanExecute = false)
        {
            HideRowColumnCommand hideRowColumnCommand = new HideRowColumnCommand(this._automationContext, RangeType.Column);
            hideRowColumnCommand.Invoke();

            return true;
        }

        /// <summary>
        /// Clears the automation arrows.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
        /// <returns>bool value indicating success</returns>
        public bool RunClearArrowsCommand(bool onlyCheckIfCanExecute = false)
        {
            ClearWorksheetTraceArrowsCommand clearWorksheetTraceArrowsCommand = new ClearWorksheetTraceArrowsCommand(this._automationContext);
            clearWorksheetTraceArrowsCommand.Invoke();

            return true;
        }

        /// <summary>
        /// This method executes the Hide Row Enhanced Tools command from the Productivity Enhancer tool.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag to only check if this command can execute.</param>
        /// <returns>this method always returns true.</returns>
        public bool HideRowCommand(bool onlyCheckIfCanExecute = false)
        {
            HideRowColumnCommand hideRowColumnCommand = new HideRowColumnCommand(this._automationContext, RangeType.Row);
            hideRowColumnCommand.Invoke();

            return true;
        }

        /// <summary>
        /// This method executes the Increase Decimal Enhanced Tools command from the Productivity Enhancer tool.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag to only check if this command can execute.</param>
        /// <returns>this method always returns true.</returns>
        public bool RunIncreaseDecimalCommand(bool onlyCheckIfCanExecute = false)
        {
            IncreaseDecimalAutomationAction increaseDecimalCommand = new IncreaseDecimalAutomationAction(this._automationContext);
            increaseDecimalCommand.Execute();

            return true;
        }

        /// <summary>
        /// This method executes the Decrease Decimal Enhanced Tools command from the Productivity Enhancer tool.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag to only check if this command can execute.</param>
        /// <returns>this method always returns true.</returns>
        public bool RunDecreaseDecimalCommand(bool onlyCheckIfCanExecute = false)
        {
            DecreaseDecimalAutomationAction decreaseDecimalCommand = new DecreaseDecimalAutomationAction(this._automationContext);
            decreaseDecimalCommand.Execute();

            return true;
        }

        /// <summary>
        /// This method executes the Percent Cycle Enhanced Tools command from the Productivity Enhancer tool.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag to only check if this command can execute.</param>
        /// <returns>this method always returns true.</returns>
        public bool RunPercentCycleCommand(bool onlyCheckIfCanExecute = false)
        {
            QuickKeyAutomationActionMap.Instance.CycleInstances["PercentCycle"].Execute();

            return true;
        }

        /// <summary>
        /// This method executes the Currency Cycle Enhanced Tools command from the Productivity Enhancer tool.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag to only check if this command can execute.</param>
        /// <returns>this method always returns true.</returns>
        public bool RunCurrencyCycleCommand(bool onlyCheckIfCanExecute = false)
        {
            QuickKeyAutomationActionMap.Instance.CycleInstances["CurrencyCycle"].Execute();

            return true;
        }

        /// <summary>
        /// This method executes the Autocolor Cycle Enhanced Tools command from the Productivity Enhancer tool.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag to only check if this command can execute.</param>
        /// <returns>this method always returns true.</returns>
        public bool RunAutoColorCycleCommand(bool onlyCheckIfCanExecute = false)
        {
            QuickKeyAutomationActionMap.Instance.CycleInstances["AutoColorCycle"].Execute();

            return true;
        }

        /// <summary>
        /// This method executes the Character Case Cycle Enhanced Tools command from the Productivity Enhancer tool.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag to only check if this command can execute.</param>
        /// <returns>this method always returns true.</returns>
        public bool RunCharacterCaseCylceCommand(bool onlyCheckIfCanExecute = false)
        {
            QuickKeyAutomationActionMap.Instance.CycleInstances["CharacterCaseCycle"].Execute();

            return true;
        }

        /// <summary>
        /// This method executes the Vertical Alignment Cycle Enhanced Tools command from the Productivity Enhancer tool.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag to only check if this command can execute.</param>
        /// <returns>this method always returns true.</returns>
        public bool RunVerticalAlignmentCycleCommand(bool onlyCheckIfCanExecute = false)
        {
            QuickKeyAutomationActionMap.Instance.CycleInstances["VerticalAlignmentCycle"].Execute();

            return true;
        }

        /// <summary>
        /// This method executes the Fill color Cycle Enhanced Tools command from the Productivity Enhancer tool.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag to only check if this command can execute.</param>
        /// <returns>this method always returns true.</returns>
        public bool RunFillColorCycleCommand(bool onlyCheckIfCanExecute = false)
        {
            QuickKeyAutomationActionMap.Instance.CycleInstances["FillColorCycle"].Execute();

            return true;
        }

        /// <summary>
        /// This method executes the Underline Cycle Enhanced Tools command from the Productivity Enhancer tool.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag to only check if this command can execute.</param>
        /// <returns>this method always returns true.</returns>
        public bool RunUnderlineCycleCommand(bool onlyCheckIfCanExecute = false)
        {
            QuickKeyAutomationActionMap.Instance.CycleInstances["UnderlineCycle"].Execute();

            return true;
        }

        /// <summary>
        /// This method executes the Zoom Cycle Enhanced Tools command from the Productivity Enhancer tool.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag to only check if this command can execute.</param>
        /// <returns>this method always returns true.</returns>
        public bool ZoomCycleAutomationAction(bool onlyCheckIfCanExecute = false)
        {
            // The zoom cycle is a dedicated property of the map, not an entry in CycleInstances,
            // so it has no string key to keep in sync.
            QuickKeyAutomationActionMap.Instance.ZoomCycle.Execute();

            return true;
        }

        /// <summary>
        /// This method executes the Border Cycle Enhanced Tools command from the Productivity Enhancer tool.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag to only check if this command can execute.</param>
        /// <returns>this method always returns true.</returns>
        public bool RunBorderCycleCommand(bool onlyCheckIfCanExecute = false)
        {
            QuickKeyAutomationActionMap.Instance.CycleInstances["BorderCycle"].Execute();

            return true;
        }

        /// <summary>
        /// This method executes the Launch Excel Office Tools Manager that is part of the
        /// Office Tools Manager.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
        /// <returns>
        /// returns true if the command is executed successfully.
        /// </returns>
        public bool RunLaunchOfficeToolsManagerCommand(bool onlyCheckIfCanExecute = false)
        {
            LaunchExcelOfficeToolsManagerAutomationAction actionObject = new LaunchExcelOfficeToolsManagerAutomationAction();

            actionObject.Execute();

            return true;
        }

        /// <summary>
        /// Invokes the login.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
        /// <returns><c>true</c> if the command was successfully executed otherwise, <c>false</c></returns>
        public bool InvokeLogin(bool onlyCheckIfCanExecute = false)
        {
            // The login request goes through the UI bridge built on the current Excel application.
            ExcelUiComBridge excelUiComBridge = new ExcelUiComBridge(this._automationContext.ExcelApplication);
            excelUiComBridge.InvokeAction(UiActionConstants.Login);

            return true;
        }

        /// <summary>
        /// ColumnWidthCycleAutomationAction automation action for ColumnWidthCycle.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool ColumnWidthCycleAutomationAction(bool onlyCheckIfCanExecute = false)
        {
            QuickKeyAutomationActionMap.Instance.CycleInstances["ColumnWidthCycle"].Execute();

            return true;
        }

        /// <summary>
        /// This method executes the Multiple Cycle Enhanced Tools command from the Productivity Enhancer tool.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag to only check if this command can execute.</param>
        /// <returns>this method always returns true.</returns>
        public bool RunMultipleCycleCommand(bool onlyCheckIfCanExecute = false)
        {
            QuickKeyAutomationActionMap.Instance.CycleInstances["MultipleCycle"].Execute();

            return true;
        }

        /// <summary>
        /// RowHeightCycleAutomationAction automation action for RowHeightCycle.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool RowHeightCycleAutomationAction(bool onlyCheckIfCanExecute = false)
        {
            QuickKeyAutomationActionMap.Instance.CycleInstances["RowHeightCycle"].Execute();

            return true;
        }

        /// <summary>
        /// RunHorizontalAlignmentAutomationAction used when user tries to change the HorizontalAlignment
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality</param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool RunHorizontalAlignmentAutomationAction(bool onlyCheckIfCanExecute = false)
        {
            QuickKeyAutomationActionMap.Instance.CycleInstances["HorizontalAlignmentCycle"].Execute();

            return true;
        }

        /// <summary>
        /// RunDateCycleCommand automation action for DateCycle.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality</param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool RunDateCycleCommand(bool onlyCheckIfCanExecute = false)
        {
            QuickKeyAutomationActionMap.Instance.CycleInstances["DateCycle"].Execute();
            return true;
        }

        /// <summary>
        /// FitToPptShapeAutomationAction run sendToPPT
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        internal bool RunFitToPptShapeCommand(bool onlyCheckIfCanExecute = false)
        {
            FitToPptShapeAutomationAction actionObject = new FitToPptShapeAutomationAction(this._automationContext);
            actionObject.Execute();
            return true;
        }

        /// <summary>
        /// FitToWordShapeAutomationAction sendTo word
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        internal bool RunFitToWordShapeCommand(bool onlyCheckIfCanExecute = false)
        {
            FitToWordShapeAutomationAction actionObject = new FitToWordShapeAutomationAction(this._automationContext);
            actionObject.Execute();
            return true;
        }

        /// <summary>
        /// RunPasteExactFormulasAutomationAction used paste exact formula
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        internal bool RunPasteExactFormulasAutomationAction(bool onlyCheckIfCanExecute = false)
        {
            // Both branches construct the same paste action; only the check returns a status other
            // than true.
            if (onlyCheckIfCanExecute == true)
            {
                PasteExactFormulasAutomationAction pfuAutomationAction = new PasteExactFormulasAutomationAction(this._automationContext);
                bool toolRunStatus = pfuAutomationAction.CanExecuteAction(true);

                return toolRunStatus;
            }
            else
            {
                PasteExactFormulasAutomationAction pfuAutomationAction = new PasteExactFormulasAutomationAction(this._automationContext);
                pfuAutomationAction.Execute();
            }

            return true;
        }

        /// <summary>
        /// FontNameCycleCommand automation action for FontNameCycle.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool FontNameCycleCommand(bool onlyCheckIfCanExecute = false)
        {
            QuickKeyAutomationActionMap.Instance.CycleInstances["FontNameCycle"].Execute();

            return true;
        }

        /// <summary>
        /// YearCycleCommand automation action for YearCycle.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool YearCycleCommand(bool onlyCheckIfCanExecute = false)
        {
            QuickKeyAutomationActionMap.Instance.CycleInstances["YearCycle"].Execute();

            return true;
        }

        /// <summary>
        /// RunPasteCellReferencesAutomationAction used paste cell reference
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        internal bool RunPasteCellReferencesAutomationAction(bool onlyCheckIfCanExecute = false)
        {
            if (onlyCheckIfCanExecute == true)
            {
                PasteCellReferencesAutomationAction pfuAutomationAction = new PasteCellReferencesAutomationAction(this._automationContext);
                return pfuAutomationAction.CanExecuteAction(true);
            }
            else
            {
                PasteCellReferencesAutomationAction pfuAutomationAction = new PasteCellReferencesAutomationAction(this._automationContext);
                pfuAutomationAction.Execute();
            }

            return true;
        }

        /// <summary>
        /// BinaryNumberCycleCommand automation action for BinaryNumberCycle.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool BinaryNumberCycleCommand(bool onlyCheckIfCanExecute = false)
        {
            QuickKeyAutomationActionMap.Instance.CycleInstances["BinaryNumberCycle"].Execute();

            return true;
        }

        /// <summary>
        /// SumBorderCycleCommand automation action for SumBorderCycle.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool SumBorderCycleCommand(bool onlyCheckIfCanExecute = false)
        {
            QuickKeyAutomationActionMap.Instance.CycleInstances["SumBorderCycle"].Execute();

            return true;
        }

        /// <summary>
        /// RunAutoColorSelectionAutomationAction used for auto coloring selection
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool RunAutoColorSelectionAutomationAction(bool onlyCheckIfCanExecute = false)
        {
            // The selection, worksheet and workbook auto-color actions are separate map properties
            // rather than CycleInstances entries.
            QuickKeyAutomationActionMap.Instance.AutoColorSelection.Execute();
            return true;
        }

        /// <summary>
        /// RunAutoColorWorksheetAutomationAction used for auto coloring entire sheet
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool RunAutoColorWorksheetAutomationAction(bool onlyCheckIfCanExecute = false)
        {
            QuickKeyAutomationActionMap.Instance.AutoColorWorksheet.Execute();
            return true;
        }

        /// <summary>
        /// RunAutoColorWorkbookAutomationAction used for auto coloring entire workbook
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool RunAutoColorWorkbookAutomationAction(bool onlyCheckIfCanExecute = false)
        {
            QuickKeyAutomationActionMap.Instance.AutoColorWorkbook.Execute();

            return true;
        }

        /// <summary>
        /// Runs the Excel to PPT as picture
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
        /// <returns>returns true if the command is executed successfully.</returns>
        public bool SendExcelToPPTAsPicture(bool onlyCheckIfCanExecute = false)
        {
            // Both branches build the same action with the same name, group and destination type;
            // only the final call differs.
            if (onlyCheckIfCanExecute == true)
            {
                // CheckIfCanExecute is true representing that method is called for Ribbon enable/disable functionality.

                SendToPPTAutomationAction linkToPptActionObject = new SendToPPTAutomationAction(this._automationContext.ExcelApplication, "SendExcelToPPTAsPicture", "LINKING", DestinationType.Picture);
                return linkToPptActionObject.CanExecuteAction(true);
            }
            else
            {
                SendToPPTAutomationAction linkToPptActionObject = new SendToPPTAutomationAction(this._automationContext.ExcelApplication, "SendExcelToPPTAsPicture", "LINKING", DestinationType.Picture);
                linkToPptActionObject.Execute();
            }

            return true;
        }

        /// <summary>
        /// Runs the Excel to Word As Picture
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
        /// <returns>returns true if the command is executed successfully.</returns>
        public bool SendExcelToWdAsPicture(bool onlyCheckIfCanExecute = false)
        {
            if (onlyCheckIfCanExecute == true)
            {
                // CheckIfCanExecute is true representing that method is called for Ribbon enable/disable functionality.

                SendToWordAutomationAction linkToPptActionObject = new SendToWordAutomationAction(this._automationContext.ExcelApplication, "SendExcelToWdAsPicture", "LINKING", DestinationType.Picture);
                return linkToPptActionObject.CanExecuteAction(true);
            }
            else
            {
                SendToWordAutomationAction linkToPptActionObject = new SendToWordAutomationAction(this._automationContext.ExcelApplication, "SendExcelToWdAsPicture", "LINKING", DestinationType.Picture);
                linkToPptActionObject.Execute();
            }

            return true;
        }

        /// <summary>
        /// Sends to wds as text.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
        /// <returns>returns true if the command is executed successfully.</returns>
        public bool SendExcelToWdAsText(bool onlyCheckIfCanExecute = false)
        {
            if (onlyCheckIfCanExecute == true)
            {
                // CheckIfCanExecute is true representing that method is called for Ribbon enable/disable functionality.

                SendToWordAutomationAction linkToWdActionObject = new SendToWordAutomationAction(this._automationContext.ExcelApplication, "SendExcelToWdAsText", "LINKING", DestinationType.Text);
                return linkToWdActionObject.CanExecuteAction(true);
            }
            else
            {
                SendToWordAutomationAction linkToWdActionObject = new SendToWordAutomationAction(this._automationContext.ExcelApplication, "SendExcelToWdAsText", "LINKING", DestinationType.Text);
                linkToWdActionObject.Execute();
            }

            return true;
        }

        /// <summary>
        /// Sends to wd as table.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
        /// <returns>returns true if the command is executed successfully.</returns>
        public bool SendExcelToWdAsTable(bool onlyCheckIfCanExecute = false)
        {
            if (onlyCheckIfCanExecute == true)
            {
                // CheckIfCanExecute is true representing that method is called for Ribbon enable/disable functionality.

                SendToWordAutomationAction linkToWdActionObject = new SendToWordAutomationAction(this._automationContext.ExcelApplication, "SendExcelToWdAsTable", "LINKING", DestinationType.PasteTable);
                return linkToWdActionObject.CanExecuteAction(true);
            }
            else
            {
                SendToWordAutomationAction linkToWdActionObject = new SendToWordAutomationAction(this._automationContext.ExcelApplication, "SendExcelToWdAsTable", "LINKING", DestinationType.PasteTable);
                linkToWdActionObject.Execute();
            }

            return true;
        }
               
        /// <summary>
        /// CloseTracePane automationaction to close the trace pain using its control
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality</param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool CloseTracePane(bool onlyCheckIfCanExecute = false)
        {
            CloseTracePaneAutomationAction actionToCall = new CloseTracePaneAutomationAction(this._automationContext);
            actionToCall.Execute();
            return true;
        }

        /// <summary>
        /// LaunchAuditDataUIOfficeDialog is used to Open Audit dialog
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag to only check if this command can execute.</param>
        /// <returns>this method always returns true</returns>
        public bool LaunchAuditDataUIOfficeDialog(bool onlyCheckIfCanExecute = false)
        {
            // Each dialog launcher passes a different number together with its own command name
            // and the "DATA" group.
            LaunchUIOfficeDialogAutomationAction actionObject = new LaunchUIOfficeDialogAutomationAction(
                                            this._automationContext,
                                            170,
                                            "LaunchAuditData",
                                            "DATA");

            actionObject.Execute();

            return true;
        }

        /// <summary>
        /// Refreshes the selected cells.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag to only check if this command can execute.</param>
        /// <returns>this method always returns true</returns>
        public bool RefreshSelectedCells(bool onlyCheckIfCanExecute = false)
        {
            LaunchUIOfficeDialogAutomationAction actionObject = new LaunchUIOfficeDialogAutomationAction(
                                            this._automationContext,
                                            159,
                                            "RefreshSelection",
                                            "DATA");

            actionObject.Execute();

            return true;
        }

        /// <summary>
        /// Refreshes the entire sheet.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag to only check if this command can execute.</param>
        /// <returns>
        /// this method always returns true
        /// </returns>
        public bool RefreshEntireSheet(bool onlyCheckIfCanExecute = false)
        {
            LaunchUIOfficeDialogAutomationAction actionObject = new LaunchUIOfficeDialogAutomationAction(
                                            this._automationContext,
                                            160,
                                            "RefreshSelectedSheet",
                                            "DATA");

            actionObject.Execute();

            return true;
        }

        /// <summary>
        /// Refreshes all sheets.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag to only check if this command can execute.</param>
        /// <returns>
        /// this method always returns true
        /// </returns>
        public bool RefreshAllSheets(bool onlyCheckIfCanExecute = false)
        {
            LaunchUIOfficeDialogAutomationAction actionObject = new LaunchUIOfficeDialogAutomationAction(
                                            this._automationContext,
                                            161,
                                            "RefreshWorkBook",
                                            "DATA");

            actionObject.Execute();

            return true;
        }

        /// <summary>
        /// Launches the data wizard.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag to only check if this command can execute.</param>
        /// <returns>
        /// this method always returns true
        /// </returns>
        public bool LaunchDataWizard(bool onlyCheckIfCanExecute = false)
        {
            LaunchUIOfficeDialogAutomationAction actionObject = new LaunchUIOfficeDialogAutomationAction(
                                            this._automationContext,
                                            162,
                                            "LaunchDataWizard",
                                            "DATA");

            actionObject.Execute();

            return true;
        }

        /// <summary>
        /// Launches the function builder.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag to only check if this command can execute.</param>
        /// <returns>
        /// this method always returns true
        /// </returns>
        public bool LaunchFunctionBuilder(bool onlyCheckIfCanExecute = false)
        {
            LaunchUIOfficeDialogAutomationAction actionObject = new LaunchUIOfficeDialogAutomationAction(
                                           this._automationContext,
                                           163,
                                           "LaunchFunctionBuilder",
                                           "DATA");

            actionObject.Execute();

            return true;
        }

        /// <summary>
        /// Launches the field selector.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag to only check if this command can execute.</param>
        /// <returns>this method always returns true</returns>
        public bool LaunchFieldSelectorDialog(bool onlyCheckIfCanExecute = false)
        {
            LaunchUIOfficeDialogAutomationAction actionObject = new LaunchUIOfficeDialogAutomationAction(
                                           this._automationContext,
                                           164,
                                           "LaunchFieldSelector",
                                           "DATA");

            actionObject.Execute();

            return true;
        }

        /// <summary>
        /// Launches the MI templates.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag to only check if this command can execute.</param>
        /// <returns>
        /// this method always returns true
        /// </returns>
        public bool LaunchMITemplates(bool onlyCheckIfCanExecute = false)
        {
            LaunchUIOfficeDialogAutomationAction actionObject = new LaunchUIOfficeDialogAutomationAction(
                                          this._automationContext,
                                          165,
                                          "LaunchMITemplates",
                                          "DATA");

            actionObject.Execute();

            return true;
        }

        /// <summary>
        /// Launches the custom formulas dialog.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag to only check if this command can execute.</param>
        /// <returns>this method always returns true</returns>
        public bool LaunchCustomFormulasDialog(bool onlyCheckIfCanExecute = false)
        {
            LaunchUIOfficeDialogAutomationAction actionObject = new LaunchUIOfficeDialogAutomationAction(
                                          this._automationContext,
                                          166,
                                          "LaunchCustomFormulas",
                                          "DATA");

            actionObject.Execute();

            return true;
        }

        /// <summary>
        /// Launches the embed queries dialog.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag to only check if this command can execute.</param>
        /// <returns>this method always returns true</returns>
        public bool LaunchEmbedQueriesDialog(bool onlyCheckIfCanExecute = false)
        {
            LaunchUIOfficeDialogAutomationAction actionObject = new LaunchUIOfficeDialogAutomationAction(
                                          this._automationContext,
                                          167,
                                          "LaunchEmbedQueries",
                                          "DATA");

            actionObject.Execute();

            return true;
        }

        /// <summary>
        /// Launches the news wire dialog.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag to only check if this command can execute.</param>
        /// <returns>this method always returns true</returns>
        public bool LaunchNewsWireDialog(bool onlyCheckIfCanExecute = false)
        {
            LaunchUIOfficeDialogAutomationAction actionObject = new LaunchUIOfficeDialogAutomationAction(
                                         this._automationContext,
                                         168,
                                         "LaunchNewsWire",
                                         "DATA");

            actionObject.Execute();

            return true;
        }

        /// <summary>
        /// Launches the MI settings dialog.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag to only check if this command can execute.</param>
        /// <returns>this method always returns true</returns>
        public bool LaunchMISettingsDialog(bool onlyCheckIfCanExecute = false)
        {
            LaunchUIOfficeDialogAutomationAction actionObject = new LaunchUIOfficeDialogAutomationAction(
                                        this._automationContext,
                                        169,
                                        "LaunchMISettings",
                                        "DATA");
            actionObject.Execute();

            return true;
        }

        /// <summary>
        /// RunRefreshTrace used to execute the trace flash using trace host refresh method
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality</param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool RefreshTrace(bool onlyCheckIfCanExecute = false)
        {
            RefreshTraceAutomationAction refreshTraceAutomation = new RefreshTraceAutomationAction(this._automationContext);
            refreshTraceAutomation.Execute();
            return true;
        }

        /// <summary>
        /// This method checks of the Excel to PPT as table command can execute or not and executes the command if the check is false.
        /// </summary>
        /// <param name="OnlycheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
        /// <returns>returns true if the command is completed successfully</returns>
        public bool SendToPPTAsTable(bool OnlycheckIfCanExecute = false)
        {
            // Both branches build the same action; the check returns its CanExecuteAction result
            // directly.
            if (OnlycheckIfCanExecute == true)
            {
                // If CheckIfCanExecute is true then return the enabled property of command that has called the function.

                SendToPPTAutomationAction linkToPptActionObject = new SendToPPTAutomationAction(this._automationContext.ExcelApplication, "SendExcelToPPTAsTable", "LINKING", DestinationType.Table);
                return linkToPptActionObject.CanExecuteAction(true);
            }
            else
            {
                SendToPPTAutomationAction linkToPptActionObject = new SendToPPTAutomationAction(this._automationContext.ExcelApplication, "SendExcelToPPTAsTable", "LINKING", DestinationType.Table);
                linkToPptActionObject.Execute();
            }

            return true;
        }

        /// <summary>
        /// Sends to PPT as text.
        /// </summary>
        /// <param name="OnlycheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
        /// <returns>returns true if the command is completed successfully</returns>
        public bool SendToPPTAsText(bool OnlycheckIfCanExecute = false)
        {
            if (OnlycheckIfCanExecute == true)
            {
                // If CheckIfCanExecute is true then return the enabled property of command that has called the function.

                SendToPPTAutomationAction linkToPptActionObject = new SendToPPTAutomationAction(this._automationContext.ExcelApplication, "SendExcelToPPTAsText", "LINKING", DestinationType.Text);
                return linkToPptActionObject.CanExecuteAction(true);
            }
            else
            {
                SendToPPTAutomationAction linkToPptActionObject = new SendToPPTAutomationAction(this._automationContext.ExcelApplication, "SendExcelToPPTAsText", "LINKING", DestinationType.Text);
                linkToPptActionObject.Execute();
            }

            return true;
        }

        /// <summary>
        /// Send to ppt as Chart.
        /// </summary>
        /// <param name="OnlycheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
        /// <returns>returns true if the command is completed successfully</returns>
        public bool SendToPPTAsChart(bool OnlycheckIfCanExecute = false)
        {
            if (OnlycheckIfCanExecute == true)
            {
                // If CheckIfCanExecute is true then return the enabled property of command that has called the function.

                SendToPPTAutomationAction linkToPptActionObject = new SendToPPTAutomationAction(this._automationContext.ExcelApplication, "SendExcelToPPTAsChart", "LINKING", DestinationType.Chart);
                return linkToPptActionObject.CanExecuteAction(true);
            }
            else
            {
                SendToPPTAutomationAction linkToPptActionObject = new SendToPPTAutomationAction(this._automationContext.ExcelApplication, "SendExcelToPPTAsChart", "LINKING", DestinationType.Chart);
                linkToPptActionObject.Execute();
            }

            return true;
        }

        /// <summary>
        /// NativeBold executes command native bold
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool NativeBold(bool onlyCheckIfCanExecute = false)
        {
            NativeExcelFunctionalityAutomationAction actionToCall = new NativeExcelFunctionalityAutomationAction(this._automationContext, ExcelidMso.NativeExcelBold, "NativeExcelBold", "FORMATTING");
            actionToCall.Execute();
            return true;
        }

        /// <summary>
        /// NativeBold2 executes command native bold
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool NativeBold2(bool onlyCheckIfCanExecute = false)
        {
            // Same native bold command as NativeBold; only the command name passed to the action
            // differs.
            NativeExcelFunctionalityAutomationAction actionToCall = new NativeExcelFunctionalityAutomationAction(this._automationContext, ExcelidMso.NativeExcelBold, "NativeExcelBold2", "FORMATTING");
            actionToCall.Execute();
            return true;
        }

        /// <summary>
        /// NativeCalculateAllWorkbooks executes command native recalculate all open workbooks
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool NativeCalculateAllWorkbooks(bool onlyCheckIfCanExecute = false)
        {
            NativeExcelFunctionalityAutomationAction actionToCall = new NativeExcelFunctionalityAutomationAction(this._automationContext, ExcelidMso.NativeExcelCalculateAllWorkbooks, "NativeExcelCalculateAllWorkbooks", "FORMATTING");
            actionToCall.Execute();
            return true;
        }

        /// <summary>
        /// NativeCopyDown executes command native copy down
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool NativeCopyDown(bool onlyCheckIfCanExecute = false)
        {
            NativeExcelFunctionalityAutomationAction actionToCall = new NativeExcelFunctionalityAutomationAction(this._automationContext, ExcelidMso.NativeExcelCopyDown, "NativeExcelCopyDown", "COPY_PASTE");
            actionToCall.Execute();
            return true;
        }

        /// <summary>
        /// NativeCopyRight executes command native copy right
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool NativeCopyRight(bool onlyCheckIfCanExecute = false)
        {
            NativeExcelFunctionalityAutomationAction actionToCall = new NativeExcelFunctionalityAutomationAction(
                                                                        this._automationContext,
                                                                        ExcelidMso.NativeExcelCopyRight,
                                                                        "NativeExcelCopyRight",
                                                                        "COPY_PASTE");
            actionToCall.Execute();
            return true;
        }

        /// <summary>
        /// NativeGoTo executes command native go to
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool NativeGoTo(bool onlyCheckIfCanExecute = false)
        {
            NativeExcelFunctionalityAutomationAction actionToCall = new NativeExcelFunctionalityAutomationAction(this._automationContext, ExcelidMso.NativeExcelGoTo, "NativeExcelGoTo", "NAVIGATION_VIEW");
            actionToCall.Execute();
            return true;
        }

        /// <summary>
        /// NativeGroupRowsColumns executes command native group rows columns
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool NativeGroupRowsColumns(bool onlyCheckIfCanExecute = false)
        {
            NativeExcelFunctionalityAutomationAction actionToCall = new NativeExcelFunctionalityAutomationAction(
                                                                        this._automationContext,
                                                                        ExcelidMso.NativeExcelGroupRowsColumns,
                                                                        "NativeExcelGroupRowsColumns",
                                                                        "CELLS");
            actionToCall.Execute();
            return true;
        }

        /// <summary>
        /// NativeInsertSumFormula executes command native insert sum formula
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool NativeInsertSumFormula(bool onlyCheckIfCanExecute = false)
        {
            NativeExcelFunctionalityAutomationAction actionToCall = new NativeExcelFunctionalityAutomationAction(
                                                                        this._automationContext,
                                                                        ExcelidMso.NativeExcelInsertSumFormula,
                                                                        "NativeExcelInsertSumFormula",
                                                                        "FORMULAS");
            actionToCall.Execute();
            return true;
        }

        /// <summary>
        /// NativeItalics executes command native italics
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool NativeItalics(bool onlyCheckIfCanExecute = false)
        {
            NativeExcelFunctionalityAutomationAction actionToCall = new NativeExcelFunctionalityAutomationAction(
                                                                        this._automationContext,
                                                                        ExcelidMso.NativeExcelItalics,
                                                                        "NativeExcelItalics",
                                                                        "FORMATTING");
            actionToCall.Execute();
            return true;
        }

        /// <summary>
        /// NativeNewFile executes command native open a new excel file
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool NativeNewFile(bool onlyCheckIfCanExecute = false)
        {
            NativeExcelFunctionalityAutomationAction actionToCall = new NativeExcelFunctionalityAutomationAction(
                                                                        this._automationContext,
                                                                        ExcelidMso.NativeExcelNewFile,
                                                                        "NativeExcelNewFile",
                                                                        "PRODUCTIVITY");
            actionToCall.Execute();
            return true;
        }

        /// <summary>
        /// NativeOpenFile executes command native open
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool NativeOpenFile(bool onlyCheckIfCanExecute = false)
        {
            NativeExcelFunctionalityAutomationAction actionToCall = new NativeExcelFunctionalityAutomationAction(this._automationContext, ExcelidMso.NativeExcelOpenFile, "NativeExcelOpenFile", "PRODUCTIVITY");
            actionToCall.Execute();
            return true;
        }

        /// <summary>
        /// NativePasteSpecial executes command native paste special
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool NativePasteSpecial(bool onlyCheckIfCanExecute = false)
        {
            NativeExcelFunctionalityAutomationAction actionToCall = new NativeExcelFunctionalityAutomationAction(
                                                                        this._automationContext,
                                                                        ExcelidMso.NativeExcelPasteSpecial,
                                                                        "NativeExcelPasteSpecial",
                                                                        "COPY_PASTE");
            actionToCall.Execute();
            return true;
        }

        /// <summary>
        /// run recalculate open workbooks which include InactiveDependents and FullRebuild
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool NativeRecheckCalcWorkbooks(bool onlyCheckIfCanExecute = false)
        {
            NativeExcelFunctionalityAutomationAction actionToCall = new NativeExcelFunctionalityAutomationAction(
                                                                        this._automationContext,
                                                                        ExcelidMso.NativeExcelRecheckCalcWorkbooks,
                                                                        "NativeExcelRecheckCalcWorkbooks",
                                                                        "FORMULAS");
            actionToCall.Execute();
            return true;
        }

        /// <summary>
        /// NativeRemoveBorders executes command native remove borders
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool NativeRemoveBorders(bool onlyCheckIfCanExecute = false)
        {
            NativeExcelFunctionalityAutomationAction actionToCall = new NativeExcelFunctionalityAutomationAction(
                                                                        this._automationContext,
                                                                        ExcelidMso.NativeExcelRemoveBorders,
                                                                        "NativeExcelRemoveBorders",
                                                                        "FORMATTING");
            actionToCall.Execute();
            return true;
        }

        /// <summary>
        /// NativeReplace executes command native replace
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool NativeReplace(bool onlyCheckIfCanExecute = false)
        {
            NativeExcelFunctionalityAutomationAction actionToCall = new NativeExcelFunctionalityAutomationAction(
                                                                        this._automationContext,
                                                                        ExcelidMso.NativeExcelReplace,
                                                                        "NativeExcelReplace",
                                                                        "AUDITING");
            actionToCall.Execute();
            return true;
        }

        /// <summary>
        /// NativeShowDeleteCells executes command native delete cells shift cells up
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool NativeShowDeleteCells(bool onlyCheckIfCanExecute = false)
        {
            NativeExcelFunctionalityAutomationAction actionToCall = new NativeExcelFunctionalityAutomationAction(
                                                                        this._automationContext,
                                                                        ExcelidMso.NativeExcelShowDeleteCells,
                                                                        "NativeExcelShowDeleteCells",
                                                                        "NAVIGATION_VIEW");
            actionToCall.Execute();
            return true;
        }

        /// <summary>
        /// NativeShowInsertCells executes command native insert shift cells right
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool NativeShowInsertCells(bool onlyCheckIfCanExecute = false)
        {
            NativeExcelFunctionalityAutomationAction actionToCall = new NativeExcelFunctionalityAutomationAction(
                                                                        this._automationContext,
                                                                        ExcelidMso.NativeExcelShowInsertCells,
                                                                        "NativeExcelShowInsertCells",
                                                                        "NAVIGATION_VIEW");
            actionToCall.Execute();
            return true;
        }

        /// <summary>
        /// NativeShowNameManager executes command native name
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool NativeShowNameManager(bool onlyCheckIfCanExecute = false)
        {
            NativeExcelFunctionalityAutomationAction actionToCall = new NativeExcelFunctionalityAutomationAction(
                                                                        this._automationContext,
                                                                        ExcelidMso.NativeExcelShowNameManager,
                                                                        "NativeExcelShowNameManager",
                                                                        "PRODUCTIVITY");
            actionToCall.Execute();
            return true;
        }

        /// <summary>
        /// NativeShowHideOutlineSymbols executes command native show outline symbols
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool NativeShowHideOutlineSymbols(bool onlyCheckIfCanExecute = false)
        {
            NativeExcelFunctionalityAutomationAction actionToCall = new NativeExcelFunctionalityAutomationAction(
                                                                        this._automationContext,
                                                                        ExcelidMso.NativeExcelShowHideOutlineSymbols,
                                                                        "NativeExcelShowHideOutlineSymbols",
                                                                        "NAVIGATION_VIEW");
            actionToCall.Execute();
            return true;
        }

        /// <summary>
        /// NativeToggleCellFormula executes command native toggle cell formula
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool NativeToggleCellFormula(bool onlyCheckIfCanExecute = false)
        {
            NativeExcelFunctionalityAutomationAction actionToCall = new NativeExcelFunctionalityAutomationAction(
                                                                        this._automationContext,
                                                                        ExcelidMso.NativeExcelToggleCellFormula,
                                                                        "NativeExcelToggleCellFormula",
                                                                        "AUDITING");
            actionToCall.Execute();
            return true;
        }

        /// <summary>
        /// NativeUnderline executes command native underline
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool NativeUnderline(bool onlyCheckIfCanExecute = false)
        {
            NativeExcelFunctionalityAutomationAction actionToCall = new NativeExcelFunctionalityAutomationAction(
                                                                        this._automationContext,
                                                                        ExcelidMso.NativeExcelUnderline,
                                                                        "NativeExcelUnderline",
                                                                        "FORMATTING");
            actionToCall.Execute();
            return true;
        }

        /// <summary>
        /// NativeUngroupRowsColumns executes command native ungroup rows columns
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool NativeUngroupRowsColumns(bool onlyCheckIfCanExecute = false)
        {
            NativeExcelFunctionalityAutomationAction actionToCall = new NativeExcelFunctionalityAutomationAction(
                                                                        this._automationContext,
                                                                        ExcelidMso.NativeExcelUngroupRowsColumns,
                                                                        "NativeExcelUngroupRowsColumns",
                                                                        "CELLS");
            actionToCall.Execute();
            return true;
        }

        /// <summary>
        /// NativeExcelBorderOutline executes command native border outline
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool NativeExcelBorderOutline(bool onlyCheckIfCanExecute = false)
        {
            NativeExcelFunctionalityAutomationAction actionToCall = new NativeExcelFunctionalityAutomationAction(
                                                                        this._automationContext,
                                                                        ExcelidMso.NativeExcelBorderOutline,
                                                                        "NativeExcelBorderOutline",
                                                                        "FORMATTING");
            actionToCall.Execute();
            return true;
        }

        /// <summary>
        /// NativeExcelCreateDataTable executes command native data table
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool NativeExcelCreateDataTable(bool onlyCheckIfCanExecute = false)
        {
            NativeExcelFunctionalityAutomationAction actionToCall = new NativeExcelFunctionalityAutomationAction(
                                                                        this._automationContext,
                                                                        ExcelidMso.NativeExcelCreateDataTable,
                                                                        "NativeExcelCreateDataTable",
                                                                        "FORMATTING");
            actionToCall.Execute();
            return true;
        }

        /// <summary>
        /// NativeExcelCreateDataTable2 executes command native data table for Excel 2013 or less
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool NativeExcelCreateDataTable2(bool onlyCheckIfCanExecute = false)
        {
            // Same native data-table command as NativeExcelCreateDataTable; only the command name
            // differs.
            NativeExcelFunctionalityAutomationAction actionToCall = new NativeExcelFunctionalityAutomationAction(
                                                                        this._automationContext,
                                                                        ExcelidMso.NativeExcelCreateDataTable,
                                                                        "NativeExcelCreateDataTable2",
                                                                        "FORMATTING");
            actionToCall.Execute();
            return true;
        }

        /// <summary>
        /// NativeExcelHideColumns executes command native hide columns
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool NativeExcelHideColumns(bool onlyCheckIfCanExecute = false)
        {
            NativeExcelFunctionalityAutomationAction actionToCall = new NativeExcelFunctionalityAutomationAction(
                                                                        this._automationContext,
                                                                        ExcelidMso.NativeExcelHideColumns,
                                                                        "NativeExcelHideColumns",
                                                                        "CELLS");
            actionToCall.Execute();
            return true;
        }

        /// <summary>
        /// NativeExcelHideRows executes command native hide rows
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool NativeExcelHideRows(bool onlyCheckIfCanExecute = false)
        {
            NativeExcelFunctionalityAutomationAction actionToCall = new NativeExcelFunctionalityAutomationAction(
                                                                        this._automationContext,
                                                                        ExcelidMso.NativeExcelHideRows,
                                                                        "NativeExcelHideRows",
                                                                        "CELLS");
            actionToCall.Execute();
            return true;
        }

        /// <summary>
        /// NativeExcelInsertHyperLink executes command native insert hyperlink
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool NativeExcelInsertHyperLink(bool onlyCheckIfCanExecute = false)
        {
            NativeExcelFunctionalityAutomationAction actionToCall = new NativeExcelFunctionalityAutomationAction(
                                                                        this._automationContext,
                                                                        ExcelidMso.NativeExcelInsertHyperLink,
                                                                        "NativeExcelInsertHyperLink",
                                                                        "PRODUCTIVITY");
            actionToCall.Execute();
            return true;
        }

        /// <summary>
        /// NativeExcelStrikethrough executes command native strikethrough
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool NativeExcelStrikethrough(bool onlyCheckIfCanExecute = false)
        {
            NativeExcelFunctionalityAutomationAction actionToCall = new NativeExcelFunctionalityAutomationAction(
                                                                        this._automationContext,
                                                                        ExcelidMso.NativeExcelStrikethrough,
                                                                        "NativeExcelStrikethrough",
                                                                        "FORMATTING");
            actionToCall.Execute();
            return true;
        }

        /// <summary>
        /// NativeExcelToggleFullScreen executes command native toggle full screen mode
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool NativeExcelToggleFullScreen(bool onlyCheckIfCanExecute = false)
        {
            NativeExcelFunctionalityAutomationAction actionToCall = new NativeExcelFunctionalityAutomationAction(
                                                                        this._automationContext,
                                                                        ExcelidMso.NativeExcelToggleFullScreen,
                                                                        "NativeExcelToggleFullScreen",
                                                                        "NAVIGATION_VIEW");
            actionToCall.Execute();
            return true;
        }

        /// <summary>
        /// NativeExcelUnhideColumns executes command native unhide
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool NativeExcelUnhideColumns(bool onlyCheckIfCanExecute = false)
        {
            NativeExcelFunctionalityAutomationAction actionToCall = new NativeExcelFunctionalityAutomationAction(
                                                                        this._automationContext,
                                                                        ExcelidMso.NativeExcelUnhideColumns,
                                                                        "NativeExcelUnhideColumns",
                                                                        "CELLS");
            actionToCall.Execute();
            return true;
        }

        /// <summary>
        /// NativeExcelUnhideRows executes command native unhide rows
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool NativeExcelUnhideRows(bool onlyCheckIfCanExecute = false)
        {
            NativeExcelFunctionalityAutomationAction actionToCall = new NativeExcelFunctionalityAutomationAction(
                                                                        this._automationContext,
                                                                        ExcelidMso.NativeExcelUnhideRows,
                                                                        "NativeExcelUnhideRows",
                                                                        "CELLS");
            actionToCall.Execute();
            return true;
        }

        /// <summary>
        /// RefreshObleViaFunctions refreshes ObleVia functions in the currently open workbook.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool RefreshObleViaFunctions(bool onlyCheckIfCanExecute = false)
        {
            RefreshObleViaFunctionsAutomationAction miActionToRefresh = new RefreshObleViaFunctionsAutomationAction(this._automationContext);
            miActionToRefresh.Execute();
            return true;
        }

        /// <summary>
        /// CaptureCellStyle used to for capture cell style/paint into clipboard
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool CaptureCellStyle(bool onlyCheckIfCanExecute = false)
        {
            // Capture, apply and clear of painted styles each answer checks through their own
            // action's CanExecuteAction.
            if (onlyCheckIfCanExecute == true)
            {
                CapturePaintBrushStylesAutomationAction actionToCall = new CapturePaintBrushStylesAutomationAction(this._automationContext);
                return actionToCall.CanExecuteAction(true);
            }
            else
            {
                CapturePaintBrushStylesAutomationAction actionToCall = new CapturePaintBrushStylesAutomationAction(this._automationContext);
                actionToCall.Execute();
            }

            return true;
        }

        /// <summary>
        /// ApplyCellStyle used to for apply cell style/paint into target range
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool ApplyCellStyle(bool onlyCheckIfCanExecute = false)
        {
            if (onlyCheckIfCanExecute == true)
            {
                ApplyPaintBrushStylesAutomationAction actionToCall = new ApplyPaintBrushStylesAutomationAction(this._automationContext);
                return actionToCall.CanExecuteAction(true);
            }
            else
            {
                ApplyPaintBrushStylesAutomationAction actionToCall = new ApplyPaintBrushStylesAutomationAction(this._automationContext);
                actionToCall.Execute();
            }

            return true;
        }

        /// <summary>
        /// ClearCellStyle used to clear copyed cell style/paint from clipboard
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool ClearCellStyle(bool onlyCheckIfCanExecute = false)
        {
            if (onlyCheckIfCanExecute == true)
            {
                ClearPaintBrushCycleStylesAutomationAction actionToCall = new ClearPaintBrushCycleStylesAutomationAction(this._automationContext);
                return actionToCall.CanExecuteAction(true);
            }
            else
            {
                ClearPaintBrushCycleStylesAutomationAction actionToCall = new ClearPaintBrushCycleStylesAutomationAction(this._automationContext);
                actionToCall.Execute();
            }

            return true;
        }

        /// <summary>
        /// LaunchChartBuilder Launches the Chart Builder
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool LaunchChartBuilder(bool onlyCheckIfCanExecute = false)
        {
            // The chart builder, refresh, edit and validate commands share one action type and
            // differ only in name and operation type.
            if (onlyCheckIfCanExecute == true)
            {
                LaunchChartBuilderAutomationAction chartActionToCall = new LaunchChartBuilderAutomationAction(this._automationContext.ExcelApplication, "LaunchChartBuilder", ChartOperationType.New);
                return chartActionToCall.CanExecuteAction(true);
            }
            else
            {
                LaunchChartBuilderAutomationAction chartActionToCall = new LaunchChartBuilderAutomationAction(this._automationContext.ExcelApplication, "LaunchChartBuilder", ChartOperationType.New);
                chartActionToCall.Execute();
            }

            return true;
        }

        /// <summary>
        /// RefreshMITEZAChart Refreshes Charts which were created using Chart builder.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool RefreshMITEZAChart(bool onlyCheckIfCanExecute = false)
        {
            if (onlyCheckIfCanExecute == true)
            {
                LaunchChartBuilderAutomationAction chartActionToCall = new LaunchChartBuilderAutomationAction(this._automationContext.ExcelApplication, "RefreshMITEZAChart", ChartOperationType.Refresh);
                return chartActionToCall.CanExecuteAction(true);
            }
            else
            {
                LaunchChartBuilderAutomationAction chartActionToCall = new LaunchChartBuilderAutomationAction(this._automationContext.ExcelApplication, "RefreshMITEZAChart", ChartOperationType.Refresh);
                chartActionToCall.Execute();
            }

            return true;
        }

        /// <summary>
        /// EditMITEZAChart Enables user to edit series of MELMEFEN charts already created using Chart Builder.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool EditMITEZAChart(bool onlyCheckIfCanExecute = false)
        {
            if (onlyCheckIfCanExecute == true)
            {
                LaunchChartBuilderAutomationAction chartActionToCall = new LaunchChartBuilderAutomationAction(this._automationContext.ExcelApplication, "EditMITEZAChart", ChartOperationType.Edit);
                return chartActionToCall.CanExecuteAction(true);
            }
            else
            {
                LaunchChartBuilderAutomationAction chartActionToCall = new LaunchChartBuilderAutomationAction(this._automationContext.ExcelApplication, "EditMITEZAChart", ChartOperationType.Edit);
                chartActionToCall.Execute();
            }

            return true;
        }

        /// <summary>
        /// Validate Charting Group.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool ValidateChartingGroup(bool onlyCheckIfCanExecute = false)
        {
            // Only the check path builds the action; a run request does nothing and returns true.
            if (onlyCheckIfCanExecute == true)
            {
                LaunchChartBuilderAutomationAction chartActionToCall = new LaunchChartBuilderAutomationAction(this._automationContext.ExcelApplication, "ValidateChartingGroup", ChartOperationType.Validate);
                return chartActionToCall.CanExecuteAction(true);
            }

            // Reached only on a run request, which performs no work here.
            return true;
        }

        /// <summary>
        /// LaunchScenarioManager - Launches Scenario Manager task pane.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool LaunchScenarioManager(bool onlyCheckIfCanExecute = false)
        {
            OpenScenarioManagerAutomationAction scenarioManager = new OpenScenarioManagerAutomationAction(this._automationContext.ExcelApplication);
            scenarioManager.Execute();

            return true;
        }

        /// <summary>
        /// To execute pasteValueAndNumberFormat.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool PasteValueAndNumberFormat(bool onlyCheckIfCanExecute = false)
        {
            if (onlyCheckIfCanExecute == true)
            {
                NativeExcelFunctionalityAutomationAction actionToCall = new NativeExcelFunctionalityAutomationAction(
                                                                            this._automationContext,
                                                                            ExcelidMso.PasteValuesAndNumberFormatting,
                                                                            "PasteValueAndNumberFormat",
                                                                            "COPY_PASTE");
                return actionToCall.CanExecuteAction(true);
            }
            else
            {
                NativeExcelFunctionalityAutomationAction actionToCall = new NativeExcelFunctionalityAutomationAction(
                                                                            this._automationContext,
                                                                            ExcelidMso.PasteValuesAndNumberFormatting,
                                                                            "PasteValueAndNumberFormat",
                                                                            "COPY_PASTE");
                actionToCall.Execute();
            }

            return true;
        }

        /// <summary>
        /// To execute PasteValueAndColumnWidth.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool PasteValuesAndColumnWidth(bool onlyCheckIfCanExecute = false)
        {
            // Order matters: the column-width paste is listed before values-and-number-format, so
            // the aggregated action receives them in that sequence.
            List<string> idMsoToInvoke = new List<string>
            {
                 ExcelidMso.NativePasteWithColumnWidths,
                 ExcelidMso.PasteValuesAndNumberFormatting
            };

            if (onlyCheckIfCanExecute == true)
            {
                // The check and the run build identical actions from the same list, so both see
                // the same command set.
                AggregatedNativeExcelFunctionalityAutomationAction actionToCall = new AggregatedNativeExcelFunctionalityAutomationAction(
                                                                                      this._automationContext,
                                                                                      idMsoToInvoke,
                                                                                      PasteFormating.PasteValueAndColumnWidth.ToString(),
                                                                                      "COPY_PASTE");
                return actionToCall.CanExecuteAction(true);
            }
            else
            {
                AggregatedNativeExcelFunctionalityAutomationAction actionToCall = new AggregatedNativeExcelFunctionalityAutomationAction(
                                                                                      this._automationContext,
                                                                                      idMsoToInvoke,
                                                                                      PasteFormating.PasteValueAndColumnWidth.ToString(),
                                                                                      "COPY_PASTE");
                actionToCall.Execute();
            }

            return true;
        }

        /// <summary>
        /// To execute FormulaAndColumnWidth.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool PasteFormulasAndColumnWidth(bool onlyCheckIfCanExecute = false)
        {
            if (onlyCheckIfCanExecute == true)
            {
                NativeExcelFunctionalityAutomationAction actionToCall = new NativeExcelFunctionalityAutomationAction(
                                                                        this._automationContext,
                                                                        ExcelidMso.NativePasteWithColumnWidths,
                                                                        "PasteFormulasAndColumnWidth",
                                                                        "COPY_PASTE");
                return actionToCall.CanExecuteAction(true);
            }
            else
            {
                NativeExcelFunctionalityAutomationAction actionToCall = new NativeExcelFunctionalityAutomationAction(
                                                                        this._automationContext,
                                                                        ExcelidMso.NativePasteWithColumnWidths,
                                                                        "PasteFormulasAndColumnWidth",
                                                                        "COPY_PASTE");
                actionToCall.Execute();
            }

            return true;
        }

        /// <summary>
        /// NativePasteFormulas executes command native paste formula
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool NativePasteFormulas(bool onlyCheckIfCanExecute = false)
        {
            if (onlyCheckIfCanExecute == true)
            {
                NativeExcelFunctionalityAutomationAction actionToCall = new NativeExcelFunctionalityAutomationAction(
                                                                        this._automationContext,
                                                                        ExcelidMso.NativePasteFormulas,
                                                                        "NativeExcelPasteFormulas",
                                                                        "COPY_PASTE");
                return actionToCall.CanExecuteAction(true);
            }
            else
            {
                NativeExcelFunctionalityAutomationAction actionToCall = new NativeExcelFunctionalityAutomationAction(
                                                                        this._automationContext,
                                                                        ExcelidMso.NativePasteFormulas,
                                                                        "NativeExcelPasteFormulas",
                                                                        "COPY_PASTE");
                actionToCall.Execute();
            }

            return true;
        }

        /// <summary>
        /// NativePasteValues executes command native paste value
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool NativePasteValues(bool onlyCheckIfCanExecute = false)
        {
            if (onlyCheckIfCanExecute == true)
            {
                NativeExcelFunctionalityAutomationAction actionToCall = new NativeExcelFunctionalityAutomationAction(
                                                                        this._automationContext,
                                                                        ExcelidMso.NativePasteValues,
                                                                        "NativeExcelPasteValues",
                                                                        "COPY_PASTE");
                return actionToCall.CanExecuteAction(true);
            }
            else
            {
                NativeExcelFunctionalityAutomationAction actionToCall = new NativeExcelFunctionalityAutomationAction(
                                                                        this._automationContext,
                                                                        ExcelidMso.NativePasteValues,
                                                                        "NativeExcelPasteValues",
                                                                        "COPY_PASTE");
                actionToCall.Execute();
            }

            return true;
        }

        /// <summary>
        /// NativePasteFormats executes command native paste formatting
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool NativePasteFormats(bool onlyCheckIfCanExecute = false)
        {
            if (onlyCheckIfCanExecute == true)
            {
                NativeExcelFunctionalityAutomationAction actionToCall = new NativeExcelFunctionalityAutomationAction(
                                                                        this._automationContext,
                                                                        ExcelidMso.NativePasteFormatting,
                                                                        "NativeExcelPasteFormats",
                                                                        "COPY_PASTE");
                return actionToCall.CanExecuteAction(true);
            }
            else
            {
                NativeExcelFunctionalityAutomationAction actionToCall = new NativeExcelFunctionalityAutomationAction(
                                                                        this._automationContext,
                                                                        ExcelidMso.NativePasteFormatting,
                                                                        "NativeExcelPasteFormats",
                                                                        "COPY_PASTE");
                actionToCall.Execute();
            }

            return true;
        }

        /// <summary>
        /// NativePasteNoBorders executes command native paste no borders
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool NativePasteNoBorders(bool onlyCheckIfCanExecute = false)
        {
            if (onlyCheckIfCanExecute == true)
            {
                NativeExcelFunctionalityAutomationAction actionToCall = new NativeExcelFunctionalityAutomationAction(
                                                                        this._automationContext,
                                                                        ExcelidMso.NativePasteNoBorders,
                                                                        "NativeExcelPasteNoBorders",
                                                                        "COPY_PASTE");
                return actionToCall.CanExecuteAction(true);
            }
            else
            {
                NativeExcelFunctionalityAutomationAction actionToCall = new NativeExcelFunctionalityAutomationAction(
                                                                        this._automationContext,
                                                                        ExcelidMso.NativePasteNoBorders,
                                                                        "NativeExcelPasteNoBorders",
                                                                        "COPY_PASTE");
                actionToCall.Execute();
            }

            return true;
        }

        /// <summary>
        /// NativePasteAsPicture executes command native paste as picture
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool NativePasteAsPicture(bool onlyCheckIfCanExecute = false)
        {
            if (onlyCheckIfCanExecute == true)
            {
                NativeExcelFunctionalityAutomationAction actionToCall = new NativeExcelFunctionalityAutomationAction(
                                                                        this._automationContext,
                                                                        ExcelidMso.NativeExcelPasteAsPicture,
                                                                        "NativeExcelPasteAsPicture",
                                                                        "COPY_PASTE");
                return actionToCall.CanExecuteAction(true);
            }
            else
            {
                NativeExcelFunctionalityAutomationAction actionToCall = new NativeExcelFunctionalityAutomationAction(
                                                                        this._automationContext,
                                                                        ExcelidMso.NativeExcelPasteAsPicture,
                                                                        "NativeExcelPasteAsPicture",
                                                                        "COPY_PASTE");
                actionToCall.Execute();
            }

            return true;
        }

        /// <summary>
        /// NativePasteAsLinkedPicture executes command native paste as linked picture
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool NativePasteAsLinkedPicture(bool onlyCheckIfCanExecute = false)
        {
            if (onlyCheckIfCanExecute == true)
            {
                NativeExcelFunctionalityAutomationAction actionToCall = new NativeExcelFunctionalityAutomationAction(
                                                                        this._automationContext,
                                                                        ExcelidMso.NativeExcelPasteAsLinkedPicture,
                                                                        "NativeExcelPasteAsLinkedPicture",
                                                                        "COPY_PASTE");
                return actionToCall.CanExecuteAction(true);
            }
            else
            {
                NativeExcelFunctionalityAutomationAction actionToCall = new NativeExcelFunctionalityAutomationAction(
                                                                        this._automationContext,
                                                                        ExcelidMso.NativeExcelPasteAsLinkedPicture,
                                                                        "NativeExcelPasteAsLinkedPicture",
                                                                        "COPY_PASTE");
                actionToCall.Execute();
            }

            return true;
        }

        /// <summary>
        /// RunLaunchAutocolorcycleSettings automation action for LaunchAutocolorCycleSettings.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality </param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool RunLaunchAutocolorcycleSettings(bool onlyCheckIfCanExecute = false)
        {
            LaunchAutocolorCycleSettingsAutomationAction actionToCall = new LaunchAutocolorCycleSettingsAutomationAction();
            actionToCall.Execute();
            return true;
        }

        /// <summary>
        /// This method execute the Identifier Lookup form that is part of the
        /// Office Tools Manager.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
        /// <returns>
        /// returns true if the command is executed successfully.
        /// </returns>
        public bool LaunchIdentifierLookup(bool onlyCheckIfCanExecute = false)
        {
            // A check returns true without opening the lookup form.
            if (onlyCheckIfCanExecute == false)
            {
                LaunchIdentifierLookupUIAutomationAction identifierLookup = new LaunchIdentifierLookupUIAutomationAction(this._automationContext);
                identifierLookup.Execute();
            }
            return true;
        }

        /// <summary>
        /// MELMEFENRefreshSelectedCells calls the MELMEFENRefresh SelectedCells and it refreshes all the ciqassigned cells available in the range.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag to only check if this command can execute.</param>
        /// <returns>returns true if the command is completed successfully</returns>
        public bool MELMEFENRefreshSelectedCells(bool onlyCheckIfCanExecute = false)
        {
            // The first string names the command-bar button the action targets; the workbook,
            // sheet and selection variants each pass a different one.
            MelmefenCommandBarAutomationAction melmefenCommandBarAutomationAction = new MelmefenCommandBarAutomationAction(
                _automationContext,
                "&IQButtonRefreshSelection",
                "MELMEFENRefreshSelection",
                "DATA");

            melmefenCommandBarAutomationAction.Execute();

            return true;
        }

        /// <summary>
        /// MELMEFENRefreshSelectedSheet calls the MELMEFENRefresh selected sheet 
        /// refreshes all the melmefen formulas available in the selected sheet
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag to only check if this command can execute.</param>
        /// <returns>returns true if the command is completed successfully</returns>
        public bool MELMEFENRefreshSelectedSheet(bool onlyCheckIfCanExecute = false)
        {
            MelmefenCommandBarAutomationAction melmefenCommandBarAutomationAction = new MelmefenCommandBarAutomationAction(
                _automationContext,
                "&IQButtonRefreshWorksheet",
                "MELMEFENRefreshSelectedSheet",
                "DATA");

            melmefenCommandBarAutomationAction.Execute();

            return true;
        }

        /// <summary>
        /// run MELMEFENRefreshWorkBook calls the MELMEFENRefreshWorkBook method 
        /// refreshes all the melmefen formulas available in the WorkBook
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag to only check if this command can execute.</param>
        /// <returns>returns true if the command is completed successfully</returns>
        public bool MELMEFENRefreshWorkBook(bool onlyCheckIfCanExecute = false)
        {
            MelmefenCommandBarAutomationAction melmefenCommandBarAutomationAction = new MelmefenCommandBarAutomationAction(
                _automationContext,
                "&IQButtonRefreshWorkbook",
                "MELMEFENRefreshWorkBook",
                "DATA");

            melmefenCommandBarAutomationAction.Execute();

            return true;
        }

        /// <summary>
        /// CleanUpTool used to open CleanUpTool form
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">flag denoting the requested functionality</param>
        /// <returns>true if the requested action succeeds otherwise false</returns>
        public bool CleanUpTool(bool onlyCheckIfCanExecute = false)
        {
            OpenCleanUpToolAutomationAction cleanUpToolAutomationAction = new OpenCleanUpToolAutomationAction(this._automationContext);
            cleanUpToolAutomationAction.Execute();
            return true;
        }

        /// <summary>
        /// LaunchWebsite1 Launches the first hotkey the user has defined in the customize menu.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
        /// <returns>returns true if the command is executed successfully.</returns>
        public bool LaunchWebsite1(bool onlyCheckIfCanExecute = false)
        {
            // A check returns true without launching anything.
            if (!onlyCheckIfCanExecute)
            {
                LaunchWebsite1AutomationAction actionObject = new LaunchWebsite1AutomationAction();
                actionObject.Execute();
            }

            return true;
        }

        /// <summary>
        /// LaunchWebsite2 Launches the second hotkey the user has defined in the customize menu.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
        /// <returns>returns true if the command is executed successfully.</returns>
        public bool LaunchWebsite2(bool onlyCheckIfCanExecute = false)
        {
            // A check returns true without launching anything.
            if (!onlyCheckIfCanExecute)
            {
                LaunchWebsite2AutomationAction actionObject = new LaunchWebsite2AutomationAction();
                actionObject.Execute();
            }

            return true;
        }

        /// <summary>
        /// LaunchWebsite3 Launches the third hotkey the user has defined in the customize menu.
        /// </summary>
        /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
        /// <returns>returns true if the command is executed successfully.</returns>
        public bool LaunchWebsite3(bool onlyCheckIfCanExecute = false)
        {
            // A check returns true without launching anything.
            if (!onlyCheckIfCanExecute)
            {
                LaunchWebsite3AutomationAction actionObject = new LaunchWebsite3AutomationAction();
                actionObject.Execute();
            }

            return true;
        }
    }
}
