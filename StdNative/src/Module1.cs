/*
 * Thin accessors over wrapped object pointers. The Init...Wrapper functions clear the first
 * pointer-sized field of a wrapper and return the same pointer. Each Get... function reinterprets
 * its wrapper as the handle type that a shared helper overload accepts, passes a fixed numeric id
 * and an output pointer, and returns the helper's int result unchanged. Object-valued getters
 * write into another wrapper, so results chain: a range can yield cells, rows, fonts or interiors,
 * which are then passed to their own getters. CreateToken allocates fixed-size Token blocks and
 * frees each one if its initialization throws.
 */
using System;

internal partial class Module1
{
    /// <summary>
    /// Writes null through the wrapper viewed as a single pointer slot, so the wrapper starts
    /// holding no object; the argument is returned so the call can be used inside an expression.
    /// </summary>
    internal static unsafe Excel.ApplicationWrapper* InitApplicationWrapper(Excel.ApplicationWrapper* wrapper)
    {
        *(void**)wrapper = null;
        return wrapper;
    }

    /// <summary>
    /// Passes id 1440 to the object-property helper, with the application wrapper viewed as a page
    /// handle, and fills the worksheet-function wrapper; the helper's int status is returned as is.
    /// </summary>
    internal static unsafe int GetWorksheetFunction(Excel.ApplicationWrapper* wrapper, Excel.WorksheetFunctionWrapper* returnedWSFunction)
    {
        return GetObjectProperty((Excel.PageHandle*)wrapper, 1440, (Excel.RowHandle*)returnedWSFunction);
    }

    internal static unsafe Excel.Range* GetRange(Excel.QueryHandle* handle)
    {
        // Reads the first pointer-sized field of the handle as a Range pointer; that is the field
        // the Init functions set to null, so a freshly initialized wrapper yields null here.
        return *(Excel.Range**)handle;
    }

    internal static unsafe Excel.AreasWrapper* InitAreasWrapper(Excel.AreasWrapper* wrapper)
    {
        *(void**)wrapper = null;
        return wrapper;
    }

    internal static unsafe int GetAreasCount(Excel.AreasWrapper* wrapper, int* returnedCount)
    {
        // The count getters for areas, hyperlinks, names, ranges and shapes all pass id 118; only
        // the pointer cast differs, which picks the helper overload that matches each wrapper
        // type.
        return GetIntProperty((Excel.ArrayHandle*)wrapper, 118, returnedCount);
    }

    internal static unsafe Excel.CharactersWrapper* InitCharactersWrapper(Excel.CharactersWrapper* wrapper)
    {
        *(void**)wrapper = null;
        return wrapper;
    }

    internal static unsafe int GetCharactersFont(Excel.CharactersWrapper* wrapper, Excel.FontWrapper* returnedFont)
    {
        // Uses id 146, the same id GetRangeFont passes; both getters fill a FontWrapper through
        // the ChartData view.
        return GetObjectProperty((Excel.ChartBinding*)wrapper, 146, (Excel.ChartData*)returnedFont);
    }

    internal static unsafe Excel.CommentWrapper* InitCommentWrapper(Excel.CommentWrapper* wrapper)
    {
        *(void**)wrapper = null;
        return wrapper;
    }

    internal static unsafe Excel.DispatchHelper* InitDispatchHelper(Excel.DispatchHelper* helper, IDispatch* dispatchPtr)
    {
        *(IDispatch**)helper = dispatchPtr;
        return helper;
    }

    internal static unsafe Excel.FontWrapper* InitFontWrapper(Excel.FontWrapper* wrapper)
    {
        *(void**)wrapper = null;
        return wrapper;
    }

    internal static unsafe int GetFontColorIndex(Excel.FontWrapper* wrapper, int* returnedColorIndex)
    {
        // Font and interior color indexes share id 97 and differ only in the cast that selects the
        // helper overload.
        return GetIntProperty((Excel.ChartData*)wrapper, 97, returnedColorIndex);
    }

    internal static unsafe Excel.HyperlinksWrapper* InitHyperlinksWrapper(Excel.HyperlinksWrapper* wrapper)
    {
        *(void**)wrapper = null;
        return wrapper;
    }

    internal static unsafe int GetHyperlinksCount(Excel.HyperlinksWrapper* wrapper, int* returnedCount)
    {
        return GetIntProperty((Excel.ErrorInfo*)wrapper, 118, returnedCount);
    }

