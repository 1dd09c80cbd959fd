/*
 * Saves a set of Excel application and window settings, applies the caller's requested values, and
 * later puts the saved values back. Callers set the requested values through the properties, call
 * Push to capture and apply them, do their work, then call Pop to restore them. Any setting left
 * at NoChange is neither read nor written, and an empty StatusBar or ActivePrinter is also left
 * alone. When a workbook is given, its Saved flag is restored after both Push and Pop, so
 * switching settings does not leave it marked as changed. Pop disposes the application wrapper and
 * sets it to null, so an instance supports only one Push/Pop pair.
 */
using System;
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;
using FENDALIO.Logging;

namespace FENDALIO.ExcelWrappers
{
  public class ExcelState 
  {
    /// <summary>
    /// Values captured by Push. Each one is only meaningful when the matching requested setting is
    /// not NoChange, because otherwise Push never reads it.
    /// </summary>
    private bool _oldSaved;
    private bool _oldEnableEvents;
    private bool _oldScreenUpdating;
    private OfficeWrapperEnums.ExcelMousePointer _oldPointer;
    private bool _oldIteration;
    private OfficeWrapperEnums.ExcelCalculation _oldCalculation;
    private string _oldStatusBar;
    private string _oldActivePrinter;
    private bool _oldInteractive;
    private bool _oldDisplayAlerts;
    private bool _oldBackgroundErrorChecking;
    private OfficeWrapperEnums.ExcelCommentDisplayMode _oldDisplayCommentIndicator;
    private OfficeWrapperEnums.ExcelWindowView _oldActiveWindowView;
    
    /// <summary>
    /// Captured only when MaintainSelection is set. RestoreSelection disposes all three after use.
    /// </summary>
    private Selection _oldSelection;
    private ISheet _oldActiveSheet;
    private Sheets _oldSelectedSheets;
    private bool _oldDisplayGrid;

    /// <summary>
    /// Requested settings for Push. The NoChange members of the nested enums mean the setting is
    /// skipped.
    /// </summary>
    private bool _maintainSavedState;
    private bool _maintainSelection;
    private ExcelStatus _enableEvents;
    private ExcelStatus _screenUpdating;
    private OfficeWrapperEnums.ExcelMousePointer _pointer;
    private ExcelStatus _iteration;
    private ExcelCalculationStatus _calculation;
    private string _statusBar;
    private string _activePrinter;
    private ExcelStatus _interactive;
    private ExcelStatus _displayAlerts;
    private ExcelStatus _backgroundErrorChecking;
    private ExcelCommentDisplayMode _displayCommentIndicator;
    private ExcelWindowView _activeWindowView;
    private ExcelStatus _displayGrid;

    /// <summary>
    /// True when no Push is outstanding. Push does nothing unless it is true, and Pop does no
    /// restoring unless it is false.
    /// </summary>
    private bool _popped;
    /// <summary>
    /// Disposed and set to null at the end of Pop.
    /// </summary>
    private Application _excelApplication;
    private Workbook _workbook;

    public bool MaintainSavedState
    {
      get { return _maintainSavedState; }
      set { _maintainSavedState = value; }
    }

    public bool MaintainSelection
    {
      get { return _maintainSelection; }
      set { _maintainSelection = value; }
    }

    public OfficeWrapperEnums.ExcelMousePointer Pointer
    {
      get { return _pointer; }
      set { _pointer = value; }
    }

    public ExcelStatus EnableEvents
    {
      get { return _enableEvents; }
      set { _enableEvents = value; }
    }

    public ExcelStatus ScreenUpdating
    {
      get { return _screenUpdating; }
      set { _screenUpdating = value; }
    }

    public ExcelStatus Iteration
    {
      get { return _iteration; }
      set { _iteration = value; }
    }

    public ExcelCalculationStatus Calculation
    {
      get { return _calculation; }
      set { _calculation = value; }
    }

    public string StatusBar
    {
      get { return _statusBar; }
      set { _statusBar = value; }
    }

    public ExcelStatus Interactive
    {
      get { return _interactive; }
      set { _interactive = value; }
    }

    public ExcelStatus DisplayAlerts
    {
      get { return _displayAlerts; }
      set { _displayAlerts = value; }
    }

    public ExcelStatus BackgroundErrorChecking
    {
      get { return _backgroundErrorChecking; }
      set { _backgroundErrorChecking = value; }
    }

    public ExcelCommentDisplayMode DisplayCommentIndicator
    {
      get { return _displayCommentIndicator; }
      set { _displayCommentIndicator = value; }
    }

