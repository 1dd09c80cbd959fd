using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using FENDALIO.ExcelWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using MITEZA.ExcelUndoCustom.UndoObjects;
using Application = FENDALIO.ExcelWrappers.Application;
using Range = FENDALIO.ExcelWrappers.Range;

namespace MITEZA.ExcelUndoCustom
{
    /// <summary>
    /// The Undo Event Manager class which handles all events necessary for Undo/Redo functionality
    /// </summary>
    [ComVisible(true)]
    public class UndoEventManager : IDisposable
    {
        #region construction and destruction
        /// <summary>
        /// Singleton to be instantiated on construction of consuming class
        /// </summary>
        private static Lazy<UndoEventManager> _instance = new Lazy<UndoEventManager>(() => new UndoEventManager());
        public static UndoEventManager Instance => _instance.Value;

        /// <summary>
        /// Default Constructor
        /// </summary>
        private UndoEventManager()
        {
        }

        /// <summary>
        /// Disposing
        /// </summary>
        public void Dispose()
        {
            // Each managed sheet's change handler is detached and disposed before the dictionary
            // is cleared, so no sheet keeps calling OnWorksheetChange after disposal.
            if (allWorksheets.Count > 0)
            {
                foreach (var worksheet in allWorksheets.Values)
                {
                    using (worksheet)
                    {
                        worksheet.DisableEvents();
                        worksheet.WorksheetChangeEvent -= OnWorksheetChange;
                        worksheet.Dispose();
                    }
                }
                allWorksheets.Clear();
            }

            // Assumes Initialize has run; if it has not, _application is null and this line
            // throws.
            _application.UndoRangeSelectionChangeEvent -= OnRangeSelectionChanged;
            _application.SheetDeactivateEvent          -= OnWorksheetDeactivated;
        }

        #endregion
        
        /// <summary>
        /// Gets/Sets a value determining if Color Events should be processed or not
        /// </summary>
        public bool EnableColorEventProcessing { get => _enableColorEventProcessing; set => _enableColorEventProcessing = value; }

        /// <summary>
        /// Gets/Sets a value determining if Worksheet Change Events should processed or not.
        /// </summary>
        public bool EnableWorksheetChangeEventProcessing { get => _enableWorksheetChangeEventProcessing; set => _enableWorksheetChangeEventProcessing = value; }

        #region private properties
        #region previous states
        /// <summary>
        /// These snapshots are static and filled on every selection change, so they always describe
        /// the range selected just before the current event.
        /// </summary>
        private static object _previousRangeValue2;            // the previous formula or value of the selected range
        private static Color _previousFontColor;               // the previous font color of the selected range
        private static ColorEntity _previousFillColor;         // the previous interior color of the selected range
        private static Address _prevAddress;                   // the previous address of the range. Helps determine when another range has been selected
        private static string _previousWorksheetGUID;          // the internal guid for the worksheet. Used to determine when selection has been from a different worksheet
        private static ExcelCutCopyMode _prevCutCopyMode;      // the previous cutCopyMode of the worksheet
        #endregion

        private Dictionary<string, Worksheet> allWorksheets = new Dictionary<string, Worksheet>();     // all the worksheets that are "managed" by this class instance
        private Application _application;                       // store the current Excel instance
        private bool _enableColorEventProcessing;               // flag on determining if Color Event occured
        private bool _enableWorksheetChangeEventProcessing;     // flag to determining if Worksheet Change Event occured
        /// <summary>
        /// Set when a step is registered during a selection change, and consumed and cleared on the
        /// next selection change, which logs the elapsed time under that name.
        /// </summary>
        private string _undoStepRegisteredOnRangeSelectionChangedFriendlyName = string.Empty; //Workaround for double undo registeration when RangeSelectionChanged fires after worksheet change
        private string _undoStepRegisteredOnWorksheetChangedFriendlyName = string.Empty;//Workaround for undo registeration when WorksheetChanged fires after RangeSelectionChanged(With color change in entire row-worksheet or in Inserted values)
        #endregion

