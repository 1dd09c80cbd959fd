' Stand-in for Excel (part of the in-memory Excel behind the interop interfaces): the application —
' its workbooks and windows, selection, clipboard within the stand-in, settings, command bars and
' COM add-ins, macros a host registers, and the application events the code subscribes to.
' "New Application()" makes one (CoClass), as it starts Excel.
Imports System.Collections
Imports System.Collections.Generic
Imports System.Globalization
Imports System.IO
Imports System.Linq
Imports System.Runtime.InteropServices
Imports Microsoft.Office.Core
Imports Microsoft.Office.Core.StandIn

Namespace Microsoft.Office.Interop.Excel

    Public Class WindowClass
        Implements Window

        Private Shared _nextHwnd As Integer = &H10000
        Private ReadOnly _workbook As WorkbookClass

        Public Sub New(workbook As WorkbookClass)
            _workbook = workbook
            _nextHwnd += 16
            Hwnd = _nextHwnd
        End Sub

        Public ReadOnly Property Application As Application Implements Window.Application
            Get
                Return _workbook.App
            End Get
        End Property

        Public ReadOnly Property ActiveSheet As Object Implements Window.ActiveSheet
            Get
                Return _workbook.ActiveSheetObject
            End Get
        End Property

        Public ReadOnly Property ActiveCell As Range Implements Window.ActiveCell
            Get
                Dim s = _workbook.ActiveSheetObject
                Return s.MakeRange(New CellArea(s.ActiveCellRow, s.ActiveCellCol, s.ActiveCellRow, s.ActiveCellCol))
            End Get
        End Property

        Private _caption As Object

        Public Property Caption As Object Implements Window.Caption
            Get
                Return If(_caption, _workbook.Name)
            End Get
            Set(v As Object)
                _caption = v
            End Set
        End Property

        Public Property DisplayGridlines As Boolean = True Implements Window.DisplayGridlines
        Public Property FreezePanes As Boolean Implements Window.FreezePanes
        Public Property Height As Double = 600 Implements Window.Height

        Public ReadOnly Property Index As Integer Implements Window.Index
            Get
                Return _workbook.App.WorkbookList.IndexOf(_workbook) + 1
            End Get
        End Property

        Public ReadOnly Property SelectedSheets As Sheets Implements Window.SelectedSheets
            Get
                Return New SelectedSheetsClass(_workbook)
            End Get
        End Property

        ''' <summary>The selected shapes where shapes are selected, else the selected cells.</summary>
        Public ReadOnly Property Selection As Object Implements Window.Selection
            Get
                Dim shapes = _workbook.App.SelectedShapes
                If shapes IsNot Nothing AndAlso shapes.Count > 0 AndAlso shapes(0).Owner.Sheet Is _workbook.ActiveSheetObject Then
                    Return If(shapes.Count = 1, CObj(shapes(0)), New DrawingObjectsClass(shapes))
                End If
                Dim s = _workbook.ActiveSheetObject
                Return s.MakeRange(s.SelectionAreas)
            End Get
        End Property

        Public Property Split As Boolean Implements Window.Split
        Public Property SplitRow As Integer Implements Window.SplitRow
        Public Property View As XlWindowView = XlWindowView.xlNormalView Implements Window.View
        Public Property Visible As Boolean = True Implements Window.Visible

        ''' <summary>The cells in view: from the scroll position, as many rows and columns as the window's size holds at the zoom.</summary>
        Public ReadOnly Property VisibleRange As Range Implements Window.VisibleRange
            Get
                Dim s = _workbook.ActiveSheetObject
                Dim scale = Convert.ToDouble(Zoom) / 100.0R
                Dim row = s.ScrollRow, acc = 0.0R
                While acc < Height / scale AndAlso row < A1.MaxRows
                    acc += s.RowHeight(row) : row += 1
                End While
                Dim col = s.ScrollColumn
                acc = 0
                While acc < Width / scale AndAlso col < A1.MaxCols
                    acc += s.ColumnWidth(col) * WorksheetClass.PointsPerWidthUnit : col += 1
                End While
                Return s.MakeRange(New CellArea(s.ScrollRow, s.ScrollColumn, row - 1, col - 1))
            End Get
        End Property

        Public Property Width As Double = 1000 Implements Window.Width
        Public Property WindowState As XlWindowState = XlWindowState.xlMaximized Implements Window.WindowState
        Public Property Zoom As Object = 100.0R Implements Window.Zoom
        Public ReadOnly Property Hwnd As Integer Implements Window.Hwnd

        Public Function Activate() As Object Implements Window.Activate
            _workbook.Activate()
            Return True
        End Function

        Public Function Close(Optional SaveChanges As Object = Nothing, Optional Filename As Object = Nothing, Optional RouteWorkbook As Object = Nothing) As Boolean Implements Window.Close
            _workbook.Close(SaveChanges, Filename, RouteWorkbook)
            Return Not _workbook.App.WorkbookList.Contains(_workbook)
        End Function

        Public Function SmallScroll(Optional Down As Object = Nothing, Optional Up As Object = Nothing, Optional ToRight As Object = Nothing, Optional ToLeft As Object = Nothing) As Object Implements Window.SmallScroll
            Dim s = _workbook.ActiveSheetObject
            Dim n = Function(o As Object) If(RangeClass.IsMissing(o), 0, Convert.ToInt32(o))
            s.ScrollRow = Math.Max(1, Math.Min(A1.MaxRows, s.ScrollRow + n(Down) - n(Up)))
            s.ScrollColumn = Math.Max(1, Math.Min(A1.MaxCols, s.ScrollColumn + n(ToRight) - n(ToLeft)))
            Return True
        End Function

        Private Class SelectedSheetsClass
            Implements Sheets

            Private ReadOnly _workbook As WorkbookClass

            Public Sub New(workbook As WorkbookClass)
                _workbook = workbook
            End Sub

            Public ReadOnly Property Count As Integer Implements Sheets.Count
                Get
                    Return 1
                End Get
            End Property

            Public ReadOnly Property Parent As Object Implements Sheets.Parent
                Get
                    Return _workbook
                End Get
            End Property

            Default Public ReadOnly Property Item(Index As Object) As Object Implements Sheets.Item
                Get
                    If Convert.ToInt32(Index) <> 1 Then Throw New COMException("Invalid index.", &H8002000B)
                    Return _workbook.ActiveSheetObject
                End Get
            End Property

            Public Property Visible As Object Implements Sheets.Visible
                Get
                    Return _workbook.ActiveSheetObject.Visible
                End Get
                Set(v As Object)
                    _workbook.ActiveSheetObject.Visible = CType(Convert.ToInt32(v), XlSheetVisibility)
                End Set
            End Property

            Public Function Add(Optional Before As Object = Nothing, Optional After As Object = Nothing, Optional Count As Object = Nothing, Optional Type As Object = Nothing) As Object Implements Sheets.Add
                Return _workbook.Sheets.Add(Before, After, Count, Type)
            End Function

            Public Sub [Select](Optional Replace As Object = Nothing) Implements Sheets.Select
            End Sub

            Public Function GetEnumerator() As IEnumerator Implements IEnumerable.GetEnumerator
                Return New List(Of Object) From {_workbook.ActiveSheetObject}.GetEnumerator()
            End Function
        End Class
    End Class

    Public Class WindowsClass
        Implements Windows

        Private ReadOnly _items As List(Of WindowClass)

        Public Sub New(items As List(Of WindowClass))
            _items = items
        End Sub

        Public ReadOnly Property Count As Integer Implements Windows.Count
            Get
                Return _items.Count
            End Get
        End Property

        Default Public ReadOnly Property _Default(Index As Object) As Window Implements Windows._Default
            Get
                Return Item(Index)
            End Get
        End Property

        Public ReadOnly Property Item(Index As Object) As Window Implements Windows.Item
            Get
                If TypeOf Index Is String Then Return _items.First(Function(w) String.Equals(CStr(w.Caption), CStr(Index), StringComparison.OrdinalIgnoreCase))
                Return _items(Convert.ToInt32(Index) - 1)
            End Get
        End Property

        Public Function Arrange(Optional ArrangeStyle As XlArrangeStyle = XlArrangeStyle.xlArrangeStyleTiled, Optional ActiveWorkbook As Object = Nothing, Optional SyncHorizontal As Object = Nothing, Optional SyncVertical As Object = Nothing) As Object Implements Windows.Arrange
            For Each w In _items
                w.WindowState = XlWindowState.xlNormal
            Next
            Return True
        End Function

        Public Function GetEnumerator() As IEnumerator Implements IEnumerable.GetEnumerator
            Return _items.ToList().GetEnumerator()
        End Function
    End Class

    Public Class AddInClass
        Implements AddIn

        Public Sub New(fullName As String)
            Me.FullName = fullName
        End Sub

        Public ReadOnly Property Name As String Implements AddIn.Name
            Get
                Return Path.GetFileName(FullName)
            End Get
        End Property

        Public ReadOnly Property FullName As String Implements AddIn.FullName
        Public Property Installed As Boolean Implements AddIn.Installed

        Public ReadOnly Property IsOpen As Boolean Implements AddIn.IsOpen
            Get
                Return Installed
            End Get
        End Property
    End Class

    Public Class AddInsClass
        Implements AddIns

        Friend ReadOnly Items As New List(Of AddInClass)()

        Public ReadOnly Property Count As Integer Implements AddIns.Count
            Get
                Return Items.Count
            End Get
        End Property

        Default Public ReadOnly Property Item(Index As Object) As AddIn Implements AddIns.Item
            Get
                If TypeOf Index Is String Then
                    Dim a = Items.FirstOrDefault(Function(x) String.Equals(x.Name, CStr(Index), StringComparison.OrdinalIgnoreCase) OrElse String.Equals(Path.GetFileNameWithoutExtension(x.Name), CStr(Index), StringComparison.OrdinalIgnoreCase))
                    If a Is Nothing Then Throw New COMException("Invalid index.", &H8002000B)
                    Return a
                End If
                Return Items(Convert.ToInt32(Index) - 1)
            End Get
        End Property

        Public Function Add(Filename As String, Optional CopyFile As Object = Nothing) As AddIn Implements AddIns.Add
            Dim existing = Items.FirstOrDefault(Function(x) String.Equals(x.FullName, Filename, StringComparison.OrdinalIgnoreCase))
            If existing IsNot Nothing Then Return existing
            Dim a As New AddInClass(Filename)
            Items.Add(a)
            Return a
        End Function

        Public Function GetEnumerator() As IEnumerator Implements IEnumerable.GetEnumerator
            Return Items.ToList().GetEnumerator()
        End Function
    End Class

    ''' <summary>A built-in dialog: no one sits at this desktop to answer it, so Show answers as cancelled.</summary>
    Public Class DialogClass
        Implements Dialog

        Friend ShownCount As Integer

        Public Function Show(Optional Arg1 As Object = Nothing, Optional Arg2 As Object = Nothing, Optional Arg3 As Object = Nothing, Optional Arg4 As Object = Nothing, Optional Arg5 As Object = Nothing, Optional Arg6 As Object = Nothing, Optional Arg7 As Object = Nothing, Optional Arg8 As Object = Nothing, Optional Arg9 As Object = Nothing, Optional Arg10 As Object = Nothing, Optional Arg11 As Object = Nothing, Optional Arg12 As Object = Nothing, Optional Arg13 As Object = Nothing, Optional Arg14 As Object = Nothing, Optional Arg15 As Object = Nothing, Optional Arg16 As Object = Nothing, Optional Arg17 As Object = Nothing, Optional Arg18 As Object = Nothing, Optional Arg19 As Object = Nothing, Optional Arg20 As Object = Nothing, Optional Arg21 As Object = Nothing, Optional Arg22 As Object = Nothing, Optional Arg23 As Object = Nothing, Optional Arg24 As Object = Nothing, Optional Arg25 As Object = Nothing, Optional Arg26 As Object = Nothing, Optional Arg27 As Object = Nothing, Optional Arg28 As Object = Nothing, Optional Arg29 As Object = Nothing, Optional Arg30 As Object = Nothing) As Boolean Implements Dialog.Show
            ShownCount += 1
            Return False
        End Function
    End Class

    Public Class DialogsClass
        Implements Dialogs

        Friend ReadOnly Items As New Dictionary(Of XlBuiltInDialog, DialogClass)()

        Public ReadOnly Property Count As Integer Implements Dialogs.Count
            Get
                Return Items.Count
            End Get
        End Property

        Default Public ReadOnly Property Item(Index As XlBuiltInDialog) As Dialog Implements Dialogs.Item
            Get
                Dim d As DialogClass = Nothing
                If Not Items.TryGetValue(Index, d) Then
                    d = New DialogClass()
                    Items(Index) = d
                End If
                Return d
            End Get
        End Property

        Public Function GetEnumerator() As IEnumerator Implements IEnumerable.GetEnumerator
            Return Items.Values.GetEnumerator()
        End Function
    End Class

    Public Class ErrorCheckingOptionsClass
        Implements ErrorCheckingOptions

        Public Property BackgroundChecking As Boolean = True Implements ErrorCheckingOptions.BackgroundChecking
    End Class

    Public Class ProtectedViewWindowsClass
        Implements ProtectedViewWindows

        Public ReadOnly Property Count As Integer Implements ProtectedViewWindows.Count
            Get
                Return 0
            End Get
        End Property

        Public Function GetEnumerator() As IEnumerator Implements IEnumerable.GetEnumerator
            Return New List(Of Object)().GetEnumerator()
        End Function
    End Class

    ''' <summary>The worksheet functions the code calls, over the values it passes (ranges give their cells' values).</summary>
    Public Class WorksheetFunctionClass
        Implements WorksheetFunction

        ' Excel's error values arrive as Int32 error codes (CVErr).
        Friend Shared Function IsErrorValue(v As Object) As Boolean
            Return TypeOf v Is Integer AndAlso CInt(v) <= -2146826200 AndAlso CInt(v) >= -2146826300
        End Function

        Private Shared Function Values(arg As Object) As IEnumerable(Of Object)
            If RangeClass.IsMissing(arg) Then Return Enumerable.Empty(Of Object)()
            Dim r = TryCast(arg, RangeClass)
            If r IsNot Nothing Then Return r.StoredCells().Select(Function(t) If(t.Item3.Value, If(t.Item3.Formula IsNot Nothing, CObj(""), Nothing)))
            If TypeOf arg Is Array Then Return DirectCast(arg, Array).Cast(Of Object)()
            Return {arg}
        End Function

        Private Shared Function FirstValue(arg As Object) As Object
            Dim r = TryCast(arg, RangeClass)
            Return If(r IsNot Nothing, r.Sheet.GetCell(r.AreaList(0).Row1, r.AreaList(0).Col1)?.Value, arg)
        End Function

        Public Function CountA(Arg1 As Object, Optional Arg2 As Object = Nothing, Optional Arg3 As Object = Nothing) As Double Implements WorksheetFunction.CountA
            Return Values(Arg1).Concat(Values(Arg2)).Concat(Values(Arg3)).Count(Function(v) v IsNot Nothing)
        End Function

        Public Function IsErr(Arg1 As Object) As Boolean Implements WorksheetFunction.IsErr
            Dim v = FirstValue(Arg1)
            Return IsErrorValue(v) AndAlso CInt(v) <> -2146826246
        End Function

        Public Function IsError(Arg1 As Object) As Boolean Implements WorksheetFunction.IsError
            Return IsErrorValue(FirstValue(Arg1))
        End Function

        Public Function IsLogical(Arg1 As Object) As Boolean Implements WorksheetFunction.IsLogical
            Return TypeOf FirstValue(Arg1) Is Boolean
        End Function

        Public Function IsNumber(Arg1 As Object) As Boolean Implements WorksheetFunction.IsNumber
            Dim v = FirstValue(Arg1)
            Return (TypeOf v Is Double OrElse TypeOf v Is Single OrElse TypeOf v Is Decimal OrElse TypeOf v Is Long OrElse TypeOf v Is Short) OrElse (TypeOf v Is Integer AndAlso Not IsErrorValue(v))
        End Function

        Public Function IsText(Arg1 As Object) As Boolean Implements WorksheetFunction.IsText
            Return TypeOf FirstValue(Arg1) Is String
        End Function

        ''' <summary>TEXT(value, format): the value shown in the number format.</summary>
        Public Function Text(Arg1 As Object, Arg2 As Object) As String Implements WorksheetFunction.Text
            Dim cell As New CellData() With {.NumberFormat = CStr(Arg2)}
            RangeClass.Assign(cell, FirstValue(Arg1))
            Return RangeClass.FormatValue(cell)
        End Function

        Public Function Proper(Arg1 As String) As String Implements WorksheetFunction.Proper
            Dim chars = If(Arg1, "").ToLower(CultureInfo.CurrentCulture).ToCharArray()
            For i = 0 To chars.Length - 1
                If Char.IsLetter(chars(i)) AndAlso (i = 0 OrElse Not Char.IsLetter(chars(i - 1))) Then chars(i) = Char.ToUpper(chars(i), CultureInfo.CurrentCulture)
            Next
            Return New String(chars)
        End Function
    End Class

    Public Class ApplicationClass
        Inherits LateBoundObject
        Implements Application

        Private Shared _nextHwnd As Integer = &H20000
        Friend ReadOnly WorkbookList As New List(Of WorkbookClass)()
        Private _active As WorkbookClass
        Private _bookCounter As Integer
        Private ReadOnly _commandBars As CommandBarsStandIn
        Private ReadOnly _comAddIns As COMAddInsStandIn
        Private ReadOnly _addIns As New AddInsClass()
        Private ReadOnly _dialogs As New DialogsClass()
        Private ReadOnly _errorChecking As New ErrorCheckingOptionsClass()
        Private ReadOnly _vbe As New Global.Microsoft.Vbe.Interop.VBEStandIn()
        Private _calculation As XlCalculation = XlCalculation.xlCalculationAutomatic
        Private _cutCopyMode As XlCutCopyMode

        Public Sub New()
            _nextHwnd += 16
            Hwnd = _nextHwnd
            _commandBars = New CommandBarsStandIn(Me)
            Dim menuBar = _commandBars.Add("Worksheet Menu Bar", MsoBarPosition.msoBarMenuBar, True, False)
            ' The command (Id 18) that Excel disables while a cell is edited in place.
            _editCommand = menuBar.Controls.Add(MsoControlType.msoControlButton, EditCommandId)
            _commandBars.Add("Cell", MsoBarPosition.msoBarPopup, False, False)
            _commandBars.Add("Standard", MsoBarPosition.msoBarTop, False, False)
            _commandBars.Add("Formatting", MsoBarPosition.msoBarTop, False, False)
            _comAddIns = New COMAddInsStandIn(Me)
            LanguageSettings = New LanguageSettingsStandIn(Me)
            DefaultFilePath = Path.GetTempPath()
            UserName = Environment.UserName
            Dim nf = CultureInfo.CurrentCulture.NumberFormat
            DecimalSeparator = nf.NumberDecimalSeparator
            ThousandsSeparator = nf.NumberGroupSeparator
        End Sub

        ' The stand-in's own state, for the host and the example that drive it

        Public Const EditCommandId As Integer = 18
        Private ReadOnly _editCommand As CommandBarControl

        ''' <summary>A cell being edited in place (as the user typing into it): Excel's edit command is disabled meanwhile.</summary>
        Public Property CellEditMode As Boolean
            Get
                Return Not _editCommand.Enabled
            End Get
            Set(v As Boolean)
                _editCommand.Enabled = Not v
            End Set
        End Property

        ''' <summary>Macros the host registers by name; Run calls them.</summary>
        Public ReadOnly Property Macros As New Dictionary(Of String, Func(Of Object(), Object))(StringComparer.OrdinalIgnoreCase)

        ''' <summary>The automation add-ins Excel has loaded (its OPEN keys' /A entries): formulas call their worksheet functions by name.</summary>
        Public ReadOnly Property AutomationAddIns As New List(Of Object)()

        Private _caller As RangeClass

        ''' <summary>The cell whose formula is being calculated, as Excel tells a worksheet function.</summary>
        Public ReadOnly Property Caller(Optional Index As Object = Nothing) As Object Implements _Application.Caller
            Get
                Return _caller
            End Get
        End Property

        ''' <summary>
        ''' Calculates a cell whose formula is one call of an automation add-in's worksheet function, =NAME(arguments):
        ''' each argument as Evaluate reads it (a reference gives its value), the function called by name through the
        ''' add-in's dispatch (IReflect, as IDispatch reaches a managed object) with the cell as Caller. Other formulas
        ''' stay uncalculated.
        ''' </summary>
        Friend Sub CalculateCell(cellRange As RangeClass, cell As CellData)
            Dim m = System.Text.RegularExpressions.Regex.Match(If(cell.Formula, ""), "^=\s*([A-Za-z_][\w.]*)\s*\((.*)\)\s*$")
            If Not m.Success OrElse AutomationAddIns.Count = 0 Then Return
            Dim args As New List(Of Object)()
            For Each argument In SplitArguments(m.Groups(2).Value)
                Dim v = Evaluate(argument)
                If TypeOf v Is RangeClass Then v = DirectCast(cellRange.Sheet.Evaluate(argument), RangeClass).Value2
                args.Add(v)
            Next
            For Each addIn In AutomationAddIns.OfType(Of System.Reflection.IReflect)()
                Dim previous = _caller
                _caller = cellRange
                Try
                    cell.Value = addIn.InvokeMember(m.Groups(1).Value, System.Reflection.BindingFlags.InvokeMethod Or System.Reflection.BindingFlags.IgnoreCase, Nothing, addIn, args.ToArray(), Nothing, CultureInfo.InvariantCulture, Nothing)
                    Return
                Catch ex As MissingMethodException
                Finally
                    _caller = previous
                End Try
            Next
        End Sub

        ''' <summary>A formula's arguments: split at the commas outside quotes and parentheses.</summary>
        Private Shared Function SplitArguments(text As String) As List(Of String)
            Dim result As New List(Of String)()
            Dim depth = 0, quoted = False, start = 0
            For i = 0 To text.Length - 1
                Dim ch = text(i)
                If ch = """"c Then
                    quoted = Not quoted
                ElseIf Not quoted AndAlso ch = "("c Then
                    depth += 1
                ElseIf Not quoted AndAlso ch = ")"c Then
                    depth -= 1
                ElseIf Not quoted AndAlso depth = 0 AndAlso ch = ","c Then
                    result.Add(text.Substring(start, i - start).Trim())
                    start = i + 1
                End If
            Next
            If text.Trim().Length > 0 Then result.Add(text.Substring(start).Trim())
            Return result
        End Function

        ''' <summary>Keys bound by OnKey, with the procedure each runs ("" disables the key).</summary>
        Public ReadOnly Property KeyBindings As New Dictionary(Of String, String)(StringComparer.OrdinalIgnoreCase)

        ''' <summary>Keys sent by SendKeys, in order.</summary>
        Public ReadOnly Property SentKeys As New List(Of String)()

        ''' <summary>Ranges printed, by external address.</summary>
        Public ReadOnly Property Printed As New List(Of String)()

        Public Property UndoText As String
        Public Property UndoProcedure As String
        Public Property DefaultFilePath As String
        Public Property UserName As String
        Public Property Quitted As Boolean
        Public Property PictureOnClipboard As String
        Friend ClipboardSource As RangeClass
        Friend ClipboardCells As CellData(,)
        Friend SelectedShapes As List(Of ShapeClass)

        Public ReadOnly Property CommandBarsObject As CommandBarsStandIn
            Get
                Return _commandBars
            End Get
        End Property

        Public ReadOnly Property COMAddInsObject As COMAddInsStandIn
            Get
                Return _comAddIns
            End Get
        End Property

        Friend ReadOnly Property ActiveWorkbookObject As WorkbookClass
            Get
                Return _active
            End Get
        End Property

        Friend Sub SetClipboard(source As RangeClass, cells As CellData(,), mode As XlCutCopyMode)
            ClipboardSource = source
            ClipboardCells = cells
            _cutCopyMode = mode
        End Sub

        Friend Function AddWorkbook(file As String) As WorkbookClass
            _bookCounter += 1
            Dim book As New WorkbookClass(Me, "Book" & _bookCounter, 1)
            If file IsNot Nothing Then book.Load(file)
            WorkbookList.Add(book)
            If EnableEvents Then
                If file Is Nothing Then
                    RaiseEvent NewWorkbook(book)
                Else
                    RaiseEvent WorkbookOpen(book)
                End If
            End If
            book.Activate()
            Return book
        End Function

        Friend Sub RemoveWorkbook(book As WorkbookClass)
            WorkbookList.Remove(book)
            If ClipboardSource IsNot Nothing AndAlso ClipboardSource.Sheet.Workbook Is book Then SetClipboard(Nothing, Nothing, 0)
            If _active Is book Then
                _active = Nothing
                If WorkbookList.Count > 0 Then WorkbookList(WorkbookList.Count - 1).Activate()
            End If
        End Sub

        Friend Sub ActivateWorkbook(book As WorkbookClass)
            If _active Is book Then Return
            Dim old = _active
            _active = book
            If Not EnableEvents Then Return
            If old IsNot Nothing Then
                RaiseEvent WindowDeactivate(old, old.WindowObject)
                RaiseEvent WorkbookDeactivate(old)
            End If
            RaiseEvent WorkbookActivate(book)
            RaiseEvent WindowActivate(book, book.WindowObject)
        End Sub

        Friend Sub CheckSheetActive(sheet As WorksheetClass)
            If _active IsNot sheet.Workbook OrElse sheet.Workbook.ActiveSheetObject IsNot sheet Then
                Throw New COMException("Select method of Range class failed", &H800A03EC)
            End If
            SelectedShapes = Nothing
        End Sub

        Friend Sub RaiseSheetSelectionChange(sheet As WorksheetClass, target As RangeClass)
            RaiseEvent SheetSelectionChange(sheet, target)
            _commandBars.RaiseOnUpdate()
        End Sub

        Friend Sub RaiseSheetChange(sheet As WorksheetClass, target As RangeClass)
            RaiseEvent SheetChange(sheet, target)
        End Sub

        Friend Sub RaiseSheetActivate(sheet As WorksheetClass)
            If EnableEvents Then RaiseEvent SheetActivate(sheet)
        End Sub

        Friend Sub RaiseSheetDeactivate(sheet As WorksheetClass)
            If EnableEvents AndAlso sheet IsNot Nothing Then RaiseEvent SheetDeactivate(sheet)
        End Sub

        Friend Sub RaiseWorkbookBeforeClose(book As WorkbookClass, ByRef cancel As Boolean)
            RaiseEvent WorkbookBeforeClose(book, cancel)
        End Sub

        Friend Sub RaiseWorkbookBeforeSave(book As WorkbookClass, saveAsUI As Boolean, ByRef cancel As Boolean)
            RaiseEvent WorkbookBeforeSave(book, saveAsUI, cancel)
        End Sub

        Friend Sub RaiseWorkbookAfterSave(book As WorkbookClass, success As Boolean)
            RaiseEvent WorkbookAfterSave(book, success)
        End Sub

        ' Events

        Public Event NewWorkbook As AppEvents_NewWorkbookEventHandler Implements AppEvents_Event.NewWorkbook
        Public Event SheetSelectionChange As AppEvents_SheetSelectionChangeEventHandler Implements AppEvents_Event.SheetSelectionChange
        Public Event SheetChange As AppEvents_SheetChangeEventHandler Implements AppEvents_Event.SheetChange
        Public Event SheetActivate As AppEvents_SheetActivateEventHandler Implements AppEvents_Event.SheetActivate
        Public Event SheetDeactivate As AppEvents_SheetDeactivateEventHandler Implements AppEvents_Event.SheetDeactivate
        Public Event WorkbookOpen As AppEvents_WorkbookOpenEventHandler Implements AppEvents_Event.WorkbookOpen
        Public Event WorkbookActivate As AppEvents_WorkbookActivateEventHandler Implements AppEvents_Event.WorkbookActivate
        Public Event WorkbookDeactivate As AppEvents_WorkbookDeactivateEventHandler Implements AppEvents_Event.WorkbookDeactivate
        Public Event WorkbookBeforeClose As AppEvents_WorkbookBeforeCloseEventHandler Implements AppEvents_Event.WorkbookBeforeClose
        Public Event WorkbookBeforeSave As AppEvents_WorkbookBeforeSaveEventHandler Implements AppEvents_Event.WorkbookBeforeSave
        Public Event WorkbookAfterSave As AppEvents_WorkbookAfterSaveEventHandler Implements AppEvents_Event.WorkbookAfterSave
        Public Event WindowActivate As AppEvents_WindowActivateEventHandler Implements AppEvents_Event.WindowActivate
        Public Event WindowDeactivate As AppEvents_WindowDeactivateEventHandler Implements AppEvents_Event.WindowDeactivate

        ' _Application

        Public ReadOnly Property Application As Application Implements _Application.Application
            Get
                Return Me
            End Get
        End Property

        Public ReadOnly Property ActiveCell As Range Implements _Application.ActiveCell
            Get
                Return _active?.WindowObject.ActiveCell
            End Get
        End Property

        Public ReadOnly Property ActiveChart As Chart Implements _Application.ActiveChart
            Get
                Return Nothing
            End Get
        End Property

        Public Property ActivePrinter As String = "Microsoft Print to PDF on Ne01:" Implements _Application.ActivePrinter

        Public ReadOnly Property ActiveSheet As Object Implements _Application.ActiveSheet
            Get
                Return _active?.ActiveSheetObject
            End Get
        End Property

        Public ReadOnly Property ActiveWindow As Window Implements _Application.ActiveWindow
            Get
                Return _active?.WindowObject
            End Get
        End Property

        Public ReadOnly Property ActiveWorkbook As Workbook Implements _Application.ActiveWorkbook
            Get
                Return _active
            End Get
        End Property

        Public ReadOnly Property AddIns As AddIns Implements _Application.AddIns
            Get
                Return _addIns
            End Get
        End Property

        Public ReadOnly Property COMAddIns As COMAddIns Implements _Application.COMAddIns
            Get
                Return _comAddIns
            End Get
        End Property

        Public Property Calculation As XlCalculation Implements _Application.Calculation
            Get
                If _active Is Nothing Then Throw New COMException("Unable to get the Calculation property of the Application class", &H800A03EC)
                Return _calculation
            End Get
            Set(v As XlCalculation)
                If _active Is Nothing Then Throw New COMException("Unable to set the Calculation property of the Application class", &H800A03EC)
                _calculation = v
            End Set
        End Property

        Public Property Caption As String = "Excel" Implements _Application.Caption

        Public ReadOnly Property Charts As Sheets Implements _Application.Charts
            Get
                Return _active?.Charts
            End Get
        End Property

        Public ReadOnly Property Columns As Range Implements _Application.Columns
            Get
                Return _active?.ActiveSheetObject.Columns
            End Get
        End Property

        Public ReadOnly Property CommandBars As CommandBars Implements _Application.CommandBars
            Get
                Return _commandBars
            End Get
        End Property

        Public Property Cursor As XlMousePointer = XlMousePointer.xlDefault Implements _Application.Cursor

        Public Property CutCopyMode As XlCutCopyMode Implements _Application.CutCopyMode
            Get
                Return _cutCopyMode
            End Get
            Set(v As XlCutCopyMode)
                ' Setting it (to False) empties the clipboard, as in Excel.
                SetClipboard(Nothing, Nothing, 0)
            End Set
        End Property

        Public Property DecimalSeparator As String Implements _Application.DecimalSeparator

        Public ReadOnly Property Dialogs As Dialogs Implements _Application.Dialogs
            Get
                Return _dialogs
            End Get
        End Property

        Public Property DisplayAlerts As Boolean = True Implements _Application.DisplayAlerts
        Public Property DisplayCommentIndicator As XlCommentDisplayMode = XlCommentDisplayMode.xlCommentIndicatorOnly Implements _Application.DisplayCommentIndicator
        Public Property DisplayFullScreen As Boolean Implements _Application.DisplayFullScreen
        Public Property EditDirectlyInCell As Boolean = True Implements _Application.EditDirectlyInCell
        Public Property EnableEvents As Boolean = True Implements _Application.EnableEvents

        Public ReadOnly Property ErrorCheckingOptions As ErrorCheckingOptions Implements _Application.ErrorCheckingOptions
            Get
                Return _errorChecking
            End Get
        End Property

        Public ReadOnly Property Hwnd As Integer Implements _Application.Hwnd
        Public Property Interactive As Boolean = True Implements _Application.Interactive

        ''' <summary>International settings by XlApplicationInternational index, from the separators in force.</summary>
        Public ReadOnly Property International(Optional Index As Object = Nothing) As Object Implements _Application.International
            Get
                Select Case Convert.ToInt32(Index)
                    Case 3 : Return If(UseSystemSeparators, CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, DecimalSeparator)
                    Case 4 : Return If(UseSystemSeparators, CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator, ThousandsSeparator)
                    Case 5 : Return CultureInfo.CurrentCulture.TextInfo.ListSeparator
                    Case 1 : Return CultureInfo.CurrentCulture.LCID
                    Case Else : Return Nothing
                End Select
            End Get
        End Property

        Public Property Iteration As Boolean Implements _Application.Iteration
        Public ReadOnly Property LanguageSettings As LanguageSettings Implements _Application.LanguageSettings

        Public ReadOnly Property Name As String Implements _Application.Name
            Get
                Return "Microsoft Excel"
            End Get
        End Property

        Public ReadOnly Property ProtectedViewWindows As ProtectedViewWindows Implements _Application.ProtectedViewWindows
            Get
                Return New ProtectedViewWindowsClass()
            End Get
        End Property

        ''' <summary>The stand-in opens no workbook in protected view.</summary>
        Public ReadOnly Property ActiveProtectedViewWindow As ProtectedViewWindow Implements _Application.ActiveProtectedViewWindow
            Get
                Return Nothing
            End Get
        End Property

        Public ReadOnly Property Range(Cell1 As Object, Optional Cell2 As Object = Nothing) As Range Implements _Application.Range
            Get
                If _active Is Nothing Then Throw New COMException("Exception from HRESULT: 0x800A03EC", &H800A03EC)
                Return _active.ActiveSheetObject.RangeOf(Cell1, Cell2)
            End Get
        End Property

        Public ReadOnly Property Rows As Range Implements _Application.Rows
            Get
                Return _active?.ActiveSheetObject.Rows
            End Get
        End Property

        Public ReadOnly Property Cells As Range Implements _Application.Cells
            Get
                Return _active?.ActiveSheetObject.Cells
            End Get
        End Property

        Public Property ScreenUpdating As Boolean = True Implements _Application.ScreenUpdating

        Public ReadOnly Property Selection As Object Implements _Application.Selection
            Get
                Return _active?.WindowObject.Selection
            End Get
        End Property

        Public Property StandardFont As String = "Calibri" Implements _Application.StandardFont
        Public Property StandardFontSize As Double = 11 Implements _Application.StandardFontSize
        Public Property StatusBar As Object = False Implements _Application.StatusBar
        Public Property ThousandsSeparator As String Implements _Application.ThousandsSeparator
        Public Property UseSystemSeparators As Boolean = True Implements _Application.UseSystemSeparators

        Public ReadOnly Property Version As String Implements _Application.Version
            Get
                Return "16.0"
            End Get
        End Property

        Private _visible As Boolean
        Private _activeObjectCookie As Integer

        ''' <summary>
        ''' An Excel shown to the user is the running Excel: the first time, it is registered in the OLE active-object
        ''' table, as a started Excel does (Quit revokes it); without OLE beside the assembly nothing is registered.
        ''' </summary>
        Public Property Visible As Boolean Implements _Application.Visible
            Get
                Return _visible
            End Get
            Set(v As Boolean)
                If v AndAlso _activeObjectCookie = 0 Then
                    Try
                        Dim clsid As Guid
                        If CLSIDFromProgID("Excel.Application", clsid) = 0 Then RegisterActiveObject(Me, clsid, 0, _activeObjectCookie)
                    Catch ex As DllNotFoundException
                    Catch ex As EntryPointNotFoundException
                    End Try
                End If
                _visible = v
            End Set
        End Property

        <DllImport("ole32.dll", CharSet:=CharSet.Unicode)>
        Private Shared Function CLSIDFromProgID(progId As String, ByRef clsid As Guid) As Integer
        End Function

        <DllImport("oleaut32.dll")>
        Private Shared Function RegisterActiveObject(<MarshalAs(UnmanagedType.IUnknown)> punk As Object, ByRef clsid As Guid, flags As Integer, ByRef cookie As Integer) As Integer
        End Function

        <DllImport("oleaut32.dll")>
        Private Shared Function RevokeActiveObject(cookie As Integer, reserved As IntPtr) As Integer
        End Function

        Public Property Width As Double = 1200 Implements _Application.Width
        Public Property WindowState As XlWindowState = XlWindowState.xlMaximized Implements _Application.WindowState

        Public ReadOnly Property Windows As Windows Implements _Application.Windows
            Get
                Return New WindowsClass(WorkbookList.Select(Function(w) w.WindowObject).ToList())
            End Get
        End Property

        Public ReadOnly Property Workbooks As Workbooks Implements _Application.Workbooks
            Get
                Return New WorkbooksClass(Me)
            End Get
        End Property

        Public ReadOnly Property WorksheetFunction As WorksheetFunction Implements _Application.WorksheetFunction
            Get
                Return New WorksheetFunctionClass()
            End Get
        End Property

        Public ReadOnly Property Worksheets As Sheets Implements _Application.Worksheets
            Get
                Return _active?.Worksheets
            End Get
        End Property

        Public ReadOnly Property Sheets As Sheets Implements _Application.Sheets
            Get
                Return _active?.Sheets
            End Get
        End Property

        Public ReadOnly Property VBE As Global.Microsoft.Vbe.Interop.VBE Implements _Application.VBE
            Get
                Return _vbe
            End Get
        End Property

        Public Function ConvertFormula(Formula As Object, FromReferenceStyle As XlReferenceStyle, Optional ToReferenceStyle As Object = Nothing, Optional ToAbsolute As Object = Nothing, Optional RelativeTo As Object = Nothing) As Object Implements _Application.ConvertFormula
            Dim toStyle = If(RangeClass.IsMissing(ToReferenceStyle), FromReferenceStyle, CType(Convert.ToInt32(ToReferenceStyle), XlReferenceStyle))
            Dim base = If(TryCast(RelativeTo, RangeClass), TryCast(ActiveCell, RangeClass))
            Return A1.ConvertFormula(CStr(Formula), FromReferenceStyle = XlReferenceStyle.xlR1C1, toStyle = XlReferenceStyle.xlR1C1,
                                     If(RangeClass.IsMissing(ToAbsolute), 0, Convert.ToInt32(ToAbsolute)),
                                     If(base Is Nothing, 1, base.Row), If(base Is Nothing, 1, base.Column))
        End Function

        ''' <summary>Calculates the automation add-ins' formulas of every open workbook; other formulas are kept as text.</summary>
        Public Sub Calculate() Implements _Application.Calculate
            For Each book In WorkbookList.ToList()
                For Each sheet As Worksheet In book.Worksheets
                    sheet.Cells.Calculate()
                Next
            Next
        End Sub

        Public Sub CalculateFull() Implements _Application.CalculateFull
        End Sub

        ''' <summary>
        ''' A reference or defined name gives its range, a number or quoted text gives itself; anything else
        ''' (a function, which the stand-in does not compute) gives #NAME?, as Excel does for a function it lacks.
        ''' </summary>
        Public Function Evaluate(Name As Object) As Object Implements _Application.Evaluate
            Dim text = CStr(Name).Trim()
            If text.StartsWith("=") Then text = text.Substring(1).Trim()
            Dim d As Double
            If Double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, d) Then Return d
            If text.Length >= 2 AndAlso text.StartsWith("""") AndAlso text.EndsWith("""") Then Return text.Substring(1, text.Length - 2).Replace("""""", """")
            If _active IsNot Nothing Then
                Try
                    Return _active.ActiveSheetObject.ParseAddress(text)
                Catch ex As COMException
                End Try
            End If
            Return -2146826259
        End Function

        ''' <summary>No one sits at this desktop to pick a file name: answers False, as Excel does when the dialog is cancelled.</summary>
        Public Function GetSaveAsFilename(Optional InitialFilename As Object = Nothing, Optional FileFilter As Object = Nothing, Optional FilterIndex As Object = Nothing, Optional Title As Object = Nothing, Optional ButtonText As Object = Nothing) As Object Implements _Application.GetSaveAsFilename
            Return False
        End Function

        Public Sub [Goto](Optional Reference As Object = Nothing, Optional Scroll As Object = Nothing) Implements _Application.Goto
            Dim target = TryCast(Reference, RangeClass)
            If target Is Nothing Then target = DirectCast(Range(CStr(Reference)), RangeClass)
            target.Sheet.Workbook.Activate()
            target.Sheet.Activate()
            target.Select()
            If Not RangeClass.IsMissing(Scroll) AndAlso CBool(Scroll) Then
                target.Sheet.ScrollRow = target.Row
                target.Sheet.ScrollColumn = target.Column
            End If
        End Sub

        Public Function Intersect(Arg1 As Range, Arg2 As Range, Optional Arg3 As Object = Nothing, Optional Arg4 As Object = Nothing, Optional Arg5 As Object = Nothing, Optional Arg6 As Object = Nothing, Optional Arg7 As Object = Nothing, Optional Arg8 As Object = Nothing, Optional Arg9 As Object = Nothing, Optional Arg10 As Object = Nothing, Optional Arg11 As Object = Nothing, Optional Arg12 As Object = Nothing, Optional Arg13 As Object = Nothing, Optional Arg14 As Object = Nothing, Optional Arg15 As Object = Nothing, Optional Arg16 As Object = Nothing, Optional Arg17 As Object = Nothing, Optional Arg18 As Object = Nothing, Optional Arg19 As Object = Nothing, Optional Arg20 As Object = Nothing, Optional Arg21 As Object = Nothing, Optional Arg22 As Object = Nothing, Optional Arg23 As Object = Nothing, Optional Arg24 As Object = Nothing, Optional Arg25 As Object = Nothing, Optional Arg26 As Object = Nothing, Optional Arg27 As Object = Nothing, Optional Arg28 As Object = Nothing, Optional Arg29 As Object = Nothing, Optional Arg30 As Object = Nothing) As Range Implements _Application.Intersect
            Dim result = DirectCast(Arg1, RangeClass)
            For Each other In {CObj(Arg2), Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14, Arg15, Arg16, Arg17, Arg18, Arg19, Arg20, Arg21, Arg22, Arg23, Arg24, Arg25, Arg26, Arg27, Arg28, Arg29, Arg30}
                Dim r = TryCast(other, RangeClass)
                If r Is Nothing Then Continue For
                If r.Sheet IsNot result.Sheet Then Throw New COMException("Intersect method of Application class failed", &H800A03EC)
                Dim areas As New List(Of CellArea)()
                For Each a In result.AreaList
                    For Each b In r.AreaList
                        Dim i As CellArea
                        If a.Intersect(b, i) Then areas.Add(i)
                    Next
                Next
                If areas.Count = 0 Then Return Nothing
                result = result.Sheet.MakeRange(areas)
            Next
            Return result
        End Function

        Public Function Union(Arg1 As Range, Arg2 As Range, Optional Arg3 As Object = Nothing, Optional Arg4 As Object = Nothing, Optional Arg5 As Object = Nothing, Optional Arg6 As Object = Nothing, Optional Arg7 As Object = Nothing, Optional Arg8 As Object = Nothing, Optional Arg9 As Object = Nothing, Optional Arg10 As Object = Nothing, Optional Arg11 As Object = Nothing, Optional Arg12 As Object = Nothing, Optional Arg13 As Object = Nothing, Optional Arg14 As Object = Nothing, Optional Arg15 As Object = Nothing, Optional Arg16 As Object = Nothing, Optional Arg17 As Object = Nothing, Optional Arg18 As Object = Nothing, Optional Arg19 As Object = Nothing, Optional Arg20 As Object = Nothing, Optional Arg21 As Object = Nothing, Optional Arg22 As Object = Nothing, Optional Arg23 As Object = Nothing, Optional Arg24 As Object = Nothing, Optional Arg25 As Object = Nothing, Optional Arg26 As Object = Nothing, Optional Arg27 As Object = Nothing, Optional Arg28 As Object = Nothing, Optional Arg29 As Object = Nothing, Optional Arg30 As Object = Nothing) As Range Implements _Application.Union
            Dim first = DirectCast(Arg1, RangeClass)
            Dim areas = first.AreaList.ToList()
            For Each other In {CObj(Arg2), Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14, Arg15, Arg16, Arg17, Arg18, Arg19, Arg20, Arg21, Arg22, Arg23, Arg24, Arg25, Arg26, Arg27, Arg28, Arg29, Arg30}
                Dim r = TryCast(other, RangeClass)
                If r Is Nothing Then Continue For
                If r.Sheet IsNot first.Sheet Then Throw New COMException("Union method of Application class failed", &H800A03EC)
                areas.AddRange(r.AreaList)
            Next
            Return first.Sheet.MakeRange(areas)
        End Function

        Public Sub OnKey(Key As String, Optional Procedure As Object = Nothing) Implements _Application.OnKey
            If RangeClass.IsMissing(Procedure) Then
                KeyBindings.Remove(Key)
            Else
                KeyBindings(Key) = CStr(Procedure)
            End If
        End Sub

        Public Sub OnUndo(Text As String, Procedure As String) Implements _Application.OnUndo
            UndoText = Text
            UndoProcedure = Procedure
        End Sub

        ''' <summary>Runs the undo procedure last set by OnUndo, once.</summary>
        Public Sub Undo() Implements _Application.Undo
            If String.IsNullOrEmpty(UndoProcedure) Then Throw New COMException("Undo method of Application class failed", &H800A03EC)
            Dim procedure = UndoProcedure
            UndoProcedure = Nothing
            UndoText = Nothing
            Run(procedure)
        End Sub

        Public Sub Quit() Implements _Application.Quit
            For Each book In WorkbookList.ToList()
                book.Close(False)
            Next
            Quitted = WorkbookList.Count = 0
            If _activeObjectCookie <> 0 Then
                RevokeActiveObject(_activeObjectCookie, IntPtr.Zero)
                _activeObjectCookie = 0
            End If
        End Sub

        ''' <summary>Runs a macro the host registered; an unknown macro fails as in Excel.</summary>
        Public Function Run(Optional Macro As Object = Nothing, Optional Arg1 As Object = Nothing, Optional Arg2 As Object = Nothing, Optional Arg3 As Object = Nothing, Optional Arg4 As Object = Nothing, Optional Arg5 As Object = Nothing, Optional Arg6 As Object = Nothing, Optional Arg7 As Object = Nothing, Optional Arg8 As Object = Nothing, Optional Arg9 As Object = Nothing, Optional Arg10 As Object = Nothing, Optional Arg11 As Object = Nothing, Optional Arg12 As Object = Nothing, Optional Arg13 As Object = Nothing, Optional Arg14 As Object = Nothing, Optional Arg15 As Object = Nothing, Optional Arg16 As Object = Nothing, Optional Arg17 As Object = Nothing, Optional Arg18 As Object = Nothing, Optional Arg19 As Object = Nothing, Optional Arg20 As Object = Nothing, Optional Arg21 As Object = Nothing, Optional Arg22 As Object = Nothing, Optional Arg23 As Object = Nothing, Optional Arg24 As Object = Nothing, Optional Arg25 As Object = Nothing, Optional Arg26 As Object = Nothing, Optional Arg27 As Object = Nothing, Optional Arg28 As Object = Nothing, Optional Arg29 As Object = Nothing, Optional Arg30 As Object = Nothing) As Object Implements _Application.Run
            Dim name = CStr(Macro)
            Dim bang = name.LastIndexOf("!"c)
            Dim plain = If(bang >= 0, name.Substring(bang + 1), name).Trim("'"c)
            Dim body As Func(Of Object(), Object) = Nothing
            If Not Macros.TryGetValue(name, body) AndAlso Not Macros.TryGetValue(plain, body) Then
                Throw New COMException("Cannot run the macro '" & name & "'. The macro may not be available in this workbook or all macros may be disabled.", &H800A03EC)
            End If
            Dim args = {Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14, Arg15, Arg16, Arg17, Arg18, Arg19, Arg20, Arg21, Arg22, Arg23, Arg24, Arg25, Arg26, Arg27, Arg28, Arg29, Arg30}.TakeWhile(Function(a) Not RangeClass.IsMissing(a)).ToArray()
            Return body(args)
        End Function

        Public Sub SendKeys(Keys As Object, Optional Wait As Object = Nothing) Implements _Application.SendKeys
            SentKeys.Add(CStr(Keys))
        End Sub

        Public Sub Volatile(Optional Volatile As Object = Nothing) Implements _Application.Volatile
        End Sub

        Public Function Wait(Time As Object) As Boolean Implements _Application.Wait
            Dim until = Convert.ToDateTime(Time)
            Dim delay = until - DateTime.Now
            If delay > TimeSpan.Zero Then System.Threading.Thread.Sleep(delay)
            Return True
        End Function
    End Class
End Namespace