    public ExcelWindowView ActiveWindowView
    {
      get { return _activeWindowView; }
      set { _activeWindowView = value; }
    }

    public Workbook Workbook
    {
      get { return _workbook; }
    }

    public ExcelStatus DisplayGrid
    {
      get { return _displayGrid; }
      set { _displayGrid = value; }
    }

    public string ActivePrinter
    {
      get { return _activePrinter; }
      set { _activePrinter = value; }
    }

    /// <summary>
    /// Pop disposes the application reference this instance holds, so it is given app.Clone()
    /// rather than the caller's app.
    /// </summary>
    public ExcelState (Application app)
    {
      Init(app.Clone(), null);
    }

    /// <summary>
    /// With a workbook, the Saved flag is tracked, selection can be restored, and Calculation and
    /// Iteration are allowed to change.
    /// </summary>
    public ExcelState(Workbook wkbk)
    {
      Init(wkbk.Application,wkbk);
    }

    /// <summary>
    /// Defaults: only the cursor changes (to Wait), and Saved is reset after Push. StatusBar and
    /// ActivePrinter stay null and so are untouched.
    /// </summary>
    private void Init(Application app, Workbook wkbk)
    {
      _popped = true;
      _excelApplication = app;
      _workbook = wkbk;
      _maintainSavedState = false;
      _maintainSelection = false;
      Pointer = OfficeWrapperEnums.ExcelMousePointer.Wait;
      EnableEvents = ExcelStatus.NoChange;
      ScreenUpdating = ExcelStatus.NoChange;
      Iteration = ExcelStatus.NoChange;
      Calculation = ExcelCalculationStatus.NoChange;
      Interactive = ExcelStatus.NoChange;
      ActiveWindowView = ExcelWindowView.NoChange;
      DisplayCommentIndicator = ExcelCommentDisplayMode.NoChange;
      DisplayGrid = ExcelStatus.NoChange;
    }

    private ExcelState() {}