        #region event handlers
        /// <summary>
        /// Intializes the undo event manager
        /// </summary>
        /// <param name="app"></param>
        public void Initialize(Application app)
        {
            _application = app;
            // Sheets are not subscribed here; each one is hooked lazily the first time a selection
            // is made on it.
            _application.UndoRangeSelectionChangeEvent += OnRangeSelectionChanged;
            _application.SheetDeactivateEvent += OnWorksheetDeactivated;
            EnableColorEventProcessing = true;
            EnableWorksheetChangeEventProcessing = true;
        }

        /// <summary>
        /// Range Selection Change Event Handler
        /// </summary>
        /// <param name="ws">The Worksheet</param>
        /// <param name="range">The Selected Range</param>
        private void OnRangeSelectionChanged(Worksheet ws, Range range)
        {
            MITEZA.Settings.PerformanceLogger.PerformanceLogger logger = new MITEZA.Settings.PerformanceLogger.PerformanceLogger();
            logger.Start();

            // The first selection on an unseen sheet subscribes its change event and keys it by
            // its guid, so every sheet is hooked exactly once.
            if(!allWorksheets.ContainsKey(ws.MITEZAWorksheetGuid))
            {
                ws.EnableEvents();
                ws.WorksheetChangeEvent += OnWorksheetChange;
                allWorksheets.Add(ws.MITEZAWorksheetGuid, ws);

                ws.Activate();
            }
            
            // Captured before any paste completes, so OnWorksheetChange can compare it with the
            // current mode (for example, SelectionCut becoming NoMode means a cut was pasted).
            _prevCutCopyMode = _application.CutCopyMode;

            try
            {
                // Runs before the snapshots below are overwritten, because it compares the old
                // snapshot of the previous range with that range's current colours.
                CheckFillFontColor(range);
                
                // formulas are preferred - check the worksheet object to determine if formula exists
                _previousRangeValue2 = range.Formula != null ? range.Formula : range.Value2;

                _prevAddress = range.Address;
                _previousWorksheetGUID = range.Worksheet.MITEZAWorksheetGuid;

                using (var font = range.Font)
                using (var fill = range.Interior)
                {
                    _previousFontColor = font.Color;

                    // The fill snapshot is normalised to NoFill, Indexed with a colour, or Indexed
                    // with Color.Empty, so later comparisons can look at ItemType and Color
                    // separately.
                    if (fill.ColorEntity?.ItemType == ColorEntityType.NoFill)
                    {
                        _previousFillColor = new ColorEntity(Color.Empty, ColorEntityType.NoFill);
                    }
                    else if (fill.ColorIndex.HasValue)
                    {
                        _previousFillColor = new ColorEntity(fill.Color, ColorEntityType.Indexed);
                    }
                    else
                    {
                        _previousFillColor = new ColorEntity(Color.Empty, ColorEntityType.Indexed);
                    }
                }
                
                //Workaround for double undo registeration issue
                if(!string.IsNullOrEmpty(_undoStepRegisteredOnRangeSelectionChangedFriendlyName))
                {
                    logger.LogAndResetStopwatch("RegisterUndo:" + _undoStepRegisteredOnRangeSelectionChangedFriendlyName);
                    _undoStepRegisteredOnRangeSelectionChangedFriendlyName = string.Empty;
                }
                else
                {
                    logger.Stop();
                }
            }
            catch (Exception ex)
            {
                FENDALIO.Logging.Logger.Default.Error("Can't process OnRangeSelectionChanged undo: " + ex);
            }
        }

