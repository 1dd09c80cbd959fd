' Stand-in for Excel's primary interop assembly (Microsoft.Office.Interop.Excel): the interfaces,
' event interfaces and delegates the code calls, with the names and shapes its callers use. The
' interfaces that have properties with arguments are [ComImport] so C# callers may index them
' (range.Offset[1, 0]); the classes behind them are in StandIn/.
Imports System.Collections
Imports System.Runtime.CompilerServices
Imports System.Runtime.InteropServices
Imports Microsoft.Office.Core

Namespace Microsoft.Office.Interop.Excel

    ' Events

    Public Delegate Sub AppEvents_NewWorkbookEventHandler(Wb As Workbook)
    Public Delegate Sub AppEvents_SheetSelectionChangeEventHandler(Sh As Object, Target As Range)
    Public Delegate Sub AppEvents_SheetChangeEventHandler(Sh As Object, Target As Range)
    Public Delegate Sub AppEvents_SheetActivateEventHandler(Sh As Object)
    Public Delegate Sub AppEvents_SheetDeactivateEventHandler(Sh As Object)
    Public Delegate Sub AppEvents_WorkbookOpenEventHandler(Wb As Workbook)
    Public Delegate Sub AppEvents_WorkbookActivateEventHandler(Wb As Workbook)
    Public Delegate Sub AppEvents_WorkbookDeactivateEventHandler(Wb As Workbook)
    Public Delegate Sub AppEvents_WorkbookBeforeCloseEventHandler(Wb As Workbook, ByRef Cancel As Boolean)
    Public Delegate Sub AppEvents_WorkbookBeforeSaveEventHandler(Wb As Workbook, SaveAsUI As Boolean, ByRef Cancel As Boolean)
    Public Delegate Sub AppEvents_WorkbookAfterSaveEventHandler(Wb As Workbook, Success As Boolean)
    Public Delegate Sub AppEvents_WindowActivateEventHandler(Wb As Workbook, Wn As Window)
    Public Delegate Sub AppEvents_WindowDeactivateEventHandler(Wb As Workbook, Wn As Window)

    Public Interface AppEvents_Event
        Event NewWorkbook As AppEvents_NewWorkbookEventHandler
        Event SheetSelectionChange As AppEvents_SheetSelectionChangeEventHandler
        Event SheetChange As AppEvents_SheetChangeEventHandler
        Event SheetActivate As AppEvents_SheetActivateEventHandler
        Event SheetDeactivate As AppEvents_SheetDeactivateEventHandler
        Event WorkbookOpen As AppEvents_WorkbookOpenEventHandler
        Event WorkbookActivate As AppEvents_WorkbookActivateEventHandler
        Event WorkbookDeactivate As AppEvents_WorkbookDeactivateEventHandler
        Event WorkbookBeforeClose As AppEvents_WorkbookBeforeCloseEventHandler
        Event WorkbookBeforeSave As AppEvents_WorkbookBeforeSaveEventHandler
        Event WorkbookAfterSave As AppEvents_WorkbookAfterSaveEventHandler
        Event WindowActivate As AppEvents_WindowActivateEventHandler
        Event WindowDeactivate As AppEvents_WindowDeactivateEventHandler
    End Interface

    Public Delegate Sub DocEvents_ChangeEventHandler(Target As Range)
    Public Delegate Sub DocEvents_SelectionChangeEventHandler(Target As Range)
    Public Delegate Sub DocEvents_ActivateEventHandler()
    Public Delegate Sub DocEvents_DeactivateEventHandler()

    Public Interface DocEvents_Event
        Event Change As DocEvents_ChangeEventHandler
        Event SelectionChange As DocEvents_SelectionChangeEventHandler
        Event Activate As DocEvents_ActivateEventHandler
        Event Deactivate As DocEvents_DeactivateEventHandler
    End Interface

    Public Delegate Sub WorkbookEvents_BeforeCloseEventHandler(ByRef Cancel As Boolean)
    Public Delegate Sub WorkbookEvents_BeforeSaveEventHandler(SaveAsUI As Boolean, ByRef Cancel As Boolean)
    Public Delegate Sub WorkbookEvents_AfterSaveEventHandler(Success As Boolean)
    Public Delegate Sub WorkbookEvents_ActivateEventHandler()
    Public Delegate Sub WorkbookEvents_SheetChangeEventHandler(Sh As Object, Target As Range)

    Public Interface WorkbookEvents_Event
        Event BeforeClose As WorkbookEvents_BeforeCloseEventHandler
        Event BeforeSave As WorkbookEvents_BeforeSaveEventHandler
        Event AfterSave As WorkbookEvents_AfterSaveEventHandler
        Event Activate As WorkbookEvents_ActivateEventHandler
        Event SheetChange As WorkbookEvents_SheetChangeEventHandler
    End Interface

    Public Delegate Sub ChartEvents_SelectEventHandler(ElementID As Integer, Arg1 As Integer, Arg2 As Integer)
    Public Delegate Sub ChartEvents_MouseMoveEventHandler(Button As Integer, Shift As Integer, x As Integer, y As Integer)

    Public Interface ChartEvents_Event
        Event [Select] As ChartEvents_SelectEventHandler
        Event MouseMove As ChartEvents_MouseMoveEventHandler
    End Interface

    ' Application

    <ComImport, Guid("3F429229-3FF6-4D51-A8BD-AFFFECC8D7B6")>
    Public Interface _Application
        ReadOnly Property Application As Application
        ReadOnly Property ActiveCell As Range
        ReadOnly Property ActiveChart As Chart
        Property ActivePrinter As String
        <Dynamic> ReadOnly Property ActiveSheet As Object
        ReadOnly Property ActiveWindow As Window
        ReadOnly Property ActiveWorkbook As Workbook
        ReadOnly Property AddIns As AddIns
        ReadOnly Property COMAddIns As COMAddIns
        Property Calculation As XlCalculation
        Property Caption As String
        ReadOnly Property Charts As Sheets
        ReadOnly Property Columns As Range
        ReadOnly Property CommandBars As CommandBars
        Property Cursor As XlMousePointer
        Property CutCopyMode As XlCutCopyMode
        Property DecimalSeparator As String
        ReadOnly Property Dialogs As Dialogs
        Property DisplayAlerts As Boolean
        Property DisplayCommentIndicator As XlCommentDisplayMode
        Property DisplayFullScreen As Boolean
        Property EditDirectlyInCell As Boolean
        Property EnableEvents As Boolean
        ReadOnly Property ErrorCheckingOptions As ErrorCheckingOptions
        ReadOnly Property Hwnd As Integer
        Property Interactive As Boolean
        ReadOnly Property International(Optional Index As Object = Nothing) As Object
        Property Iteration As Boolean
        ReadOnly Property LanguageSettings As LanguageSettings
        ReadOnly Property Name As String
        ReadOnly Property ProtectedViewWindows As ProtectedViewWindows
        ReadOnly Property ActiveProtectedViewWindow As ProtectedViewWindow
        ReadOnly Property Range(Cell1 As Object, Optional Cell2 As Object = Nothing) As Range
        ReadOnly Property Rows As Range
        Property ScreenUpdating As Boolean
        <Dynamic> ReadOnly Property Selection As Object
        Property StandardFont As String
        Property StandardFontSize As Double
        Property StatusBar As Object
        Property ThousandsSeparator As String
        Property UseSystemSeparators As Boolean
        ReadOnly Property Version As String
        Property Visible As Boolean
        Property Width As Double
        Property WindowState As XlWindowState
        ReadOnly Property Windows As Windows
        ReadOnly Property Workbooks As Workbooks
        ReadOnly Property WorksheetFunction As WorksheetFunction
        ReadOnly Property Worksheets As Sheets
        ReadOnly Property Sheets As Sheets
        ReadOnly Property Cells As Range
        ReadOnly Property Caller(Optional Index As Object = Nothing) As Object
        ReadOnly Property VBE As Global.Microsoft.Vbe.Interop.VBE
        Function ConvertFormula(Formula As Object, FromReferenceStyle As XlReferenceStyle, Optional ToReferenceStyle As Object = Nothing, Optional ToAbsolute As Object = Nothing, Optional RelativeTo As Object = Nothing) As Object
        Sub Calculate()
        Sub CalculateFull()
        Function Evaluate(Name As Object) As <Dynamic> Object
        Function GetSaveAsFilename(Optional InitialFilename As Object = Nothing, Optional FileFilter As Object = Nothing, Optional FilterIndex As Object = Nothing, Optional Title As Object = Nothing, Optional ButtonText As Object = Nothing) As Object
        Sub [Goto](Optional Reference As Object = Nothing, Optional Scroll As Object = Nothing)
        Function Intersect(Arg1 As Range, Arg2 As Range, Optional Arg3 As Object = Nothing, Optional Arg4 As Object = Nothing, Optional Arg5 As Object = Nothing, Optional Arg6 As Object = Nothing, Optional Arg7 As Object = Nothing, Optional Arg8 As Object = Nothing, Optional Arg9 As Object = Nothing, Optional Arg10 As Object = Nothing, Optional Arg11 As Object = Nothing, Optional Arg12 As Object = Nothing, Optional Arg13 As Object = Nothing, Optional Arg14 As Object = Nothing, Optional Arg15 As Object = Nothing, Optional Arg16 As Object = Nothing, Optional Arg17 As Object = Nothing, Optional Arg18 As Object = Nothing, Optional Arg19 As Object = Nothing, Optional Arg20 As Object = Nothing, Optional Arg21 As Object = Nothing, Optional Arg22 As Object = Nothing, Optional Arg23 As Object = Nothing, Optional Arg24 As Object = Nothing, Optional Arg25 As Object = Nothing, Optional Arg26 As Object = Nothing, Optional Arg27 As Object = Nothing, Optional Arg28 As Object = Nothing, Optional Arg29 As Object = Nothing, Optional Arg30 As Object = Nothing) As Range
        Function Union(Arg1 As Range, Arg2 As Range, Optional Arg3 As Object = Nothing, Optional Arg4 As Object = Nothing, Optional Arg5 As Object = Nothing, Optional Arg6 As Object = Nothing, Optional Arg7 As Object = Nothing, Optional Arg8 As Object = Nothing, Optional Arg9 As Object = Nothing, Optional Arg10 As Object = Nothing, Optional Arg11 As Object = Nothing, Optional Arg12 As Object = Nothing, Optional Arg13 As Object = Nothing, Optional Arg14 As Object = Nothing, Optional Arg15 As Object = Nothing, Optional Arg16 As Object = Nothing, Optional Arg17 As Object = Nothing, Optional Arg18 As Object = Nothing, Optional Arg19 As Object = Nothing, Optional Arg20 As Object = Nothing, Optional Arg21 As Object = Nothing, Optional Arg22 As Object = Nothing, Optional Arg23 As Object = Nothing, Optional Arg24 As Object = Nothing, Optional Arg25 As Object = Nothing, Optional Arg26 As Object = Nothing, Optional Arg27 As Object = Nothing, Optional Arg28 As Object = Nothing, Optional Arg29 As Object = Nothing, Optional Arg30 As Object = Nothing) As Range
        Sub OnKey(Key As String, Optional Procedure As Object = Nothing)
        Sub OnUndo(Text As String, Procedure As String)
        Sub Quit()
        Function Run(Optional Macro As Object = Nothing, Optional Arg1 As Object = Nothing, Optional Arg2 As Object = Nothing, Optional Arg3 As Object = Nothing, Optional Arg4 As Object = Nothing, Optional Arg5 As Object = Nothing, Optional Arg6 As Object = Nothing, Optional Arg7 As Object = Nothing, Optional Arg8 As Object = Nothing, Optional Arg9 As Object = Nothing, Optional Arg10 As Object = Nothing, Optional Arg11 As Object = Nothing, Optional Arg12 As Object = Nothing, Optional Arg13 As Object = Nothing, Optional Arg14 As Object = Nothing, Optional Arg15 As Object = Nothing, Optional Arg16 As Object = Nothing, Optional Arg17 As Object = Nothing, Optional Arg18 As Object = Nothing, Optional Arg19 As Object = Nothing, Optional Arg20 As Object = Nothing, Optional Arg21 As Object = Nothing, Optional Arg22 As Object = Nothing, Optional Arg23 As Object = Nothing, Optional Arg24 As Object = Nothing, Optional Arg25 As Object = Nothing, Optional Arg26 As Object = Nothing, Optional Arg27 As Object = Nothing, Optional Arg28 As Object = Nothing, Optional Arg29 As Object = Nothing, Optional Arg30 As Object = Nothing) As <Dynamic> Object
        Sub SendKeys(Keys As Object, Optional Wait As Object = Nothing)
        Sub Undo()
        Sub Volatile(Optional Volatile As Object = Nothing)
        Function Wait(Time As Object) As Boolean
    End Interface

    <ComImport, Guid("F9EFEDA8-8E13-450F-BA2E-A0F13AE5D892"), CoClass(GetType(ApplicationClass))>
    Public Interface Application
        Inherits _Application, AppEvents_Event
    End Interface

    Public Interface ProtectedViewWindow
    End Interface

    Public Interface ProtectedViewWindows
        Inherits IEnumerable
        ReadOnly Property Count As Integer
    End Interface

    Public Interface AddIn
        ReadOnly Property Name As String
        ReadOnly Property FullName As String
        Property Installed As Boolean
        ReadOnly Property IsOpen As Boolean
    End Interface

    Public Interface AddIns
        Inherits IEnumerable
        ReadOnly Property Count As Integer
        Default ReadOnly Property Item(Index As Object) As AddIn
        Function Add(Filename As String, Optional CopyFile As Object = Nothing) As AddIn
    End Interface

    Public Interface Dialog
        Function Show(Optional Arg1 As Object = Nothing, Optional Arg2 As Object = Nothing, Optional Arg3 As Object = Nothing, Optional Arg4 As Object = Nothing, Optional Arg5 As Object = Nothing, Optional Arg6 As Object = Nothing, Optional Arg7 As Object = Nothing, Optional Arg8 As Object = Nothing, Optional Arg9 As Object = Nothing, Optional Arg10 As Object = Nothing, Optional Arg11 As Object = Nothing, Optional Arg12 As Object = Nothing, Optional Arg13 As Object = Nothing, Optional Arg14 As Object = Nothing, Optional Arg15 As Object = Nothing, Optional Arg16 As Object = Nothing, Optional Arg17 As Object = Nothing, Optional Arg18 As Object = Nothing, Optional Arg19 As Object = Nothing, Optional Arg20 As Object = Nothing, Optional Arg21 As Object = Nothing, Optional Arg22 As Object = Nothing, Optional Arg23 As Object = Nothing, Optional Arg24 As Object = Nothing, Optional Arg25 As Object = Nothing, Optional Arg26 As Object = Nothing, Optional Arg27 As Object = Nothing, Optional Arg28 As Object = Nothing, Optional Arg29 As Object = Nothing, Optional Arg30 As Object = Nothing) As Boolean
    End Interface

    Public Interface Dialogs
        Inherits IEnumerable
        ReadOnly Property Count As Integer
        Default ReadOnly Property Item(Index As XlBuiltInDialog) As Dialog
    End Interface

    Public Interface ErrorCheckingOptions
        Property BackgroundChecking As Boolean
    End Interface

    Public Interface WorksheetFunction
        Function CountA(Arg1 As Object, Optional Arg2 As Object = Nothing, Optional Arg3 As Object = Nothing) As Double
        Function IsErr(Arg1 As Object) As Boolean
        Function IsError(Arg1 As Object) As Boolean
        Function IsLogical(Arg1 As Object) As Boolean
        Function IsNumber(Arg1 As Object) As Boolean
        Function IsText(Arg1 As Object) As Boolean
        Function Proper(Arg1 As String) As String
        Function Text(Arg1 As Object, Arg2 As Object) As String
    End Interface

    ' Workbooks

    Public Interface Workbooks
        Inherits IEnumerable
        ReadOnly Property Count As Integer
        Default ReadOnly Property Item(Index As Object) As Workbook
        Function Add(Optional Template As Object = Nothing) As Workbook
        Sub Close()
        Function Open(Filename As String, Optional UpdateLinks As Object = Nothing, Optional [ReadOnly] As Object = Nothing, Optional Format As Object = Nothing, Optional Password As Object = Nothing, Optional WriteResPassword As Object = Nothing, Optional IgnoreReadOnlyRecommended As Object = Nothing, Optional Origin As Object = Nothing, Optional Delimiter As Object = Nothing, Optional Editable As Object = Nothing, Optional Notify As Object = Nothing, Optional Converter As Object = Nothing, Optional AddToMru As Object = Nothing, Optional Local As Object = Nothing, Optional CorruptLoad As Object = Nothing) As Workbook
    End Interface

    <ComImport, Guid("8016E60C-F5F7-4757-8DBD-9A92A01637B3")>
    Public Interface _Workbook
        ReadOnly Property Application As Application
        <Dynamic> ReadOnly Property Parent As Object
        <Dynamic> ReadOnly Property ActiveSheet As Object
        ReadOnly Property Charts As Sheets
        Property DisplayDrawingObjects As XlDisplayDrawingObjects
        ReadOnly Property Excel8CompatibilityMode As Boolean
        ReadOnly Property FileFormat As XlFileFormat
        Property Final As Boolean
        ReadOnly Property FullName As String
        ReadOnly Property HasPassword As Boolean
        Property IsAddin As Boolean
        ReadOnly Property MultiUserEditing As Boolean
        ReadOnly Property Name As String
        ReadOnly Property Names As Names
        ReadOnly Property Path As String
        ReadOnly Property ProtectStructure As Boolean
        ReadOnly Property ProtectWindows As Boolean
        ReadOnly Property [ReadOnly] As Boolean
        Property Saved As Boolean
        ReadOnly Property Sheets As Sheets
        ReadOnly Property Styles As Styles
        ReadOnly Property Theme As OfficeTheme
        ReadOnly Property Windows As Windows
        ReadOnly Property Worksheets As Sheets
        <Dynamic> ReadOnly Property CustomDocumentProperties As Object
        ReadOnly Property VBProject As Global.Microsoft.Vbe.Interop.VBProject
        Property Colors(Optional Index As Object = Nothing) As Object
        Sub Activate()
        Sub BreakLink(Name As String, Type As XlLinkType)
        Sub Close(Optional SaveChanges As Object = Nothing, Optional Filename As Object = Nothing, Optional RouteWorkbook As Object = Nothing)
        Sub DeleteNumberFormat(NumberFormat As String)
        Sub ResetColors()
        Sub Save()
        Sub SaveAs(Optional Filename As Object = Nothing, Optional FileFormat As Object = Nothing, Optional Password As Object = Nothing, Optional WriteResPassword As Object = Nothing, Optional ReadOnlyRecommended As Object = Nothing, Optional CreateBackup As Object = Nothing, Optional AccessMode As XlSaveAsAccessMode = XlSaveAsAccessMode.xlNoChange, Optional ConflictResolution As Object = Nothing, Optional AddToMru As Object = Nothing, Optional TextCodepage As Object = Nothing, Optional TextVisualLayout As Object = Nothing, Optional Local As Object = Nothing)
        Sub SaveCopyAs(Optional Filename As Object = Nothing)
    End Interface

    <ComImport, Guid("264CC0C7-5757-4C87-AB88-D4C8B9FB8847")>
    Public Interface Workbook
        Inherits _Workbook, WorkbookEvents_Event
    End Interface

    Public Interface Sheets
        Inherits IEnumerable
        ReadOnly Property Count As Integer
        <Dynamic> ReadOnly Property Parent As Object
        <Dynamic> Default ReadOnly Property Item(Index As Object) As Object
        Property Visible As Object
        Function Add(Optional Before As Object = Nothing, Optional After As Object = Nothing, Optional Count As Object = Nothing, Optional Type As Object = Nothing) As <Dynamic> Object
        Sub [Select](Optional Replace As Object = Nothing)
    End Interface

    Public Interface Worksheets
        Inherits Sheets
    End Interface

    ' Worksheets

    <ComImport, Guid("301CC5B9-9B06-467D-80FB-45DE4166D015")>
    Public Interface _Worksheet
        ReadOnly Property Application As Application
        <Dynamic> ReadOnly Property Parent As Object
        ReadOnly Property AutoFilter As AutoFilter
        Property AutoFilterMode As Boolean
        ReadOnly Property Cells As Range
        ReadOnly Property CodeName As String
        ReadOnly Property Columns As Range
        ReadOnly Property Comments As Comments
        ReadOnly Property CustomProperties As Object
        Property DisplayPageBreaks As Boolean
        Property EnableSelection As XlEnableSelection
        ReadOnly Property FilterMode As Boolean
        ReadOnly Property Index As Integer
        ReadOnly Property ListObjects As ListObjects
        Property Name As String
        ReadOnly Property Names As Names
        <Dynamic> ReadOnly Property [Next] As Object
        <Dynamic> ReadOnly Property Previous As Object
        ReadOnly Property Outline As Outline
        ReadOnly Property PageSetup As PageSetup
        ReadOnly Property ProtectContents As Boolean
        ReadOnly Property ProtectDrawingObjects As Boolean
        ReadOnly Property Protection As Protection
        ReadOnly Property Range(Cell1 As Object, Optional Cell2 As Object = Nothing) As Range
        ReadOnly Property Rows As Range
        ReadOnly Property Shapes As Shapes
        ReadOnly Property UsedRange As Range
        Property Visible As XlSheetVisibility
        Sub Activate()
        Sub ClearArrows()
        Function ChartObjects(Optional Index As Object = Nothing) As <Dynamic> Object
        Sub Copy(Optional Before As Object = Nothing, Optional After As Object = Nothing)
        Sub Delete()
        Function OLEObjects(Optional Index As Object = Nothing) As <Dynamic> Object
        Sub Paste(Optional Destination As Object = Nothing, Optional Link As Object = Nothing)
        Function Buttons(Optional Index As Object = Nothing) As <Dynamic> Object
        Function Evaluate(Name As Object) As <Dynamic> Object
        Function Pictures(Optional Index As Object = Nothing) As <Dynamic> Object
        Function PivotTables(Optional Index As Object = Nothing) As <Dynamic> Object
        Sub Protect(Optional Password As Object = Nothing, Optional DrawingObjects As Object = Nothing, Optional Contents As Object = Nothing, Optional Scenarios As Object = Nothing, Optional UserInterfaceOnly As Object = Nothing, Optional AllowFormattingCells As Object = Nothing, Optional AllowFormattingColumns As Object = Nothing, Optional AllowFormattingRows As Object = Nothing, Optional AllowInsertingColumns As Object = Nothing, Optional AllowInsertingRows As Object = Nothing, Optional AllowInsertingHyperlinks As Object = Nothing, Optional AllowDeletingColumns As Object = Nothing, Optional AllowDeletingRows As Object = Nothing, Optional AllowSorting As Object = Nothing, Optional AllowFiltering As Object = Nothing, Optional AllowUsingPivotTables As Object = Nothing)
        Function Scenarios(Optional Index As Object = Nothing) As <Dynamic> Object
        Sub [Select](Optional Replace As Object = Nothing)
        Sub ShowAllData()
        Sub Unprotect(Optional Password As Object = Nothing)
    End Interface

    <ComImport, Guid("C6B03784-CC67-4210-8647-D64FC164496E")>
    Public Interface Worksheet
        Inherits _Worksheet, DocEvents_Event
    End Interface

    Public Interface Outline
        Function ShowLevels(Optional RowLevels As Object = Nothing, Optional ColumnLevels As Object = Nothing) As Object
    End Interface

    Public Interface Protection
        ReadOnly Property AllowDeletingColumns As Boolean
        ReadOnly Property AllowDeletingRows As Boolean
        ReadOnly Property AllowFiltering As Boolean
        ReadOnly Property AllowFormattingCells As Boolean
        ReadOnly Property AllowFormattingColumns As Boolean
        ReadOnly Property AllowFormattingRows As Boolean
        ReadOnly Property AllowInsertingColumns As Boolean
        ReadOnly Property AllowInsertingHyperlinks As Boolean
        ReadOnly Property AllowInsertingRows As Boolean
        ReadOnly Property AllowSorting As Boolean
        ReadOnly Property AllowUsingPivotTables As Boolean
    End Interface

    Public Interface PageSetup
        Property BottomMargin As Double
        Property CenterHeader As String
        Property CenterHorizontally As Boolean
        Property CenterVertically As Boolean
        Property FitToPagesTall As Object
        Property FitToPagesWide As Object
        Property FooterMargin As Double
        Property HeaderMargin As Double
        Property LeftMargin As Double
        Property Orientation As XlPageOrientation
        Property PrintArea As String
        Property PrintComments As Integer
        Property PrintGridlines As Boolean
        Property RightMargin As Double
        Property ScaleWithDocHeaderFooter As Boolean
        Property TopMargin As Double
        Property Zoom As Object
    End Interface

    ' Ranges

    <ComImport, Guid("152EF0E5-79D8-4057-878F-61FAE002D395")>
    Public Interface Range
        Inherits IEnumerable
        ReadOnly Property Application As Application
        <Dynamic> ReadOnly Property Parent As Object
        Property AddIndent As Object
        ReadOnly Property Address(Optional RowAbsolute As Object = Nothing, Optional ColumnAbsolute As Object = Nothing, Optional ReferenceStyle As XlReferenceStyle = XlReferenceStyle.xlA1, Optional External As Object = Nothing, Optional RelativeTo As Object = Nothing) As String
        ReadOnly Property AddressLocal(Optional RowAbsolute As Object = Nothing, Optional ColumnAbsolute As Object = Nothing, Optional ReferenceStyle As XlReferenceStyle = XlReferenceStyle.xlA1, Optional External As Object = Nothing, Optional RelativeTo As Object = Nothing) As String
        ReadOnly Property AllowEdit As Boolean
        ReadOnly Property Areas As Areas
        ReadOnly Property Borders As Borders
        ReadOnly Property Cells As Range
        ReadOnly Property Characters(Optional Start As Object = Nothing, Optional Length As Object = Nothing) As Characters
        ReadOnly Property Column As Integer
        <Dynamic> Property ColumnWidth As Object
        ReadOnly Property Columns As Range
        ReadOnly Property Comment As Comment
        ReadOnly Property Count As Integer
        <Dynamic> ReadOnly Property CountLarge As Object
        ReadOnly Property CurrentArray As Range
        ReadOnly Property CurrentRegion As Range
        ReadOnly Property Dependents As Range
        ReadOnly Property Precedents As Range
        ReadOnly Property DirectDependents As Range
        ReadOnly Property DirectPrecedents As Range
        ReadOnly Property [End](Direction As XlDirection) As Range
        ReadOnly Property EntireColumn As Range
        ReadOnly Property EntireRow As Range
        ReadOnly Property Font As Font
        Property Formula As Object
        Property FormulaArray As Object
        Property FormulaR1C1 As Object
        ReadOnly Property HasArray As Object
        ReadOnly Property HasFormula As Object
        ReadOnly Property Height As Object
        Property Hidden As Object
        Property HorizontalAlignment As Object
        ReadOnly Property Hyperlinks As Hyperlinks
        Property IndentLevel As Object
        ReadOnly Property Interior As Interior
        <Dynamic> Default ReadOnly Property _Default(RowIndex As Object, Optional ColumnIndex As Object = Nothing) As Object
        <Dynamic> ReadOnly Property Item(RowIndex As Object, Optional ColumnIndex As Object = Nothing) As Object
        ReadOnly Property Left As Object
        Property Locked As Object
        ReadOnly Property MergeArea As Range
        Property MergeCells As Object
        Property Name As Object
        Property NumberFormat As Object
        Property NumberFormatLocal As Object
        ReadOnly Property Offset(Optional RowOffset As Object = Nothing, Optional ColumnOffset As Object = Nothing) As Range
        Property Orientation As Object
        Property OutlineLevel As Object
        ReadOnly Property PrefixCharacter As Object
        Property ReadingOrder As Integer
        ReadOnly Property Range(Cell1 As Object, Optional Cell2 As Object = Nothing) As Range
        ReadOnly Property Resize(Optional RowSize As Object = Nothing, Optional ColumnSize As Object = Nothing) As Range
        ReadOnly Property Row As Integer
        <Dynamic> Property RowHeight As Object
        ReadOnly Property Rows As Range
        Property ShowDetail As Object
        Property ShrinkToFit As Object
        Property Style As Object
        ReadOnly Property Text As Object
        ReadOnly Property Top As Object
        Property UseStandardHeight As Object
        Property UseStandardWidth As Object
        ReadOnly Property Validation As Validation
        Property Value(Optional RangeValueDataType As Object = Nothing) As Object
        Property Value2 As Object
        Property VerticalAlignment As Object
        ReadOnly Property Width As Object
        ReadOnly Property Worksheet As Worksheet
        Property WrapText As Object
        Function Activate() As Object
        Function AddComment(Optional Text As Object = Nothing) As Comment
        Function AutoFill(Destination As Range, Optional Type As XlAutoFillType = XlAutoFillType.xlFillDefault) As Object
        Function AutoFilter(Optional Field As Object = Nothing, Optional Criteria1 As Object = Nothing, Optional [Operator] As XlAutoFilterOperator = XlAutoFilterOperator.xlAnd, Optional Criteria2 As Object = Nothing, Optional VisibleDropDown As Object = Nothing) As Object
        Function AutoFit() As Object
        Function Calculate() As Object
        Function Clear() As Object
        Sub ClearComments()
        Function ClearContents() As Object
        Function ClearFormats() As Object
        Sub ClearHyperlinks()
        Function Copy(Optional Destination As Object = Nothing) As Object
        Function CopyPicture(Optional Appearance As XlPictureAppearance = XlPictureAppearance.xlScreen, Optional Format As XlCopyPictureFormat = XlCopyPictureFormat.xlPicture) As Object
        Function Cut(Optional Destination As Object = Nothing) As Object
        Function Delete(Optional Shift As Object = Nothing) As Object
        Sub Dirty()
        Sub ExportAsFixedFormat(Type As XlFixedFormatType, Optional Filename As Object = Nothing, Optional Quality As Object = Nothing, Optional IncludeDocProperties As Object = Nothing, Optional IgnorePrintAreas As Object = Nothing, Optional [From] As Object = Nothing, Optional [To] As Object = Nothing, Optional OpenAfterPublish As Object = Nothing, Optional FixedFormatExtClassPtr As Object = Nothing)
        Function FillDown() As Object
        Function FillRight() As Object
        Function Find(What As Object, Optional After As Object = Nothing, Optional LookIn As Object = Nothing, Optional LookAt As Object = Nothing, Optional SearchOrder As Object = Nothing, Optional SearchDirection As XlSearchDirection = XlSearchDirection.xlNext, Optional MatchCase As Object = Nothing, Optional MatchByte As Object = Nothing, Optional SearchFormat As Object = Nothing) As Range
        Function FindNext(Optional After As Object = Nothing) As Range
        Function Group(Optional Start As Object = Nothing, Optional [End] As Object = Nothing, Optional By As Object = Nothing, Optional Periods As Object = Nothing) As Object
        Function Insert(Optional Shift As Object = Nothing, Optional CopyOrigin As Object = Nothing) As Object
        Function NavigateArrow(Optional TowardPrecedent As Object = Nothing, Optional ArrowNumber As Object = Nothing, Optional LinkNumber As Object = Nothing) As Object
        Function PasteSpecial(Optional Paste As XlPasteType = XlPasteType.xlPasteAll, Optional Operation As XlPasteSpecialOperation = XlPasteSpecialOperation.xlPasteSpecialOperationNone, Optional SkipBlanks As Object = Nothing, Optional Transpose As Object = Nothing) As Object
        Function PrintOutEx(Optional [From] As Object = Nothing, Optional [To] As Object = Nothing, Optional Copies As Object = Nothing, Optional Preview As Object = Nothing, Optional ActivePrinter As Object = Nothing, Optional PrintToFile As Object = Nothing, Optional Collate As Object = Nothing, Optional PrToFileName As Object = Nothing, Optional IgnorePrintAreas As Object = Nothing) As Object
        Function Replace(What As Object, Replacement As Object, Optional LookAt As Object = Nothing, Optional SearchOrder As Object = Nothing, Optional MatchCase As Object = Nothing, Optional MatchByte As Object = Nothing, Optional SearchFormat As Object = Nothing, Optional ReplaceFormat As Object = Nothing) As Boolean
        Function [Select]() As Object
        Function ShowDependents(Optional Remove As Object = Nothing) As Object
        Function ShowPrecedents(Optional Remove As Object = Nothing) As Object
        Function SpecialCells(Type As XlCellType, Optional Value As Object = Nothing) As Range
        Function UnMerge() As Object
        Function Ungroup() As Object
        Function Merge(Optional Across As Object = Nothing) As Object
    End Interface

    Public Interface Areas
        Inherits IEnumerable
        ReadOnly Property Count As Integer
        Default ReadOnly Property Item(Index As Integer) As Range
    End Interface

    Public Interface Characters
        ReadOnly Property Font As Font
        Property Text As String
    End Interface

    Public Interface Font
        Property Background As Object
        Property Bold As Object
        Property Color As Object
        Property ColorIndex As Object
        Property FontStyle As Object
        Property Italic As Object
        Property Name As Object
        Property OutlineFont As Object
        Property Shadow As Object
        Property Size As Object
        Property Strikethrough As Object
        Property Subscript As Object
        Property Superscript As Object
        Property ThemeColor As Object
        Property ThemeFont As XlThemeFont
        Property TintAndShade As Object
        Property Underline As Object
    End Interface

    Public Interface Interior
        Property Color As Object
        Property ColorIndex As Object
        ReadOnly Property Gradient As Object
        Property InvertIfNegative As Object
        Property Pattern As Object
        Property PatternColor As Object
        Property PatternColorIndex As Object
        Property PatternThemeColor As Object
        Property PatternTintAndShade As Object
        Property ThemeColor As Object
        Property TintAndShade As Object
    End Interface

    Public Interface LinearGradient
        ReadOnly Property ColorStops As ColorStops
        Property Degree As Double
    End Interface

    Public Interface RectangularGradient
        ReadOnly Property ColorStops As ColorStops
        Property RectangleBottom As Double
        Property RectangleLeft As Double
        Property RectangleRight As Double
        Property RectangleTop As Double
    End Interface

    Public Interface ColorStops
        Inherits IEnumerable
        ReadOnly Property Count As Integer
        Default ReadOnly Property Item(Index As Object) As ColorStop
        Function Add(Position As Double) As ColorStop
        Sub Clear()
    End Interface

    Public Interface ColorStop
        Property Color As Object
        Property Position As Double
        Property ThemeColor As Integer
        Property TintAndShade As Object
    End Interface

    Public Interface Border
        Property Color As Object
        Property ColorIndex As Object
        Property LineStyle As Object
        Property ThemeColor As Object
        Property TintAndShade As Object
        Property Weight As Object
    End Interface

    Public Interface Borders
        Inherits IEnumerable
        Property Color As Object
        Property LineStyle As Object
        ReadOnly Property Count As Integer
        Default ReadOnly Property Item(Index As XlBordersIndex) As Border
    End Interface

    Public Interface Comment
        Property Author As String
        ReadOnly Property Shape As Shape
        Property Visible As Boolean
        Sub Delete()
        Function Text(Optional TextValue As Object = Nothing, Optional Start As Object = Nothing, Optional Overwrite As Object = Nothing) As String
    End Interface

    Public Interface Comments
        Inherits IEnumerable
        ReadOnly Property Count As Integer
        Default ReadOnly Property Item(Index As Integer) As Comment
    End Interface

    Public Interface Hyperlink
        Property Address As String
    End Interface

    Public Interface Hyperlinks
        Inherits IEnumerable
        ReadOnly Property Count As Integer
        Default ReadOnly Property Item(Index As Object) As Hyperlink
        Function Add(Anchor As Object, Address As String, Optional SubAddress As Object = Nothing, Optional ScreenTip As Object = Nothing, Optional TextToDisplay As Object = Nothing) As <Dynamic> Object
        Sub Delete()
    End Interface

    Public Interface Validation
        Property IgnoreBlank As Boolean
        Property InCellDropdown As Boolean
        Property ShowError As Boolean
        Property ShowInput As Boolean
        Sub Delete()
    End Interface

    ' Names, styles

    Public Interface Name
        Property Comment As String
        ReadOnly Property Index As Integer
        Property MacroType As XlXLMMacroType
        Property Name As String
        Property NameLocal As String
        Property RefersTo As Object
        Property RefersToLocal As Object
        Property RefersToR1C1 As Object
        Property RefersToR1C1Local As Object
        ReadOnly Property RefersToRange As Range
        Property ShortcutKey As String
        Property Value As String
        Property Visible As Boolean
        <Dynamic> ReadOnly Property Parent As Object
        Sub Delete()
    End Interface

    Public Interface Names
        Inherits IEnumerable
        ReadOnly Property Count As Integer
        Function Add(Optional Name As Object = Nothing, Optional RefersTo As Object = Nothing, Optional Visible As Object = Nothing, Optional MacroType As Object = Nothing, Optional ShortcutKey As Object = Nothing, Optional Category As Object = Nothing, Optional NameLocal As Object = Nothing, Optional RefersToLocal As Object = Nothing, Optional CategoryLocal As Object = Nothing, Optional RefersToR1C1 As Object = Nothing, Optional RefersToR1C1Local As Object = Nothing) As Name
        Function Item(Optional Index As Object = Nothing, Optional IndexLocal As Object = Nothing, Optional RefersTo As Object = Nothing) As Name
    End Interface

    Public Interface Style
        ReadOnly Property BuiltIn As Boolean
        ReadOnly Property Name As String
        Function Delete() As Object
    End Interface

    Public Interface Styles
        Inherits IEnumerable
        ReadOnly Property Count As Integer
        Default ReadOnly Property Item(Index As Object) As Style
        Function Add(Name As String, Optional BasedOn As Object = Nothing) As Style
    End Interface

    ' Windows

    Public Interface Window
        ReadOnly Property Application As Application
        <Dynamic> ReadOnly Property ActiveSheet As Object
        ReadOnly Property ActiveCell As Range
        Property Caption As Object
        Property DisplayGridlines As Boolean
        Property FreezePanes As Boolean
        Property Height As Double
        ReadOnly Property Index As Integer
        ReadOnly Property SelectedSheets As Sheets
        <Dynamic> ReadOnly Property Selection As Object
        Property Split As Boolean
        Property SplitRow As Integer
        Property View As XlWindowView
        Property Visible As Boolean
        ReadOnly Property VisibleRange As Range
        Property Width As Double
        Property WindowState As XlWindowState
        Property Zoom As Object
        ReadOnly Property Hwnd As Integer
        Function Activate() As Object
        Function Close(Optional SaveChanges As Object = Nothing, Optional Filename As Object = Nothing, Optional RouteWorkbook As Object = Nothing) As Boolean
        Function SmallScroll(Optional Down As Object = Nothing, Optional Up As Object = Nothing, Optional ToRight As Object = Nothing, Optional ToLeft As Object = Nothing) As Object
    End Interface

    <ComImport, Guid("98626AF4-9D65-40B0-894C-7497720EAED3")>
    Public Interface Windows
        Inherits IEnumerable
        ReadOnly Property Count As Integer
        Default ReadOnly Property _Default(Index As Object) As Window
        ReadOnly Property Item(Index As Object) As Window
        Function Arrange(Optional ArrangeStyle As XlArrangeStyle = XlArrangeStyle.xlArrangeStyleTiled, Optional ActiveWorkbook As Object = Nothing, Optional SyncHorizontal As Object = Nothing, Optional SyncVertical As Object = Nothing) As Object
    End Interface

    ' Drawing objects

    Public Interface ColorFormat
        Property RGB As Integer
        Property ObjectThemeColor As MsoThemeColorIndex
        Property TintAndShade As Single
    End Interface

    Public Interface FillFormat
        ReadOnly Property BackColor As ColorFormat
        ReadOnly Property ForeColor As ColorFormat
        ReadOnly Property Pattern As MsoPatternType
        Property Transparency As Single
        ReadOnly Property Type As MsoFillType
        Property Visible As MsoTriState
        Sub Patterned(Pattern As MsoPatternType)
        Sub Solid()
    End Interface

    Public Interface LineFormat
        Property DashStyle As MsoLineDashStyle
        ReadOnly Property ForeColor As ColorFormat
        Property Style As MsoLineStyle
        Property Transparency As Single
        Property Visible As MsoTriState
        Property Weight As Single
    End Interface

    Public Interface TextFrame
        Property AutoSize As Boolean
        Function Characters(Optional Start As Object = Nothing, Optional Length As Object = Nothing) As Characters
    End Interface

    Public Interface TextFrame2
        ReadOnly Property TextRange As TextRange2
    End Interface

    Public Interface ControlFormat
        Property PrintObject As Boolean
    End Interface

    Public Interface Shape
        ReadOnly Property Application As Application
        <Dynamic> ReadOnly Property Parent As Object
        Property AlternativeText As String
        ReadOnly Property Chart As Chart
        ReadOnly Property ControlFormat As ControlFormat
        <Dynamic> ReadOnly Property DrawingObject As Object
        ReadOnly Property Fill As FillFormat
        ReadOnly Property HasChart As MsoTriState
        Property Height As Single
        ReadOnly Property ID As Integer
        Property Left As Single
        ReadOnly Property Line As LineFormat
        Property LockAspectRatio As MsoTriState
        Property Locked As Boolean
        Property Name As String
        Property Placement As XlPlacement
        ReadOnly Property TextFrame As TextFrame
        Property Top As Single
        ReadOnly Property Type As MsoShapeType
        Property Width As Single
        ReadOnly Property TopLeftCell As Range
        ReadOnly Property BottomRightCell As Range
        Sub Delete()
        Sub [Select](Optional Replace As Object = Nothing)
    End Interface

    Public Interface ShapeRange
        Inherits IEnumerable
        ReadOnly Property Count As Integer
        ReadOnly Property HasChart As MsoTriState
        ReadOnly Property ID As Integer
        Property LockAspectRatio As MsoTriState
        <Dynamic> ReadOnly Property Parent As Object
        Function Item(Index As Object) As Shape
        Sub [Select](Optional Replace As Object = Nothing)
    End Interface

    <ComImport, Guid("666A5E44-7CBF-4E6C-9A5E-225E0F7D9732")>
    Public Interface Shapes
        Inherits IEnumerable
        ReadOnly Property Count As Integer
        <Dynamic> ReadOnly Property Parent As Object
        ReadOnly Property Range(Index As Object) As ShapeRange
        Function AddChart(Optional XlChartType As Object = Nothing, Optional Left As Object = Nothing, Optional Top As Object = Nothing, Optional Width As Object = Nothing, Optional Height As Object = Nothing) As Shape
        Function AddPicture(Filename As String, LinkToFile As MsoTriState, SaveWithDocument As MsoTriState, Left As Single, Top As Single, Width As Single, Height As Single) As Shape
        Function AddShape(Type As MsoAutoShapeType, Left As Single, Top As Single, Width As Single, Height As Single) As Shape
        Function Item(Index As Object) As Shape
    End Interface

    Public Interface DrawingObjects
        Inherits IEnumerable
        ReadOnly Property Count As Integer
        ReadOnly Property ShapeRange As ShapeRange
        Function Item(Index As Object) As <Dynamic> Object
    End Interface

    Public Interface Picture
        <Dynamic> ReadOnly Property Parent As Object
        Property Height As Double
        Property Left As Double
        Property Locked As Boolean
        Property Name As String
        Property Placement As Object
        ReadOnly Property ShapeRange As ShapeRange
        Property Top As Double
        Property Width As Double
        Function Delete() As Object
    End Interface

    Public Interface TextBox
        ReadOnly Property Application As Application
        <Dynamic> ReadOnly Property Parent As Object
        Property Height As Double
        Property Left As Double
        ReadOnly Property ShapeRange As ShapeRange
        Property Top As Double
        Property Width As Double
        Function Delete() As Object
    End Interface

    Public Interface Button
        Property AutoSize As Boolean
        Property Height As Double
        Property Left As Double
        Property Name As String
        Property OnAction As String
        Property Text As String
        Property Top As Double
        Property Width As Double
        Function Delete() As Object
    End Interface

    Public Interface Buttons
        Inherits IEnumerable
        ReadOnly Property Count As Integer
        Function Add(Left As Double, Top As Double, Width As Double, Height As Double) As Button
        Function Item(Index As Object) As Button
    End Interface

    Public Interface _OLEObject
        <Dynamic> ReadOnly Property [Object] As Object
        Function Activate() As Object
    End Interface

    Public Interface OLEObject
        Inherits _OLEObject
    End Interface

    Public Interface OLEObjects
        Inherits IEnumerable
        ReadOnly Property Count As Integer
        Function Add(Optional ClassType As Object = Nothing, Optional Filename As Object = Nothing, Optional Link As Object = Nothing, Optional DisplayAsIcon As Object = Nothing, Optional IconFileName As Object = Nothing, Optional IconIndex As Object = Nothing, Optional IconLabel As Object = Nothing, Optional Left As Object = Nothing, Optional Top As Object = Nothing, Optional Width As Object = Nothing, Optional Height As Object = Nothing) As OLEObject
    End Interface

    ' Tables, sorting, filters, scenarios, pivots

    Public Interface ListObject
        Property AlternativeText As String
        Property Name As String
        ReadOnly Property Range As Range
        Property ShowAutoFilter As Boolean
        Property TableStyle As Object
        Sub Delete()
    End Interface

    Public Interface ListObjects
        Inherits IEnumerable
        ReadOnly Property Count As Integer
        Default ReadOnly Property Item(Index As Object) As ListObject
        Function Add(Optional SourceType As XlListObjectSourceType = XlListObjectSourceType.xlSrcRange, Optional Source As Object = Nothing, Optional LinkSource As Object = Nothing, Optional XlListObjectHasHeaders As XlYesNoGuess = XlYesNoGuess.xlGuess, Optional Destination As Object = Nothing, Optional TableStyleName As Object = Nothing) As ListObject
    End Interface

    Public Interface SortField
        Property CustomOrder As Object
        Property DataOption As XlSortDataOption
        ReadOnly Property Key As Range
        Property Order As XlSortOrder
        Property Priority As Integer
        Property SortOn As XlSortOn
    End Interface

    Public Interface SortFields
        Inherits IEnumerable
        ReadOnly Property Count As Integer
        Default ReadOnly Property Item(Index As Object) As SortField
        Function Add(Key As Range, Optional SortOn As Object = Nothing, Optional Order As Object = Nothing, Optional CustomOrder As Object = Nothing, Optional DataOption As Object = Nothing) As SortField
    End Interface

    Public Interface Sort
        Property Header As XlYesNoGuess
        Property MatchCase As Boolean
        Property Orientation As XlSortOrientation
        ReadOnly Property SortFields As SortFields
        Property SortMethod As XlSortMethod
    End Interface

    Public Interface Filter
        ReadOnly Property Count As Integer
        ReadOnly Property Criteria1 As Object
        ReadOnly Property Criteria2 As Object
        ReadOnly Property [On] As Boolean
        Property [Operator] As XlAutoFilterOperator
    End Interface

    Public Interface Filters
        Inherits IEnumerable
        ReadOnly Property Count As Integer
        Default ReadOnly Property Item(Index As Integer) As Filter
    End Interface

    Public Interface AutoFilter
        ReadOnly Property FilterMode As Boolean
        ReadOnly Property Filters As Filters
        ReadOnly Property Range As Range
        ReadOnly Property Sort As Sort
        Sub ApplyFilter()
    End Interface

    <ComImport, Guid("CF502A31-67A7-45AA-8B6D-2F45CFBD5D90")>
    Public Interface Scenario
        ReadOnly Property ChangingCells As Range
        Property Comment As String
        Property Hidden As Boolean
        Property Locked As Boolean
        Property Name As String
        <Dynamic> ReadOnly Property Parent As Object
        ReadOnly Property Values(Optional Index As Object = Nothing) As Object
        Function Delete() As Object
        Function Show() As Object
    End Interface

    Public Interface Scenarios
        Inherits IEnumerable
        ReadOnly Property Count As Integer
        Function Add(Name As String, ChangingCells As Object, Optional Values As Object = Nothing, Optional Comment As Object = Nothing, Optional Locked As Object = Nothing, Optional Hidden As Object = Nothing) As Scenario
        Function Item(Index As Object) As Scenario
    End Interface

    Public Interface PivotTable
        Property SourceData As Object
    End Interface

    Public Interface PivotTables
        Inherits IEnumerable
        ReadOnly Property Count As Integer
        Function Item(Index As Object) As PivotTable
    End Interface

    ' Charts

    Public Interface ChartFormat
        ReadOnly Property Fill As FillFormat
        ReadOnly Property Line As LineFormat
        ReadOnly Property TextFrame2 As TextFrame2
    End Interface

    <ComImport, Guid("118EEA2D-30E0-4546-B0F9-AA289D01D93C")>
    Public Interface _Chart
        ReadOnly Property Application As Application
        <Dynamic> ReadOnly Property Parent As Object
        ReadOnly Property ChartArea As ChartArea
        ReadOnly Property ChartTitle As ChartTitle
        Property ChartType As XlChartType
        Property HasLegend As Boolean
        Property HasTitle As Boolean
        ReadOnly Property Legend As Legend
        Property Name As String
        ReadOnly Property PlotArea As PlotArea
        Property PlotBy As Object
        Property PlotVisibleOnly As Boolean
        Property Visible As XlSheetVisibility
        ReadOnly Property HasAxis(Optional Index1 As Object = Nothing, Optional Index2 As Object = Nothing) As Object
        Function Axes(Optional Type As Object = Nothing, Optional AxisGroup As XlAxisGroup = XlAxisGroup.xlPrimary) As <Dynamic> Object
        Sub Activate()
        Sub ApplyChartTemplate(Filename As String)
        Function ChartGroups(Optional Index As Object = Nothing) As <Dynamic> Object
        Function CopyPicture(Optional Appearance As XlPictureAppearance = XlPictureAppearance.xlScreen, Optional Format As XlCopyPictureFormat = XlCopyPictureFormat.xlPicture, Optional Size As Object = Nothing) As Object
        Sub GetChartElement(x As Integer, y As Integer, ByRef ElementID As Integer, ByRef Arg1 As Integer, ByRef Arg2 As Integer)
        Function Location(Where As XlChartLocation, Optional Name As Object = Nothing) As Chart
        Sub Refresh()
        Sub SaveChartTemplate(Filename As String)
        Sub [Select](Optional Replace As Object = Nothing)
        Function SeriesCollection(Optional Index As Object = Nothing) As <Dynamic> Object
        Sub SetElement(Element As MsoChartElementType)
        Sub SetSourceData(Source As Range, Optional PlotBy As Object = Nothing)
    End Interface

    Public Interface Chart
        Inherits _Chart, ChartEvents_Event
    End Interface

    Public Interface ChartArea
        ReadOnly Property Format As ChartFormat
        Property Height As Double
        Property Left As Double
        <Dynamic> ReadOnly Property Parent As Object
        Property Top As Double
        Property Width As Double
        Function Clear() As Object
        Function Copy() As Object
        Function [Select]() As Object
    End Interface

    Public Interface ChartTitle
        Property Caption As String
        ReadOnly Property Format As ChartFormat
    End Interface

    Public Interface ChartObject
        ReadOnly Property BottomRightCell As Range
        ReadOnly Property Chart As Chart
        Property Height As Double
        Property Name As String
        <Dynamic> ReadOnly Property Parent As Object
        ReadOnly Property ShapeRange As ShapeRange
        ReadOnly Property TopLeftCell As Range
        Property Width As Double
        Function Activate() As Object
        Function Copy() As Object
        Function Delete() As Object
        Function [Select](Optional Replace As Object = Nothing) As Object
    End Interface

    Public Interface ChartObjects
        Inherits IEnumerable
        ReadOnly Property Count As Integer
        ReadOnly Property ShapeRange As ShapeRange
        Function Add(Left As Double, Top As Double, Width As Double, Height As Double) As ChartObject
        Function Copy() As Object
        Function Item(Index As Object) As <Dynamic> Object
    End Interface

    Public Interface ChartGroup
        ReadOnly Property DownBars As DownBars
        Property HasHiLoLines As Boolean
        Property HasUpDownBars As Boolean
        ReadOnly Property HiLoLines As HiLoLines
        ReadOnly Property UpBars As UpBars
    End Interface

    Public Interface ChartGroups
        Inherits IEnumerable
        ReadOnly Property Count As Integer
        Function Item(Index As Object) As ChartGroup
    End Interface

    Public Interface UpBars
        ReadOnly Property Format As ChartFormat
    End Interface

    Public Interface DownBars
        ReadOnly Property Format As ChartFormat
    End Interface

    Public Interface HiLoLines
        ReadOnly Property Border As Border
        ReadOnly Property Format As ChartFormat
    End Interface

    Public Interface Axis
        Property AxisBetweenCategories As Boolean
        Property CategoryNames As Object
        ReadOnly Property AxisTitle As AxisTitle
        Property BaseUnit As XlTimeUnit
        Property BaseUnitIsAuto As Boolean
        Property CategoryType As XlCategoryType
        Property Crosses As XlAxisCrosses
        Property CrossesAt As Double
        Property DisplayUnit As XlDisplayUnit
        Property DisplayUnitCustom As Double
        Property HasDisplayUnitLabel As Boolean
        Property HasMajorGridlines As Boolean
        Property HasMinorGridlines As Boolean
        Property HasTitle As Boolean
        Property MajorUnit As Double
        Property MajorUnitIsAuto As Boolean
        Property MaximumScale As Double
        Property MaximumScaleIsAuto As Boolean
        Property MinimumScale As Double
        Property MinimumScaleIsAuto As Boolean
        Property ReversePlotOrder As Boolean
        Property TickLabelPosition As XlTickLabelPosition
        Property TickLabelSpacingIsAuto As Boolean
        ReadOnly Property TickLabels As TickLabels
        ReadOnly Property DisplayUnitLabel As DisplayUnitLabel
        Function Delete() As Object
    End Interface

    Public Interface AxisTitle
        ReadOnly Property Application As Application
        Property Left As Double
        Property Position As XlChartElementPosition
        Property Text As String
        ReadOnly Property Width As Double
    End Interface

    Public Interface DisplayUnitLabel
        Property Formula As String
    End Interface

    Public Interface TickLabels
        Property NumberFormat As String
        Property NumberFormatLocal As Object
        Property Orientation As XlTickLabelOrientation
    End Interface

    Public Interface Legend
        ReadOnly Property Format As ChartFormat
        Property Height As Double
        Property IncludeInLayout As Boolean
        Property Left As Double
        Property Position As XlLegendPosition
        Property Top As Double
        Property Width As Double
        Function LegendEntries(Optional Index As Object = Nothing) As <Dynamic> Object
    End Interface

    Public Interface LegendEntry
        ReadOnly Property Font As Font
        ReadOnly Property Format As ChartFormat
        Function Delete() As Object
    End Interface

    Public Interface LegendEntries
        Inherits IEnumerable
        ReadOnly Property Count As Integer
        Function Item(Index As Object) As LegendEntry
    End Interface

    Public Interface PlotArea
        Property Height As Double
        Property InsideLeft As Double
        Property Left As Double
        Property Position As XlChartElementPosition
        Property Top As Double
        Property Width As Double
    End Interface

    Public Interface DataLabel
        Property AutoText As Boolean
        ReadOnly Property Border As Border
        ReadOnly Property Font As Font
        ReadOnly Property Format As ChartFormat
        ReadOnly Property Height As Double
        ReadOnly Property Interior As Interior
        Property Left As Double
        Property NumberFormat As String
        Property Position As XlDataLabelPosition
        Property ShowCategoryName As Boolean
        Property ShowSeriesName As Boolean
        Property ShowValue As Boolean
        Property Text As String
        Property Top As Double
    End Interface

    Public Interface DataLabels
        Inherits IEnumerable
        ReadOnly Property Count As Integer
        Property HorizontalAlignment As Object
        Property ShowCategoryName As Boolean
        Property ShowSeriesName As Boolean
        Property ShowValue As Boolean
    End Interface

    Public Interface Point
        ReadOnly Property DataLabel As DataLabel
        Property HasDataLabel As Boolean
        ReadOnly Property Interior As Interior
        ReadOnly Property Left As Double
        Property MarkerBackgroundColor As Integer
        Property MarkerForegroundColor As Integer
        Property MarkerSize As Integer
        Property MarkerStyle As XlMarkerStyle
        ReadOnly Property Top As Double
        Function [Select]() As Object
    End Interface

    Public Interface Points
        Inherits IEnumerable
        ReadOnly Property Count As Integer
        Function Item(Index As Integer) As Point
    End Interface

    Public Interface Series
        Property AxisGroup As XlAxisGroup
        ReadOnly Property Border As Border
        Property ChartType As XlChartType
        ReadOnly Property Format As ChartFormat
        Property Formula As String
        Property HasDataLabels As Boolean
        ReadOnly Property Interior As Interior
        Property MarkerBackgroundColor As Integer
        Property MarkerForegroundColorIndex As XlColorIndex
        Property MarkerSize As Integer
        Property MarkerStyle As XlMarkerStyle
        Property Name As String
        Property Values As Object
        Property XValues As Object
        Function DataLabels(Optional Index As Object = Nothing) As <Dynamic> Object
        Function Delete() As Object
        Function Points(Optional Index As Object = Nothing) As <Dynamic> Object
    End Interface

    Public Interface SeriesCollection
        Inherits IEnumerable
        ReadOnly Property Count As Integer
        Function Item(Index As Object) As Series
        Function NewSeries() As Series
    End Interface
End Namespace