    public virtual void Push()
    {
      // A second Push without a Pop returns at once, so the values saved by the first Push are not
      // overwritten with the pushed ones.
      if (!_popped)
        return;

      _popped = false;
      try
      {
        // Saved is read before any setting changes, so that the finally block can write back the
        // value from before Push.
        if (_workbook != null)
          _oldSaved = _workbook.Saved;

        // Each boolean setting follows the same steps: read the old value, resolve the requested
        // value, and write only if it differs. For example, with ScreenUpdating False and Excel
        // showing true, the old value true is saved and false is written.
        if (_screenUpdating != ExcelStatus.NoChange)
        {
          _oldScreenUpdating = _excelApplication.ScreenUpdating;
          bool newValue = GetExcelStatusAsBool(_screenUpdating, _oldScreenUpdating);
          if (_oldScreenUpdating != newValue)
            _excelApplication.ScreenUpdating = newValue;
        }

        if (_enableEvents != ExcelStatus.NoChange)
        {
          _oldEnableEvents = _excelApplication.EnableEvents;
          bool newValue = GetExcelStatusAsBool(_enableEvents, _oldEnableEvents);
          if (_oldEnableEvents != newValue)
            _excelApplication.EnableEvents = newValue;
        }

        // The cursor is always swapped, whatever the other settings are.
        _oldPointer = _excelApplication.Cursor;
        _excelApplication.Cursor = _pointer;

        // If no selection can be obtained, MaintainSelection is switched off so that Pop does not
        // try to restore it.
        if (MaintainSelection)
        {
          if (_excelApplication.TryGetSelection(out _oldSelection))
          {
            using ( Window win = _excelApplication.GetActiveWindow() )
              _oldSelectedSheets = win.SelectedSheets;
            _oldActiveSheet = _excelApplication.GetActiveSheet();
          }
          else
          {
            MaintainSelection = false;
          }
        }

        if (_interactive != ExcelStatus.NoChange)
        {
          _oldInteractive = _excelApplication.Interactive;
          bool newValue = GetExcelStatusAsBool(_interactive, _oldInteractive);
          // SetInteractive is used instead of a plain assignment because it reselects the sheets
          // around the change.
          SetInteractive(newValue);
        }

        if (_calculation != ExcelCalculationStatus.NoChange && _workbook != null)
        {
          // Calculation is an application property, but it's settable only when a workbook is open 
          _oldCalculation = _excelApplication.Calculation;
          // The cast relies on ExcelCalculationStatus numbers matching
          // OfficeWrapperEnums.ExcelCalculation, for example Manual as -4135.
          if (_oldCalculation != (FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelCalculation)_calculation)
            _excelApplication.Calculation = (OfficeWrapperEnums.ExcelCalculation)_calculation;
        }

        if (_iteration != ExcelStatus.NoChange  && _workbook != null)
        {
          // Iteration is an application property, but it's settable only when a workbook is open
          _oldIteration = _excelApplication.Iteration;
          bool newValue = GetExcelStatusAsBool(_iteration, _oldIteration);
          if (_oldIteration != newValue)
            _excelApplication.Iteration = newValue;
        }

        if (_displayAlerts != ExcelStatus.NoChange)
        {
          _oldDisplayAlerts = _excelApplication.DisplayAlerts;
          bool newValue = GetExcelStatusAsBool(_displayAlerts, _oldDisplayAlerts);
          if (_oldDisplayAlerts != newValue)
            _excelApplication.DisplayAlerts = newValue;
        }

        // A null or empty StatusBar leaves the status bar alone, and Pop uses the same test to
        // decide whether to restore it.
        if (!string.IsNullOrEmpty(_statusBar))
        {
          _oldStatusBar = _excelApplication.StatusBarText;
          _excelApplication.StatusBarText = _statusBar;
        }

        if (!string.IsNullOrEmpty(_activePrinter))
        {
          _oldActivePrinter = _excelApplication.ActivePrinter;
          _excelApplication.ActivePrinter = _activePrinter;
        }

        if (_backgroundErrorChecking != ExcelStatus.NoChange)
        {
          using (ErrorCheckingOptions ecOptions = _excelApplication.ErrorCheckingOptions)
          {
            _oldBackgroundErrorChecking = ecOptions.BackgroundChecking;
            bool newValue = GetExcelStatusAsBool(_backgroundErrorChecking, _oldBackgroundErrorChecking);
            if (_oldBackgroundErrorChecking != newValue)
              ecOptions.BackgroundChecking = newValue;
          }
        }


        if (_displayCommentIndicator != ExcelCommentDisplayMode.NoChange)
        {
          _oldDisplayCommentIndicator = _excelApplication.DisplayCommentIndicator;
          if (_oldDisplayCommentIndicator != (OfficeWrapperEnums.ExcelCommentDisplayMode)_displayCommentIndicator)
            _excelApplication.DisplayCommentIndicator = (OfficeWrapperEnums.ExcelCommentDisplayMode)_displayCommentIndicator;
        }

        if (_displayGrid != ExcelStatus.NoChange)
        {
          try
          {
            // If the window cannot be reached, the error is logged and _displayGrid is reset to
            // NoChange, so Pop skips restoring gridlines.
            using (Window win = _excelApplication.ActiveWindow)
            {
              _oldDisplayGrid = win.DisplayGridlines;
              win.DisplayGridlines = GetExcelStatusAsBool(_displayGrid, _oldDisplayGrid);
            }
          }
          catch (System.Runtime.InteropServices.COMException exc)
          {
            Logger.Default.Error(exc.Message);
            _displayGrid = ExcelStatus.NoChange;
          }
        }

        if (_activeWindowView != ExcelWindowView.NoChange)
        {
          try
          {
            using (Window win = _excelApplication.ActiveWindow)
            {
              _oldActiveWindowView = win.View;
              // The view is left unchanged when the window currently shows ChartsheetView.
              if (_oldActiveWindowView != (OfficeWrapperEnums.ExcelWindowView)_activeWindowView && _oldActiveWindowView != OfficeWrapperEnums.ExcelWindowView.ChartsheetView)
                win.View = (OfficeWrapperEnums.ExcelWindowView)_activeWindowView;
            }
          }
          catch (NoActiveWindowException)
          {
            // If the are no active windows, e.g. when processing 
            // new workbooks just loaded and not activated, ignore this
            _oldActiveWindowView = OfficeWrapperEnums.ExcelWindowView.NoChange;
          }
        }
      }
      finally
      {
        // Runs even if a step above throws, so the workbook keeps its pre-Push Saved flag. With
        // MaintainSavedState set, this is left to Pop.
        if (_workbook != null && !_maintainSavedState)
        {
          try
          {
            _workbook.Saved = _oldSaved;
          }
          catch (System.Exception exc)
          {
            Logger.Default.Error(exc);
          }
        }
      }
    }

