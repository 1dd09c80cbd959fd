' Stand-in for Excel (part of the in-memory Excel behind the interop interfaces): a worksheet —
' its cells, row and column sizes, hidden and outlined rows and columns, merged areas, names,
' shapes, protection — and the sheet events the code subscribes to.
Imports System.Collections
Imports System.Collections.Generic
Imports System.Linq
Imports System.Runtime.InteropServices

Namespace Microsoft.Office.Interop.Excel

    Public Class WorksheetClass
        Inherits LateBoundObject
        Implements Worksheet

        Public Const StandardRowHeight As Double = 15.0R
        Public Const StandardColumnWidth As Double = 8.43R
        Public Const PointsPerWidthUnit As Double = 48.0R / 8.43R

        Friend ReadOnly CellMap As New Dictionary(Of Long, CellData)()
        Friend ReadOnly RowHeights As New Dictionary(Of Integer, Double)()
        Friend ReadOnly ColumnWidths As New Dictionary(Of Integer, Double)()
        Friend ReadOnly HiddenRows As New HashSet(Of Integer)()
        Friend ReadOnly HiddenColumns As New HashSet(Of Integer)()
        Friend ReadOnly RowLevels As New Dictionary(Of Integer, Integer)()
        Friend ReadOnly ColumnLevels As New Dictionary(Of Integer, Integer)()
        Friend ReadOnly Merged As New List(Of CellArea)()
        ''' <summary>The tracer arrows shown: from a precedent to the cell that reads it.</summary>
        Friend ReadOnly Arrows As New List(Of Tuple(Of CellArea, CellArea))()
        Friend SelectionAreas As New List(Of CellArea) From {New CellArea(1, 1, 1, 1)}
        Friend ActiveCellRow As Integer = 1
        Friend ActiveCellCol As Integer = 1
        Friend ScrollRow As Integer = 1
        Friend ScrollColumn As Integer = 1
        Private _name As String
        Private _password As String
        Private _names As NamesClass
        Private _shapes As ShapesClass
        Private _pageSetup As New PageSetupClass()
        Private _protection As New ProtectionClass()
        Private _scenarios As ScenariosClass

        Public Sub New(workbook As WorkbookClass, name As String)
            Me.Workbook = workbook
            _name = name
            CodeName = name
            _names = New NamesClass(workbook, Me)
            _shapes = New ShapesClass(Me)
            _scenarios = New ScenariosClass(Me)
            Visible = XlSheetVisibility.xlSheetVisible
        End Sub

        Public ReadOnly Property Workbook As WorkbookClass

        Public Event Change As DocEvents_ChangeEventHandler Implements DocEvents_Event.Change
        Public Event SelectionChange As DocEvents_SelectionChangeEventHandler Implements DocEvents_Event.SelectionChange
        Public Event Activated As DocEvents_ActivateEventHandler Implements DocEvents_Event.Activate
        Public Event Deactivated As DocEvents_DeactivateEventHandler Implements DocEvents_Event.Deactivate

        Friend Shared Function Key(row As Integer, col As Integer) As Long
            Return (CLng(row) << 16) Or col
        End Function

        Friend Function GetCell(row As Integer, col As Integer) As CellData
            Dim c As CellData = Nothing
            CellMap.TryGetValue(Key(row, col), c)
            Return c
        End Function

        Friend Function CellFor(row As Integer, col As Integer) As CellData
            Dim k = Key(row, col)
            Dim c As CellData = Nothing
            If Not CellMap.TryGetValue(k, c) Then
                c = New CellData()
                CellMap(k) = c
            End If
            Return c
        End Function

        Friend Function MakeRange(ParamArray areas As CellArea()) As RangeClass
            Return New RangeClass(Me, areas.ToList())
        End Function

        Friend Function MakeRange(areas As List(Of CellArea)) As RangeClass
            Return New RangeClass(Me, areas)
        End Function

        ''' <summary>Parses an address on this sheet: areas joined by commas, or a defined name.</summary>
        Friend Function ParseAddress(text As String) As RangeClass
            Dim sheetName As String = Nothing, rest As String = Nothing
            A1.SplitSheet(text, sheetName, rest)
            Dim target As WorksheetClass = Me
            If sheetName IsNot Nothing Then target = Workbook.SheetByName(sheetName)
            Dim areas As New List(Of CellArea)()
            For Each part In rest.Split(","c)
                Dim a As CellArea
                If A1.TryParseArea(part, a) Then
                    areas.Add(a)
                Else
                    Dim named = target.FindName(part.Trim())
                    If named Is Nothing Then Throw New COMException("Exception from HRESULT: 0x800A03EC", &H800A03EC)
                    Dim r = named.RefersToRange
                    If r Is Nothing Then Throw New COMException("Exception from HRESULT: 0x800A03EC", &H800A03EC)
                    Return DirectCast(r, RangeClass)
                End If
            Next
            Return target.MakeRange(areas)
        End Function

        Friend Function FindName(name As String) As NameClass
            Dim n = _names.Find(name)
            If n Is Nothing Then n = Workbook.NamesObject.Find(name)
            Return n
        End Function

        Friend Function UsedArea() As CellArea?
            Dim used = CellMap.Where(Function(kv) Not kv.Value.IsEmpty OrElse kv.Value.NumberFormat <> "General" OrElse kv.Value.Borders.Count > 0).Select(Function(kv) kv.Key).ToList()
            If used.Count = 0 Then Return Nothing
            Dim rows = used.Select(Function(k) CInt(k >> 16)).ToList()
            Dim cols = used.Select(Function(k) CInt(k And &HFFFF)).ToList()
            Return New CellArea(rows.Min(), cols.Min(), rows.Max(), cols.Max())
        End Function

        Friend Function RowHeight(row As Integer) As Double
            If HiddenRows.Contains(row) Then Return 0
            Dim h As Double
            Return If(RowHeights.TryGetValue(row, h), h, StandardRowHeight)
        End Function

        Friend Function ColumnWidth(col As Integer) As Double
            If HiddenColumns.Contains(col) Then Return 0
            Dim w As Double
            Return If(ColumnWidths.TryGetValue(col, w), w, StandardColumnWidth)
        End Function

        Friend Sub RaiseChange(target As RangeClass)
            If Not Workbook.App.EnableEvents Then Return
            RaiseEvent Change(target)
            Workbook.RaiseSheetChange(Me, target)
        End Sub

        Friend Sub SetSelection(areas As List(Of CellArea), activeRow As Integer, activeCol As Integer)
            SelectionAreas = areas
            ActiveCellRow = activeRow
            ActiveCellCol = activeCol
            If Not Workbook.App.EnableEvents Then Return
            Dim target = MakeRange(areas)
            RaiseEvent SelectionChange(target)
            Workbook.App.RaiseSheetSelectionChange(Me, target)
        End Sub

        Friend Sub RaiseActivate()
            If Workbook.App.EnableEvents Then RaiseEvent Activated()
        End Sub

        Friend Sub RaiseDeactivate()
            If Workbook.App.EnableEvents Then RaiseEvent Deactivated()
        End Sub

        Friend Sub CheckUnprotected()
            If ProtectContents Then Throw New COMException("The cell or chart you're trying to change is on a protected sheet.", &H800A03EC)
        End Sub

        Public ReadOnly Property Application As Application Implements _Worksheet.Application
            Get
                Return Workbook.App
            End Get
        End Property

        Public ReadOnly Property Parent As Object Implements _Worksheet.Parent
            Get
                Return Workbook
            End Get
        End Property

        Public ReadOnly Property AutoFilter As AutoFilter Implements _Worksheet.AutoFilter
            Get
                Return If(AutoFilterMode, AutoFilterState, Nothing)
            End Get
        End Property

        Friend AutoFilterState As AutoFilterClass

        Public Property AutoFilterMode As Boolean Implements _Worksheet.AutoFilterMode
            Get
                Return AutoFilterState IsNot Nothing
            End Get
            Set(value As Boolean)
                If Not value Then
                    ShowAllData()
                    AutoFilterState = Nothing
                End If
            End Set
        End Property

        Public ReadOnly Property Cells As Range Implements _Worksheet.Cells
            Get
                Return MakeRange(New CellArea(1, 1, A1.MaxRows, A1.MaxCols))
            End Get
        End Property

        Public Property CodeName As String Implements _Worksheet.CodeName

        Public ReadOnly Property Columns As Range Implements _Worksheet.Columns
            Get
                Return Cells.Columns
            End Get
        End Property

        Public ReadOnly Property Comments As Comments Implements _Worksheet.Comments
            Get
                Return New CommentsClass(CellMap.Values.Where(Function(c) c.Comment IsNot Nothing).Select(Function(c) c.Comment).ToList())
            End Get
        End Property

        Public ReadOnly Property CustomProperties As Object Implements _Worksheet.CustomProperties
            Get
                Return _customProperties
            End Get
        End Property

        Private ReadOnly _customProperties As New CustomPropertiesClass()

        Public Property DisplayPageBreaks As Boolean Implements _Worksheet.DisplayPageBreaks
        Public Property EnableSelection As XlEnableSelection Implements _Worksheet.EnableSelection

        Public ReadOnly Property FilterMode As Boolean Implements _Worksheet.FilterMode
            Get
                Return AutoFilterState IsNot Nothing AndAlso AutoFilterState.FilterMode
            End Get
        End Property

        Public ReadOnly Property Index As Integer Implements _Worksheet.Index
            Get
                Return Workbook.SheetList.IndexOf(Me) + 1
            End Get
        End Property

        Public ReadOnly Property ListObjects As ListObjects Implements _Worksheet.ListObjects
            Get
                Return _listObjects
            End Get
        End Property

        Private ReadOnly _listObjects As New ListObjectsClass(Me)

        Public Property Name As String Implements _Worksheet.Name
            Get
                Return _name
            End Get
            Set(value As String)
                If String.IsNullOrEmpty(value) OrElse value.Length > 31 OrElse value.IndexOfAny("[]:*?/\".ToCharArray()) >= 0 Then
                    Throw New COMException("You typed an invalid name for a sheet or chart.", &H800A03EC)
                End If
                If Workbook.SheetList.Any(Function(s) s IsNot Me AndAlso String.Equals(s.Name, value, StringComparison.OrdinalIgnoreCase)) Then
                    Throw New COMException("That name is already taken. Try a different one.", &H800A03EC)
                End If
                _name = value
            End Set
        End Property

        Public ReadOnly Property Names As Names Implements _Worksheet.Names
            Get
                Return _names
            End Get
        End Property

        Public ReadOnly Property [Next] As Object Implements _Worksheet.Next
            Get
                Dim i = Index
                Return If(i < Workbook.SheetList.Count, Workbook.SheetList(i), Nothing)
            End Get
        End Property

        Public ReadOnly Property Previous As Object Implements _Worksheet.Previous
            Get
                Dim i = Index
                Return If(i > 1, Workbook.SheetList(i - 2), Nothing)
            End Get
        End Property

        Public ReadOnly Property Outline As Outline Implements _Worksheet.Outline
            Get
                Return New OutlineClass(Me)
            End Get
        End Property

        Public ReadOnly Property PageSetup As PageSetup Implements _Worksheet.PageSetup
            Get
                Return _pageSetup
            End Get
        End Property

        Public Property ProtectContents As Boolean Implements _Worksheet.ProtectContents
        Public Property ProtectDrawingObjects As Boolean Implements _Worksheet.ProtectDrawingObjects

        Public ReadOnly Property Protection As Protection Implements _Worksheet.Protection
            Get
                Return _protection
            End Get
        End Property

        Public ReadOnly Property Range(Cell1 As Object, Optional Cell2 As Object = Nothing) As Range Implements _Worksheet.Range
            Get
                Return RangeOf(Cell1, Cell2)
            End Get
        End Property

        Friend Function RangeOf(cell1 As Object, cell2 As Object) As RangeClass
            Dim first = If(TypeOf cell1 Is RangeClass, DirectCast(cell1, RangeClass), ParseAddress(CStr(cell1)))
            If RangeClass.IsMissing(cell2) Then Return first
            Dim last = If(TypeOf cell2 Is RangeClass, DirectCast(cell2, RangeClass), ParseAddress(CStr(cell2)))
            Dim a = first.AreaList(0), b = last.AreaList(0)
            Return first.Sheet.MakeRange(New CellArea(Math.Min(a.Row1, b.Row1), Math.Min(a.Col1, b.Col1), Math.Max(a.Row2, b.Row2), Math.Max(a.Col2, b.Col2)))
        End Function

        Public ReadOnly Property Rows As Range Implements _Worksheet.Rows
            Get
                Return Cells.Rows
            End Get
        End Property

        Public ReadOnly Property Shapes As Shapes Implements _Worksheet.Shapes
            Get
                Return _shapes
            End Get
        End Property

        Public ReadOnly Property UsedRange As Range Implements _Worksheet.UsedRange
            Get
                Dim a = UsedArea()
                Return MakeRange(If(a.HasValue, a.Value, New CellArea(1, 1, 1, 1)))
            End Get
        End Property

        Private _visible As XlSheetVisibility = XlSheetVisibility.xlSheetVisible

        ''' <summary>Hiding the active sheet activates the next visible one (the previous at the end); the last visible sheet stays.</summary>
        Public Property Visible As XlSheetVisibility Implements _Worksheet.Visible
            Get
                Return _visible
            End Get
            Set(v As XlSheetVisibility)
                If v <> XlSheetVisibility.xlSheetVisible AndAlso _visible = XlSheetVisibility.xlSheetVisible Then
                    Dim others = Workbook.SheetList.Where(Function(s) s IsNot Me AndAlso s.Visible = XlSheetVisibility.xlSheetVisible).ToList()
                    If others.Count = 0 Then Throw New COMException("Unable to set the Visible property of the Worksheet class", &H800A03EC)
                    _visible = v
                    If Workbook.ActiveSheetObject Is Me Then
                        Dim i = Workbook.SheetList.IndexOf(Me)
                        Workbook.ActivateSheet(If(others.FirstOrDefault(Function(s) Workbook.SheetList.IndexOf(s) > i), others.Last()))
                    End If
                    Return
                End If
                _visible = v
            End Set
        End Property

        Public Sub Activate() Implements _Worksheet.Activate
            Workbook.ActivateSheet(Me)
        End Sub

        Public Sub ClearArrows() Implements _Worksheet.ClearArrows
            Arrows.Clear()
        End Sub

        Public Function ChartObjects(Optional Index As Object = Nothing) As Object Implements _Worksheet.ChartObjects
            Dim objects As New ChartObjectsClass()
            If RangeClass.IsMissing(Index) Then Return objects
            Return objects.Item(Index)
        End Function

        Public Sub Copy(Optional Before As Object = Nothing, Optional After As Object = Nothing) Implements _Worksheet.Copy
            Dim copy As New WorksheetClass(Workbook, Workbook.UniqueSheetName(_name))
            For Each kv In CellMap
                copy.CellMap(kv.Key) = kv.Value.Clone(True, True)
            Next
            For Each kv In RowHeights : copy.RowHeights(kv.Key) = kv.Value : Next
            For Each kv In ColumnWidths : copy.ColumnWidths(kv.Key) = kv.Value : Next
            copy.HiddenRows.UnionWith(HiddenRows)
            copy.HiddenColumns.UnionWith(HiddenColumns)
            copy.Merged.AddRange(Merged)
            Workbook.InsertSheet(copy, Before, After)
        End Sub

        Public Sub Delete() Implements _Worksheet.Delete
            Workbook.RemoveSheet(Me)
        End Sub

        Public Function OLEObjects(Optional Index As Object = Nothing) As Object Implements _Worksheet.OLEObjects
            Return New OLEObjectsClass()
        End Function

        ''' <summary>Pastes the clipboard; with Link each pasted cell gets a formula referring to its copied cell.</summary>
        Public Sub Paste(Optional Destination As Object = Nothing, Optional Link As Object = Nothing) Implements _Worksheet.Paste
            Dim target = If(TypeOf Destination Is RangeClass, DirectCast(Destination, RangeClass), MakeRange(SelectionAreas))
            If RangeClass.IsMissing(Link) OrElse Not CBool(Link) Then
                ' Nothing of Excel's copied and a picture on the system clipboard: it goes in as a picture at the cell, as large
                ' as the image (its size unknown where the clipboard hands no image back: 0 x 0).
                If Workbook.App.ClipboardCells Is Nothing AndAlso System.Windows.Forms.Clipboard.ContainsImage() Then
                    Dim image = System.Windows.Forms.Clipboard.GetImage()
                    _shapes.AddNew(Global.Microsoft.Office.Core.MsoShapeType.msoPicture, "Picture", CSng(target.Left), CSng(target.Top), If(image Is Nothing, 0, image.Width * 72.0F / 96), If(image Is Nothing, 0, image.Height * 72.0F / 96))
                    Return
                End If
                target.PasteSpecial(XlPasteType.xlPasteAll)
                Return
            End If
            Dim source = Workbook.App.ClipboardSource
            If source Is Nothing Then Throw New COMException("Paste method of Worksheet class failed", &H800A03EC)
            CheckUnprotected()
            Dim positions = source.PackedPositions()
            Dim sheetRef = If(source.Sheet Is Me, "", A1.QuoteSheet(source.Sheet.Name) & "!")
            If source.Sheet.Workbook IsNot Workbook Then sheetRef = "[" & source.Sheet.Workbook.Name & "]" & sheetRef
            Dim top = target.AreaList(0)
            For r = 0 To positions.GetLength(0) - 1
                For c = 0 To positions.GetLength(1) - 1
                    Dim cell = CellFor(top.Row1 + r, top.Col1 + c)
                    RangeClass.Assign(cell, "=" & sheetRef & A1.CellAddress(positions(r, c).Item1, positions(r, c).Item2, True, True))
                    cell.Value = source.Sheet.GetCell(positions(r, c).Item1, positions(r, c).Item2)?.Value
                Next
            Next
            MakeRange(New CellArea(top.Row1, top.Col1, top.Row1 + positions.GetLength(0) - 1, top.Col1 + positions.GetLength(1) - 1)).NotifyChange()
        End Sub

        Public Function Buttons(Optional Index As Object = Nothing) As Object Implements _Worksheet.Buttons
            Dim all As New ButtonsClass(_shapes)
            If RangeClass.IsMissing(Index) Then Return all
            Return all.Item(Index)
        End Function

        ''' <summary>As Application.Evaluate, with this sheet's cells and names.</summary>
        Public Function Evaluate(Name As Object) As Object Implements _Worksheet.Evaluate
            Dim text = CStr(Name).Trim().TrimStart("="c).Trim()
            Try
                Return ParseAddress(text)
            Catch ex As COMException
                Return Workbook.App.Evaluate(text)
            End Try
        End Function

        Public Function Pictures(Optional Index As Object = Nothing) As Object Implements _Worksheet.Pictures
            Dim pics As New DrawingObjectsClass(_shapes.ShapeList.Where(Function(s) s.Type = Global.Microsoft.Office.Core.MsoShapeType.msoPicture).ToList())
            If RangeClass.IsMissing(Index) Then Return pics
            Return pics.Item(Index)
        End Function

        Public Function PivotTables(Optional Index As Object = Nothing) As Object Implements _Worksheet.PivotTables
            Return New PivotTablesClass()
        End Function

        Public Sub Protect(Optional Password As Object = Nothing, Optional DrawingObjects As Object = Nothing, Optional Contents As Object = Nothing, Optional Scenarios As Object = Nothing, Optional UserInterfaceOnly As Object = Nothing, Optional AllowFormattingCells As Object = Nothing, Optional AllowFormattingColumns As Object = Nothing, Optional AllowFormattingRows As Object = Nothing, Optional AllowInsertingColumns As Object = Nothing, Optional AllowInsertingRows As Object = Nothing, Optional AllowInsertingHyperlinks As Object = Nothing, Optional AllowDeletingColumns As Object = Nothing, Optional AllowDeletingRows As Object = Nothing, Optional AllowSorting As Object = Nothing, Optional AllowFiltering As Object = Nothing, Optional AllowUsingPivotTables As Object = Nothing) Implements _Worksheet.Protect
            _password = If(RangeClass.IsMissing(Password), Nothing, CStr(Password))
            ProtectContents = RangeClass.IsMissing(Contents) OrElse CBool(Contents)
            ProtectDrawingObjects = RangeClass.IsMissing(DrawingObjects) OrElse CBool(DrawingObjects)
            _protection.Set(AllowFormattingCells, AllowFormattingColumns, AllowFormattingRows, AllowInsertingColumns, AllowInsertingRows, AllowInsertingHyperlinks, AllowDeletingColumns, AllowDeletingRows, AllowSorting, AllowFiltering, AllowUsingPivotTables)
        End Sub

        Public Function Scenarios(Optional Index As Object = Nothing) As Object Implements _Worksheet.Scenarios
            If RangeClass.IsMissing(Index) Then Return _scenarios
            Return _scenarios.Item(Index)
        End Function

        Public Sub [Select](Optional Replace As Object = Nothing) Implements _Worksheet.Select
            Activate()
        End Sub

        Public Sub ShowAllData() Implements _Worksheet.ShowAllData
            If AutoFilterState IsNot Nothing Then AutoFilterState.ClearFilters()
        End Sub

        Public Sub Unprotect(Optional Password As Object = Nothing) Implements _Worksheet.Unprotect
            Dim given = If(RangeClass.IsMissing(Password), Nothing, CStr(Password))
            If Not String.IsNullOrEmpty(_password) AndAlso given <> _password Then
                Throw New COMException("The password you supplied is not correct.", &H800A03EC)
            End If
            ProtectContents = False
            ProtectDrawingObjects = False
            _password = Nothing
        End Sub
    End Class

    Public Class CustomPropertyClass
        Private ReadOnly _owner As CustomPropertiesClass

        Public Sub New(owner As CustomPropertiesClass, name As String, value As Object)
            _owner = owner
            Me.Name = name
            Me.Value = value
        End Sub

        Public Property Name As String
        Public Property Value As Object

        Public Sub Delete()
            _owner.Items.Remove(Me)
        End Sub
    End Class

    ''' <summary>A worksheet's custom properties (name and value), reached late-bound as Excel's are.</summary>
    Public Class CustomPropertiesClass
        Inherits LateBoundObject

        Friend ReadOnly Items As New List(Of CustomPropertyClass)()

        Public ReadOnly Property Count As Integer
            Get
                Return Items.Count
            End Get
        End Property

        ''' <summary>1-based; out of range is an argument error.</summary>
        Default Public ReadOnly Property Item(Index As Object) As CustomPropertyClass
            Get
                Dim i = Convert.ToInt32(Index)
                If i < 1 OrElse i > Items.Count Then Throw New ArgumentOutOfRangeException("Index")
                Return Items(i - 1)
            End Get
        End Property

        Public Function Add(Name As String, Value As Object) As CustomPropertyClass
            Dim p As New CustomPropertyClass(Me, Name, Value)
            Items.Add(p)
            Return p
        End Function
    End Class
End Namespace
