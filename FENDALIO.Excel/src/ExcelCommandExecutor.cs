namespace FENDALIO.Excel
{
  using System;
  using System.Collections.Generic;
  using FENDALIO.Automation;
  using FENDALIO.ExcelLinking;
  using FENDALIO.ExcelWrappers;
  using FENDALIO.Interfaces;
  using FENDALIO.OfficeAutomation;
  using MITEZA.ExcelAutomation;
  using MITEZA.ExcelCharting.AutomationAction;
  using MITEZA.ExcelCopyPasteApi;
  using MITEZA.ExcelFormattingApi;
  using MITEZA.ExcelLinking.AutomationAction;
  using MITEZA.ExcelOfficeToolsManagerApi;
  using MITEZA.OfficeLinking;
  using MITEZA.StylesAndCyclesApi;
  using MITEZA.TraceApi;
  using Microsoft.Office.Interop.Excel;

  /// <summary>
  /// The command executor provides all of the commands that can be invoked within the ExcelAddin
  /// </summary>
  public class ExcelCommandExecutor
  {
    /// <summary>
    /// Set once in the constructor and passed to almost every action. The shown code never checks
    /// it for null.
    /// </summary>
    ExcelAutomationContext _automationContext;

    /// <summary>
    /// Guard that is true only while RunExcelUndoCustom is running its undo action. It belongs to
    /// this executor instance, so separate executors do not share it.
    /// </summary>
    private bool undoOrRedoInProgress;

    /// <summary>
    /// The context is handed to every action this executor creates, so every command works against
    /// the same Excel application and state.
    /// </summary>
    public ExcelCommandExecutor(ExcelAutomationContext automationContext)
    {
      _automationContext = automationContext;
      // The shared quick-key map has to be initialized before any cycle command runs, because
      // those commands take their pre-built actions from the map instead of building new ones.
      // This executor does not keep the map bound to itself: another executor created with a
      // different context would initialize the same shared instance again.
      ExcelQuickKeyAutomationActionMap.Instance.Initialize(_automationContext);
    }

    /// <summary>
    /// Run the Display Message Automation Action.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">The only check if can execute.</param>
    /// <returns>True if AA executed correctly, false otherwise.</returns>
    public bool RunDisplayMessageAA(bool onlyCheckIfCanExecute = false)
    {
      // Check mode only builds the action and asks CanExecuteAction, so nothing is shown. The two
      // modes create separate action instances, so the check does not run on the same object that
      // later executes.
      if (onlyCheckIfCanExecute)
      {
        return new DisplayMessageAA().CanExecuteAction(true);
      }
      else
      {
        new DisplayMessageAA().Execute();
        return true;
      }
    }

    /// <summary>
    /// Displays the message oaa.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool RunDisplayMessageOAA(bool onlyCheckIfCanExecute = false)
    {
      // The flag is ignored, so even a check displays the message and returns true.
      new FENDALIO.OfficeAutomation.DisplayMessageOAA().Execute();
      return true;
    }

    /// <summary>
    /// Displays the toast oaa.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool RunDisplayToastOAA(bool onlyCheckIfCanExecute = false)
    {
      // Like the other toast commands, the flag is ignored: a check shows the toast and reports
      // true.
      new DisplayToastOAA().Execute();
      return true;
    }

    /// <summary>
    /// Displays the toast oaa error.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool RunDisplayToastOAAError(bool onlyCheckIfCanExecute = false)
    {
      new DisplayToastOAAError().Execute();
      return true;
    }

    /// <summary>
    /// Displays the toast oaa warning.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool RunDisplayToastOAAWarning(bool onlyCheckIfCanExecute = false)
    {
      new DisplayToastOAAWarning().Execute();
      return true;
    }

    /// <summary>
    /// Displays the toast oaa success.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool RunDisplayToastOAASuccess(bool onlyCheckIfCanExecute = false)
    {
      new DisplayToastOAASuccess().Execute();
      return true;
    }

    /// <summary>
    /// Auto backUp settings automation action.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool AutoBackUPSettingsAutomationAction(bool onlyCheckIfCanExecute = false)
    {
      // Only an ExportActionFailedException becomes false. Any other exception reaches the caller.
      try
      {
        new FENDALIO.OfficeAutomation.AutoBackUpSettingsAutomationAction().Execute();
      }
      catch (FENDALIO.Exceptions.ExportActionFailedException)
      {
        // False here means that the backup export failed, not that the command cannot run.
        return false;
      }

      // A check also runs the backup, because the flag is never read.
      return true;
    }

    /// <summary>
    /// Export settings automation action.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool ExportSettingsAutomationAction(bool onlyCheckIfCanExecute = false)
    {
      try
      {
        // The flag is ignored, so a check runs a full export.
        new FENDALIO.OfficeAutomation.ExportSettingsAutomationAction().Execute();
      }
      catch (FENDALIO.Exceptions.ExportActionFailedException)
      {
        // Only an ExportActionFailedException turns into false. Other exceptions propagate.
        return false;
      }

      return true;
    }

    /// <summary>
    /// Import settings automation action.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool ImportSettingsAutomationAction(bool onlyCheckIfCanExecute = false)
    {
      try
      {
        // Passes null to the import action; what null selects is decided inside that action. A
        // check runs the import too, because the flag is never read.
        new FENDALIO.OfficeAutomation.ImportSettingsAutomationAction(null).Execute();
      }
      catch (FENDALIO.Exceptions.ImportActionFailedException)
      {
        // Only an ImportActionFailedException turns into false. Other exceptions reach the caller.
        return false;
      }

      return true;
    }

    /// <summary>
    /// Automatic header detect action.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool AutomaticHeaderDetectAction(bool onlyCheckIfCanExecute = false)
    {
      // Passing null instead of "column" or "row" is the only difference from the two methods
      // below. How null is handled depends on the action.
      new AutomaticHeaderDetectionAutomationAction(_automationContext, null).Execute();
      return true;
    }

    /// <summary>
    /// Gets the column header automation action.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool GetColumnHeaderAutomationAction(bool onlyCheckIfCanExecute = false)
    {
      // The literal "column" is passed straight to the action, so its spelling must match what the
      // action expects.
      new AutomaticHeaderDetectionAutomationAction(_automationContext, "column").Execute();
      return true;
    }

    /// <summary>
    /// Gets the row header automation action.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool GetRowHeaderAutomationAction(bool onlyCheckIfCanExecute = false)
    {
      // The literal "row" is passed straight to the action, so its spelling must match what the
      // action expects.
      new AutomaticHeaderDetectionAutomationAction(_automationContext, "row").Execute();
      return true;
    }

    /// <summary>
    /// Focus On Trace UI automation action.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool FocusOnTraceUiAutomationAction(bool onlyCheckIfCanExecute = false)
    {
      new MITEZA.TraceApi.FocusOnTraceUiAutomationAction(_automationContext).Execute();
      return true;
    }

    /// <summary>
    /// Launches the trace precedents automation action.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public virtual bool LaunchTracePrecedentsAutomationAction(bool onlyCheckIfCanExecute = false)
    {
      // This method is virtual, so a subclass can replace the launch. The other trace methods are
      // not virtual.
      new MITEZA.TraceApi.LaunchTracePrecedentsAutomationAction(_automationContext).Execute();
      return true;
    }

    /// <summary>
    /// Launches the trace dependents automation action.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool LaunchTraceDependentsAutomationAction(bool onlyCheckIfCanExecute = false)
    {
      new MITEZA.TraceApi.LaunchTraceDependentsAutomationAction(_automationContext).Execute();
      return true;
    }

    /// <summary>
    /// Clean up unUsed styles automation action.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool CleanUpUnUsedStylesAutomationAction(bool onlyCheckIfCanExecute = false)
    {
      new MITEZA.ExcelFormattingApi.CleanUpUnUsedStylesAutomationAction(_automationContext).Execute();
      return true;
    }

    /// <summary>
    /// Copies the automation action.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool RunCopyAutomationAction(bool onlyCheckIfCanExecute = false)
    {
      // In check mode the result comes from CanExecuteAction(true), so this copy command can
      // report that it is not available. The methods that ignore the flag always report true.
      if (onlyCheckIfCanExecute)
      {
        return new CopyAutomationAction(_automationContext).CanExecuteAction(true);
      }

      new CopyAutomationAction(_automationContext).Execute();
      return true;
    }

    /// <summary>
    /// Runs the decrease zoom automation action.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool RunDecreaseZoomAutomationAction(bool onlyCheckIfCanExecute = false)
    {
      new DecreaseZoomAutomationAction(_automationContext).Execute();
      return true;
    }

    /// <summary>
    /// Runs the increase zoom automation action.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool RunIncreaseZoomAutomationAction(bool onlyCheckIfCanExecute = false)
    {
      new IncreaseZoomAutomationAction(_automationContext).Execute();
      return true;
    }

    /// <summary>
    /// Runs the toggle gridlines automation action.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool RunToggleGridlinesAutomationAction(bool onlyCheckIfCanExecute = false)
    {
      new ToggleGridlinesAutomationAction(_automationContext).Execute();
      return true;
    }

    /// <summary>
    /// Runs the first sheet automation action.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool RunFirstSheetAutomationAction(bool onlyCheckIfCanExecute = false)
    {
      new FirstSheetAutomationAction(_automationContext).Execute();
      return true;
    }

    /// <summary>
    /// Runs the last sheet automation action.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool RunLastSheetAutomationAction(bool onlyCheckIfCanExecute = false)
    {
      new LastSheetAutomationAction(_automationContext).Execute();
      return true;
    }

    /// <summary>
    /// Runs the decrease font size command.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool RunDecreaseFontSizeCommand(bool onlyCheckIfCanExecute = false)
    {
      // In check mode this returns true without asking the action whether it can run, so the
      // command always looks available.
      if (!onlyCheckIfCanExecute)
      {
        // The second string is the action's name and the third its category. These two string
        // arguments to the native action recur in most native commands below.
        new MITEZA.ExcelAutomation.NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativeExcelFontSizeDecrease, "DecreaseFontSize", "FORMATTING").Execute();
      }

      return true;
    }

    /// <summary>
    /// Runs the increase font size command.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool RunIncreaseFontSizeCommand(bool onlyCheckIfCanExecute = false)
    {
      // As with decrease, check mode returns true without consulting the action.
      if (!onlyCheckIfCanExecute)
      {
        new MITEZA.ExcelAutomation.NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativeExcelFontSizeIncrease, "IncreaseFontSize", "FORMATTING").Execute();
      }

      return true;
    }

    /// <summary>
    /// Runs the shift decimal left command.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool RunShiftDecimalLeftCommand(bool onlyCheckIfCanExecute = false)
    {
      // The bool picks the direction: true here for left and false for right. Swapping it reverses
      // both commands.
      new ShiftDecimalCommand(_automationContext, true).Invoke();
      return true;
    }

    /// <summary>
    /// Runs the shift decimal right command.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool RunShiftDecimalRightCommand(bool onlyCheckIfCanExecute = false)
    {
      // false selects the right shift, the opposite of the call above.
      new ShiftDecimalCommand(_automationContext, false).Invoke();
      return true;
    }

    /// <summary>
    /// Runs the decrease indent command.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool RunDecreaseIndentCommand(bool onlyCheckIfCanExecute = false)
    {
      // The bool works the other way from the decimal commands: false decreases the indent and
      // true increases it.
      new IncreaseDecreaseIndentCommand(_automationContext, false).Invoke();
      return true;
    }

    /// <summary>
    /// Runs the increase indent command.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool RunIncreaseIndentCommand(bool onlyCheckIfCanExecute = false)
    {
      // true increases the indent.
      new IncreaseDecreaseIndentCommand(_automationContext, true).Invoke();
      return true;
    }

    /// <summary>
    /// Runs the toggle page breaks command.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool RunTogglePageBreaksCommand(bool onlyCheckIfCanExecute = false)
    {
      new TogglePageBreaksCommand(_automationContext).Invoke();
      return true;
    }

    /// <summary>
    /// Runs the show trace dependent arrows command.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool RunShowTraceDependentArrowsCommand(bool onlyCheckIfCanExecute = false)
    {
      new ShowRangeTracerArrowsDependentsAA(_automationContext).Invoke();
      return true;
    }

    /// <summary>
    /// Runs the show trace precedent arrows command.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool RunShowTracePrecedentArrowsCommand(bool onlyCheckIfCanExecute = false)
    {
      new ShowRangeTracerArrowsPrecedentsAA(_automationContext).Invoke();
      return true;
    }

    /// <summary>
    /// Runs the clever copy right command.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool RunCleverCopyRightCommand(bool onlyCheckIfCanExecute = false)
    {
      new CleverCopyRightCommand(_automationContext).Invoke();
      return true;
    }

    /// <summary>
    /// Runs the clever copy down command.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool RunCleverCopyDownCommand(bool onlyCheckIfCanExecute = false)
    {
      new CleverCopyDownCommand(_automationContext).Invoke();
      return true;
    }

    /// <summary>
    /// Runs the copy range properties command.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns bool value.</returns>
    public bool RunCopyRangePropertiesCommand(bool onlyCheckIfCanExecute = false)
    {
      new CopyRangePropertiesCommand(_automationContext).Invoke();
      return true;
    }

    /// <summary>
    /// Runs the conditional wrapping isError command.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool RunConditionalWrappingIsErrorCommand(bool onlyCheckIfCanExecute = false)
    {
      // The wrap value is read from the shared core settings each time the command runs, so a
      // change in settings takes effect on the next call without rebuilding anything.
      var wrapItem = FENDALIO.Settings.CoreSettings.Instance.WrapIfIsError;
      // "{0}" in the pattern is a placeholder the command fills in. "ISERROR({0})" gives a test
      // such as ISERROR(A1) for that placeholder.
      new ConditionalWrappingCommand(_automationContext, "ISERROR({0})", wrapItem, "ConditionalWrappingIsError", "FORMULAS").Invoke();
      return true;
    }

    /// <summary>
    /// Runs the conditional wrapping isZero command.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool RunConditionalWrappingIsZeroCommand(bool onlyCheckIfCanExecute = false)
    {
      var wrapItem = FENDALIO.Settings.CoreSettings.Instance.WrapIfIsZero;
      // With the pattern "{0}=0", a cell formula A1 would give the test A1=0.
      new ConditionalWrappingCommand(_automationContext, "{0}=0", wrapItem, "ConditionalWrappingIsZero", "FORMULAS").Invoke();
      return true;
    }

    /// <summary>
    /// Runs the conditional wrapping if error command.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool RunConditionalWrappingIfErrorCommand(bool onlyCheckIfCanExecute = false)
    {
      // This wrap value comes from its own setting, separate from the ISERROR and is-zero
      // settings.
      var wrapItem = FENDALIO.Settings.CoreSettings.Instance.WrapIfError;
      new ConditionalWrappingCommand(_automationContext, "IFERROR({0}", wrapItem, "ConditionalWrappingIfError", "FORMULAS").Invoke();
      return true;
    }

    /// <summary>
    /// Runs the delete row command.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool RunDeleteRowCommand(bool onlyCheckIfCanExecute = false)
    {
      new DeleteRowAutomationAction(_automationContext).Execute();
      return true;
    }

    /// <summary>
    /// Runs the delete column command.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool RunDeleteColumnCommand(bool onlyCheckIfCanExecute = false)
    {
      new DeleteColumnAutomationAction(_automationContext).Execute();
      return true;
    }

    /// <summary>
    /// Runs the insert row command.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool RunInsertRowCommand(bool onlyCheckIfCanExecute = false)
    {
      // The RangeType value alone decides whether a row or a column is inserted. The same command
      // class is shared with the column method below.
      new InsertRowColumnCommand(_automationContext, RangeType.Row).Invoke();
      return true;
    }

    /// <summary>
    /// Runs the insert column command.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool RunInsertColumnCommand(bool onlyCheckIfCanExecute = false)
    {
      new InsertRowColumnCommand(_automationContext, RangeType.Column).Invoke();
      return true;
    }

    /// <summary>
    /// Runs the move row up command.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool RunMoveRowUpCommand(bool onlyCheckIfCanExecute = false)
    {
      // The direction comes from the nested MoveType enum of MoveRowCommand itself. The column
      // moves below use the separate enum nested in MoveColumnAutomationAction.
      new MoveRowCommand(_automationContext, MoveRowCommand.MoveType.UP).Invoke();
      return true;
    }

    /// <summary>
    /// Runs the move row down command.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool RunMoveRowDownCommand(bool onlyCheckIfCanExecute = false)
    {
      new MoveRowCommand(_automationContext, MoveRowCommand.MoveType.DOWN).Invoke();
      return true;
    }

    /// <summary>
    /// Runs the move column left command.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns bool value.</returns>
    public bool RunMoveColumnLeftCommand(bool onlyCheckIfCanExecute = false)
    {
      new MoveColumnAutomationAction(_automationContext, MoveColumnAutomationAction.MoveType.LEFT).Execute();
      return true;
    }

    /// <summary>
    /// Runs the move column right command.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns bool value.</returns>
    public bool RunMoveColumnRightCommand(bool onlyCheckIfCanExecute = false)
    {
      new MoveColumnAutomationAction(_automationContext, MoveColumnAutomationAction.MoveType.RIGHT).Execute();
      return true;
    }

    /// <summary>
    /// Runs the blue black cycle command.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool RunBlueBlackCycleCommand(bool onlyCheckIfCanExecute = false)
    {
      (ExcelQuickKeyAutomationActionMap.Instance.CycleInstances["BlueBlackCycle"]).Execute();
      return true;
    }

    /// <summary>
    /// Runs the font color cycle command.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool RunFontColorCycleCommand(bool onlyCheckIfCanExecute = false)
    {
      (ExcelQuickKeyAutomationActionMap.Instance.CycleInstances["FontColorCycle"]).Execute();
      return true;
    }

    /// <summary>
    /// Runs the number cycle command.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool RunNumberCycleCommand(bool onlyCheckIfCanExecute = false)
    {
      (ExcelQuickKeyAutomationActionMap.Instance.CycleInstances["NumberCycle"]).Execute();
      return true;
    }

    /// <summary>
    /// Uns the hide column command.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool UnHideColumnCommand(bool onlyCheckIfCanExecute = false)
    {
      new UnHideRowColumnCommand(_automationContext, RangeType.Column).Invoke();
      return true;
    }

    /// <summary>
    /// Uns the hide row command.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool UnHideRowCommand(bool onlyCheckIfCanExecute = false)
    {
      new UnHideRowColumnCommand(_automationContext, RangeType.Row).Invoke();
      return true;
    }

    /// <summary>
    /// Hides the column command.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool HideColumnCommand(bool onlyCheckIfCanExecute = false)
    {
      new HideRowColumnCommand(_automationContext, RangeType.Column).Invoke();
      return true;
    }

    /// <summary>
    /// Runs the clear arrows command.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool RunClearArrowsCommand(bool onlyCheckIfCanExecute = false)
    {
      new ClearWorksheetTraceArrowsCommand(_automationContext).Invoke();
      return true;
    }

    /// <summary>
    /// Hides the row command.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool HideRowCommand(bool onlyCheckIfCanExecute = false)
    {
      new HideRowColumnCommand(_automationContext, RangeType.Row).Invoke();
      return true;
    }

    /// <summary>
    /// Runs the increase decimal command.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool RunIncreaseDecimalCommand(bool onlyCheckIfCanExecute = false)
    {
      new MITEZA.ExcelFormattingApi.IncreaseDecimalAutomationAction(_automationContext).Execute();
      return true;
    }

    /// <summary>
    /// Runs the decrease decimal command.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool RunDecreaseDecimalCommand(bool onlyCheckIfCanExecute = false)
    {
      new MITEZA.ExcelFormattingApi.DecreaseDecimalAutomationAction(_automationContext).Execute();
      return true;
    }

    /// <summary>
    /// Runs the percent cycle command.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool RunPercentCycleCommand(bool onlyCheckIfCanExecute = false)
    {
      (ExcelQuickKeyAutomationActionMap.Instance.CycleInstances["PercentCycle"]).Execute();
      return true;
    }

    /// <summary>
    /// Runs the currency cycle command.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool RunCurrencyCycleCommand(bool onlyCheckIfCanExecute = false)
    {
      (ExcelQuickKeyAutomationActionMap.Instance.CycleInstances["CurrencyCycle"]).Execute();
      return true;
    }

    /// <summary>
    /// Runs the character case cycle command.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool RunCharacterCaseCylceCommand(bool onlyCheckIfCanExecute = false)
    {
      (ExcelQuickKeyAutomationActionMap.Instance.CycleInstances["CharacterCaseCycle"]).Execute();
      return true;
    }

    /// <summary>
    /// Runs the vertical alignment cycle command.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool RunVerticalAlignmentCycleCommand(bool onlyCheckIfCanExecute = false)
    {
      (ExcelQuickKeyAutomationActionMap.Instance.CycleInstances["VerticalAlignmentCycle"]).Execute();
      return true;
    }

    /// <summary>
    /// Runs the fill color cycle command.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool RunFillColorCycleCommand(bool onlyCheckIfCanExecute = false)
    {
      (ExcelQuickKeyAutomationActionMap.Instance.CycleInstances["FillColorCycle"]).Execute();
      return true;
    }

    /// <summary>
    /// Runs the underline cycle command.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool RunUnderlineCycleCommand(bool onlyCheckIfCanExecute = false)
    {
      (ExcelQuickKeyAutomationActionMap.Instance.CycleInstances["UnderlineCycle"]).Execute();
      return true;
    }

    /// <summary>
    /// Zooms the cycle automation action.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool ZoomCycleAutomationAction(bool onlyCheckIfCanExecute = false)
    {
      (ExcelQuickKeyAutomationActionMap.Instance.ZoomCycle).Execute();
      return true;
    }

    /// <summary>
    /// Runs the border cycle command.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool RunBorderCycleCommand(bool onlyCheckIfCanExecute = false)
    {
      (ExcelQuickKeyAutomationActionMap.Instance.CycleInstances["BorderCycle"]).Execute();
      return true;
    }

    /// <summary>
    /// Runs the launch office tools manager command.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool RunLaunchOfficeToolsManagerCommand(bool onlyCheckIfCanExecute = false)
    {
      new LaunchExcelOfficeToolsManagerAutomationAction().Execute();
      return true;
    }

    /// <summary>
    /// Invokes the login.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool InvokeLogin(bool onlyCheckIfCanExecute = false)
    {
      // Goes through the UI bridge with the Excel application rather than through an automation
      // action, so the context's other members are not used here.
      new MITEZA.UiOfficeComBridge.ExcelUiComBridge(_automationContext.ExcelApplication).InvokeAction(UiActionConstants.Login);
      return true;
    }

    /// <summary>
    /// Columns the width cycle automation action.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool ColumnWidthCycleAutomationAction(bool onlyCheckIfCanExecute = false)
    {
      (ExcelQuickKeyAutomationActionMap.Instance.CycleInstances["ColumnWidthCycle"]).Execute();
      return true;
    }

    /// <summary>
    /// Runs the multiple cycle command.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool RunMultipleCycleCommand(bool onlyCheckIfCanExecute = false)
    {
      (ExcelQuickKeyAutomationActionMap.Instance.CycleInstances["MultipleCycle"]).Execute();
      return true;
    }

    /// <summary>
    /// Rows the height cycle automation action.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool RowHeightCycleAutomationAction(bool onlyCheckIfCanExecute = false)
    {
      (ExcelQuickKeyAutomationActionMap.Instance.CycleInstances["RowHeightCycle"]).Execute();
      return true;
    }

    /// <summary>
    /// Runs the horizontal alignment automation action.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool RunHorizontalAlignmentAutomationAction(bool onlyCheckIfCanExecute = false)
    {
      (ExcelQuickKeyAutomationActionMap.Instance.CycleInstances["HorizontalAlignmentCycle"]).Execute();
      return true;
    }

    /// <summary>
    /// Runs the date cycle command.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool RunDateCycleCommand(bool onlyCheckIfCanExecute = false)
    {
      (ExcelQuickKeyAutomationActionMap.Instance.CycleInstances["DateCycle"]).Execute();
      return true;
    }

    /// <summary>
    /// Runs the fit to PPT shape command.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean.</returns>
    internal bool RunFitToPptShapeCommand(bool onlyCheckIfCanExecute = false)
    {
      new FitToPptShapeAutomationAction(_automationContext).Execute();
      return true;
    }

    /// <summary>
    /// Runs the fit to word shape command.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean.</returns>
    internal bool RunFitToWordShapeCommand(bool onlyCheckIfCanExecute = false)
    {
      new FitToWordShapeAutomationAction(_automationContext).Execute();
      return true;
    }

    /// <summary>
    /// Runs the paste exact formulas automation action.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    internal bool RunPasteExactFormulasAutomationAction(bool onlyCheckIfCanExecute = false)
    {
      if (onlyCheckIfCanExecute)
      {
        // Check mode returns the action's own result, so paste exact formulas can report that it
        // is not available, for example when there is nothing to paste.
        return new PasteExactFormulasAutomationAction(_automationContext).CanExecuteAction(true);
      }

      new PasteExactFormulasAutomationAction(_automationContext).Execute();
      return true;
    }

    /// <summary>
    /// Runs the paste range properties automation action.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">To check weather to execute or not. if check is false then executes the action.</param>
    /// <returns>returns true if executes the action.</returns>
    public bool RunPasteRangePropertiesAutomationAction(bool onlyCheckIfCanExecute = false)
    {
      if (onlyCheckIfCanExecute)
      {
        // This command's CanExecuteAction is called without an argument, unlike the actions that
        // take true.
        return new PasteRangePropertiesCommand(_automationContext).CanExecuteAction();
      }

      new PasteRangePropertiesCommand(_automationContext).Invoke();
      return true;
    }

    /// <summary>
    /// Fonts the name cycle command.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool FontNameCycleCommand(bool onlyCheckIfCanExecute = false)
    {
      (ExcelQuickKeyAutomationActionMap.Instance.CycleInstances["FontNameCycle"]).Execute();
      return true;
    }

    /// <summary>
    /// Years the cycle command.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool YearCycleCommand(bool onlyCheckIfCanExecute = false)
    {
      (ExcelQuickKeyAutomationActionMap.Instance.CycleInstances["YearCycle"]).Execute();
      return true;
    }

    /// <summary>
    /// Runs the paste cell references automation action.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    internal bool RunPasteCellReferencesAutomationAction(bool onlyCheckIfCanExecute = false)
    {
      if (onlyCheckIfCanExecute)
      {
        return new PasteCellReferencesAutomationAction(_automationContext).CanExecuteAction(true);
      }

      new PasteCellReferencesAutomationAction(_automationContext).Execute();
      return true;
    }

    /// <summary>
    /// Binaries the number cycle command.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool BinaryNumberCycleCommand(bool onlyCheckIfCanExecute = false)
    {
      (ExcelQuickKeyAutomationActionMap.Instance.CycleInstances["BinaryNumberCycle"]).Execute();
      return true;
    }

    /// <summary>
    /// Runs the sum border cycle command.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool SumBorderCycleCommand(bool onlyCheckIfCanExecute = false)
    {
      (ExcelQuickKeyAutomationActionMap.Instance.CycleInstances["SumBorderCycle"]).Execute();
      return true;
    }

    /// <summary>
    /// Runs the auto color selection automation action.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool RunAutoColorSelectionAutomationAction(bool onlyCheckIfCanExecute = false)
    {
      (ExcelQuickKeyAutomationActionMap.Instance.AutoColorSelection).Execute();
      return true;
    }

    /// <summary>
    /// Runs the auto color worksheet automation action.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool RunAutoColorWorksheetAutomationAction(bool onlyCheckIfCanExecute = false)
    {
      (ExcelQuickKeyAutomationActionMap.Instance.AutoColorWorksheet).Execute();
      return true;
    }

    /// <summary>
    /// Runs the auto color workbook automation action.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool RunAutoColorWorkbookAutomationAction(bool onlyCheckIfCanExecute = false)
    {
      (ExcelQuickKeyAutomationActionMap.Instance.AutoColorWorkbook).Execute();
      return true;
    }

    /// <summary>
    /// Builds the ExcelSenderToPPTAPictureAA
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Returns true if AA can be executed, else false.</returns>
    public bool SendExcelToPPTAsPicture(bool onlyCheckIfCanExecute = false)
    {
      if (onlyCheckIfCanExecute)
      {
        // All the send commands pass the same pair of name and category. Only the DestinationType
        // changes what is produced: picture, text, table or chart.
        return new SendToPPTAutomationAction(_automationContext.ExcelApplication, "SendExcelToPPTAsPicture", "LINKING", DestinationType.Picture).CanExecuteAction(true);
      }

      new SendToPPTAutomationAction(_automationContext.ExcelApplication, "SendExcelToPPTAsPicture", "LINKING", DestinationType.Picture).Execute();
      return true;
    }

    /// <summary>
    /// Builds the ExcelSenderToWordAPictureAA
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Returns true if AA can be executed, else false.</returns>
    public bool SendExcelToWdAsPicture(bool onlyCheckIfCanExecute = false)
    {
      if (onlyCheckIfCanExecute)
      {
        return new SendToWordAutomationAction(_automationContext.ExcelApplication, "SendExcelToWdAsPicture", "LINKING", DestinationType.Picture).CanExecuteAction(true);
      }

      new SendToWordAutomationAction(_automationContext.ExcelApplication, "SendExcelToWdAsPicture", "LINKING", DestinationType.Picture).Execute();
      return true;
    }

    /// <summary>
    /// Builds the ExcelSenderToWordATextAA
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Returns true if AA can be executed, else false.</returns>
    public bool SendExcelToWdAsText(bool onlyCheckIfCanExecute = false)
    {
      if (onlyCheckIfCanExecute)
      {
        return new SendToWordAutomationAction(_automationContext.ExcelApplication, "SendExcelToWdAsText", "LINKING", DestinationType.Text).CanExecuteAction(true);
      }

      new SendToWordAutomationAction(_automationContext.ExcelApplication, "SendExcelToWdAsText", "LINKING", DestinationType.Text).Execute();
      return true;
    }

    /// <summary>
    /// Builds the ExcelSenderToWordATableAA.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Returns true if AA can be executed, else false.</returns>
    public bool SendExcelToWdAsTable(bool onlyCheckIfCanExecute = false)
    {
      if (onlyCheckIfCanExecute)
      {
        // For Word, a table uses DestinationType.WordTable. The PowerPoint table below uses
        // DestinationType.Table.
        return new SendToWordAutomationAction(_automationContext.ExcelApplication, "SendExcelToWdAsTable", "LINKING", DestinationType.WordTable).CanExecuteAction(true);
      }

      new SendToWordAutomationAction(_automationContext.ExcelApplication, "SendExcelToWdAsTable", "LINKING", DestinationType.WordTable).Execute();
      return true;
    }

    /// <summary>
    /// Runs the select all.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method runs the button</returns>
    public bool RunSelectAll(bool onlyCheckIfCanExecute = false)
    {
      // In SendKeys syntax the caret stands for Ctrl, so this sends Ctrl+A to Excel. The effect is
      // whatever Excel does with that key in the current selection state.
      const string sendKeysCodeForSelectAll = "^a";
      new ExcelFunctionalitySendKeys(_automationContext, sendKeysCodeForSelectAll).Execute();
      return true;
    }

    /// <summary>
    /// Natives the close window.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool NativeCloseWindow(bool onlyCheckIfCanExecute = false)
    {
      new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativeExcelCloseWindow, "NativeExcelCloseWindow", "WORKBOOK").Execute();
      return true;
    }

    /// <summary>
    /// Closes the trace pane.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool CloseTracePane(bool onlyCheckIfCanExecute = false)
    {
      new CloseTracePaneAutomationAction(_automationContext).Execute();
      return true;
    }

    /// <summary>
    /// Launches the audit data UIO office dialog.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool LaunchAuditDataUIOfficeDialog(bool onlyCheckIfCanExecute = false)
    {
      // The integer passed first picks the dialog inside the action. It must stay paired with the
      // name string next to it.
      new LaunchUIOfficeDialogAutomationAction(_automationContext, 170, "LaunchAuditData", "DATA").Execute();
      return true;
    }

    /// <summary>
    /// Refreshes the selected cells.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool RefreshSelectedCells(bool onlyCheckIfCanExecute = false)
    {
      // The three refresh commands differ only in their integer id and name.
      new LaunchUIOfficeDialogAutomationAction(_automationContext, 159, "RefreshSelection", "DATA").Execute();
      return true;
    }

    /// <summary>
    /// Refreshes the entire sheet.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool RefreshEntireSheet(bool onlyCheckIfCanExecute = false)
    {
      new LaunchUIOfficeDialogAutomationAction(_automationContext, 160, "RefreshSelectedSheet", "DATA").Execute();
      return true;
    }

    /// <summary>
    /// Refreshes the entire work book.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool RefreshAllSheets(bool onlyCheckIfCanExecute = false)
    {
      new LaunchUIOfficeDialogAutomationAction(_automationContext, 161, "RefreshWorkBook", "DATA").Execute();
      return true;
    }

    /// <summary>
    /// Launches the data wizard.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool LaunchDataWizard(bool onlyCheckIfCanExecute = false)
    {
      new LaunchUIOfficeDialogAutomationAction(_automationContext, 162, "LaunchDataWizard", "DATA").Execute();
      return true;
    }

    /// <summary>
    /// Launches the function builder.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool LaunchFunctionBuilder(bool onlyCheckIfCanExecute = false)
    {
      new LaunchUIOfficeDialogAutomationAction(_automationContext, 163, "LaunchFunctionBuilder", "DATA").Execute();
      return true;
    }

    /// <summary>
    /// Launches the field selector dialog.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool LaunchFieldSelectorDialog(bool onlyCheckIfCanExecute = false)
    {
      new LaunchUIOfficeDialogAutomationAction(_automationContext, 164, "LaunchFieldSelector", "DATA").Execute();
      return true;
    }

    /// <summary>
    /// Launches the MI templates.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool LaunchMITemplates(bool onlyCheckIfCanExecute = false)
    {
      new LaunchUIOfficeDialogAutomationAction(_automationContext, 165, "LaunchMITemplates", "DATA").Execute();
      return true;
    }

    /// <summary>
    /// Launches the custom formulas dialog.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool LaunchCustomFormulasDialog(bool onlyCheckIfCanExecute = false)
    {
      new LaunchUIOfficeDialogAutomationAction(_automationContext, 166, "LaunchCustomFormulas", "DATA").Execute();
      return true;
    }

    /// <summary>
    /// Launches the embed queries dialog.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool LaunchEmbedQueriesDialog(bool onlyCheckIfCanExecute = false)
    {
      new LaunchUIOfficeDialogAutomationAction(_automationContext, 167, "LaunchEmbedQueries", "DATA").Execute();
      return true;
    }

    /// <summary>
    /// Launches the mi settings dialog.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool LaunchMISettingsDialog(bool onlyCheckIfCanExecute = false)
    {
      new LaunchUIOfficeDialogAutomationAction(_automationContext, 169, "LaunchMISettings", "DATA").Execute();
      return true;
    }

    /// <summary>
    /// Refreshes the trace.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool RefreshTrace(bool onlyCheckIfCanExecute = false)
    {
      new RefreshTraceAutomationAction(_automationContext).Execute();
      return true;
    }

    /// <summary>
    ///  Builds the ExcelSenderToPPTTableAA.
    /// </summary>
    /// <param name="OnlycheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Returns true if AA can be executed, else false.</returns>
    public bool SendToPPTAsTable(bool OnlycheckIfCanExecute = false)
    {
      // The parameter spelling differs from the other methods. Callers that use the named argument
      // onlyCheckIfCanExecute will not compile against this method.
      if (OnlycheckIfCanExecute)
      {
        return new SendToPPTAutomationAction(_automationContext.ExcelApplication, "SendExcelToPPTAsTable", "LINKING", DestinationType.Table).CanExecuteAction(true);
      }

      new SendToPPTAutomationAction(_automationContext.ExcelApplication, "SendExcelToPPTAsTable", "LINKING", DestinationType.Table).Execute();
      return true;
    }

    /// <summary>
    /// Builds the ExcelSenderToPPTATextAA.
    /// </summary>
    /// <param name="OnlycheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Returns true if AA can be executed, else false.</returns>
    public bool SendToPPTAsText(bool OnlycheckIfCanExecute = false)
    {
      if (OnlycheckIfCanExecute)
      {
        return new SendToPPTAutomationAction(_automationContext.ExcelApplication, "SendExcelToPPTAsText", "LINKING", DestinationType.Text).CanExecuteAction(true);
      }

      new SendToPPTAutomationAction(_automationContext.ExcelApplication, "SendExcelToPPTAsText", "LINKING", DestinationType.Text).Execute();
      return true;
    }

    /// <summary>
    /// Builds the ExcelSenderToPPTAChartAA.
    /// </summary>
    /// <param name="OnlycheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Returns true if AA can be executed, else false.</returns>
    public bool SendToPPTAsChart(bool OnlycheckIfCanExecute = false)
    {
      if (OnlycheckIfCanExecute)
      {
        return new SendToPPTAutomationAction(_automationContext.ExcelApplication, "SendExcelToPPTAsChart", "LINKING", DestinationType.Chart).CanExecuteAction(true);
      }

      new SendToPPTAutomationAction(_automationContext.ExcelApplication, "SendExcelToPPTAsChart", "LINKING", DestinationType.Chart).Execute();
      return true;
    }

    /// <summary>
    /// Natives the bold.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool NativeBold(bool onlyCheckIfCanExecute = false)
    {
      new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativeExcelBold, "NativeExcelBold", "FORMATTING").Execute();
      return true;
    }

    /// <summary>
    /// Natives the bold2.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool NativeBold2(bool onlyCheckIfCanExecute = false)
    {
      // Same Excel control as NativeBold but a different action name, so the two can be bound and
      // told apart separately while doing the same thing.
      new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativeExcelBold, "NativeExcelBold2", "FORMATTING").Execute();
      return true;
    }

    /// <summary>
    /// Natives the calculate all workbooks.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool NativeCalculateAllWorkbooks(bool onlyCheckIfCanExecute = false)
    {
      // Filed under the "FORMATTING" category although it recalculates workbooks. Change the
      // category only if nothing groups by it.
      new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativeExcelCalculateAllWorkbooks, "NativeExcelCalculateAllWorkbooks", "FORMATTING").Execute();
      return true;
    }

    /// <summary>
    /// Natives the copy down.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool NativeCopyDown(bool onlyCheckIfCanExecute = false)
    {
      new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativeExcelCopyDown, "NativeExcelCopyDown", "COPY_PASTE").Execute();
      return true;
    }

    /// <summary>
    /// Natives the copy right.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool NativeCopyRight(bool onlyCheckIfCanExecute = false)
    {
      new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativeExcelCopyRight, "NativeExcelCopyRight", "COPY_PASTE").Execute();
      return true;
    }

    /// <summary>
    /// Natives the go to.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool NativeGoTo(bool onlyCheckIfCanExecute = false)
    {
      new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativeExcelGoTo, "NativeExcelGoTo", "NAVIGATION_VIEW").Execute();
      return true;
    }

    /// <summary>
    /// Natives the group rows columns.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool NativeGroupRowsColumns(bool onlyCheckIfCanExecute = false)
    {
      new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativeExcelGroupRowsColumns, "NativeExcelGroupRowsColumns", "CELLS").Execute();
      return true;
    }

    /// <summary>
    /// Natives the insert sum formula.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool NativeInsertSumFormula(bool onlyCheckIfCanExecute = false)
    {
      new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativeExcelInsertSumFormula, "NativeExcelInsertSumFormula", "FORMULAS").Execute();
      return true;
    }

    /// <summary>
    /// Natives the italics.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool NativeItalics(bool onlyCheckIfCanExecute = false)
    {
      new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativeExcelItalics, "NativeExcelItalics", "FORMATTING").Execute();
      return true;
    }

    /// <summary>
    /// Natives the new file.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool NativeNewFile(bool onlyCheckIfCanExecute = false)
    {
      new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativeExcelNewFile, "NativeExcelNewFile", "PRODUCTIVITY").Execute();
      return true;
    }

    /// <summary>
    /// Natives the open file.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool NativeOpenFile(bool onlyCheckIfCanExecute = false)
    {
      new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativeExcelOpenFile, "NativeExcelOpenFile", "PRODUCTIVITY").Execute();
      return true;
    }

    /// <summary>
    /// Natives the paste special.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool NativePasteSpecial(bool onlyCheckIfCanExecute = false)
    {
      new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativeExcelPasteSpecial, "NativeExcelPasteSpecial", "COPY_PASTE").Execute();
      return true;
    }

    /// <summary>
    /// Runs the formula builder.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool RunFormulaBuilder(bool onlyCheckIfCanExecute = false)
    {
      if (onlyCheckIfCanExecute)
      {
        return new LaunchFormulaBuilderAutomationAction(_automationContext, false).CanExecuteAction(true);
      }

      new LaunchFormulaBuilderAutomationAction(_automationContext, false).Execute();
      return true;
    }

    /// <summary>
    /// Runs the cid formula builder on right click.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool RunMELMEFENFormulaBuilderOnRightClick(bool onlyCheckIfCanExecute = false)
    {
      if (onlyCheckIfCanExecute)
      {
        return new LaunchFormulaBuilderAutomationAction(_automationContext, true).CanExecuteAction(true);
      }

      new LaunchFormulaBuilderAutomationAction(_automationContext, true).Execute();
      return true;
    }

    /// <summary>
    /// Runs the MELMEFEN screen builder on right click.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool RunMELMEFENScreenBuilderOnRightClick(bool onlyCheckIfCanExecute = false)
    {
      if (onlyCheckIfCanExecute)
      {
        return new LaunchMELMEFENScreenBuilderAutomationAction(_automationContext).CanExecuteAction(true);
      }

      new LaunchMELMEFENScreenBuilderAutomationAction(_automationContext).Execute();
      return true;
    }

    /// <summary>
    /// Natives the recheck calc workbooks.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool NativeRecheckCalcWorkbooks(bool onlyCheckIfCanExecute = false)
    {
      new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativeExcelRecheckCalcWorkbooks, "NativeExcelRecheckCalcWorkbooks", "FORMULAS").Execute();
      return true;
    }

    /// <summary>
    /// Natives the remove borders.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool NativeRemoveBorders(bool onlyCheckIfCanExecute = false)
    {
      new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativeExcelRemoveBorders, "NativeExcelRemoveBorders", "FORMATTING").Execute();
      return true;
    }

    /// <summary>
    /// Natives the replace.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool NativeReplace(bool onlyCheckIfCanExecute = false)
    {
      new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativeExcelReplace, "NativeExcelReplace", "AUDITING").Execute();
      return true;
    }

    /// <summary>
    /// Natives the show delete cells.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool NativeShowDeleteCells(bool onlyCheckIfCanExecute = false)
    {
      new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativeExcelShowDeleteCells, "NativeExcelShowDeleteCells", "NAVIGATION_VIEW").Execute();
      return true;
    }

    /// <summary>
    /// Natives the show insert cells.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool NativeShowInsertCells(bool onlyCheckIfCanExecute = false)
    {
      new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativeExcelShowInsertCells, "NativeExcelShowInsertCells", "NAVIGATION_VIEW").Execute();
      return true;
    }

    /// <summary>
    /// Natives the show name manager.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool NativeShowNameManager(bool onlyCheckIfCanExecute = false)
    {
      new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativeExcelShowNameManager, "NativeExcelShowNameManager", "PRODUCTIVITY").Execute();
      return true;
    }

    /// <summary>
    /// Natives the show hide outline symbols.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool NativeShowHideOutlineSymbols(bool onlyCheckIfCanExecute = false)
    {
      new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativeExcelShowHideOutlineSymbols, "NativeExcelShowHideOutlineSymbols", "NAVIGATION_VIEW").Execute();
      return true;
    }

    /// <summary>
    /// Natives the toggle cell formula.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool NativeToggleCellFormula(bool onlyCheckIfCanExecute = false)
    {
      new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativeExcelToggleCellFormula, "NativeExcelToggleCellFormula", "AUDITING").Execute();
      return true;
    }

    /// <summary>
    /// Natives the underline.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool NativeUnderline(bool onlyCheckIfCanExecute = false)
    {
      new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativeExcelUnderline, "NativeExcelUnderline", "FORMATTING").Execute();
      return true;
    }

    /// <summary>
    /// Natives the ungroup rows columns.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool NativeUngroupRowsColumns(bool onlyCheckIfCanExecute = false)
    {
      new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativeExcelUngroupRowsColumns, "NativeExcelUngroupRowsColumns", "CELLS").Execute();
      return true;
    }

    /// <summary>
    /// Natives the excel border outline.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool NativeExcelBorderOutline(bool onlyCheckIfCanExecute = false)
    {
      new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativeExcelBorderOutline, "NativeExcelBorderOutline", "FORMATTING").Execute();
      return true;
    }

    /// <summary>
    /// Natives the excel create data table.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool NativeExcelCreateDataTable(bool onlyCheckIfCanExecute = false)
    {
      new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativeExcelCreateDataTable, "NativeExcelCreateDataTable", "FORMATTING").Execute();
      return true;
    }

    /// <summary>
    /// Natives the excel create data table2.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool NativeExcelCreateDataTable2(bool onlyCheckIfCanExecute = false)
    {
      // A second entry point for the same control, told apart only by its name.
      new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativeExcelCreateDataTable, "NativeExcelCreateDataTable2", "FORMATTING").Execute();
      return true;
    }

    /// <summary>
    /// Natives the excel hide columns.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool NativeExcelHideColumns(bool onlyCheckIfCanExecute = false)
    {
      new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativeExcelHideColumns, "NativeExcelHideColumns", "CELLS").Execute();
      return true;
    }

    /// <summary>
    /// Natives the excel hide rows.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool NativeExcelHideRows(bool onlyCheckIfCanExecute = false)
    {
      new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativeExcelHideRows, "NativeExcelHideRows", "CELLS").Execute();
      return true;
    }

    /// <summary>
    /// Natives the excel insert hyper link.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool NativeExcelInsertHyperLink(bool onlyCheckIfCanExecute = false)
    {
      // Uses its own hyperlink action instead of the generic native action.
      new InsertHyperlinkNativeAutomationAction(_automationContext, "NativeExcelInsertHyperLink", "PRODUCTIVITY").Execute();
      return true;
    }

    /// <summary>
    /// Natives the excel strikethrough.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool NativeExcelStrikethrough(bool onlyCheckIfCanExecute = false)
    {
      new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativeExcelStrikethrough, "NativeExcelStrikethrough", "FORMATTING").Execute();
      return true;
    }

    /// <summary>
    /// Natives the excel toggle full screen.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool NativeExcelToggleFullScreen(bool onlyCheckIfCanExecute = false)
    {
      new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativeExcelToggleFullScreen, "NativeExcelToggleFullScreen", "NAVIGATION_VIEW").Execute();
      return true;
    }

    /// <summary>
    /// Natives the excel unhide columns.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool NativeExcelUnhideColumns(bool onlyCheckIfCanExecute = false)
    {
      new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativeExcelUnhideColumns, "NativeExcelUnhideColumns", "CELLS").Execute();
      return true;
    }

    /// <summary>
    /// Natives the excel unhide rows.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool NativeExcelUnhideRows(bool onlyCheckIfCanExecute = false)
    {
      new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativeExcelUnhideRows, "NativeExcelUnhideRows", "CELLS").Execute();
      return true;
    }

    /// <summary>
    /// Refreshes the ci q office functions.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool RefreshObleViaFunctions(bool onlyCheckIfCanExecute = false)
    {
      new RefreshObleViaFunctionsAutomationAction(_automationContext).Execute();
      return true;
    }

    /// <summary>
    /// Captures the cells style.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>returns true if executed else false</returns>
    public bool CaptureCellStyle(bool onlyCheckIfCanExecute = false)
    {
      if (onlyCheckIfCanExecute)
      {
        return new CapturePaintBrushStylesAutomationAction(_automationContext).CanExecuteAction(true);
      }

      new CapturePaintBrushStylesAutomationAction(_automationContext).Execute();
      return true;
    }

    /// <summary>
    /// Applies to cells style.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>returns true if executed else false</returns>
    public bool ApplyCellStyle(bool onlyCheckIfCanExecute = false)
    {
      if (onlyCheckIfCanExecute)
      {
        return new ApplyPaintBrushStylesAutomationAction(_automationContext).CanExecuteAction(true);
      }

      new ApplyPaintBrushStylesAutomationAction(_automationContext).Execute();
      return true;
    }

    /// <summary>
    /// Clears the cell style.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Returns true if executed else false. </returns>
    public bool ClearCellStyle(bool onlyCheckIfCanExecute = false)
    {
      if (onlyCheckIfCanExecute)
      {
        return new ClearPaintBrushCycleStylesAutomationAction(_automationContext).CanExecuteAction(true);
      }

      new ClearPaintBrushCycleStylesAutomationAction(_automationContext).Execute();
      return true;
    }

    /// <summary>
    /// Launches the Chart Builder task pane
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Returns boolean whether action completed successfully.</returns>
    public bool LaunchChartBuilder(bool onlyCheckIfCanExecute = false)
    {
      if (onlyCheckIfCanExecute)
      {
        return new LaunchChartBuilderAutomationAction(_automationContext.ExcelApplication, "LaunchChartBuilder", ChartOperationType.Insert).CanExecuteAction(true);
      }

      new LaunchChartBuilderAutomationAction(_automationContext.ExcelApplication, "LaunchChartBuilder", ChartOperationType.Insert).Execute();
      return true;
    }

    /// <summary>
    /// Refreshes the active MITEZA chart.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>True if operation completed successfully, otherwise false.</returns>
    public bool RefreshMITEZAChart(bool onlyCheckIfCanExecute = false)
    {
      if (onlyCheckIfCanExecute)
      {
        return new LaunchChartBuilderAutomationAction(_automationContext.ExcelApplication, "RefreshMITEZAChart", ChartOperationType.Refresh).CanExecuteAction(true);
      }

      new LaunchChartBuilderAutomationAction(_automationContext.ExcelApplication, "RefreshMITEZAChart", ChartOperationType.Refresh).Execute();
      return true;
    }

    /// <summary>
    /// Edits the active MITEZA chart.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>True if operation completed successfully, otherwise false.</returns>
    public bool EditMITEZAChart(bool onlyCheckIfCanExecute = false)
    {
      if (onlyCheckIfCanExecute)
      {
        return new LaunchChartBuilderAutomationAction(_automationContext.ExcelApplication, "EditMITEZAChart", ChartOperationType.Edit).CanExecuteAction(true);
      }

      new LaunchChartBuilderAutomationAction(_automationContext.ExcelApplication, "EditMITEZAChart", ChartOperationType.Edit).Execute();
      return true;
    }

    /// <summary>
    /// Validate chart group to make sure that the group is intact.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Value whether group validated successfully.</returns>
    public bool ValidateChartingGroup(bool onlyCheckIfCanExecute = false)
    {
      // Never executes anything. With the flag false it returns true at once. With the flag true,
      // the action is built and checked only then, thanks to the short-circuit.
      return !onlyCheckIfCanExecute || new LaunchChartBuilderAutomationAction(_automationContext.ExcelApplication, "ValidateChartingGroup", ChartOperationType.ValidateGroup).CanExecuteAction(true);
    }

    /// <summary>
    /// Launches Scenario Manager in task pane.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>True if task completed executed successfully, else false.</returns>
    public bool LaunchScenarioManager(bool onlyCheckIfCanExecute = false)
    {
      new MITEZA.ScenariosApi.OpenScenarioManagerAutomationAction(_automationContext.ExcelApplication).Execute();
      return true;
    }

    /// <summary>
    /// Paste special - values and number formatting
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Value indicating if action completed successfully</returns>
    public bool PasteValueAndNumberFormat(bool onlyCheckIfCanExecute = false)
    {
      if (onlyCheckIfCanExecute)
      {
        return new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.PasteValuesAndNumberFormatting, "PasteValueAndNumberFormat", "COPY_PASTE").CanExecuteAction(true);
      }

      new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.PasteValuesAndNumberFormatting, "PasteValueAndNumberFormat", "COPY_PASTE").Execute();
      return true;
    }

    /// <summary>
    /// Paste special - values and number formatting and column width
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Value indicating if action completed successfully</returns>
    public bool PasteValuesAndColumnWidth(bool onlyCheckIfCanExecute = false)
    {
      // The order of these ids is passed on to the aggregated action. If it runs them in sequence,
      // the column-width paste comes first and values with number formats come second.
      var commandIds = new List<string>()
      {
        ExcelidMso.NativePasteWithColumnWidths,
        ExcelidMso.PasteValuesAndNumberFormatting
      };

      if (onlyCheckIfCanExecute)
      {
        // The action name comes from the enum's ToString, so renaming that enum member changes the
        // name this command reports.
        return new AggregatedNativeExcelFunctionalityAutomationAction(_automationContext, commandIds, PasteFormating.ColumnWidthsAndValues.ToString(), "COPY_PASTE").CanExecuteAction(true);
      }

      new AggregatedNativeExcelFunctionalityAutomationAction(_automationContext, commandIds, PasteFormating.ColumnWidthsAndValues.ToString(), "COPY_PASTE").Execute();
      return true;
    }

    /// <summary>
    /// Paste special - formulas and column width
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Value indicating if action completed successfully</returns>
    public bool PasteFormulasAndColumnWidth(bool onlyCheckIfCanExecute = false)
    {
      if (onlyCheckIfCanExecute)
      {
        // Uses only the column-width paste id, which is one of the two ids used by
        // PasteValuesAndColumnWidth.
        return new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativePasteWithColumnWidths, "PasteFormulasAndColumnWidth", "COPY_PASTE").CanExecuteAction(true);
      }

      new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativePasteWithColumnWidths, "PasteFormulasAndColumnWidth", "COPY_PASTE").Execute();
      return true;
    }

    /// <summary>
    /// Natives the excel paste formulas.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Value indicating if action completed successfully</returns>
    public bool NativePasteFormulas(bool onlyCheckIfCanExecute = false)
    {
      if (onlyCheckIfCanExecute)
      {
        return new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativePasteFormulas, "NativeExcelPasteFormulas", "COPY_PASTE").CanExecuteAction(true);
      }

      new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativePasteFormulas, "NativeExcelPasteFormulas", "COPY_PASTE").Execute();
      return true;
    }

    /// <summary>
    /// Natives the excel paste values.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Value indicating if action completed successfully</returns>
    public bool NativePasteValues(bool onlyCheckIfCanExecute = false)
    {
      if (onlyCheckIfCanExecute)
      {
        return new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativePasteValues, "NativeExcelPasteValues", "COPY_PASTE").CanExecuteAction(true);
      }

      new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativePasteValues, "NativeExcelPasteValues", "COPY_PASTE").Execute();
      return true;
    }

    /// <summary>
    /// Natives the excel paste formats.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Value indicating if action completed successfully</returns>
    public bool NativePasteFormats(bool onlyCheckIfCanExecute = false)
    {
      if (onlyCheckIfCanExecute)
      {
        return new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativePasteFormatting, "NativeExcelPasteFormats", "COPY_PASTE").CanExecuteAction(true);
      }

      new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativePasteFormatting, "NativeExcelPasteFormats", "COPY_PASTE").Execute();
      return true;
    }

    /// <summary>
    /// Natives the excel paste no borders.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Value indicating if action completed successfully</returns>
    public bool NativePasteNoBorders(bool onlyCheckIfCanExecute = false)
    {
      if (onlyCheckIfCanExecute)
      {
        return new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativePasteNoBorders, "NativeExcelPasteNoBorders", "COPY_PASTE").CanExecuteAction(true);
      }

      new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativePasteNoBorders, "NativeExcelPasteNoBorders", "COPY_PASTE").Execute();
      return true;
    }

    /// <summary>
    /// Natives the excel paste as picture.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Value indicating if action completed successfully</returns>
    public bool NativePasteAsPicture(bool onlyCheckIfCanExecute = false)
    {
      if (onlyCheckIfCanExecute)
      {
        return new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativeExcelPasteAsPicture, "NativeExcelPasteAsPicture", "COPY_PASTE").CanExecuteAction(true);
      }

      new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativeExcelPasteAsPicture, "NativeExcelPasteAsPicture", "COPY_PASTE").Execute();
      return true;
    }

    /// <summary>
    /// Natives the excel paste as linked picture.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Value indicating if action completed successfully</returns>
    public bool NativePasteAsLinkedPicture(bool onlyCheckIfCanExecute = false)
    {
      if (onlyCheckIfCanExecute)
      {
        return new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativeExcelPasteAsLinkedPicture, "NativeExcelPasteAsLinkedPicture", "COPY_PASTE").CanExecuteAction(true);
      }

      new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativeExcelPasteAsLinkedPicture, "NativeExcelPasteAsLinkedPicture", "COPY_PASTE").Execute();
      return true;
    }

    /// <summary>
    /// Runs the launch autocolorcycle settings.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Value indicating if action completed successfully.</returns>
    public bool RunLaunchAutocolorcycleSettings(bool onlyCheckIfCanExecute = false)
    {
      new LaunchAutocolorCycleSettingsAutomationAction().Execute();
      return true;
    }

    /// <summary>
    /// Runs the LaunchIdentifierLookup UI Dialog.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value.</returns>
    public bool LaunchIdentifierLookup(bool onlyCheckIfCanExecute = false)
    {
      // Check mode returns true without asking the action.
      if (!onlyCheckIfCanExecute)
      {
        new LaunchIdentifierLookupUIAutomationAction(_automationContext).Execute();
      }

      return true;
    }

    /// <summary>
    /// CIQs the refresh selected cells.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool MELMEFENRefreshSelectedCells(bool onlyCheckIfCanExecute = false)
    {
      // The first string is passed unchanged to the command-bar action as the text of the control
      // to find, including its leading ampersand. It has to match that control's caption exactly.
      new MelmefenCommandBarAutomationAction(_automationContext, "&IQButtonRefreshSelection", "MELMEFENRefreshSelection", "DATA").Execute();
      return true;
    }

    /// <summary>
    /// CIQs the refresh selected sheet.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool MELMEFENRefreshSelectedSheet(bool onlyCheckIfCanExecute = false)
    {
      new MelmefenCommandBarAutomationAction(_automationContext, "&IQButtonRefreshWorksheet", "MELMEFENRefreshSelectedSheet", "DATA").Execute();
      return true;
    }

    /// <summary>
    /// CIQs the refresh work book.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool MELMEFENRefreshWorkBook(bool onlyCheckIfCanExecute = false)
    {
      new MelmefenCommandBarAutomationAction(_automationContext, "&IQButtonRefreshWorkbook", "MELMEFENRefreshWorkBook", "DATA").Execute();
      return true;
    }

    /// <summary>
    /// Cleans up tool.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Method returns boolean value.</returns>
    public bool CleanUpTool(bool onlyCheckIfCanExecute = false)
    {
      new OpenCleanUpToolAutomationAction(_automationContext).Execute();
      return true;
    }

    /// <summary>
    /// Runs Launch website.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value returned.</returns>
    public bool LaunchWebsite1(bool onlyCheckIfCanExecute = false)
    {
      // Check mode skips launching, so the website opens only on a real run.
      if (!onlyCheckIfCanExecute)
      {
        new LaunchWebsite1AutomationAction().Execute();
      }

      return true;
    }

    /// <summary>
    /// Runs Launch website.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value returned.</returns>
    public bool LaunchWebsite2(bool onlyCheckIfCanExecute = false)
    {
      if (!onlyCheckIfCanExecute)
      {
        new LaunchWebsite2AutomationAction().Execute();
      }

      return true;
    }

    /// <summary>
    /// Runs Launch website.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Boolean value returned.</returns>
    public bool LaunchWebsite3(bool onlyCheckIfCanExecute = false)
    {
      if (!onlyCheckIfCanExecute)
      {
        new LaunchWebsite3AutomationAction().Execute();
      }

      return true;
    }

    /// <summary>
    /// Wraps the text.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns> invoke the commandbarcontrol.
    /// </returns>
    public bool WrapText(bool onlyCheckIfCanExecute = false)
    {
      if (onlyCheckIfCanExecute)
      {
        return new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativeExcelWrapText, "WrapText", "FORMATTING").CanExecuteAction(true);
      }

      new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativeExcelWrapText, "WrapText", "FORMATTING").Execute();
      return true;
    }

    /// <summary>
    /// Expands the rows.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns> invoke the commandbarcontrol.
    /// </returns>
    public bool ExpandRows(bool onlyCheckIfCanExecute = false)
    {
      if (onlyCheckIfCanExecute)
      {
        // The final bool picks expand when true and collapse when false, and RangeType picks rows
        // or columns. Together these four methods cover every combination.
        return new ExpandCollapseAutomationAction(_automationContext, "ExpandRows", "CELLS", RangeType.Row, true).CanExecuteAction(true);
      }

      new ExpandCollapseAutomationAction(_automationContext, "ExpandRows", "CELLS", RangeType.Row, true).Execute();
      return true;
    }

    /// <summary>
    /// Collapses the rows.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns> invoke the commandbarcontrol.
    /// </returns>
    public bool CollapseRows(bool onlyCheckIfCanExecute = false)
    {
      if (onlyCheckIfCanExecute)
      {
        return new ExpandCollapseAutomationAction(_automationContext, "CollapseRows", "CELLS", RangeType.Row, false).CanExecuteAction(true);
      }

      new ExpandCollapseAutomationAction(_automationContext, "CollapseRows", "CELLS", RangeType.Row, false).Execute();
      return true;
    }

    /// <summary>
    /// Expands the columns.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns> invoke the commandbarcontrol.
    /// </returns>
    public bool ExpandColumns(bool onlyCheckIfCanExecute = false)
    {
      if (onlyCheckIfCanExecute)
      {
        return new ExpandCollapseAutomationAction(_automationContext, "ExpandColumns", "CELLS", RangeType.Column, true).CanExecuteAction(true);
      }

      new ExpandCollapseAutomationAction(_automationContext, "ExpandColumns", "CELLS", RangeType.Column, true).Execute();
      return true;
    }

    /// <summary>
    /// Collapses the columns.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns> invoke the commandbarcontrol.
    /// </returns>
    public bool CollapseColumns(bool onlyCheckIfCanExecute = false)
    {
      if (onlyCheckIfCanExecute)
      {
        return new ExpandCollapseAutomationAction(_automationContext, "CollapseColumns", "CELLS", RangeType.Column, false).CanExecuteAction(true);
      }

      new ExpandCollapseAutomationAction(_automationContext, "CollapseColumns", "CELLS", RangeType.Column, false).Execute();
      return true;
    }

    /// <summary>
    /// Launches the Chart Builder task pane
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns>Returns boolean whether action completed successfully.</returns>
    public bool LaunchTaskPaneChartBuilder(bool onlyCheckIfCanExecute = false)
    {
      if (onlyCheckIfCanExecute)
      {
        return new LaunchChartBuilderAutomationAction(_automationContext.ExcelApplication, "LaunchTaskPaneChartBuilder", ChartOperationType.Insert).CanExecuteAction(true);
      }

      new LaunchChartBuilderAutomationAction(_automationContext.ExcelApplication, "LaunchTaskPaneChartBuilder", ChartOperationType.Insert).Execute();
      return true;
    }

    /// <summary>
    /// Leaders the dots.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns> invoke the commandbarcontrol.
    /// </returns>
    public bool LeaderDots(bool onlyCheckIfCanExecute = false)
    {
      // Check mode returns true without consulting the command.
      if (!onlyCheckIfCanExecute)
      {
        new LeaderDotsCommand(_automationContext, "LeaderDots", "FORMATTING").Invoke();
      }

      return true;
    }

    /// <summary>
    /// Numbers the toggle.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">
    /// if set to <c>true</c> [only check if can execute].
    /// </param>
    /// <returns>
    /// Method returns boolean value.
    /// </returns>
    public bool RunNumberToggleCommand(bool onlyCheckIfCanExecute = false)
    {
      if (!onlyCheckIfCanExecute)
      {
        // Any exception from the toggle becomes false. This is the only command here that catches
        // every exception type.
        try
        {
          new NumberToggleCommand(_automationContext, "NumberToggle", "FORMATTING").Invoke();
        }
        catch (Exception)
        {
          return false;
        }
      }

      // Reached both in check mode and after a toggle that did not throw.
      return true;
    }

    /// <summary>
    /// Sets the print area.
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">if set to <c>true</c> [only check if can execute].</param>
    /// <returns> true if control exists, else false</returns>
    public bool RunSetPrintArea(bool onlyCheckIfCanExecute = false)
    {
      if (onlyCheckIfCanExecute)
      {
        // Check mode reports whether the native set-print-area control can run.
        return new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativeSetPrintArea, "NativeSetPrintArea", "NAVIGATION_VIEW").CanExecuteAction(true);
      }

      new NativeExcelFunctionalityAutomationAction(_automationContext, ExcelidMso.NativeSetPrintArea, "NativeSetPrintArea", "NAVIGATION_VIEW").Execute();
      return true;
    }

    /// <summary>
    /// This gets executed when the user clicks the Undo button
    /// </summary>
    /// <param name="onlyCheckIfCanExecute"> false indicates the Undo operation should be executed, true is checking if the operation can be executed. </param>
    /// <returns> Boolean result of the Undo operation </returns>
    public bool RunExcelUndoCustom(bool onlyCheckIfCanExecute = false)
    {
      // The flag keeps a second undo from starting while one is already running, for example when
      // the undo action itself triggers this command again. A nested call skips the work and still
      // reports true.
      if (!onlyCheckIfCanExecute && !undoOrRedoInProgress)
      {
        try
        {
          // Set before Execute so that any call coming back in during the undo sees the guard.
          this.undoOrRedoInProgress = true;
          // The two strings are the multi-step undo name and the native undo name, both given to
          // the undo action.
          new ExecuteUndoCustomAutomationAction(_automationContext, "ExcelMultiStepUndo", "NativeExcelUndo").Execute();
        }
        finally
        {
          // Cleared in finally so that an exception thrown by the undo action cannot leave the
          // guard set, which would block every later undo for this executor.
          this.undoOrRedoInProgress = false;
        }
      }

      // Returns true for a check, for a skipped nested call and for a finished undo alike, so
      // callers cannot tell these cases apart.
      return true;
    }

    /// <summary>
    /// This gets executed when the user clicks the Repeat/Redo button
    /// </summary>
    /// <param name="onlyCheckIfCanExecute">
    /// false indicates the Redo operation should be executed, true is checking if the operation can be executed.
    /// </param>
    /// <returns>
    /// Boolean result of the Redo operation
    /// </returns>
    public bool RunExcelRedoCustom(bool onlyCheckIfCanExecute = false)
    {
      // Guarded like the undo, with the same flag.
      if (!onlyCheckIfCanExecute && !undoOrRedoInProgress)
      {
        try
        {
          this.undoOrRedoInProgress = true;
          new ExecuteRedoCustomAutomationAction(_automationContext, "ExcelMultiStepRedo", "NativeExcelRedo").Execute();
        }
        finally
        {
          this.undoOrRedoInProgress = false;
        }
      }

      return true;
    }
  }
}