    internal static unsafe Excel.InteriorWrapper* InitInteriorWrapper(Excel.InteriorWrapper* wrapper)
    {
        *(void**)wrapper = null;
        return wrapper;
    }

    internal static unsafe int GetInteriorColorIndex(Excel.InteriorWrapper* wrapper, int* returnedColorIndex)
    {
        return GetIntProperty((Excel.FeatureKey*)wrapper, 97, returnedColorIndex);
    }

    internal static unsafe int GetNamesCount(Excel.NamesWrapper* wrapper, int* returnedCount)
    {
        return GetIntProperty((Excel.FeaturePoint*)wrapper, 118, returnedCount);
    }

    internal static unsafe Excel.NameWrapper* InitNameWrapper(Excel.NameWrapper* wrapper)
    {
        *(void**)wrapper = null;
        return wrapper;
    }

    internal static unsafe int GetNameName(Excel.NameWrapper* wrapper, ATL.BstrHandle* returnedName)
    {
        // Name and Value on a NameWrapper use the same cast and helper and differ only in the id
        // (110 versus 6); in both cases the text is written into the caller's BSTR handle.
        return GetValueProperty((Excel.FeatureQuery*)wrapper, 110, returnedName);
    }

    internal static unsafe int GetNameValue(Excel.NameWrapper* wrapper, ATL.BstrHandle* returnedValue)
    {
        return GetValueProperty((Excel.FeatureQuery*)wrapper, 6, returnedValue);
    }

    internal static unsafe int GetNameRange(Excel.NameWrapper* wrapper, Excel.RangeWrapper* returnedRange)
    {
        return GetObjectProperty((Excel.FeatureQuery*)wrapper, 1160, (Excel.QueryHandle*)returnedRange);
    }

    internal static unsafe Excel.RangeWrapper* InitRangeWrapper(Excel.RangeWrapper* wrapper)
    {
        *(void**)wrapper = null;
        return wrapper;
    }

    internal static unsafe int GetRangeCount(Excel.RangeWrapper* wrapper, int* returnedCount)
    {
        return GetIntProperty((Excel.QueryHandle*)wrapper, 118, returnedCount);
    }

    internal static unsafe int GetRangeCells(Excel.RangeWrapper* wrapper, Excel.RangeWrapper* returnedCells)
    {
        // GetWorksheetCells also passes id 238; in both getters the result lands in a RangeWrapper
        // viewed as a QueryHandle, so the cells can be passed straight to the other range getters.
        return GetObjectProperty((Excel.QueryHandle*)wrapper, 238, (Excel.QueryHandle*)returnedCells);
    }

    internal static unsafe int GetRangeText(Excel.RangeWrapper* wrapper, ATL.BstrHandle* returnedText)
    {
        return GetValueProperty((Excel.QueryHandle*)wrapper, 138, returnedText);
    }

    internal static unsafe int GetRangeValue(Excel.RangeWrapper* wrapper, ATL.BstrHandle* returnedValue)
    {
        // Text and Value follow the same path and differ only in the id, 138 versus 1388.
        return GetValueProperty((Excel.QueryHandle*)wrapper, 1388, returnedValue);
    }

    internal static unsafe int GetRangeWorksheet(Excel.RangeWrapper* wrapper, Excel.WorksheetWrapper* returnedSheet)
    {
        return GetObjectProperty((Excel.QueryHandle*)wrapper, 348, (Excel.AxisData*)returnedSheet);
    }

    internal static unsafe int GetRangeAddress(Excel.RangeWrapper* wrapper, ATL.BstrHandle* returnedAdress)
    {
        return GetValueProperty((Excel.QueryHandle*)wrapper, 236, returnedAdress);
    }

    internal static unsafe int GetRangeNumberFormat(Excel.RangeWrapper* wrapper, ATL.BstrHandle* returnedFormat)
    {
        return GetValueProperty((Excel.QueryHandle*)wrapper, 193, returnedFormat);
    }

    internal static unsafe int GetRangeFont(Excel.RangeWrapper* wrapper, Excel.FontWrapper* returnedFont)
    {
        return GetObjectProperty((Excel.QueryHandle*)wrapper, 146, (Excel.ChartData*)returnedFont);
    }

    internal static unsafe int GetRangeInterior(Excel.RangeWrapper* wrapper, Excel.InteriorWrapper* returnedInterior)
    {
        return GetObjectProperty((Excel.QueryHandle*)wrapper, 129, (Excel.FeatureKey*)returnedInterior);
    }