    public virtual void Pop()
    {
      if (!_popped)
      {
        // With MaintainSavedState off, restoreSaved takes the Saved flag as it is at the start of
        // Pop, which reflects the caller's work. The finally block writes it back after the
        // settings are restored.
        bool restoreSaved = false;
        try
        {
          if (_workbook != null && !_maintainSavedState)
            restoreSaved = _workbook.Saved;

          _excelApplication.Cursor = _oldPointer;

          // Selection is only restored when a workbook was given.
          if (_workbook != null && MaintainSelection) 
          {
            this.RestoreSelection();
          }

          if (_enableEvents != ExcelStatus.NoChange && _excelApplication.EnableEvents != _oldEnableEvents)
            _excelApplication.EnableEvents = _oldEnableEvents;

          if (_backgroundErrorChecking != ExcelStatus.NoChange)
          {
            using (ErrorCheckingOptions ecOptions = _excelApplication.ErrorCheckingOptions)
              if (ecOptions.BackgroundChecking != _oldBackgroundErrorChecking)
                ecOptions.BackgroundChecking = _oldBackgroundErrorChecking;
          }
          
          if (_displayCommentIndicator != ExcelCommentDisplayMode.NoChange && _excelApplication.DisplayCommentIndicator != _oldDisplayCommentIndicator)
            _excelApplication.DisplayCommentIndicator = _oldDisplayCommentIndicator;

          if (_activeWindowView != ExcelWindowView.NoChange)
          {
            //Window 'chartswindow' objects returned by excel seem to have a bug with getting / setting View propery, detecting ChartsheetView 1000 => causes MissingMethodException
            if (_oldActiveWindowView != OfficeWrapperEnums.ExcelWindowView.NoChange && _oldActiveWindowView != OfficeWrapperEnums.ExcelWindowView.ChartsheetView)
            {
              using (Window win = _excelApplication.ActiveWindow)
                if (win.View != _oldActiveWindowView)
                  win.View = _oldActiveWindowView;
            }
          }

          if (_iteration != ExcelStatus.NoChange && _workbook != null && _excelApplication.Iteration != _oldIteration)
            _excelApplication.Iteration = _oldIteration;

          if (_calculation != ExcelCalculationStatus.NoChange && _workbook != null && _excelApplication.Calculation != _oldCalculation)
            _excelApplication.Calculation = _oldCalculation;

          // The same error handling as in Push: a COM failure is logged and gridlines are dropped
          // from later handling.
          if (_displayGrid != ExcelStatus.NoChange)
          {
            try
            {
              using (Window win = _excelApplication.ActiveWindow)
                win.DisplayGridlines = _oldDisplayGrid;
            }
            catch (System.Runtime.InteropServices.COMException exc)
            {
              Logger.Default.Error(exc.Message);
              _displayGrid = ExcelStatus.NoChange;
            }
          }

          if (_interactive != ExcelStatus.NoChange)
            SetInteractive(_oldInteractive);

          // ScreenUpdating and DisplayAlerts are restored after the selection, view and grid
          // steps, so those steps run under the pushed values.
          if (_screenUpdating != ExcelStatus.NoChange && _excelApplication.ScreenUpdating != _oldScreenUpdating)
             _excelApplication.ScreenUpdating =  _oldScreenUpdating;

          if (_displayAlerts != ExcelStatus.NoChange && _excelApplication.DisplayAlerts != _oldDisplayAlerts)
            _excelApplication.DisplayAlerts = _oldDisplayAlerts;

          if (!string.IsNullOrEmpty(_statusBar))
          {
            // When the captured status bar text is "FALSE", the custom status bar is switched off
            // rather than writing that text back.
            if (_oldStatusBar == "FALSE")
              _excelApplication.IsStatusBarCustom = false;
            else
              _excelApplication.StatusBarText = _oldStatusBar;
            _oldStatusBar = null;
          }

          if (!string.IsNullOrEmpty(_activePrinter))
          {
            _excelApplication.ActivePrinter = _oldActivePrinter;
            _activePrinter = null;
          }
        }
        catch (System.Exception exc)
        {
          // Any failure is logged and stops the remaining restore steps, but the finally block
          // still marks the state popped and resets Saved.
          Logger.Default.Error(exc);
        }
        finally
        {
          _popped = true;
          if (_workbook != null)
          {
            try
            {
              if (_maintainSavedState)
                _workbook.Saved = _oldSaved;
              else
                _workbook.Saved = restoreSaved;
            }
            catch (System.Exception exc)
            {
              Logger.Default.Error(exc);
            }
          }
        }
      }
      // Runs even when Pop had nothing to restore. After this, Push would find no application.
      if (_excelApplication != null)
      {
        _excelApplication.Dispose(); //don't wait for finalizer
        _excelApplication = null;
      }

    }

