/*
 * Extension methods that classify the active PowerPoint selection through the wrapper types:
 * whether a paste should go into existing content, whether a table is wholly or partly selected,
 * and whether the selection sits in a text box, a placeholder, a table, SmartArt or WordArt. Most
 * checks look only at the shape at index Count - 1 of the selection's shape range and open every
 * wrapper they read in a using block. IsPasteInto combines the others: a text selection counts
 * only when that shape holds a table, and any other selection counts only when some but not all
 * table cells are selected.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.PowerPointWrappers.Utils
{
    public static class SelectionExtender
    {
        /// <summary>
        /// This method replicates behavior in selection wrapper to assist with paste into use case/scenario. 
        /// When we copy text from outside powerpoint and want to paste it we want to paste into rather insert new slides everytime we try paste 
        /// Because in office event we dont have a way to distingush between a paste and a paste into we have to make heuristics of our own. 
        /// </summary>
        /// <param name="application"></param>
        /// <returns></returns>
        public static bool IsPasteInto(this ApplicationWrapper application)
        {
            // A null application yields false instead of throwing.
            if (application == null)
            {
                return false;
            }
            // The window and its selection are disposed when the block exits, including through
            // the early returns below.
            using (DocumentWindowWrapper docwindow = application.ActiveWindow)
            using (SelectionWrapper selection = docwindow.Selection)

            {
                if (selection.Type == EnumsWrapper.PPTSelectionType.ppSelectionText)
                {
                    // Text selected inside a table belongs to the table shape, so a table on that
                    // shape returns true before the SmartArt and view checks run.
                    if (selection.HasShapeRange())
                    {
                        using (ShapeRangeWrapper shapeRange = selection.ShapeRange)
                        using (ShapeWrapper shape = shapeRange[shapeRange.Count - 1])
                        {
                            if (shape.HasTable)
                            {
                                return true;
                            }
                        }
                    }
                    // SmartArt reported as a text selection returns false here.
                    if (selection.IsSmartArtShapeButMicrosoftLied)
                    {
                        return false;
                    }
                    // A second ActiveWindow wrapper is opened for the pane check; text in the
                    // outline view returns false, and every other view falls through to the final
                    // false.
                    using (DocumentWindowWrapper window = application.ActiveWindow)
                    using (PaneWrapper pane = window.ActivePane)
                    { 
                        if (pane.ViewType == EnumsWrapper.PPTViewType.ppViewOutline)
                        {
                            return false;
                        }
                    }
                }
                else 
                
                {
                    // IsPartialTableSelected returns false itself unless the selection type is
                    // ppSelectionShapes, so only a shapes selection can reach true here.
                    if (IsPartialTableSelected(selection))
                    {
                        return true;   
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// True when the shape at Count - 1 holds a table, false when there is no shape range; it
        /// ignores the selection type and which cells are selected.
        /// </summary>
        public static bool IsTableSelected(this SelectionWrapper selection)
        {

            if (!selection.HasShapeRange())
            {
                return false;
            }

            using (ShapeRangeWrapper shapeRange = selection.ShapeRange)
            using (ShapeWrapper shape = shapeRange[shapeRange.Count - 1])
            {
                return shape.HasTable;
            }
        }
        /// <summary>
        /// Updated method to identify partial table selection base of new cell properties and handling
        /// The logic in this one follows the following conditions.
        /// 1) We walk every row and column to count the total number of cells for the table
        /// 2) We use Selected flag from powerpoint to identify selected cells that should be at least 1 and fewer than the total
        /// As long as above basic conditions are met we assume a valid partial selection.
        /// </summary>
        /// <param name="selection"></param>
        /// <returns></returns>
        public static bool IsPartialTableSelected(this SelectionWrapper selection)
        {
            // Both counters start at zero, so every path that skips the table walk ends in false
            // at the return.
            int numSelectedCells=0;
            int numTotalCells = 0;

            //If complete the shape is selected rather than the selection 
            if((selection.Type == EnumsWrapper.PPTSelectionType.ppSelectionShapes) && selection.HasShapeRange())
                {
                // Only a shapes-type selection with a shape range whose shape at Count - 1 holds a
                // table is examined.
                using (ShapeRangeWrapper shapeRange = selection.ShapeRange)
                   {
                    int shapeRangeCounter = shapeRange.Count - 1;
                    using (ShapeWrapper shape = shapeRange[shapeRangeCounter])
                    {
                        if (shape.HasTable)
                        {
                            using (TableWrapper table = shape.Table)
                            using (RowsWrapper rows = table.Rows)
                            using (ColumnsWrapper columns = table.Columns)
                            {                              
                                // Rows and columns are walked from 1 to match the 1-based
                                // table.Cell(row, column) indices, and each cell position adds one
                                // to numTotalCells.
                                for (int rowItr = 1; rowItr <= rows.Count; rowItr++)
                                {
                                    for (int columnItr = 1; columnItr <= columns.Count; columnItr++)
                                    {
                                        numTotalCells++;
                                        // Each cell wrapper is disposed right after its Selected
                                        // flag is read, so no more than one cell wrapper is open
                                        // at a time.
                                        using (CellWrapper cell = table.Cell(rowItr, columnItr))
                                        {
                                            if (cell.Selected)
                                            {
                                                numSelectedCells++;
                                            }
                                        }                                        
                                    }
                                }
                               
                            }
                        }
                    }
                }
            }
            // Example: a 2x3 table with 2 selected cells gives 6 total and 2 selected, and 0 < 2 <
            // 6 returns true; with all 6 or none selected it returns false.
            return (numSelectedCells > 0) && (numSelectedCells < numTotalCells);
        }

        /// <summary>
        /// Judges from the shape at Count - 1 whether the selection can take text; without a shape
        /// range it returns false.
        /// </summary>
        [Obsolete("This method is not used anywhere")]
        [ExcludeFromCodeCoverage]
        public static bool SupportsText(this SelectionWrapper selection)
        {
            bool returnValue = false;
            if (selection.HasShapeRange())
            {
                if (selection.Type != EnumsWrapper.PPTSelectionType.ppSelectionText)
                {
                    using (ShapeRangeWrapper shapeRange = selection.ShapeRange)
                    using (ShapeWrapper shape = shapeRange[shapeRange.Count -1])
                    using (PlaceholderFormatWrapper placeholderFormat = (shape.IsEmptyPlaceholder()) ? shape.PlaceholderFormat : null)
                    {
                         // True for a text frame on anything other than a non-primitive freeform,
                         // a picture or linked picture, an empty bitmap or object placeholder, any
                         // placeholder, or a shape holding a table, chart or embedded OLE object.
                         returnValue = (shape.HasTextFrame == true &&
                            (shape.Type != FENDALIO.OfficeWrappers.OfficeWrapperEnums.ShapeType.msoFreeform ||
                            shape.AutoShapeType != FENDALIO.OfficeWrappers.OfficeWrapperEnums.AutoShapeType.msoShapeNotPrimitive)) ||
                            (shape.Type == FENDALIO.OfficeWrappers.OfficeWrapperEnums.ShapeType.msoPicture ||
                            shape.Type == FENDALIO.OfficeWrappers.OfficeWrapperEnums.ShapeType.msoLinkedPicture) ||
                            (shape.IsEmptyPlaceholder() &&
                            (placeholderFormat.Type == EnumsWrapper.PPTPlaceholderType.ppPlaceholderBitmap ||
                            placeholderFormat.Type == EnumsWrapper.PPTPlaceholderType.ppPlaceholderObject)) ||
                            IsTextPlaceholder(selection) ||
                            shape.HasTable ||
                            shape.HasChart ||
                            shape.Type == FENDALIO.OfficeWrappers.OfficeWrapperEnums.ShapeType.msoEmbeddedOLEObject;
                    }
                }
                else
                {
                    // Text selections are decided by IsInsideTextBox instead.
                    returnValue = IsInsideTextBox(selection);
                }
            }
            return returnValue;
        }
        /// <summary>
        /// True only for a text selection whose shape at Count - 1 is a text box, an AutoShape or a
        /// placeholder; a missing shape range or any other selection type gives false.
        /// </summary>
        public static bool IsInsideTextBox(this SelectionWrapper selection)
        {
            bool returnValue = false;
            if (selection.HasShapeRange())
            {
                if (selection.Type == EnumsWrapper.PPTSelectionType.ppSelectionText)
                {
                    using (ShapeRangeWrapper shapeRange = selection.ShapeRange)
                    using (ShapeWrapper shape = shapeRange[shapeRange.Count - 1])
                    {
                        returnValue = shape.Type == FENDALIO.OfficeWrappers.OfficeWrapperEnums.ShapeType.msoTextBox ||
                            shape.Type == FENDALIO.OfficeWrappers.OfficeWrapperEnums.ShapeType.msoAutoShape ||
                            IsTextPlaceholder(selection);
                    }
                }
            }
            return returnValue;
        }


        /// <summary>
        /// Checks only that the shape at Count - 1 is a placeholder, whatever the selection type or
        /// placeholder kind; false when there is no shape range.
        /// </summary>
        public static bool IsTextPlaceholder(this SelectionWrapper selection)
        {
            bool retVal = false;
            if (selection.HasShapeRange())
            {
                using (ShapeRangeWrapper shapeRange = selection.ShapeRange)
                using (ShapeWrapper shape = shapeRange[shapeRange.Count - 1])
                {
                    retVal = shape.IsPlaceholder();
                }
            }
            return retVal;
        }
        /// <summary>
        /// Tests the shape type for msoTable instead of HasTable, and only for text selections.
        /// </summary>
        [Obsolete("This method is not used anywhere")]
        [ExcludeFromCodeCoverage]
        public static bool IsInsideTable(this SelectionWrapper selection)
        {
            bool returnValue = false;
            if (selection.HasShapeRange())
            {
                if (selection.Type == EnumsWrapper.PPTSelectionType.ppSelectionText)
                {
                    using (ShapeRangeWrapper shapeRange = selection.ShapeRange)
                    using (ShapeWrapper shape = shapeRange[shapeRange.Count - 1])
                    {
                        returnValue = shape.Type == FENDALIO.OfficeWrappers.OfficeWrapperEnums.ShapeType.msoTable;
                    }
                }
            }
            return returnValue;
        }
        [Obsolete("This method is not used anywhere")]
        [ExcludeFromCodeCoverage]
        public static bool IsSmartArtShapeMember(this SelectionWrapper selection)
        {
            bool returnValue = false;
            // All three conditions must hold, a shapes selection with a shape range and a child
            // shape range, before the shape at Count - 1 is compared with msoDiagram.
            if (selection.Type == EnumsWrapper.PPTSelectionType.ppSelectionShapes &&
                    selection.HasShapeRange() &&
                    selection.HasChildShapeRange)
            {
                using (ShapeRangeWrapper shapeRange = selection.ShapeRange)
                {
                    returnValue = shapeRange[shapeRange.Count - 1].Type == FENDALIO.OfficeWrappers.OfficeWrapperEnums.ShapeType.msoDiagram;
                }
            }
            return returnValue;
        }
        /// <summary>
        /// Same test as IsTableSelected, reading the shape at Count - 1 through a separate index
        /// variable.
        /// </summary>
        [Obsolete("This method is not used anywhere")]
        [ExcludeFromCodeCoverage]
        public static bool HasTable(this SelectionWrapper selection)
        {

            bool returnValue = false;
            if (selection.HasShapeRange())
            {
                using (ShapeRangeWrapper sr = selection.ShapeRange)
                {
                    int shapeRangeCounter = sr.Count - 1;
                    using (ShapeWrapper s = sr[shapeRangeCounter])
                    {
                        returnValue = s.HasTable;
                    }
                }
            }
            return returnValue;
        }

        [Obsolete("This method is not used anywhere")]
        [ExcludeFromCodeCoverage]
        public static bool IsWordArtShapeMember(this SelectionWrapper selection)
        {
            // Only text selections with a shape range are examined; every other selection returns
            // false at the end.
            if (selection.Type == EnumsWrapper.PPTSelectionType.ppSelectionText && selection.HasShapeRange())
            {
                using (ShapeRangeWrapper shapeRange = selection.ShapeRange)
                using (ShapeWrapper shape = shapeRange[shapeRange.Count - 1])
                {
                    if(shape.Type == FENDALIO.OfficeWrappers.OfficeWrapperEnums.ShapeType.msoWordArt)
                    {
                        return true;
                    }

                    // This is a cool hack. Sometimes WordArt gets converted into a textbox in certain
                    // presentation source. Maybe this is a PowerPoint translation of PDF presentation or something
                    // To determine if the shape is an abstracted WordArt we have to check if the shape is of 
                    //    1. AutoShape type -> and in particular rectangle
                    //    2. Has a text-frame
                    //    3. Has a valid WordArt format from textframe2
                    if (shape.Type == FENDALIO.OfficeWrappers.OfficeWrapperEnums.ShapeType.msoAutoShape &&
                        shape.AutoShapeType == FENDALIO.OfficeWrappers.OfficeWrapperEnums.AutoShapeType.msoShapeRectangle &&
                        shape.HasTextFrame)
                    {
                        // Any exception while reading TextFrame2 or its WordArt format is
                        // swallowed, and the method returns false for that shape.
                        try
                        {
                            using (TextFrame2Wrapper textFrame2 = shape.TextFrame2)
                            {
                                // Every preset effect except msoTextEffectMixed counts as WordArt.
                                if (textFrame2.WordArtFormat != OfficeWrapperEnums.MsoPresetTextEffect.msoTextEffectMixed)
                                {
                                    return true;
                                }
                            }
                        }
                        catch
                        { }
                    }
                    return false;
                }
            }
            
            return false;
        }


    }
}