    internal static unsafe int GetRangeColumnPosition(Excel.RangeWrapper* wrapper, int* returnedColumnPosition)
    {
        return GetIntProperty((Excel.QueryHandle*)wrapper, 240, returnedColumnPosition);
    }

    internal static unsafe int GetRangeCountLarge(Excel.RangeWrapper* wrapper, int* returnedCountLarge)
    {
        // Produces the same int output shape as GetRangeCount but passes id 2499 instead of 118.
        return GetIntProperty((Excel.QueryHandle*)wrapper, 2499, returnedCountLarge);
    }

    internal static unsafe int GetRangeColumnWidth(Excel.RangeWrapper* wrapper, double* returnedColumnWidth)
    {
        // Calls the value-helper overload that takes a double output; the row height and outline
        // level getters below use the same overload.
        return GetValueProperty((Excel.QueryHandle*)wrapper, 242, returnedColumnWidth);
    }

    internal static unsafe int GetRangeColumn(Excel.RangeWrapper* wrapper, Excel.RangeWrapper* returnedColumn)
    {
        return GetObjectProperty((Excel.QueryHandle*)wrapper, 246, (Excel.QueryHandle*)returnedColumn);
    }

    internal static unsafe int GetRangeRowPosition(Excel.RangeWrapper* wrapper, int* returnedRowPosition)
    {
        return GetIntProperty((Excel.QueryHandle*)wrapper, 257, returnedRowPosition);
    }

    internal static unsafe int GetRangeRowHeight(Excel.RangeWrapper* wrapper, double* returnedRowHeight)
    {
        return GetValueProperty((Excel.QueryHandle*)wrapper, 272, returnedRowHeight);
    }

    internal static unsafe int GetRangeRow(Excel.RangeWrapper* wrapper, Excel.RangeWrapper* returnedRow)
    {
        return GetObjectProperty((Excel.QueryHandle*)wrapper, 247, (Excel.QueryHandle*)returnedRow);
    }

    internal static unsafe int GetRangeHidden(Excel.RangeWrapper* wrapper, int* isHidden)
    {
        // The hidden flag is returned through an int pointer by the value helper, not by
        // GetIntProperty.
        return GetValueProperty((Excel.QueryHandle*)wrapper, 268, isHidden);
    }

    internal static unsafe int GetRangeOutlineLevel(Excel.RangeWrapper* wrapper, double* returnedOutlineLevel)
    {
        return GetValueProperty((Excel.QueryHandle*)wrapper, 271, returnedOutlineLevel);
    }

    internal static unsafe int GetRangeAreas(Excel.RangeWrapper* wrapper, Excel.AreasWrapper* returnedAreas)
    {
        return GetObjectProperty((Excel.QueryHandle*)wrapper, 568, (Excel.ArrayHandle*)returnedAreas);
    }

    internal static unsafe int GetRangeApplication(Excel.RangeWrapper* wrapper, Excel.ApplicationWrapper* returnedApplication)
    {
        // The application wrapper filled here is the input GetWorksheetFunction expects, so a
        // range can reach the worksheet-function object in two calls.
        return GetObjectProperty((Excel.QueryHandle*)wrapper, 148, (Excel.PageHandle*)returnedApplication);
    }

    internal static unsafe int GetRangeMergeArea(Excel.RangeWrapper* wrapper, Excel.RangeWrapper* returnedRange)
    {
        // The merge area, like the current array below, comes back as another RangeWrapper, so
        // every range getter in this file applies to the result.
        return GetObjectProperty((Excel.QueryHandle*)wrapper, 1385, (Excel.QueryHandle*)returnedRange);
    }

    internal static unsafe int GetRangeHasFormula(Excel.RangeWrapper* wrapper, int* returnedHasFormula)
    {
        return GetValueProperty((Excel.QueryHandle*)wrapper, 267, returnedHasFormula);
    }

    internal static unsafe int GetRangeHyperlinks(Excel.RangeWrapper* wrapper, Excel.HyperlinksWrapper* returnedHyperlinks)
    {
        return GetObjectProperty((Excel.QueryHandle*)wrapper, 1393, (Excel.ErrorInfo*)returnedHyperlinks);
    }

    internal static unsafe int GetRangeHasArray(Excel.RangeWrapper* wrapper, int* returnedHasArray)
    {
        return GetValueProperty((Excel.QueryHandle*)wrapper, 266, returnedHasArray);
    }

    internal static unsafe int GetRangeCurrentArray(Excel.RangeWrapper* wrapper, Excel.RangeWrapper* returnedRange)
    {
        return GetObjectProperty((Excel.QueryHandle*)wrapper, 501, (Excel.QueryHandle*)returnedRange);
    }