        /// <summary>
        /// Checks a change to font/fill color before an event added to the stack
        /// </summary>
        /// <param name="newRange">The new range that is trying to get added</param>
        private void CheckFillFontColor(Range newRange)
        {
            if (EnableColorEventProcessing)
            {
                // Only compares when the selection really moved and stayed on the same sheet; the
                // first selection, when _prevAddress is null, is skipped.
                if (_prevAddress != null && _prevAddress != newRange.Address
                    && _previousWorksheetGUID.Equals(newRange.Worksheet.MITEZAWorksheetGuid))
                {
                    using (var newRangeText = _application.GetRange(_prevAddress.RangePart))
                    using (var font = newRangeText.Font)
                    using (var fill = newRangeText.Interior)
                    {
                        // An empty font colour is still compared when its Name is "0".
                        if (!_previousFontColor.IsEmpty || (_previousFontColor.Name == "0")) //For Automation
                        {
                            if (_previousFontColor != font.Color)
                            {
                                ColorUndoObject obj = new ColorUndoObject(_previousFontColor, font.Color, newRangeText, "Font");
                                UndoStackManager.Instance.AddUndoStep(obj);
                                _undoStepRegisteredOnRangeSelectionChangedFriendlyName = obj.FriendlyUndoName;
                            }
                        }
                        
                        // A change of fill type, such as NoFill becoming a colour, is recorded on
                        // its own and returns, so it is not also recorded again as a colour
                        // difference.
                        if (fill.ColorEntity?.ItemType != null)
                        {
                            // use enum to compare, assigning them to a new entity allows enums to be compared.
                            if (_previousFillColor.ItemType != (fill.ColorEntity?.ItemType))
                            {
                                ColorUndoObject obj = new ColorUndoObject(_previousFillColor, fill.ColorEntity, newRangeText, "Fill");
                                UndoStackManager.Instance.AddUndoStep(obj);
                                _undoStepRegisteredOnRangeSelectionChangedFriendlyName = obj.FriendlyUndoName;
                                return;
                            }
                        }

                        // if we didn't just add a change due to "None" being different, add a change for the color offset.
                        if (_previousFillColor.ItemType != ColorEntityType.NoFill 
                            && fill.ColorEntity?.ItemType != ColorEntityType.NoFill)
                        {
                            if (_previousFillColor.Color != fill.ColorEntity?.Color)
                            {
                                // A fill reported as Black is not recorded as a colour step.
                                if (fill.ColorEntity?.Color.Name != "Black"
                                    && fill.ColorEntity?.Color != null)
                                {
                                    ColorUndoObject obj  = new ColorUndoObject(_previousFillColor, fill.ColorEntity, newRangeText, "Fill");
                                    UndoStackManager.Instance.AddUndoStep(obj);
                                    _undoStepRegisteredOnRangeSelectionChangedFriendlyName = obj.FriendlyUndoName;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // When processing has been turned off, one selection change is skipped and
                // processing turns back on, so each disable suppresses exactly one event.
                EnableColorEventProcessing = true;
            }
        }

        /// <summary>
        /// Worksheet Change Event Handler:  Monitors the Cut/Paste and Value change events
        /// </summary>
        /// <param name="range"></param>
        private void OnWorksheetChange(Range range)
        {
            // Same skip-once rule as for colours: a disabled flag swallows exactly one change
            // event and then resets.
            if (EnableWorksheetChangeEventProcessing)
            {
                MITEZA.Settings.PerformanceLogger.PerformanceLogger logger = new MITEZA.Settings.PerformanceLogger.PerformanceLogger();
                logger.Start(); 

                try
                {
                    // Events and screen updating are turned off because the handlers below write
                    // to cells and call Undo, which would otherwise raise this event again. The
                    // finally block always turns them back on.
                    _application.EnableEvents = false;
                    _application.ScreenUpdating = false;

                    string rangeSelectAddress = null;

                    // this is the singular case in which a Cut/Paste was done
                    if (_prevCutCopyMode == ExcelCutCopyMode.SelectionCut && _application.CutCopyMode == ExcelCutCopyMode.NoMode)
                    {
                        rangeSelectAddress = ProcessCutPaste(range);
                    }
                    else
                    {
                        ProcessValueChange(range);
                    }

                    if (rangeSelectAddress != null)
                    {
                        using (var rangeToSelect = _application.GetRange(rangeSelectAddress))
                        {
                            rangeToSelect.Activate();
                        }
                    }
                }
                catch (Exception ex) { FENDALIO.Logging.Logger.Default.Error("Can't Process OnWorkbookChange Undo: " + ex); }
                finally
                {
                    _application.EnableEvents = true;
                    _application.ScreenUpdating = true;
                }

                //Workaround for undo registeration, Depedency on restored selection
                if (!string.IsNullOrEmpty(_undoStepRegisteredOnWorksheetChangedFriendlyName))
                {
                    logger.LogAndResetStopwatch("RegisterUndo:" + _undoStepRegisteredOnWorksheetChangedFriendlyName);
                    _undoStepRegisteredOnWorksheetChangedFriendlyName = string.Empty;
                }
                else
                {
                    logger.Stop();
                }
            }
            else
            {
                EnableWorksheetChangeEventProcessing = true;
            }
        }

        private void OnWorksheetDeactivated(object worksheet)
        {
            // The argument may be a raw interop sheet or a wrapper, so it is wrapped when needed;
            // either way the wrapper is disposed here.
            if (worksheet != null)
            {
                var ws = worksheet is Microsoft.Office.Interop.Excel.Worksheet
                             ? Worksheet.CreateWrapper((Microsoft.Office.Interop.Excel.Worksheet)worksheet)
                             : (Worksheet)worksheet;

                // History is cleared by sheet name for a hidden or very hidden sheet, so no undo
                // step can target a sheet the user can no longer see.
                if (ws.Visible == ExcelSheetVisibility.VeryHidden || ws.Visible == ExcelSheetVisibility.Hidden)
                {
                    FENDALIO.Logging.Logger.Default.Info("The worksheet named with " + ws.Name + " is " + ws.Visible);
                    UndoStackManager.Instance.ClearUndoAndRedoStacks(ws.Name);
                }
                ws.Dispose();
            }
        }

        #endregion

        #region Cut/Copy Processing

        /// <summary>
        /// This method will encapsulate the logic around processing a single cut/paste.  
        /// 
        /// A cut/paste is treated as a delete, paste, and formatting of the range.
        /// 
        /// 1.  Perform the delete operation on the previously cut range and add it to the undo stack.
        /// 2.  Add the paste change to the undo stack.
        /// 3.  Check to see if formatting has changed and change it if necessary.
        /// </summary>
        /// <param name="cutRange">the cut range, this is always a single copy operation</param>
        /// <returns>the address of the active range so the range can be selected after cut/paste</returns>
        private string ProcessCutPaste(Range cutRange)
        {
            string rangeToSelectAddress = null;

            // The active range is the paste destination; cutRange is the source, which Excel has
            // emptied.
            using (var cutPasteRange = _application.GetActiveRange())
            {
                // A step is recorded only when the source is now empty and is not the range that
                // was selected before, which means cut cells were moved.
                if (cutRange.AreValuesEmpty() && cutRange.Address != _prevAddress)
                {
                    MultiStepUndoObject msUndo = new MultiStepUndoObject("Cut/Paste");

                    // COPY AND PASTE A SINGLE RANGE - not a multi-paste
                    if (cutRange.Count == 1)
                    {
                        // Add Range undo before second paste
                        RangeUndoObject undo1 = new RangeUndoObject(
                            cutPasteRange.Formula != null ? cutPasteRange.Formula : cutPasteRange.Value2,
                            null,
                            cutRange,
                            "Cut/Paste");
                        msUndo.Add(undo1);

                        RangeUndoObject undo2 = new RangeUndoObject(
                            _previousRangeValue2,
                            cutPasteRange.Formula != null ? cutPasteRange.Formula : cutPasteRange.Value2,
                            cutPasteRange,
                            "Cut/Paste");
                        msUndo.Add(undo2);

                        using (var cellText = cutPasteRange.Font)
                        using (var cellFill = cutPasteRange.Interior)
                        using (var rangeText = cutRange.Font)
                        using (var rangeFill = cutRange.Interior)
                        {
                            // If the colors are different, update the color undo stack item
                            if (rangeText.Color != cellText.Color)
                            {
                                _enableColorEventProcessing = false;
                                msUndo.Add(new ColorUndoObject(cellText.Color, rangeText.Color, cutRange, "Font"));
                            }

                            // The fill is compared with the destination's fill.
                            if (rangeFill.Color != cellFill.Color)
                            {
                                if (rangeFill.ColorEntity.ItemType != ColorEntityType.NoFill
                                    || cellFill.ColorEntity.ItemType != ColorEntityType.NoFill)
                                {
                                    _enableColorEventProcessing = false;
                                    msUndo.Add(new ColorUndoObject(cellFill.ColorEntity, rangeFill.ColorEntity, cutRange, "Fill"));
                                }
                            }

                            // If the colors were different prior to the paste, update the color undo stack item
                            if (cellText.Color != _previousFontColor)
                            {
                                _enableColorEventProcessing = false;
                                msUndo.Add(new ColorUndoObject(_previousFontColor, cellText.Color, cutPasteRange, "Font"));
                            }

                            if (cellFill.Color != _previousFillColor.Color)
                            {
                                if (cellFill.ColorEntity.ItemType != ColorEntityType.NoFill
                                    || _previousFillColor.ItemType != ColorEntityType.NoFill)
                                {
                                    _enableColorEventProcessing = false;
                                    msUndo.Add(new ColorUndoObject(_previousFillColor, cellFill.ColorEntity, cutPasteRange, "Fill"));
                                }
                            }
                        }
                    }
                    else
                    {
                        // THIS IS A MULTI-PASTE
                        object[,] cellFormula = (cutPasteRange.Formula != null ? cutPasteRange.Formula : cutPasteRange.Value2) as object[,];
                        RangeUndoObject undo1 = new RangeUndoObject(cellFormula, null, cutRange, "Cut/Paste");
                        msUndo.Add(undo1);

                        string cutTarget = cutRange.Address.RangePart;
                        object[,] cutTargetFormulas = (cutRange.Formula != null ? cutRange.Formula : cutRange.Value2) as object[,]; // the previous value of the cut range.
                        string pasteTargetAddress = cutPasteRange.Address.RangePart; // the paste range

                        ColorEntity newCellFillColor, newCellFontColor, oldCutColorFont, oldCutColorFill;
                        using (var rangeFont = cutPasteRange.Font)
                        using (var rangeFill = cutPasteRange.Interior)
                        {
                            using (var cutFont = cutRange.Font)
                            using (var cutFill = cutRange.Interior)
                            {
                                // set the original cut font
                                if (cutFont.Color != rangeFont.Color)
                                {
                                    _enableColorEventProcessing = false;
                                    msUndo.Add(new ColorUndoObject(rangeFont.Color, cutFont.Color, cutRange, "Font"));
                                }

                                if (cutFill.Color != rangeFill.Color)
                                {
                                    if (cutFill.ColorEntity?.ItemType != ColorEntityType.NoFill
                                        || rangeFill.ColorEntity?.ItemType != ColorEntityType.NoFill)
                                    {
                                        if (rangeFill.Color == Color.Black)
                                        {
                                            // A black destination fill is recorded as NoFill for
                                            // the undo state.
                                            msUndo.Add(new ColorUndoObject(new ColorEntity(Color.Empty, ColorEntityType.NoFill), cutFill.ColorEntity, cutRange, "Fill"));
                                        }
                                        else
                                        {
                                            msUndo.Add(new ColorUndoObject(rangeFill.ColorEntity, cutFill.ColorEntity, cutRange, "Fill"));
                                        }

                                        // Colour steps are already recorded here, so the next
                                        // selection change is skipped to avoid logging the same
                                        // recolour a second time.
                                        _enableColorEventProcessing = false;
                                    }

                                }
                                oldCutColorFont = cutFont.ColorEntity;
                                // A missing or NONE colour index counts as NoFill, so restoring
                                // does not paint an explicit colour over a cell that had none.
                                if ((cutFill?.ColorIndex ?? ExcelColorIndex.NONE) == ExcelColorIndex.NONE)
                                {
                                    oldCutColorFill = new ColorEntity(Color.Empty, ColorEntityType.NoFill);
                                }
                                else
                                {
                                    oldCutColorFill = cutFill.ColorEntity;
                                }
                            }

                            if (rangeFont.Color != _previousFontColor)
                            {
                                _enableColorEventProcessing = false;
                                msUndo.Add(new ColorUndoObject(_previousFontColor, rangeFont.Color, cutPasteRange, "Font"));
                            }

                            if (rangeFill.Color != _previousFillColor.Color)
                            {
                                if (rangeFill.ColorEntity?.ItemType != ColorEntityType.NoFill
                                    || _previousFillColor.ItemType != ColorEntityType.NoFill)
                                {
                                    _enableColorEventProcessing = false;
                                    msUndo.Add(new ColorUndoObject(_previousFillColor, rangeFill.ColorEntity, cutPasteRange, "Fill"));
                                }
                            }

                            newCellFontColor = rangeFont.ColorEntity;
                            if ((rangeFill?.ColorIndex ?? ExcelColorIndex.NONE) == ExcelColorIndex.NONE)
                            {
                                newCellFillColor = new ColorEntity(Color.Empty, ColorEntityType.NoFill);
                            }
                            else
                            {
                                newCellFillColor = rangeFill.ColorEntity;
                            }
                        }

                        // now perform Undo, which undoes (in order) the paste then the cut
                        _application.Undo();

                        using (var rangeAfterUndo = _application.GetRange(pasteTargetAddress))
                        {
                            object[,] cutAfterUndo = (rangeAfterUndo.Formula != null ? rangeAfterUndo.Formula : rangeAfterUndo.Value2) as object[,];

                            using (var originalCutRange = _application.GetRange(cutTarget))
                            using (var originalPasteRange = _application.GetRange(pasteTargetAddress))
                            {
                                // perform a redo
                                originalCutRange.Value2 = cutTargetFormulas;
                                originalPasteRange.Value2 = cellFormula;

                                if (originalCutRange.Font.Color != oldCutColorFont.Color)
                                {
                                    originalCutRange.Font.ColorEntity = oldCutColorFont;
                                }

                                if (originalCutRange.Interior.Color != oldCutColorFill.Color)
                                {
                                    originalCutRange.Interior.ColorEntity = oldCutColorFill;
                                }

                                if (originalPasteRange.Font.Color != newCellFontColor.Color)
                                {
                                    originalPasteRange.Font.ColorEntity = newCellFontColor;
                                }

                                if (originalPasteRange.Interior.Color != newCellFillColor.Color)
                                {
                                    originalPasteRange.Interior.ColorEntity = newCellFillColor;
                                }

                                // Clearing the cut mode ends the marching-ants cut so that a later
                                // event is not read as another cut/paste.
                                _application.CutCopyMode = ExcelCutCopyMode.NoMode;
                            }

                            // Add Range undo before second paste
                            RangeUndoObject undo2 = new RangeUndoObject(
                                cutAfterUndo,
                                cellFormula,
                                cutPasteRange,
                                "Cut/Paste");
                            msUndo.Add(undo2);
                        }

                        // get the address of the active range for selection after cut/paste - must set the outer range.
                        rangeToSelectAddress = pasteTargetAddress;
                    }
                        
                    UndoStackManager.Instance.AddUndoStep(msUndo);

                    _undoStepRegisteredOnWorksheetChangedFriendlyName = msUndo.FriendlyUndoName;
                    // disable the worksheet change event
                    EnableWorksheetChangeEventProcessing = false;
                }
            }

            return rangeToSelectAddress;
        }
        #endregion

        #region Value Change Processing

        /// <summary>
        /// Method to handle processing of a value change.
        /// 
        /// 1.  Value change occurs
        ///     1a.  the application is told to undo
        /// 2.  Value change continues
        ///     2a.  Undo step is added to stack, which puts back original data.
        /// 3.  Value change undo step continues
        ///     3a.  The new data is written back to the range
        /// </summary>
        /// <param name="range"></param>
        private void ProcessValueChange(Range range)
        {
            // _prevAddress has to be set by an earlier selection change; if it is null this line
            // throws.
            using (var rng = _application.GetRange(_prevAddress.RangePart))
            {
                bool isAutofillOperation = false;
                bool isCopyOperation = false;
                bool isTypingOperation = false;
                string source = null;

                string rangeAddress = rng.Address.RangePart;
                
                //check for an autofil event - easily identified by the CutCopyMode
                if (_prevCutCopyMode == ExcelCutCopyMode.SelectionCopy && _application.CutCopyMode == ExcelCutCopyMode.SelectionCopy)
                {
                    source = "Copy/Paste";
                    isCopyOperation = true;
                }
                else if (range.Count == 1 && rng.Count > 1 && IsActiveCell(range))
                {
                    // A value typed into the active cell while several cells are selected is no
                    // auto-fill. The previous value is taken back through Undo, as for a copy,
                    // because the snapshot holds the values of the whole selection.
                    isTypingOperation = true;
                }
                else if (range.Count >= 1 && _application.Intersect(rng, range) != null 
                    && rng.Count != range.Count && !range.IsEntireRow && !range.IsEntireColumn)
                {
                    // this is an Autofill scenario event cell change - which isn't usually captured through an event.
                    // Autofill event determined by: 
                    //  Range is at least one cell AND
                    //  Previous selection Intersects with new selection
                    //  Previous selection address != new selection address AND - This should always be true, but just in case.
                    //  selection doesn't happen to be an enitre row or column - That shouldn't be an Autofill

                    isAutofillOperation = true;
                    source = "Auto Fill";

                    // If the sizes differ by one cell, the first part of the "A1:B2" style address
                    // is taken as the filled part. For example, with "A1:A3" it is "A1".
                    if (rng.Count - range.Count == 1)
                    {
                        rangeAddress = rangeAddress.Split(':').First();
                    }
                    else
                    {
                        // Otherwise the cells of the old selection that are not in the changed
                        // range are unioned into one range. For example, with A1:A5 and A1:A2 that
                        // gives A3:A5.
                        Range newRange = null;
                        // Need Address of the New Range Only
                        foreach (Cell cell in rng.Cells)
                        {
                            if (_application.Intersect(cell, range) == null)
                            {
                                newRange = newRange != null
                                               ? _application.Union(newRange, cell)
                                               : cell;
                            }
                        }
                        rangeAddress = newRange.Address.RangePart;
                    }
                }

                if (range.Count == 1 && !isAutofillOperation && !isTypingOperation) // Single Value Change
                {
                    // A single-cell change outside the previous selection is ignored.
                    if (range.Address.RangePart != _prevAddress.RangePart) return;
                    List<BaseUndoObject> undoObjects = new List<BaseUndoObject>();

                    using (var newRangeText = range.Font)
                    using (var newRangeFill = range.Interior)
                    {
                        if (newRangeText.Color != _previousFontColor)
                        {
                            _enableColorEventProcessing = false;
                            undoObjects.Add(new ColorUndoObject(_previousFontColor, newRangeText.Color, range, "Font"));
                        }

                        if (newRangeFill.Color != _previousFillColor.Color)
                        {
                            if (newRangeFill.ColorEntity.ItemType != ColorEntityType.NoFill
                                || _previousFillColor.ItemType != ColorEntityType.NoFill)
                            {
                                _enableColorEventProcessing = false;
                                undoObjects.Add(new ColorUndoObject(_previousFillColor, newRangeFill.ColorEntity, range, "Fill"));
                            }
                        }
                    }

                    RangeUndoObject rangeUndoObject = new RangeUndoObject(_previousRangeValue2, range.Formula != null ? range.Formula : range.Value2, range, source);

                    if (undoObjects.Count > 0)
                    {
                        // When colours changed as well, the value and colour steps are wrapped in
                        // one step, so a single undo reverts both.
                        var multiStepUndo = new MultiStepUndoObject(rangeUndoObject.FriendlyUndoName);
                        multiStepUndo.Add(rangeUndoObject);

                        undoObjects.ForEach(o => multiStepUndo.Add(o));
                        UndoStackManager.Instance.AddUndoStep(multiStepUndo);
                    }
                    else 
                    { 
                        UndoStackManager.Instance.AddUndoStep(rangeUndoObject); 
                    }

                    _undoStepRegisteredOnWorksheetChangedFriendlyName = rangeUndoObject.FriendlyUndoName;
                }
                else if (isAutofillOperation || isCopyOperation || isTypingOperation)
                {
                    // pre-capture cell values - these values will get lost after the Excel.Undo method call, so need to save them now.
                    dynamic newValuesRange = range.Formula != null ? range.Formula : range.Value2;

                    using (var newRangeText = range.Font)
                    using (var newRangeFill = range.Interior)
                    {
                        var textColor = newRangeText.ColorEntity;
                        var fillColor = newRangeFill.ColorEntity;

                        // Call Undo to Capture the Pre-Change State
                        _application.Undo();

                        // The same Font and Interior objects are read again after Undo, which
                        // gives the colours as they were before the change.
                        var undoTextColor = newRangeText.ColorEntity;
                        var undoFillColor = newRangeFill.ColorEntity;

                        using (var undoRange = _application.GetRange(range.Address.RangePart.ToString()))
                        {
                            dynamic rangeValues = undoRange.Formula != null ? undoRange.Formula : undoRange.Value2;

                            // forward again to the change state
                            range.Value2 = newValuesRange;

                            // create the Undo Object - which captures the post-change state
                            RangeUndoObject undo = new RangeUndoObject(rangeValues, newValuesRange, range, source, rangeAddress, shouldLogPerformanceLocally: false);
                            List<BaseUndoObject> undoObjects = new List<BaseUndoObject>();
                            
                            if (textColor?.Color != undoTextColor?.Color)
                            {
                                range.Font.ColorEntity = textColor;
                                _enableColorEventProcessing = false;
                                undoObjects.Add(new ColorUndoObject(undoTextColor.Color, textColor.Color, range, "Font"));
                            }

                            if (fillColor?.Color != undoFillColor?.Color)
                            {
                                range.Interior.ColorEntity = fillColor;
                                _enableColorEventProcessing = false;
                                undoObjects.Add(new ColorUndoObject(undoFillColor, fillColor, range, "Fill"));
                            }

                            if (undoObjects.Count > 0)
                            {
                                var multiStepUndo = new MultiStepUndoObject(undo.FriendlyUndoName);
                                multiStepUndo.Add(undo);

                                undoObjects.ForEach(o => multiStepUndo.Add(o));
                                UndoStackManager.Instance.AddUndoStep(multiStepUndo);
                            }
                            else
                            {
                                UndoStackManager.Instance.AddUndoStep(undo);
                            }

                            _undoStepRegisteredOnWorksheetChangedFriendlyName = undo.FriendlyUndoName;
                            if (isAutofillOperation)
                            {
                                // After an auto-fill the whole previous selection is selected
                                // again.
                                rng.Select();
                            }
                        }
                    }
                }
            }
        }

        private bool IsActiveCell(Range range)
        {
            using (var activeCell = _application.GetActiveCell())
            {
                return _application.Intersect(activeCell, range) != null;
            }
        }

        #endregion
    }
}