    /// <summary>
    /// True gives true, False gives false, and any other value (NoChange) gives oldStatus. For
    /// example, (NoChange, true) returns true.
    /// </summary>
    private bool GetExcelStatusAsBool(ExcelStatus newStatus, bool oldStatus)
    {
      bool trueFalse = false;
      trueFalse = newStatus == ExcelStatus.True ? true : newStatus == ExcelStatus.False ? false : oldStatus;
      return trueFalse;
    }

    /// <summary>
    /// Acts only when the value differs. The sheet selection is narrowed to the active sheet for
    /// the assignment and then put back by SelectedSheetsState.
    /// </summary>
    private void SetInteractive(bool newValue)
    {
      if ( _excelApplication.Interactive != newValue )
      {
        using ( Window win = _excelApplication.GetActiveWindow() )
        {
          using (SelectedSheetsState ssState = new SelectedSheetsState(win))
          {
            ssState.SelectAciveSingleSheet();
            _excelApplication.Interactive = newValue;
            ssState.Restore();
          }
        }
      }
    }

    /// <summary>
    /// Restores the SelectedSheets and active selection on worksheets
    /// </summary>
    private void RestoreSelection()
    {
      try
      {
        // Each captured object is disposed when its using block ends, so the selection can be
        // restored only once.
        using (Worksheets sheets = _workbook.Worksheets)
        {
          using (_oldSelectedSheets)
          {
            using (_oldActiveSheet)
            {
              using (_oldSelection)
              {
                int countSelSheets = _oldSelectedSheets.Count;
                // With one sheet selected, activating it is enough. With several, the sheet group
                // is reselected first, then the active sheet is activated, then the range is
                // selected. For example, 3 of 5 sheets takes the middle branch and 5 of 5 takes
                // the last.
                if (countSelSheets == 1)
                {
                  // if 1, activate active sheet,
                  // then apply selection
                  _oldActiveSheet.Activate();
                  _oldSelection.Select();

                }
                else if (countSelSheets < sheets.Count)
                {
                  // if > 1 but < sheets.count,
                  // select sheet range, reactivate sheet, 
                  // then apply selection
                  _oldSelectedSheets.Select();
                  _oldActiveSheet.Activate();
                  _oldSelection.Select();
                }
                else
                {
                  // if = sheets.count
                  //  reselect multiple sheets, reactivate sheet,
                  //  then apply selection
                  _oldSelectedSheets.Select();
                  _oldActiveSheet.Activate();
                  _oldSelection.Select();
                }
              }
            }
          }
        }
      }
      catch (System.Reflection.TargetInvocationException exc)
      {
        // Only TargetInvocationException is caught here. Other errors pass up to the catch block
        // in Pop.
        Logger.Default.Error(exc);
        // we can't restore the sheet selection -> let's log it and continue
      }
    }

    /// <summary>
    /// Cast straight to OfficeWrapperEnums.ExcelCalculation in Push. NoChange is -1 and is never
    /// cast.
    /// </summary>
    public enum ExcelCalculationStatus
    {
      NoChange = -1,
      Manual = -4135,
      Auto = -4105,
      SemiAuto = 2,
      // The names callers use for the same values
      Off = Manual,
      xlCalculationManual = Manual,
    }
    public enum ExcelCommentDisplayMode
    {
      /// <summary>
      /// NoChange is -2 because -1 already stands for IndicatorOnly.
      /// </summary>
      NoChange = -2,
      CommentAndIndicator = 1,
      IndicatorOnly = -1,
      NoIndicator = 0,
      // The names callers use for the same values
      xlNoIndicator = NoIndicator,
      xlNoCommentIndicator = NoIndicator
    }
    /// <summary>
    /// These values are only compared, never cast. GetExcelStatusAsBool turns them into bool.
    /// </summary>
    public enum ExcelStatus
    {
      NoChange = -1,
      True = 0,
      False = 1,
      // The names callers use for the same values
      xlTrue = True,
      On = True,
      Enable = True,
      xlScreenUpdatingOn = True,
      xlOff = False,
      Disabled = False,
    }
    public enum ExcelWindowView
    {
      NoChange = -1,
      Normal = 1,
      PageLayout = 3,
      PageBreakPreview = 2,
      /// <summary>
      /// Push and Pop never write the view when the window's old view is ChartsheetView.
      /// </summary>
      ChartsheetView = 1000,
      // The names callers use for the same values
      xlNormalView = Normal,
      xlPageBreakPreview = PageBreakPreview
    }
  }
}