    internal static unsafe int GetShapesCount(Excel.ShapesWrapper* wrapper, int* returnedCount)
    {
        return GetIntProperty((Excel.AxisBinding*)wrapper, 118, returnedCount);
    }

    internal static unsafe Token* CreateToken(sbyte* szValue, Token.TokenType type)
    {
        // Raw 48-byte allocation; constructed stays false until InitializeToken has returned, and
        // the finally block relies on that flag.
        Token* token = (Token*)@new(48ul);
        bool constructed = false;
        try
        {
            // A null allocation skips initialization and returns null; constructed is still set,
            // so the finally block does not call delete for that case.
            Token* result = token != null ? InitializeToken(token, szValue, type) : null;
            constructed = true;
            return result;
        }
        finally
        {
            // This is reached only when InitializeToken throws. For example, if an exception is
            // raised inside InitializeToken, constructed is still false, the 48-byte block is
            // deleted, and the exception keeps propagating. On a normal return the caller owns the
            // token.
            if (!constructed)
            {
                delete((void*)token);
            }
        }
    }

    internal static unsafe Token* CreateToken(sbyte* szValue, Token.TokenType type, Token.TokenSubtype subtype)
    {
        Token* token = (Token*)@new(48ul);
        bool constructed = false;
        try
        {
            // Same allocate-then-initialize path as the overload above, with subtype forwarded to
            // InitializeToken.
            Token* result = token != null ? InitializeToken(token, szValue, type, subtype) : null;
            constructed = true;
            return result;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)token);
            }
        }
    }

    internal static unsafe void ResourceCountTest(Excel._Workbook* workbookPtr)
    {
    }

    internal static unsafe void ResourceLeakTest(Excel._Workbook* workbookPtr)
    {
    }

    internal static unsafe Excel.WorkbookWrapper* InitWorkbookWrapper(Excel.WorkbookWrapper* wrapper)
    {
        *(void**)wrapper = null;
        return wrapper;
    }

    internal static unsafe int GetWorkbookName(Excel.WorkbookWrapper* wrapper, ATL.BstrHandle* returnedName)
    {
        // Passes id 110, the same id used by GetNameName and GetWorksheetName, with the wrapper
        // viewed as a CrossRef.
        return GetValueProperty((Excel.CrossRef*)wrapper, 110, returnedName);
    }

    internal static unsafe Excel.WorksheetFunctionWrapper* InitWorksheetFunctionWrapper(Excel.WorksheetFunctionWrapper* wrapper)
    {
        *(void**)wrapper = null;
        return wrapper;
    }

    internal static unsafe Excel.WorksheetWrapper* InitWorksheetWrapper(Excel.WorksheetWrapper* wrapper)
    {
        *(void**)wrapper = null;
        return wrapper;
    }

    internal static unsafe int GetWorksheetName(Excel.WorksheetWrapper* wrapper, ATL.BstrHandle* returnedName)
    {
        return GetValueProperty((Excel.AxisData*)wrapper, 110, returnedName);
    }

    internal static unsafe int GetWorksheetCells(Excel.WorksheetWrapper* wrapper, Excel.RangeWrapper* returnedCells)
    {
        return GetObjectProperty((Excel.AxisData*)wrapper, 238, (Excel.QueryHandle*)returnedCells);
    }

    internal static unsafe int GetWorksheetShapes(Excel.WorksheetWrapper* wrapper, Excel.ShapesWrapper* returnedShapes)
    {
        return GetObjectProperty((Excel.AxisData*)wrapper, 1377, (Excel.AxisBinding*)returnedShapes);
    }

    internal static unsafe int GetWorksheetWorkbook(Excel.WorksheetWrapper* wrapper, Excel.WorkbookWrapper* returnedWorkbook)
    {
        // Uses id 150 and fills a WorkbookWrapper through the CrossRef view, which is the form
        // GetWorkbookName reads, so a worksheet's workbook name takes two calls.
        return GetObjectProperty((Excel.AxisData*)wrapper, 150, (Excel.CrossRef*)returnedWorkbook);
    }

    internal static unsafe int GetWorksheetIntValue(Excel.WorksheetWrapper* wrapper, int* returnedValue)
    {
        // Returns an int through the value helper with id 292, in the same way GetRangeHidden does
        // for ranges.
        return GetValueProperty((Excel.AxisData*)wrapper, 292, returnedValue);
    }
}
