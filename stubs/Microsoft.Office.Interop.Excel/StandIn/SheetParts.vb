' Stand-in for Excel (part of the in-memory Excel behind the interop interfaces): a sheet's outline,
' page setup, protection, scenarios, tables, filters and sorting, and its drawing objects.
' Charts, OLE objects and pivot tables are not modelled: their collections are empty.
Imports System.Collections
Imports System.Collections.Generic
Imports System.Globalization
Imports System.Linq
Imports System.Runtime.InteropServices
Imports Microsoft.Office.Core
Imports Microsoft.Office.Core.StandIn

Namespace Microsoft.Office.Interop.Excel

    Public Class OutlineClass
        Implements Outline

        Private ReadOnly _sheet As WorksheetClass

        Public Sub New(sheet As WorksheetClass)
            _sheet = sheet
        End Sub

        ''' <summary>Hides the rows (columns) whose outline level is above the level asked for, shows the rest.</summary>
        Public Function ShowLevels(Optional RowLevels As Object = Nothing, Optional ColumnLevels As Object = Nothing) As Object Implements Outline.ShowLevels
            If Not RangeClass.IsMissing(RowLevels) Then
                Dim level = Convert.ToInt32(RowLevels)
                For Each kv In _sheet.RowLevels
                    If kv.Value > level Then _sheet.HiddenRows.Add(kv.Key) Else _sheet.HiddenRows.Remove(kv.Key)
                Next
            End If
            If Not RangeClass.IsMissing(ColumnLevels) Then
                Dim level = Convert.ToInt32(ColumnLevels)
                For Each kv In _sheet.ColumnLevels
                    If kv.Value > level Then _sheet.HiddenColumns.Add(kv.Key) Else _sheet.HiddenColumns.Remove(kv.Key)
                Next
            End If
            Return True
        End Function
    End Class

    Public Class PageSetupClass
        Implements PageSetup

        Public Property BottomMargin As Double = 54 Implements PageSetup.BottomMargin
        Public Property CenterHeader As String = "" Implements PageSetup.CenterHeader
        Public Property CenterHorizontally As Boolean Implements PageSetup.CenterHorizontally
        Public Property CenterVertically As Boolean Implements PageSetup.CenterVertically
        Public Property FitToPagesTall As Object = 1 Implements PageSetup.FitToPagesTall
        Public Property FitToPagesWide As Object = 1 Implements PageSetup.FitToPagesWide
        Public Property FooterMargin As Double = 21.6 Implements PageSetup.FooterMargin
        Public Property HeaderMargin As Double = 21.6 Implements PageSetup.HeaderMargin
        Public Property LeftMargin As Double = 50.4 Implements PageSetup.LeftMargin
        Public Property Orientation As XlPageOrientation = XlPageOrientation.xlPortrait Implements PageSetup.Orientation
        Public Property PrintArea As String = "" Implements PageSetup.PrintArea
        Public Property PrintComments As Integer = -4142 Implements PageSetup.PrintComments
        Public Property PrintGridlines As Boolean Implements PageSetup.PrintGridlines
        Public Property RightMargin As Double = 50.4 Implements PageSetup.RightMargin
        Public Property ScaleWithDocHeaderFooter As Boolean = True Implements PageSetup.ScaleWithDocHeaderFooter
        Public Property TopMargin As Double = 54 Implements PageSetup.TopMargin
        Public Property Zoom As Object = 100 Implements PageSetup.Zoom
    End Class

    Public Class ProtectionClass
        Implements Protection

        Private _allow(10) As Boolean

        Friend Sub [Set](ParamArray allow As Object())
            For i = 0 To Math.Min(allow.Length, _allow.Length) - 1
                _allow(i) = Not RangeClass.IsMissing(allow(i)) AndAlso CBool(allow(i))
            Next
        End Sub

        Public ReadOnly Property AllowFormattingCells As Boolean Implements Protection.AllowFormattingCells
            Get
                Return _allow(0)
            End Get
        End Property

        Public ReadOnly Property AllowFormattingColumns As Boolean Implements Protection.AllowFormattingColumns
            Get
                Return _allow(1)
            End Get
        End Property

        Public ReadOnly Property AllowFormattingRows As Boolean Implements Protection.AllowFormattingRows
            Get
                Return _allow(2)
            End Get
        End Property

        Public ReadOnly Property AllowInsertingColumns As Boolean Implements Protection.AllowInsertingColumns
            Get
                Return _allow(3)
            End Get
        End Property

        Public ReadOnly Property AllowInsertingRows As Boolean Implements Protection.AllowInsertingRows
            Get
                Return _allow(4)
            End Get
        End Property

        Public ReadOnly Property AllowInsertingHyperlinks As Boolean Implements Protection.AllowInsertingHyperlinks
            Get
                Return _allow(5)
            End Get
        End Property

        Public ReadOnly Property AllowDeletingColumns As Boolean Implements Protection.AllowDeletingColumns
            Get
                Return _allow(6)
            End Get
        End Property

        Public ReadOnly Property AllowDeletingRows As Boolean Implements Protection.AllowDeletingRows
            Get
                Return _allow(7)
            End Get
        End Property

        Public ReadOnly Property AllowSorting As Boolean Implements Protection.AllowSorting
            Get
                Return _allow(8)
            End Get
        End Property

        Public ReadOnly Property AllowFiltering As Boolean Implements Protection.AllowFiltering
            Get
                Return _allow(9)
            End Get
        End Property

        Public ReadOnly Property AllowUsingPivotTables As Boolean Implements Protection.AllowUsingPivotTables
            Get
                Return _allow(10)
            End Get
        End Property
    End Class

    Public Class ScenarioClass
        Implements Scenario

        Private ReadOnly _owner As ScenariosClass
        Private ReadOnly _changing As RangeClass
        Private ReadOnly _values As List(Of Object)

        Public Sub New(owner As ScenariosClass, name As String, changing As RangeClass, values As List(Of Object))
            _owner = owner
            Me.Name = name
            _changing = changing
            _values = values
        End Sub

        Public ReadOnly Property ChangingCells As Range Implements Scenario.ChangingCells
            Get
                Return _changing
            End Get
        End Property

        Public Property Comment As String = "" Implements Scenario.Comment
        Public Property Hidden As Boolean Implements Scenario.Hidden
        Public Property Locked As Boolean = True Implements Scenario.Locked
        Public Property Name As String Implements Scenario.Name

        Public ReadOnly Property Parent As Object Implements Scenario.Parent
            Get
                Return _owner.Sheet
            End Get
        End Property

        Public ReadOnly Property Values(Optional Index As Object = Nothing) As Object Implements Scenario.Values
            Get
                If RangeClass.IsMissing(Index) Then Return _values.ToArray()
                Return _values(Convert.ToInt32(Index) - 1)
            End Get
        End Property

        Public Function Delete() As Object Implements Scenario.Delete
            _owner.Items.Remove(Me)
            Return True
        End Function

        ''' <summary>Puts the scenario's values into its changing cells.</summary>
        Public Function Show() As Object Implements Scenario.Show
            Dim i = 0
            For Each p In _changing.CellPositions()
                If i >= _values.Count Then Exit For
                RangeClass.Assign(_changing.Sheet.CellFor(p.Item1, p.Item2), _values(i))
                i += 1
            Next
            _changing.NotifyChange()
            Return True
        End Function
    End Class

    Public Class ScenariosClass
        Implements Scenarios

        Friend ReadOnly Sheet As WorksheetClass
        Friend ReadOnly Items As New List(Of ScenarioClass)()

        Public Sub New(sheet As WorksheetClass)
            Me.Sheet = sheet
        End Sub

        Public ReadOnly Property Count As Integer Implements Scenarios.Count
            Get
                Return Items.Count
            End Get
        End Property

        Public Function Add(Name As String, ChangingCells As Object, Optional Values As Object = Nothing, Optional Comment As Object = Nothing, Optional Locked As Object = Nothing, Optional Hidden As Object = Nothing) As Scenario Implements Scenarios.Add
            If Items.Any(Function(x) String.Equals(x.Name, Name, StringComparison.OrdinalIgnoreCase)) Then Throw New COMException("Scenario name already exists.", &H800A03EC)
            Dim changing = If(TypeOf ChangingCells Is RangeClass, DirectCast(ChangingCells, RangeClass), Sheet.ParseAddress(CStr(ChangingCells)))
            Dim vals As New List(Of Object)()
            If TypeOf Values Is Array Then
                For Each v In DirectCast(Values, Array) : vals.Add(v) : Next
            ElseIf RangeClass.IsMissing(Values) Then
                For Each p In changing.CellPositions() : vals.Add(Sheet.GetCell(p.Item1, p.Item2)?.Value) : Next
            Else
                vals.Add(Values)
            End If
            Dim s As New ScenarioClass(Me, Name, changing, vals)
            If Not RangeClass.IsMissing(Comment) Then s.Comment = CStr(Comment)
            If Not RangeClass.IsMissing(Locked) Then s.Locked = CBool(Locked)
            If Not RangeClass.IsMissing(Hidden) Then s.Hidden = CBool(Hidden)
            Items.Add(s)
            Return s
        End Function

        Public Function Item(Index As Object) As Scenario Implements Scenarios.Item
            If TypeOf Index Is String Then
                Dim s = Items.FirstOrDefault(Function(x) String.Equals(x.Name, CStr(Index), StringComparison.OrdinalIgnoreCase))
                If s Is Nothing Then Throw New COMException("Unable to get the Scenarios property.", &H800A03EC)
                Return s
            End If
            Return Items(Convert.ToInt32(Index) - 1)
        End Function

        Public Function GetEnumerator() As IEnumerator Implements IEnumerable.GetEnumerator
            Return Items.ToList().GetEnumerator()
        End Function
    End Class

    Public Class ListObjectClass
        Implements ListObject

        Private ReadOnly _owner As ListObjectsClass

        Public Sub New(owner As ListObjectsClass, name As String, range As RangeClass)
            _owner = owner
            Me.Name = name
            Me.Range = range
        End Sub

        Public Property AlternativeText As String = "" Implements ListObject.AlternativeText
        Public Property Name As String Implements ListObject.Name
        Public ReadOnly Property Range As Range Implements ListObject.Range
        Public Property ShowAutoFilter As Boolean = True Implements ListObject.ShowAutoFilter
        Public Property TableStyle As Object = "TableStyleMedium2" Implements ListObject.TableStyle

        Public Sub Delete() Implements ListObject.Delete
            Range.Clear()
            _owner.Items.Remove(Me)
        End Sub
    End Class

    Public Class ListObjectsClass
        Implements ListObjects

        Private ReadOnly _sheet As WorksheetClass
        Friend ReadOnly Items As New List(Of ListObjectClass)()

        Public Sub New(sheet As WorksheetClass)
            _sheet = sheet
        End Sub

        Public ReadOnly Property Count As Integer Implements ListObjects.Count
            Get
                Return Items.Count
            End Get
        End Property

        Default Public ReadOnly Property Item(Index As Object) As ListObject Implements ListObjects.Item
            Get
                If TypeOf Index Is String Then
                    Dim t = Items.FirstOrDefault(Function(x) String.Equals(x.Name, CStr(Index), StringComparison.OrdinalIgnoreCase))
                    If t Is Nothing Then Throw New COMException("Invalid index.", &H8002000B)
                    Return t
                End If
                Return Items(Convert.ToInt32(Index) - 1)
            End Get
        End Property

        Public Function Add(Optional SourceType As XlListObjectSourceType = XlListObjectSourceType.xlSrcRange, Optional Source As Object = Nothing, Optional LinkSource As Object = Nothing, Optional XlListObjectHasHeaders As XlYesNoGuess = XlYesNoGuess.xlGuess, Optional Destination As Object = Nothing, Optional TableStyleName As Object = Nothing) As ListObject Implements ListObjects.Add
            If SourceType <> XlListObjectSourceType.xlSrcRange Then Throw New COMException("Only tables over a range are held by the stand-in.", &H800A03EC)
            Dim range = If(TypeOf Source Is RangeClass, DirectCast(Source, RangeClass), DirectCast(_sheet.UsedRange, RangeClass))
            Dim table As New ListObjectClass(Me, "Table" & (Items.Count + 1), range)
            If Not RangeClass.IsMissing(TableStyleName) Then table.TableStyle = TableStyleName
            Items.Add(table)
            Return table
        End Function

        Public Function GetEnumerator() As IEnumerator Implements IEnumerable.GetEnumerator
            Return Items.ToList().GetEnumerator()
        End Function
    End Class

    Public Class FilterClass
        Implements Filter

        Public Property Criteria1Value As Object
        Public Property Criteria2Value As Object
        Public Property OperatorValue As XlAutoFilterOperator = XlAutoFilterOperator.xlAnd

        Public ReadOnly Property Count As Integer Implements Filter.Count
            Get
                Return If(Criteria2Value Is Nothing, If(Criteria1Value Is Nothing, 0, 1), 2)
            End Get
        End Property

        Public ReadOnly Property Criteria1 As Object Implements Filter.Criteria1
            Get
                If Criteria1Value Is Nothing Then Throw New COMException("Exception from HRESULT: 0x800A03EC", &H800A03EC)
                Return Criteria1Value
            End Get
        End Property

        Public ReadOnly Property Criteria2 As Object Implements Filter.Criteria2
            Get
                If Criteria2Value Is Nothing Then Throw New COMException("Exception from HRESULT: 0x800A03EC", &H800A03EC)
                Return Criteria2Value
            End Get
        End Property

        Public ReadOnly Property [On] As Boolean Implements Filter.On
            Get
                Return Criteria1Value IsNot Nothing
            End Get
        End Property

        Public Property [Operator] As XlAutoFilterOperator Implements Filter.Operator
            Get
                Return OperatorValue
            End Get
            Set(v As XlAutoFilterOperator)
                OperatorValue = v
            End Set
        End Property

        ''' <summary>Whether a shown text passes the filter: "=x" or "x" equal, "<>x" different; a list of texts with xlFilterValues.</summary>
        Friend Function Accepts(text As String) As Boolean
            If Criteria1Value Is Nothing Then Return True
            Dim one = Matches(text, Criteria1Value)
            If Criteria2Value Is Nothing Then Return one
            Dim two = Matches(text, Criteria2Value)
            Return If(OperatorValue = XlAutoFilterOperator.xlOr, one OrElse two, one AndAlso two)
        End Function

        Private Shared Function Matches(text As String, criteria As Object) As Boolean
            If TypeOf criteria Is Array Then
                For Each c In DirectCast(criteria, Array)
                    If Matches(text, c) Then Return True
                Next
                Return False
            End If
            Dim s = Convert.ToString(criteria, CultureInfo.InvariantCulture)
            If s.StartsWith("<>") Then Return Not String.Equals(text, s.Substring(2), StringComparison.OrdinalIgnoreCase)
            If s.StartsWith("=") Then s = s.Substring(1)
            Return String.Equals(text, s, StringComparison.OrdinalIgnoreCase)
        End Function
    End Class

    Public Class FiltersClass
        Implements Filters

        Friend ReadOnly Items As New List(Of FilterClass)()

        Public ReadOnly Property Count As Integer Implements Filters.Count
            Get
                Return Items.Count
            End Get
        End Property

        Default Public ReadOnly Property Item(Index As Integer) As Filter Implements Filters.Item
            Get
                Return Items(Index - 1)
            End Get
        End Property

        Public Function GetEnumerator() As IEnumerator Implements IEnumerable.GetEnumerator
            Return Items.GetEnumerator()
        End Function
    End Class

    Public Class SortFieldClass
        Implements SortField

        Public Sub New(key As Range)
            Me.Key = key
        End Sub

        Public Property CustomOrder As Object = "" Implements SortField.CustomOrder
        Public Property DataOption As XlSortDataOption Implements SortField.DataOption
        Public ReadOnly Property Key As Range Implements SortField.Key
        Public Property Order As XlSortOrder = XlSortOrder.xlAscending Implements SortField.Order
        Public Property Priority As Integer Implements SortField.Priority
        Public Property SortOn As XlSortOn Implements SortField.SortOn
    End Class

    Public Class SortFieldsClass
        Implements SortFields

        Friend ReadOnly Items As New List(Of SortFieldClass)()

        Public ReadOnly Property Count As Integer Implements SortFields.Count
            Get
                Return Items.Count
            End Get
        End Property

        Default Public ReadOnly Property Item(Index As Object) As SortField Implements SortFields.Item
            Get
                Return Items(Convert.ToInt32(Index) - 1)
            End Get
        End Property

        Public Function Add(Key As Range, Optional SortOn As Object = Nothing, Optional Order As Object = Nothing, Optional CustomOrder As Object = Nothing, Optional DataOption As Object = Nothing) As SortField Implements SortFields.Add
            Dim field As New SortFieldClass(Key) With {.Priority = Items.Count + 1}
            If Not RangeClass.IsMissing(SortOn) Then field.SortOn = CType(Convert.ToInt32(SortOn), XlSortOn)
            If Not RangeClass.IsMissing(Order) Then field.Order = CType(Convert.ToInt32(Order), XlSortOrder)
            If Not RangeClass.IsMissing(CustomOrder) Then field.CustomOrder = CustomOrder
            If Not RangeClass.IsMissing(DataOption) Then field.DataOption = CType(Convert.ToInt32(DataOption), XlSortDataOption)
            Items.Add(field)
            Return field
        End Function

        Public Function GetEnumerator() As IEnumerator Implements IEnumerable.GetEnumerator
            Return Items.ToList().GetEnumerator()
        End Function
    End Class

    Public Class SortClass
        Implements Sort

        Public Property Header As XlYesNoGuess = XlYesNoGuess.xlNo Implements Sort.Header
        Public Property MatchCase As Boolean Implements Sort.MatchCase
        Public Property Orientation As XlSortOrientation = XlSortOrientation.xlSortColumns Implements Sort.Orientation
        Public ReadOnly Property SortFields As SortFields = New SortFieldsClass() Implements Sort.SortFields
        Public Property SortMethod As XlSortMethod = XlSortMethod.xlPinYin Implements Sort.SortMethod
    End Class

    ''' <summary>A sheet's AutoFilter: the filtered range, a filter per column; rows failing a filter are hidden.</summary>
    Public Class AutoFilterClass
        Implements AutoFilter

        Private ReadOnly _sheet As WorksheetClass
        Private ReadOnly _range As RangeClass
        Private ReadOnly _filters As New FiltersClass()
        Private ReadOnly _sort As New SortClass()

        Public Sub New(sheet As WorksheetClass, range As RangeClass)
            _sheet = sheet
            _range = range
            For c = 1 To range.AreaList(0).Cols
                _filters.Items.Add(New FilterClass())
            Next
        End Sub

        Friend Sub SetFilter(field As Integer, criteria1 As Object, op As XlAutoFilterOperator, criteria2 As Object)
            Dim f = _filters.Items(field - 1)
            f.Criteria1Value = If(RangeClass.IsMissing(criteria1), Nothing, criteria1)
            f.Criteria2Value = If(RangeClass.IsMissing(criteria2), Nothing, criteria2)
            f.OperatorValue = op
            ApplyFilter()
        End Sub

        Friend Sub ClearFilters()
            For Each f In _filters.Items
                f.Criteria1Value = Nothing
                f.Criteria2Value = Nothing
            Next
            ApplyFilter()
        End Sub

        Public ReadOnly Property FilterMode As Boolean Implements AutoFilter.FilterMode
            Get
                Return _filters.Items.Any(Function(f) f.On)
            End Get
        End Property

        Public ReadOnly Property Filters As Filters Implements AutoFilter.Filters
            Get
                Return _filters
            End Get
        End Property

        Public ReadOnly Property Range As Range Implements AutoFilter.Range
            Get
                Return _range
            End Get
        End Property

        Public ReadOnly Property Sort As Sort Implements AutoFilter.Sort
            Get
                Return _sort
            End Get
        End Property

        Public Sub ApplyFilter() Implements AutoFilter.ApplyFilter
            Dim a = _range.AreaList(0)
            For r = a.Row1 + 1 To a.Row2
                Dim row = r
                Dim shown = Enumerable.Range(0, a.Cols).All(Function(i) _filters.Items(i).Accepts(RangeClass.FormatValue(If(_sheet.GetCell(row, a.Col1 + i), New CellData()))))
                If shown Then _sheet.HiddenRows.Remove(r) Else _sheet.HiddenRows.Add(r)
            Next
        End Sub
    End Class

    Public Class ChartObjectsClass
        Implements ChartObjects

        Public ReadOnly Property Count As Integer Implements ChartObjects.Count
            Get
                Return 0
            End Get
        End Property

        Public ReadOnly Property ShapeRange As ShapeRange Implements ChartObjects.ShapeRange
            Get
                Return New ShapeRangeClass(Nothing, New List(Of ShapeClass)())
            End Get
        End Property

        Public Function Add(Left As Double, Top As Double, Width As Double, Height As Double) As ChartObject Implements ChartObjects.Add
            Throw New NotSupportedException("The Excel stand-in holds no charts.")
        End Function

        Public Function Copy() As Object Implements ChartObjects.Copy
            Return True
        End Function

        Public Function Item(Index As Object) As Object Implements ChartObjects.Item
            Throw New COMException("Unable to get the ChartObjects property of the Worksheet class", &H800A03EC)
        End Function

        Public Function GetEnumerator() As IEnumerator Implements IEnumerable.GetEnumerator
            Return New List(Of ChartObject)().GetEnumerator()
        End Function
    End Class

    Public Class OLEObjectsClass
        Implements OLEObjects

        Public ReadOnly Property Count As Integer Implements OLEObjects.Count
            Get
                Return 0
            End Get
        End Property

        Public Function Add(Optional ClassType As Object = Nothing, Optional Filename As Object = Nothing, Optional Link As Object = Nothing, Optional DisplayAsIcon As Object = Nothing, Optional IconFileName As Object = Nothing, Optional IconIndex As Object = Nothing, Optional IconLabel As Object = Nothing, Optional Left As Object = Nothing, Optional Top As Object = Nothing, Optional Width As Object = Nothing, Optional Height As Object = Nothing) As OLEObject Implements OLEObjects.Add
            Throw New NotSupportedException("The Excel stand-in holds no OLE objects.")
        End Function

        Public Function GetEnumerator() As IEnumerator Implements IEnumerable.GetEnumerator
            Return New List(Of OLEObject)().GetEnumerator()
        End Function
    End Class

    Public Class PivotTablesClass
        Implements PivotTables

        Public ReadOnly Property Count As Integer Implements PivotTables.Count
            Get
                Return 0
            End Get
        End Property

        Public Function Item(Index As Object) As PivotTable Implements PivotTables.Item
            Throw New COMException("Unable to get the PivotTables property of the Worksheet class", &H800A03EC)
        End Function

        Public Function GetEnumerator() As IEnumerator Implements IEnumerable.GetEnumerator
            Return New List(Of PivotTable)().GetEnumerator()
        End Function
    End Class

    Public Class DrawingObjectsClass
        Inherits LateBoundObject
        Implements DrawingObjects

        Private ReadOnly _shapes As List(Of ShapeClass)

        Public Sub New(shapes As List(Of ShapeClass))
            _shapes = shapes
        End Sub

        Public ReadOnly Property Count As Integer Implements DrawingObjects.Count
            Get
                Return _shapes.Count
            End Get
        End Property

        Public ReadOnly Property ShapeRange As ShapeRange Implements DrawingObjects.ShapeRange
            Get
                Return New ShapeRangeClass(Nothing, _shapes)
            End Get
        End Property

        Public Function Item(Index As Object) As Object Implements DrawingObjects.Item
            If TypeOf Index Is String Then
                Dim s = _shapes.FirstOrDefault(Function(x) String.Equals(x.Name, CStr(Index), StringComparison.OrdinalIgnoreCase))
                If s Is Nothing Then Throw New COMException("The item with the specified name wasn't found.", &H80070057)
                Return s
            End If
            Return _shapes(Convert.ToInt32(Index) - 1)
        End Function

        ''' <summary>Late-bound Pictures()["name"] lands here.</summary>
        Default Public ReadOnly Property Indexer(Index As Object) As Object
            Get
                Return Item(Index)
            End Get
        End Property

        Public Function GetEnumerator() As IEnumerator Implements IEnumerable.GetEnumerator
            Return _shapes.ToList().GetEnumerator()
        End Function
    End Class
End Namespace
