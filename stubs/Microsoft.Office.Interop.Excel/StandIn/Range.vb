' Stand-in for Excel (part of the in-memory Excel behind the interop interfaces): a range — one
' or more rectangles of cells on a sheet — reading and writing the cells' state. Formulas are
' kept as text; only a call of an automation add-in's worksheet function is calculated: where Excel
' would give another computed value, the stand-in gives the value the cell holds.
Imports System.Collections
Imports System.Collections.Generic
Imports System.Globalization
Imports System.IO
Imports System.Linq
Imports System.Reflection
Imports System.Runtime.InteropServices
Imports System.Text.RegularExpressions

Namespace Microsoft.Office.Interop.Excel

    Public Class RangeClass
        Inherits LateBoundObject
        Implements Range

        Friend ReadOnly Sheet As WorksheetClass
        Friend ReadOnly AreaList As List(Of CellArea)

        Public Sub New(sheet As WorksheetClass, areas As List(Of CellArea))
            Me.Sheet = sheet
            AreaList = areas
        End Sub

        Friend Shared Function IsMissing(o As Object) As Boolean
            Return o Is Nothing OrElse TypeOf o Is Missing
        End Function

        Private Shared Function Flag(o As Object, dflt As Boolean) As Boolean
            Return If(IsMissing(o), dflt, CBool(o))
        End Function

        Private ReadOnly Property First As CellArea
            Get
                Return AreaList(0)
            End Get
        End Property

        ''' <summary>The cells of every area, row by row.</summary>
        Friend Iterator Function CellPositions() As IEnumerable(Of Tuple(Of Integer, Integer))
            For Each a In AreaList
                For r = a.Row1 To a.Row2
                    For c = a.Col1 To a.Col2
                        Yield Tuple.Create(r, c)
                    Next
                Next
            Next
        End Function

        ''' <summary>Stored cells inside the range (whole rows or columns are never walked cell by cell).</summary>
        Friend Function StoredCells() As List(Of Tuple(Of Integer, Integer, CellData))
            Dim result As New List(Of Tuple(Of Integer, Integer, CellData))()
            For Each kv In Sheet.CellMap.OrderBy(Function(k) k.Key)
                Dim r = CInt(kv.Key >> 16), c = CInt(kv.Key And &HFFFF)
                If AreaList.Any(Function(a) a.Contains(r, c)) Then result.Add(Tuple.Create(r, c, kv.Value))
            Next
            Return result
        End Function

        Private Function IsBig() As Boolean
            Return AreaList.Sum(Function(a) CLng(a.Rows) * a.Cols) > 100000
        End Function

        ''' <summary>Applies an edit to every cell of the range (created when missing).</summary>
        Friend Sub ForEachCell(edit As Action(Of CellData))
            Sheet.CheckUnprotected()
            If IsBig() Then
                For Each t In StoredCells()
                    edit(t.Item3)
                Next
                Return
            End If
            For Each p In CellPositions()
                edit(Sheet.CellFor(p.Item1, p.Item2))
            Next
        End Sub

        ''' <summary>A property of the cells: the common value, or DBNull when they differ (as Excel's Null).</summary>
        Friend Function Common(read As Func(Of CellData, Object)) As Object
            Dim blank As New CellData()
            Dim result As Object = Nothing
            Dim firstSeen = False
            Dim positions As IEnumerable(Of CellData)
            If IsBig() Then
                Dim stored = StoredCells().Select(Function(t) t.Item3).ToList()
                If stored.Count < AreaList.Sum(Function(a) CLng(a.Rows) * a.Cols) Then stored.Add(blank)
                positions = stored
            Else
                positions = CellPositions().Select(Function(p) If(Sheet.GetCell(p.Item1, p.Item2), blank))
            End If
            For Each cell In positions
                Dim v = read(cell)
                If Not firstSeen Then
                    result = v
                    firstSeen = True
                ElseIf Not Object.Equals(result, v) Then
                    Return DBNull.Value
                End If
            Next
            Return result
        End Function

        Friend Sub NotifyChange()
            Sheet.RaiseChange(Me)
        End Sub

        ' Values and formulas

        ''' <summary>What Excel makes of a value assigned to a cell: numbers and booleans from text, formulas from "=".</summary>
        Friend Shared Sub Assign(cell As CellData, value As Object)
            cell.Formula = Nothing
            cell.ArrayFormula = False
            cell.Prefix = ""
            If TypeOf value Is String Then
                Dim s = CStr(value)
                Dim d As Double
                If s.StartsWith("=") AndAlso s.Length > 1 Then
                    cell.Formula = s
                    cell.Value = Nothing
                ElseIf s.StartsWith("'") Then
                    cell.Prefix = "'"
                    cell.Value = s.Substring(1)
                ElseIf Double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, d) Then
                    cell.Value = d
                ElseIf String.Equals(s, "TRUE", StringComparison.OrdinalIgnoreCase) OrElse String.Equals(s, "FALSE", StringComparison.OrdinalIgnoreCase) Then
                    cell.Value = String.Equals(s, "TRUE", StringComparison.OrdinalIgnoreCase)
                Else
                    cell.Value = If(s.Length = 0, Nothing, s)
                End If
            ElseIf TypeOf value Is Integer OrElse TypeOf value Is Long OrElse TypeOf value Is Single OrElse TypeOf value Is Decimal OrElse TypeOf value Is Short Then
                cell.Value = Convert.ToDouble(value, CultureInfo.InvariantCulture)
            ElseIf TypeOf value Is DBNull Then
                cell.Value = Nothing
            Else
                cell.Value = value
            End If
        End Sub

        Private Function ReadAll(read As Func(Of CellData, Object)) As Object
            If AreaList.Count = 1 AndAlso First.Rows = 1 AndAlso First.Cols = 1 Then
                Dim c = Sheet.GetCell(First.Row1, First.Col1)
                Return If(c Is Nothing, Nothing, read(c))
            End If
            Dim a = First
            Dim result = Array.CreateInstance(GetType(Object), New Integer() {a.Rows, a.Cols}, New Integer() {1, 1})
            For r = a.Row1 To a.Row2
                For c = a.Col1 To a.Col2
                    Dim cell = Sheet.GetCell(r, c)
                    result.SetValue(If(cell Is Nothing, Nothing, read(cell)), r - a.Row1 + 1, c - a.Col1 + 1)
                Next
            Next
            Return result
        End Function

        Private Sub WriteAll(value As Object, write As Action(Of CellData, Object))
            Sheet.CheckUnprotected()
            Dim arr = TryCast(value, Array)
            If arr IsNot Nothing AndAlso arr.Rank <= 2 Then
                Dim a = First
                Dim rows = If(arr.Rank = 2, arr.GetLength(0), 1), cols = If(arr.Rank = 2, arr.GetLength(1), arr.GetLength(0))
                For r = 0 To a.Rows - 1
                    For c = 0 To a.Cols - 1
                        Dim v As Object
                        If r >= rows OrElse c >= cols Then
                            v = -2146826246 ' #N/A where the array is smaller than the range, as Excel fills it
                        ElseIf arr.Rank = 2 Then
                            v = arr.GetValue(arr.GetLowerBound(0) + r, arr.GetLowerBound(1) + c)
                        Else
                            v = arr.GetValue(arr.GetLowerBound(0) + c)
                        End If
                        write(Sheet.CellFor(a.Row1 + r, a.Col1 + c), v)
                    Next
                Next
            Else
                ForEachCell(Sub(cell) write(cell, value))
            End If
            If Sheet.Workbook.App.AutomationAddIns.Count > 0 Then Calculate()
            NotifyChange()
        End Sub

        Public Property ValueOf(Optional RangeValueDataType As Object = Nothing) As Object Implements Range.Value
            Get
                If IsXmlSpreadsheet(RangeValueDataType) Then Return ToXmlSpreadsheet()
                Return Value2
            End Get
            Set(v As Object)
                If IsXmlSpreadsheet(RangeValueDataType) Then
                    FromXmlSpreadsheet(CStr(v))
                Else
                    Value2 = v
                End If
            End Set
        End Property

        Private Shared Function IsXmlSpreadsheet(type As Object) As Boolean
            Return Not IsMissing(type) AndAlso Convert.ToInt32(type) = XlRangeValueDataType.xlRangeValueXMLSpreadsheet
        End Function

        Private Shared ReadOnly Ss As System.Xml.Linq.XNamespace = "urn:schemas-microsoft-com:office:spreadsheet"

        ''' <summary>The first area's cells as XML Spreadsheet data: a table of rows of cells with formula, type, value and number format.</summary>
        Private Function ToXmlSpreadsheet() As String
            Dim a = First
            Dim table As New System.Xml.Linq.XElement(Ss + "Table")
            For r = a.Row1 To a.Row2
                Dim row As New System.Xml.Linq.XElement(Ss + "Row")
                For c = a.Col1 To a.Col2
                    Dim cell = Sheet.GetCell(r, c)
                    Dim e As New System.Xml.Linq.XElement(Ss + "Cell")
                    If cell IsNot Nothing Then
                        If cell.Formula IsNot Nothing Then e.Add(New System.Xml.Linq.XAttribute(Ss + "Formula", cell.Formula))
                        If cell.NumberFormat <> "General" Then e.Add(New System.Xml.Linq.XAttribute(Ss + "NumberFormat", cell.NumberFormat))
                        If cell.Value IsNot Nothing Then
                            Dim kind = If(TypeOf cell.Value Is Double, "Number", If(TypeOf cell.Value Is Boolean, "Boolean", "String"))
                            e.Add(New System.Xml.Linq.XElement(Ss + "Data", New System.Xml.Linq.XAttribute(Ss + "Type", kind), Convert.ToString(cell.Value, CultureInfo.InvariantCulture)))
                        End If
                    End If
                    row.Add(e)
                Next
                table.Add(row)
            Next
            Return New System.Xml.Linq.XElement(Ss + "Workbook", New System.Xml.Linq.XElement(Ss + "Worksheet", table)).ToString()
        End Function

        ''' <summary>Writes XML Spreadsheet data back into the cells from the first cell on.</summary>
        Private Sub FromXmlSpreadsheet(xml As String)
            Sheet.CheckUnprotected()
            Dim table = System.Xml.Linq.XElement.Parse(xml).Descendants(Ss + "Table").First()
            Dim r = First.Row1
            For Each rowElement As System.Xml.Linq.XElement In table.Elements(Ss + "Row")
                Dim c = First.Col1
                For Each e In rowElement.Elements(Ss + "Cell")
                    Dim cell = Sheet.CellFor(r, c)
                    Dim data = e.Element(Ss + "Data")
                    cell.Formula = CStr(e.Attribute(Ss + "Formula"))
                    cell.ArrayFormula = False
                    cell.NumberFormat = If(CStr(e.Attribute(Ss + "NumberFormat")), "General")
                    If data Is Nothing Then
                        cell.Value = Nothing
                    Else
                        Select Case CStr(data.Attribute(Ss + "Type"))
                            Case "Number" : cell.Value = Double.Parse(data.Value, CultureInfo.InvariantCulture)
                            Case "Boolean" : cell.Value = Boolean.Parse(data.Value)
                            Case Else : cell.Value = data.Value
                        End Select
                    End If
                    c += 1
                Next
                r += 1
            Next
            NotifyChange()
        End Sub

        ''' <summary>Value without arguments, for late-bound callers.</summary>
        Public Property Value As Object
            Get
                Return Value2
            End Get
            Set(v As Object)
                Value2 = v
            End Set
        End Property

        Public Property Value2 As Object Implements Range.Value2
            Get
                Return ReadAll(Function(c) c.Value)
            End Get
            Set(v As Object)
                WriteAll(v, AddressOf Assign)
            End Set
        End Property

        Public Property Formula As Object Implements Range.Formula
            Get
                Return ReadAll(Function(c) If(c.Formula, FormulaText(c)))
            End Get
            Set(v As Object)
                WriteAll(v, AddressOf Assign)
            End Set
        End Property

        Private Shared Function FormulaText(c As CellData) As Object
            If c.Value Is Nothing Then Return ""
            If TypeOf c.Value Is Double Then Return CDbl(c.Value).ToString("R", CultureInfo.InvariantCulture)
            If TypeOf c.Value Is Boolean Then Return If(CBool(c.Value), "TRUE", "FALSE")
            Return Convert.ToString(c.Value, CultureInfo.InvariantCulture)
        End Function

        Public Property FormulaR1C1 As Object Implements Range.FormulaR1C1
            Get
                Return Formula
            End Get
            Set(v As Object)
                Formula = v
            End Set
        End Property

        Public Property FormulaArray As Object Implements Range.FormulaArray
            Get
                Dim c = Sheet.GetCell(First.Row1, First.Col1)
                Return If(c Is Nothing, "", If(c.Formula, FormulaText(c)))
            End Get
            Set(v As Object)
                ForEachCell(Sub(c)
                                Assign(c, v)
                                c.ArrayFormula = c.Formula IsNot Nothing
                            End Sub)
                NotifyChange()
            End Set
        End Property

        Public ReadOnly Property HasArray As Object Implements Range.HasArray
            Get
                Return Common(Function(c) c.ArrayFormula)
            End Get
        End Property

        Public ReadOnly Property HasFormula As Object Implements Range.HasFormula
            Get
                Return Common(Function(c) c.Formula IsNot Nothing)
            End Get
        End Property

        Public ReadOnly Property CurrentArray As Range Implements Range.CurrentArray
            Get
                Dim c = Sheet.GetCell(First.Row1, First.Col1)
                If c Is Nothing OrElse Not c.ArrayFormula Then Throw New COMException("No cells were found.", &H800A03EC)
                Dim r2 = First.Row1, c2 = First.Col1
                While Sheet.GetCell(r2 + 1, First.Col1)?.ArrayFormula AndAlso Sheet.GetCell(r2 + 1, First.Col1).Formula = c.Formula : r2 += 1 : End While
                While Sheet.GetCell(First.Row1, c2 + 1)?.ArrayFormula AndAlso Sheet.GetCell(First.Row1, c2 + 1).Formula = c.Formula : c2 += 1 : End While
                Return Sheet.MakeRange(New CellArea(First.Row1, First.Col1, r2, c2))
            End Get
        End Property

        ''' <summary>The value as the cell shows it, in its number format.</summary>
        Public ReadOnly Property Text As Object Implements Range.Text
            Get
                Return Common(Function(c) FormatValue(c))
            End Get
        End Property

        Friend Shared Function FormatValue(c As CellData) As String
            If c.Value Is Nothing Then Return ""
            If TypeOf c.Value Is Double Then
                Dim d = CDbl(c.Value)
                If c.NumberFormat Is Nothing OrElse c.NumberFormat = "General" OrElse c.NumberFormat = "@" Then Return d.ToString(CultureInfo.CurrentCulture)
                Try
                    Return d.ToString(c.NumberFormat.Replace("""", "'"), CultureInfo.CurrentCulture)
                Catch ex As FormatException
                    Return d.ToString(CultureInfo.CurrentCulture)
                End Try
            End If
            If TypeOf c.Value Is Boolean Then Return If(CBool(c.Value), "TRUE", "FALSE")
            Return Convert.ToString(c.Value, CultureInfo.CurrentCulture)
        End Function

        Public ReadOnly Property PrefixCharacter As Object Implements Range.PrefixCharacter
            Get
                Return Common(Function(c) c.Prefix)
            End Get
        End Property

        Public Property NumberFormat As Object Implements Range.NumberFormat
            Get
                Return Common(Function(c) c.NumberFormat)
            End Get
            Set(v As Object)
                ForEachCell(Sub(c) c.NumberFormat = CStr(v))
            End Set
        End Property

        Public Property NumberFormatLocal As Object Implements Range.NumberFormatLocal
            Get
                Return NumberFormat
            End Get
            Set(v As Object)
                NumberFormat = v
            End Set
        End Property

        ' Addresses and geometry

        Public ReadOnly Property Address(Optional RowAbsolute As Object = Nothing, Optional ColumnAbsolute As Object = Nothing, Optional ReferenceStyle As XlReferenceStyle = XlReferenceStyle.xlA1, Optional External As Object = Nothing, Optional RelativeTo As Object = Nothing) As String Implements Range.Address
            Get
                Dim rowAbs = Flag(RowAbsolute, True), colAbs = Flag(ColumnAbsolute, True)
                Dim baseRow = 1, baseCol = 1
                Dim rel = TryCast(RelativeTo, RangeClass)
                If rel IsNot Nothing Then
                    baseRow = rel.First.Row1
                    baseCol = rel.First.Col1
                End If
                Dim parts = AreaList.Select(Function(a) If(ReferenceStyle = XlReferenceStyle.xlR1C1, A1.AreaAddressR1C1(a, rowAbs, colAbs, baseRow, baseCol), A1.AreaAddress(a, rowAbs, colAbs)))
                Dim text = String.Join(",", parts)
                If Flag(External, False) Then
                    text = "[" & Sheet.Workbook.Name & "]" & Sheet.Name & "!" & text
                    If Not Regex.IsMatch(Sheet.Workbook.Name & Sheet.Name, "^[A-Za-z0-9_.]*$") Then text = "'" & text.Substring(0, text.IndexOf("!"c)).Replace("'", "''") & "'" & text.Substring(text.IndexOf("!"c))
                End If
                Return text
            End Get
        End Property

        Public ReadOnly Property AddressLocal(Optional RowAbsolute As Object = Nothing, Optional ColumnAbsolute As Object = Nothing, Optional ReferenceStyle As XlReferenceStyle = XlReferenceStyle.xlA1, Optional External As Object = Nothing, Optional RelativeTo As Object = Nothing) As String Implements Range.AddressLocal
            Get
                Return Address(RowAbsolute, ColumnAbsolute, ReferenceStyle, External, RelativeTo)
            End Get
        End Property

        Public ReadOnly Property Row As Integer Implements Range.Row
            Get
                Return First.Row1
            End Get
        End Property

        Public ReadOnly Property Column As Integer Implements Range.Column
            Get
                Return First.Col1
            End Get
        End Property

        Public ReadOnly Property Count As Integer Implements Range.Count
            Get
                Return CInt(Math.Min(Integer.MaxValue, CLng(CountLarge)))
            End Get
        End Property

        Public ReadOnly Property CountLarge As Object Implements Range.CountLarge
            Get
                If _unit = 1 Then Return AreaList.Sum(Function(a) CLng(a.Rows))
                If _unit = 2 Then Return AreaList.Sum(Function(a) CLng(a.Cols))
                Return AreaList.Sum(Function(a) CLng(a.Rows) * a.Cols)
            End Get
        End Property

        ' 0 = cells, 1 = rows (from .Rows), 2 = columns (from .Columns): what Count and For Each walk.
        Private _unit As Integer

        Private Function AsUnit(unit As Integer) As RangeClass
            Dim r = New RangeClass(Sheet, AreaList)
            r._unit = unit
            Return r
        End Function

        Public ReadOnly Property Cells As Range Implements Range.Cells
            Get
                Return New RangeClass(Sheet, AreaList)
            End Get
        End Property

        Public ReadOnly Property Rows As Range Implements Range.Rows
            Get
                Return AsUnit(1)
            End Get
        End Property

        Public ReadOnly Property Columns As Range Implements Range.Columns
            Get
                Return AsUnit(2)
            End Get
        End Property

        Public ReadOnly Property EntireRow As Range Implements Range.EntireRow
            Get
                Return Sheet.MakeRange(AreaList.Select(Function(a) New CellArea(a.Row1, 1, a.Row2, A1.MaxCols)).ToList()).AsUnit(1)
            End Get
        End Property

        Public ReadOnly Property EntireColumn As Range Implements Range.EntireColumn
            Get
                Return Sheet.MakeRange(AreaList.Select(Function(a) New CellArea(1, a.Col1, A1.MaxRows, a.Col2)).ToList()).AsUnit(2)
            End Get
        End Property

        ''' <summary>Cells(i) / Cells(row, col), relative to the first cell; on .Rows / .Columns the i-th row or column.</summary>
        Default Public ReadOnly Property _Default(RowIndex As Object, Optional ColumnIndex As Object = Nothing) As Object Implements Range._Default
            Get
                If IsMissing(RowIndex) Then Return Value2
                Return Item(RowIndex, ColumnIndex)
            End Get
        End Property

        Public ReadOnly Property Item(RowIndex As Object, Optional ColumnIndex As Object = Nothing) As Object Implements Range.Item
            Get
                Dim a = First
                If IsMissing(ColumnIndex) Then
                    Dim i = Convert.ToInt32(RowIndex)
                    If _unit = 1 Then Return Sheet.MakeRange(New CellArea(a.Row1 + i - 1, a.Col1, a.Row1 + i - 1, a.Col2)).AsUnit(1)
                    If _unit = 2 Then Return Sheet.MakeRange(New CellArea(a.Row1, a.Col1 + i - 1, a.Row2, a.Col1 + i - 1)).AsUnit(2)
                    Dim r = a.Row1 + (i - 1) \ a.Cols, c = a.Col1 + (i - 1) Mod a.Cols
                    Return Sheet.MakeRange(New CellArea(r, c, r, c))
                End If
                Dim col = If(TypeOf ColumnIndex Is String, A1.ColumnNumber(CStr(ColumnIndex)), Convert.ToInt32(ColumnIndex))
                Dim row = a.Row1 + Convert.ToInt32(RowIndex) - 1
                col = a.Col1 + col - 1
                Return Sheet.MakeRange(New CellArea(row, col, row, col))
            End Get
        End Property

        Public ReadOnly Property Offset(Optional RowOffset As Object = Nothing, Optional ColumnOffset As Object = Nothing) As Range Implements Range.Offset
            Get
                Dim dr = If(IsMissing(RowOffset), 0, Convert.ToInt32(RowOffset)), dc = If(IsMissing(ColumnOffset), 0, Convert.ToInt32(ColumnOffset))
                Dim moved = AreaList.Select(Function(a) New CellArea(a.Row1 + dr, a.Col1 + dc, a.Row2 + dr, a.Col2 + dc)).ToList()
                If moved.Any(Function(a) a.Row1 < 1 OrElse a.Col1 < 1 OrElse a.Row2 > A1.MaxRows OrElse a.Col2 > A1.MaxCols) Then
                    Throw New COMException("Exception from HRESULT: 0x800A03EC", &H800A03EC)
                End If
                Return Sheet.MakeRange(moved)
            End Get
        End Property

        Public ReadOnly Property Resize(Optional RowSize As Object = Nothing, Optional ColumnSize As Object = Nothing) As Range Implements Range.Resize
            Get
                Dim a = First
                Dim rows = If(IsMissing(RowSize), a.Rows, Convert.ToInt32(RowSize)), cols = If(IsMissing(ColumnSize), a.Cols, Convert.ToInt32(ColumnSize))
                If rows < 1 OrElse cols < 1 Then Throw New COMException("Exception from HRESULT: 0x800A03EC", &H800A03EC)
                Return Sheet.MakeRange(New CellArea(a.Row1, a.Col1, a.Row1 + rows - 1, a.Col1 + cols - 1))
            End Get
        End Property

        Public ReadOnly Property Range(Cell1 As Object, Optional Cell2 As Object = Nothing) As Range Implements Range.Range
            Get
                Dim rel = Sheet.RangeOf(Cell1, Cell2)
                If TypeOf Cell1 Is RangeClass Then Return rel
                Return rel.Offset(First.Row1 - 1, First.Col1 - 1)
            End Get
        End Property

        ''' <summary>Ctrl+Arrow: to the edge of the block of filled cells, or to the next filled cell.</summary>
        Public ReadOnly Property [End](Direction As XlDirection) As Range Implements Range.End
            Get
                Dim dr = 0, dc = 0
                Select Case Direction
                    Case XlDirection.xlUp : dr = -1
                    Case XlDirection.xlDown : dr = 1
                    Case XlDirection.xlToLeft : dc = -1
                    Case Else : dc = 1
                End Select
                Dim r = First.Row1, c = First.Col1
                Dim filled = Function(row As Integer, col As Integer) As Boolean
                                 Dim cell = Sheet.GetCell(row, col)
                                 Return cell IsNot Nothing AndAlso Not cell.IsEmpty
                             End Function
                Dim inside = Function(row As Integer, col As Integer) row >= 1 AndAlso col >= 1 AndAlso row <= A1.MaxRows AndAlso col <= A1.MaxCols
                If filled(r, c) AndAlso inside(r + dr, c + dc) AndAlso filled(r + dr, c + dc) Then
                    While inside(r + dr, c + dc) AndAlso filled(r + dr, c + dc)
                        r += dr : c += dc
                    End While
                Else
                    Dim stored = Sheet.CellMap.Where(Function(kv) Not kv.Value.IsEmpty).Select(Function(kv) Tuple.Create(CInt(kv.Key >> 16), CInt(kv.Key And &HFFFF)))
                    Dim ahead = stored.Where(Function(t) (dr <> 0 AndAlso t.Item2 = c AndAlso Math.Sign(t.Item1 - r) = dr) OrElse (dc <> 0 AndAlso t.Item1 = r AndAlso Math.Sign(t.Item2 - c) = dc)).
                        OrderBy(Function(t) Math.Abs(t.Item1 - r) + Math.Abs(t.Item2 - c)).ToList()
                    If ahead.Count > 0 Then
                        r = ahead(0).Item1 : c = ahead(0).Item2
                    Else
                        r = If(dr > 0, A1.MaxRows, If(dr < 0, 1, r))
                        c = If(dc > 0, A1.MaxCols, If(dc < 0, 1, c))
                    End If
                End If
                Return Sheet.MakeRange(New CellArea(r, c, r, c))
            End Get
        End Property

        Public ReadOnly Property CurrentRegion As Range Implements Range.CurrentRegion
            Get
                Dim a = First
                Dim grew = True
                Dim filled = Function(row As Integer, col As Integer) As Boolean
                                 Dim cell = Sheet.GetCell(row, col)
                                 Return cell IsNot Nothing AndAlso Not cell.IsEmpty
                             End Function
                While grew
                    grew = False
                    Dim r1 = Math.Max(1, a.Row1 - 1), r2 = Math.Min(A1.MaxRows, a.Row2 + 1), c1 = Math.Max(1, a.Col1 - 1), c2 = Math.Min(A1.MaxCols, a.Col2 + 1)
                    If a.Row1 > 1 AndAlso Enumerable.Range(c1, c2 - c1 + 1).Any(Function(c) filled(a.Row1 - 1, c)) Then a = New CellArea(a.Row1 - 1, a.Col1, a.Row2, a.Col2) : grew = True
                    If a.Row2 < A1.MaxRows AndAlso Enumerable.Range(c1, c2 - c1 + 1).Any(Function(c) filled(a.Row2 + 1, c)) Then a = New CellArea(a.Row1, a.Col1, a.Row2 + 1, a.Col2) : grew = True
                    If a.Col1 > 1 AndAlso Enumerable.Range(r1, r2 - r1 + 1).Any(Function(r) filled(r, a.Col1 - 1)) Then a = New CellArea(a.Row1, a.Col1 - 1, a.Row2, a.Col2) : grew = True
                    If a.Col2 < A1.MaxCols AndAlso Enumerable.Range(r1, r2 - r1 + 1).Any(Function(r) filled(r, a.Col2 + 1)) Then a = New CellArea(a.Row1, a.Col1, a.Row2, a.Col2 + 1) : grew = True
                End While
                Return Sheet.MakeRange(a)
            End Get
        End Property

        Public ReadOnly Property MergeArea As Range Implements Range.MergeArea
            Get
                Dim a = First
                For Each m In Sheet.Merged
                    If m.Contains(a.Row1, a.Col1) Then Return Sheet.MakeRange(m)
                Next
                Return Sheet.MakeRange(New CellArea(a.Row1, a.Col1, a.Row1, a.Col1))
            End Get
        End Property

        Public Property MergeCells As Object Implements Range.MergeCells
            Get
                Dim merged = AreaList.Select(Function(a) Sheet.Merged.Any(Function(m) m.Contains(a.Row1, a.Col1))).Distinct().ToList()
                Return If(merged.Count = 1, CObj(merged(0)), DBNull.Value)
            End Get
            Set(v As Object)
                If CBool(v) Then Merge() Else UnMerge()
            End Set
        End Property

        Public Function Merge(Optional Across As Object = Nothing) As Object Implements Range.Merge
            For Each a In AreaList
                Sheet.Merged.RemoveAll(Function(m)
                                           Dim x As CellArea
                                           Return m.Intersect(a, x)
                                       End Function)
                If Flag(Across, False) Then
                    For r = a.Row1 To a.Row2 : Sheet.Merged.Add(New CellArea(r, a.Col1, r, a.Col2)) : Next
                Else
                    Sheet.Merged.Add(a)
                End If
            Next
            Return Nothing
        End Function

        Public Function UnMerge() As Object Implements Range.UnMerge
            For Each a In AreaList
                Sheet.Merged.RemoveAll(Function(m)
                                           Dim x As CellArea
                                           Return m.Intersect(a, x)
                                       End Function)
            Next
            Return Nothing
        End Function

        Public ReadOnly Property Areas As Areas Implements Range.Areas
            Get
                Return New AreasClass(AreaList.Select(Function(a) Sheet.MakeRange(a)).ToList())
            End Get
        End Property

        Public ReadOnly Property Left As Object Implements Range.Left
            Get
                Return Enumerable.Range(1, First.Col1 - 1).Sum(Function(c) Sheet.ColumnWidth(c) * WorksheetClass.PointsPerWidthUnit)
            End Get
        End Property

        Public ReadOnly Property Top As Object Implements Range.Top
            Get
                Return Enumerable.Range(1, First.Row1 - 1).Sum(Function(r) Sheet.RowHeight(r))
            End Get
        End Property

        Public ReadOnly Property Width As Object Implements Range.Width
            Get
                Return Enumerable.Range(First.Col1, Math.Min(First.Cols, 512)).Sum(Function(c) Sheet.ColumnWidth(c) * WorksheetClass.PointsPerWidthUnit)
            End Get
        End Property

        Public ReadOnly Property Height As Object Implements Range.Height
            Get
                Return Enumerable.Range(First.Row1, Math.Min(First.Rows, 4096)).Sum(Function(r) Sheet.RowHeight(r))
            End Get
        End Property

        Public Property RowHeight As Object Implements Range.RowHeight
            Get
                Dim heights = AreaList.SelectMany(Function(a) Enumerable.Range(a.Row1, Math.Min(a.Rows, 4096))).Select(Function(r) Sheet.RowHeight(r)).Distinct().ToList()
                Return If(heights.Count = 1, CObj(heights(0)), DBNull.Value)
            End Get
            Set(v As Object)
                For Each a In AreaList
                    For r = a.Row1 To a.Row2
                        Sheet.RowHeights(r) = Convert.ToDouble(v)
                    Next
                Next
            End Set
        End Property

        Public Property ColumnWidth As Object Implements Range.ColumnWidth
            Get
                Dim widths = AreaList.SelectMany(Function(a) Enumerable.Range(a.Col1, a.Cols)).Select(Function(c) Sheet.ColumnWidth(c)).Distinct().ToList()
                Return If(widths.Count = 1, CObj(widths(0)), DBNull.Value)
            End Get
            Set(v As Object)
                For Each a In AreaList
                    For c = a.Col1 To a.Col2
                        Sheet.ColumnWidths(c) = Convert.ToDouble(v)
                    Next
                Next
            End Set
        End Property

        Public Property UseStandardHeight As Object Implements Range.UseStandardHeight
            Get
                Return AreaList.All(Function(a) Enumerable.Range(a.Row1, Math.Min(a.Rows, 4096)).All(Function(r) Not Sheet.RowHeights.ContainsKey(r)))
            End Get
            Set(v As Object)
                If CBool(v) Then
                    For Each a In AreaList
                        For r = a.Row1 To a.Row2 : Sheet.RowHeights.Remove(r) : Next
                    Next
                End If
            End Set
        End Property

        Public Property UseStandardWidth As Object Implements Range.UseStandardWidth
            Get
                Return AreaList.All(Function(a) Enumerable.Range(a.Col1, a.Cols).All(Function(c) Not Sheet.ColumnWidths.ContainsKey(c)))
            End Get
            Set(v As Object)
                If CBool(v) Then
                    For Each a In AreaList
                        For c = a.Col1 To a.Col2 : Sheet.ColumnWidths.Remove(c) : Next
                    Next
                End If
            End Set
        End Property

        ''' <summary>Whole rows hide rows, whole columns hide columns (as Excel asks of Hidden).</summary>
        Public Property Hidden As Object Implements Range.Hidden
            Get
                If _unit = 2 OrElse First.Rows = A1.MaxRows Then Return AreaList.All(Function(a) Enumerable.Range(a.Col1, a.Cols).All(Function(c) Sheet.HiddenColumns.Contains(c)))
                Return AreaList.All(Function(a) Enumerable.Range(a.Row1, Math.Min(a.Rows, 4096)).All(Function(r) Sheet.HiddenRows.Contains(r)))
            End Get
            Set(v As Object)
                Dim hide = CBool(v)
                For Each a In AreaList
                    If _unit = 2 OrElse a.Rows = A1.MaxRows Then
                        For c = a.Col1 To a.Col2
                            If hide Then Sheet.HiddenColumns.Add(c) Else Sheet.HiddenColumns.Remove(c)
                        Next
                    Else
                        For r = a.Row1 To a.Row2
                            If hide Then Sheet.HiddenRows.Add(r) Else Sheet.HiddenRows.Remove(r)
                        Next
                    End If
                Next
            End Set
        End Property

        Public Property OutlineLevel As Object Implements Range.OutlineLevel
            Get
                Dim level As Integer
                If _unit = 2 OrElse First.Rows = A1.MaxRows Then Return If(Sheet.ColumnLevels.TryGetValue(First.Col1, level), level, 1)
                Return If(Sheet.RowLevels.TryGetValue(First.Row1, level), level, 1)
            End Get
            Set(v As Object)
                Dim level = Convert.ToInt32(v)
                For Each a In AreaList
                    If _unit = 2 OrElse a.Rows = A1.MaxRows Then
                        For c = a.Col1 To a.Col2 : Sheet.ColumnLevels(c) = level : Next
                    Else
                        For r = a.Row1 To a.Row2 : Sheet.RowLevels(r) = level : Next
                    End If
                Next
            End Set
        End Property

        Public Function Group(Optional Start As Object = Nothing, Optional [End] As Object = Nothing, Optional By As Object = Nothing, Optional Periods As Object = Nothing) As Object Implements Range.Group
            OutlineLevel = Math.Min(8, CInt(OutlineLevel) + 1)
            Return True
        End Function

        Public Function Ungroup() As Object Implements Range.Ungroup
            Dim level = CInt(OutlineLevel)
            If level <= 1 Then Throw New COMException("Cannot ungroup that selection.", &H800A03EC)
            OutlineLevel = level - 1
            Return True
        End Function

        ''' <summary>Shows or hides the rows (columns) one outline level below this row (column).</summary>
        Public Property ShowDetail As Object Implements Range.ShowDetail
            Get
                Dim level = CInt(OutlineLevel)
                Dim nextRow = First.Row2 + 1
                Return Not Sheet.HiddenRows.Contains(nextRow)
            End Get
            Set(v As Object)
                Dim level = CInt(OutlineLevel)
                Dim r = First.Row2 + 1
                Dim l As Integer
                While Sheet.RowLevels.TryGetValue(r, l) AndAlso l > level
                    If CBool(v) Then Sheet.HiddenRows.Remove(r) Else Sheet.HiddenRows.Add(r)
                    r += 1
                End While
            End Set
        End Property

        ' Formats

        Public ReadOnly Property Font As Font Implements Range.Font
            Get
                Return New FontClass(Me)
            End Get
        End Property

        Public ReadOnly Property Interior As Interior Implements Range.Interior
            Get
                Return New InteriorClass(Me)
            End Get
        End Property

        Public ReadOnly Property Borders As Borders Implements Range.Borders
            Get
                Return New BordersClass(Me)
            End Get
        End Property

        Public ReadOnly Property Characters(Optional Start As Object = Nothing, Optional Length As Object = Nothing) As Characters Implements Range.Characters
            Get
                Return New CharactersClass(Me, If(IsMissing(Start), 1, Convert.ToInt32(Start)), If(IsMissing(Length), -1, Convert.ToInt32(Length)))
            End Get
        End Property

        Public Property HorizontalAlignment As Object Implements Range.HorizontalAlignment
            Get
                Return Common(Function(c) c.HorizontalAlignment)
            End Get
            Set(v As Object)
                ForEachCell(Sub(c) c.HorizontalAlignment = Convert.ToInt32(v))
            End Set
        End Property

        Public Property VerticalAlignment As Object Implements Range.VerticalAlignment
            Get
                Return Common(Function(c) c.VerticalAlignment)
            End Get
            Set(v As Object)
                ForEachCell(Sub(c) c.VerticalAlignment = Convert.ToInt32(v))
            End Set
        End Property

        Public Property WrapText As Object Implements Range.WrapText
            Get
                Return Common(Function(c) c.WrapText)
            End Get
            Set(v As Object)
                ForEachCell(Sub(c) c.WrapText = CBool(v))
            End Set
        End Property

        Public Property ShrinkToFit As Object Implements Range.ShrinkToFit
            Get
                Return Common(Function(c) c.ShrinkToFit)
            End Get
            Set(v As Object)
                ForEachCell(Sub(c) c.ShrinkToFit = CBool(v))
            End Set
        End Property

        Public Property Orientation As Object Implements Range.Orientation
            Get
                Return Common(Function(c) c.Orientation)
            End Get
            Set(v As Object)
                ForEachCell(Sub(c) c.Orientation = Convert.ToInt32(v))
            End Set
        End Property

        Public Property IndentLevel As Object Implements Range.IndentLevel
            Get
                Return Common(Function(c) c.IndentLevel)
            End Get
            Set(v As Object)
                ForEachCell(Sub(c) c.IndentLevel = Convert.ToInt32(v))
            End Set
        End Property

        Public Property AddIndent As Object Implements Range.AddIndent
            Get
                Return Common(Function(c) c.AddIndent)
            End Get
            Set(v As Object)
                ForEachCell(Sub(c) c.AddIndent = CBool(v))
            End Set
        End Property

        Public Property ReadingOrder As Integer Implements Range.ReadingOrder
            Get
                Dim v = Common(Function(c) c.ReadingOrder)
                Return If(TypeOf v Is Integer, CInt(v), -5002)
            End Get
            Set(v As Integer)
                ForEachCell(Sub(c) c.ReadingOrder = v)
            End Set
        End Property

        Public Property Locked As Object Implements Range.Locked
            Get
                Return Common(Function(c) c.Locked)
            End Get
            Set(v As Object)
                Dim wasProtected = Sheet.ProtectContents
                Sheet.ProtectContents = False
                Try
                    ForEachCell(Sub(c) c.Locked = CBool(v))
                Finally
                    Sheet.ProtectContents = wasProtected
                End Try
            End Set
        End Property

        Public ReadOnly Property AllowEdit As Boolean Implements Range.AllowEdit
            Get
                Return Not Sheet.ProtectContents OrElse Object.Equals(Locked, False)
            End Get
        End Property

        Public Property Style As Object Implements Range.Style
            Get
                Return Common(Function(c) c.Style)
            End Get
            Set(v As Object)
                Dim name = If(TypeOf v Is Style, DirectCast(v, Style).Name, CStr(v))
                ForEachCell(Sub(c) c.Style = name)
            End Set
        End Property

        Public ReadOnly Property Comment As Comment Implements Range.Comment
            Get
                Return Sheet.GetCell(First.Row1, First.Col1)?.Comment
            End Get
        End Property

        Public Function AddComment(Optional Text As Object = Nothing) As Comment Implements Range.AddComment
            Dim cell = Sheet.CellFor(First.Row1, First.Col1)
            If cell.Comment IsNot Nothing Then Throw New COMException("Exception from HRESULT: 0x800A03EC", &H800A03EC)
            cell.Comment = New CommentClass(cell, If(IsMissing(Text), "", CStr(Text)), Sheet.Workbook.App.UserName)
            Return cell.Comment
        End Function

        Public Sub ClearComments() Implements Range.ClearComments
            ForEachCell(Sub(c) c.Comment = Nothing)
        End Sub

        Public ReadOnly Property Hyperlinks As Hyperlinks Implements Range.Hyperlinks
            Get
                Return New HyperlinksClass(Me)
            End Get
        End Property

        Public Sub ClearHyperlinks() Implements Range.ClearHyperlinks
            ForEachCell(Sub(c) c.Hyperlink = Nothing)
        End Sub

        Public ReadOnly Property Validation As Validation Implements Range.Validation
            Get
                Dim cell = Sheet.CellFor(First.Row1, First.Col1)
                If cell.Validation Is Nothing Then cell.Validation = New ValidationClass(Me)
                Return cell.Validation
            End Get
        End Property

        Public Property Name As Object Implements Range.Name
            Get
                Dim address = "=" & A1.QuoteSheet(Sheet.Name) & "!" & Me.Address()
                Dim found = Sheet.Workbook.NamesObject.NameList.FirstOrDefault(Function(n) String.Equals(CStr(n.RefersTo), address, StringComparison.OrdinalIgnoreCase))
                If found Is Nothing Then Throw New COMException("Exception from HRESULT: 0x800A03EC", &H800A03EC)
                Return found
            End Get
            Set(v As Object)
                Sheet.Workbook.NamesObject.Add(CStr(v), "=" & A1.QuoteSheet(Sheet.Name) & "!" & Me.Address())
            End Set
        End Property

        Public ReadOnly Property Worksheet As Worksheet Implements Range.Worksheet
            Get
                Return Sheet
            End Get
        End Property

        Public ReadOnly Property Application As Application Implements Range.Application
            Get
                Return Sheet.Workbook.App
            End Get
        End Property

        Public ReadOnly Property Parent As Object Implements Range.Parent
            Get
                Return Sheet
            End Get
        End Property

        ' Selection

        Public Function [Select]() As Object Implements Range.Select
            Sheet.Workbook.App.CheckSheetActive(Sheet)
            Sheet.SetSelection(AreaList, First.Row1, First.Col1)
            Return True
        End Function

        Public Function Activate() As Object Implements Range.Activate
            Sheet.Workbook.App.CheckSheetActive(Sheet)
            Dim inSelection = Sheet.SelectionAreas.Any(Function(a) a.Contains(First.Row1, First.Col1))
            If inSelection Then
                Sheet.ActiveCellRow = First.Row1
                Sheet.ActiveCellCol = First.Col1
            Else
                Sheet.SetSelection(AreaList, First.Row1, First.Col1)
            End If
            Return True
        End Function

        ' Clearing, inserting, deleting

        Public Function Clear() As Object Implements Range.Clear
            RemoveCells(Function(c) True)
            NotifyChange()
            Return True
        End Function

        Public Function ClearContents() As Object Implements Range.ClearContents
            ForEachCell(Sub(c)
                            c.Value = Nothing
                            c.Formula = Nothing
                            c.ArrayFormula = False
                            c.Prefix = ""
                        End Sub)
            NotifyChange()
            Return True
        End Function

        Public Function ClearFormats() As Object Implements Range.ClearFormats
            ForEachCell(Sub(c)
                            Dim blank As New CellData()
                            Dim keep = c.Clone(True, False)
                            Dim fmt = blank.Clone(False, True)
                            c.NumberFormat = fmt.NumberFormat : c.Font = fmt.Font : c.Interior = fmt.Interior : c.Borders.Clear()
                            c.HorizontalAlignment = fmt.HorizontalAlignment : c.VerticalAlignment = fmt.VerticalAlignment
                            c.WrapText = False : c.ShrinkToFit = False : c.Orientation = 0 : c.IndentLevel = 0 : c.Style = "Normal"
                        End Sub)
            Return True
        End Function

        Private Sub RemoveCells(which As Func(Of CellData, Boolean))
            Sheet.CheckUnprotected()
            For Each t In StoredCells()
                If which(t.Item3) Then Sheet.CellMap.Remove(WorksheetClass.Key(t.Item1, t.Item2))
            Next
        End Sub

        Public Function Delete(Optional Shift As Object = Nothing) As Object Implements Range.Delete
            Dim a = First
            Dim up = a.Cols = A1.MaxCols OrElse (Not IsMissing(Shift) AndAlso Convert.ToInt32(Shift) = XlDeleteShiftDirection.xlShiftUp) OrElse (IsMissing(Shift) AndAlso a.Rows <= a.Cols AndAlso a.Rows <> A1.MaxRows)
            RemoveCells(Function(c) True)
            Dim moved As New Dictionary(Of Long, CellData)()
            For Each kv In Sheet.CellMap.ToList()
                Dim r = CInt(kv.Key >> 16), c = CInt(kv.Key And &HFFFF)
                If up AndAlso c >= a.Col1 AndAlso c <= a.Col2 AndAlso r > a.Row2 Then
                    Sheet.CellMap.Remove(kv.Key) : moved(WorksheetClass.Key(r - a.Rows, c)) = kv.Value
                ElseIf Not up AndAlso r >= a.Row1 AndAlso r <= a.Row2 AndAlso c > a.Col2 Then
                    Sheet.CellMap.Remove(kv.Key) : moved(WorksheetClass.Key(r, c - a.Cols)) = kv.Value
                End If
            Next
            For Each kv In moved : Sheet.CellMap(kv.Key) = kv.Value : Next
            ShiftNames(a, up, False)
            NotifyChange()
            Return True
        End Function

        Public Function Insert(Optional Shift As Object = Nothing, Optional CopyOrigin As Object = Nothing) As Object Implements Range.Insert
            Sheet.CheckUnprotected()
            Dim a = First
            Dim down = a.Cols = A1.MaxCols OrElse (Not IsMissing(Shift) AndAlso Convert.ToInt32(Shift) = XlInsertShiftDirection.xlShiftDown) OrElse (IsMissing(Shift) AndAlso a.Rows <= a.Cols AndAlso a.Rows <> A1.MaxRows)
            Dim moved As New Dictionary(Of Long, CellData)()
            For Each kv In Sheet.CellMap.ToList()
                Dim r = CInt(kv.Key >> 16), c = CInt(kv.Key And &HFFFF)
                If down AndAlso c >= a.Col1 AndAlso c <= a.Col2 AndAlso r >= a.Row1 Then
                    Sheet.CellMap.Remove(kv.Key) : If r + a.Rows <= A1.MaxRows Then moved(WorksheetClass.Key(r + a.Rows, c)) = kv.Value
                ElseIf Not down AndAlso r >= a.Row1 AndAlso r <= a.Row2 AndAlso c >= a.Col1 Then
                    Sheet.CellMap.Remove(kv.Key) : If c + a.Cols <= A1.MaxCols Then moved(WorksheetClass.Key(r, c + a.Cols)) = kv.Value
                End If
            Next
            For Each kv In moved : Sheet.CellMap(kv.Key) = kv.Value : Next
            ShiftNames(a, down, True)
            NotifyChange()
            Return True
        End Function

        ' the names of the book and of its sheets follow the cells inserted or deleted
        Private Sub ShiftNames(a As CellArea, down As Boolean, insert As Boolean)
            For Each n In Sheet.Workbook.NamesObject.NameList.Concat(Sheet.Workbook.SheetList.SelectMany(Function(s) DirectCast(s.Names, NamesClass).NameList))
                n.Shift(Sheet, a, down, insert)
            Next
        End Sub

        ' Copy and paste within the stand-in

        Friend Function Snapshot() As CellData(,)
            Dim sources = PackedPositions()
            Dim cells(sources.GetLength(0) - 1, sources.GetLength(1) - 1) As CellData
            For r = 0 To sources.GetLength(0) - 1
                For c = 0 To sources.GetLength(1) - 1
                    Dim cell = Sheet.GetCell(sources(r, c).Item1, sources(r, c).Item2)
                    cells(r, c) = If(cell Is Nothing, Nothing, cell.Clone(True, True))
                Next
            Next
            Return cells
        End Function

        ''' <summary>
        ''' The cells a copy takes, as positions on the sheet: the areas packed together as they are
        ''' pasted — one under the other where they span the same columns, side by side where they
        ''' span the same rows; otherwise the first area.
        ''' </summary>
        Friend Function PackedPositions() As Tuple(Of Integer, Integer)(,)
            Dim areas = AreaList
            Dim stacked = areas.All(Function(x) x.Col1 = areas(0).Col1 AndAlso x.Col2 = areas(0).Col2)
            Dim sideBySide = Not stacked AndAlso areas.All(Function(x) x.Row1 = areas(0).Row1 AndAlso x.Row2 = areas(0).Row2)
            If Not stacked AndAlso Not sideBySide Then areas = New List(Of CellArea) From {areas(0)}
            Dim ordered = If(sideBySide, areas.OrderBy(Function(x) x.Col1).ToList(), areas.OrderBy(Function(x) x.Row1).ToList())
            Dim rows = If(sideBySide, ordered(0).Rows, ordered.Sum(Function(x) x.Rows))
            Dim cols = If(sideBySide, ordered.Sum(Function(x) x.Cols), ordered(0).Cols)
            Dim result(rows - 1, cols - 1) As Tuple(Of Integer, Integer)
            Dim offset = 0
            For Each a In ordered
                For r = 0 To a.Rows - 1
                    For c = 0 To a.Cols - 1
                        If sideBySide Then result(r, offset + c) = Tuple.Create(a.Row1 + r, a.Col1 + c) Else result(offset + r, c) = Tuple.Create(a.Row1 + r, a.Col1 + c)
                    Next
                Next
                offset += If(sideBySide, a.Cols, a.Rows)
            Next
            Return result
        End Function

        Friend Sub PasteCells(source As RangeClass, cells As CellData(,), paste As XlPasteType, skipBlanks As Boolean, transpose As Boolean)
            Sheet.CheckUnprotected()
            Dim rows = cells.GetLength(0), cols = cells.GetLength(1)
            Dim target = First
            Dim outRows = If(transpose, cols, rows), outCols = If(transpose, rows, cols)
            ' A target bigger than the source and a whole multiple of it is filled with copies, as Excel does.
            Dim timesR = If(target.Rows > outRows AndAlso target.Rows Mod outRows = 0, target.Rows \ outRows, 1)
            Dim timesC = If(target.Cols > outCols AndAlso target.Cols Mod outCols = 0, target.Cols \ outCols, 1)
            Dim contents = paste = XlPasteType.xlPasteAll OrElse paste = XlPasteType.xlPasteValues OrElse paste = XlPasteType.xlPasteFormulas OrElse paste = XlPasteType.xlPasteAllExceptBorders OrElse paste = XlPasteType.xlPasteFormulasAndNumberFormats OrElse paste = XlPasteType.xlPasteValuesAndNumberFormats
            Dim formats = paste = XlPasteType.xlPasteAll OrElse paste = XlPasteType.xlPasteFormats OrElse paste = XlPasteType.xlPasteAllExceptBorders
            For tr = 0 To timesR - 1
                For tc = 0 To timesC - 1
                    For r = 0 To outRows - 1
                        For c = 0 To outCols - 1
                            Dim src = If(transpose, cells(c, r), cells(r, c))
                            If src Is Nothing Then src = New CellData()
                            If skipBlanks AndAlso src.IsEmpty Then Continue For
                            Dim dest = Sheet.CellFor(target.Row1 + tr * outRows + r, target.Col1 + tc * outCols + c)
                            If contents Then
                                dest.Value = src.Value
                                dest.Formula = If(paste = XlPasteType.xlPasteValues OrElse paste = XlPasteType.xlPasteValuesAndNumberFormats, Nothing, src.Formula)
                                dest.ArrayFormula = dest.Formula IsNot Nothing AndAlso src.ArrayFormula
                                dest.Prefix = src.Prefix
                            End If
                            If paste = XlPasteType.xlPasteComments OrElse paste = XlPasteType.xlPasteAll Then dest.Comment = src.Comment
                            If paste = XlPasteType.xlPasteValidation Then dest.Validation = src.Validation
                            If formats OrElse paste = XlPasteType.xlPasteFormulasAndNumberFormats OrElse paste = XlPasteType.xlPasteValuesAndNumberFormats Then dest.NumberFormat = src.NumberFormat
                            If formats Then
                                Dim f = src.Clone(False, True)
                                dest.Font = f.Font : dest.Interior = f.Interior
                                If paste <> XlPasteType.xlPasteAllExceptBorders Then dest.Borders.Clear() : For Each kv In f.Borders : dest.Borders(kv.Key) = kv.Value : Next
                                dest.HorizontalAlignment = f.HorizontalAlignment : dest.VerticalAlignment = f.VerticalAlignment
                                dest.WrapText = f.WrapText : dest.Orientation = f.Orientation : dest.IndentLevel = f.IndentLevel : dest.Style = f.Style : dest.Locked = f.Locked
                            End If
                        Next
                    Next
                Next
            Next
            If paste = XlPasteType.xlPasteColumnWidths AndAlso source IsNot Nothing Then
                For c = 0 To cols - 1
                    Sheet.ColumnWidths(target.Col1 + c) = source.Sheet.ColumnWidth(source.First.Col1 + c)
                Next
            End If
            If contents Then Sheet.MakeRange(New CellArea(target.Row1, target.Col1, target.Row1 + outRows * timesR - 1, target.Col1 + outCols * timesC - 1)).NotifyChange()
        End Sub

        Public Function Copy(Optional Destination As Object = Nothing) As Object Implements Range.Copy
            Dim dest = TryCast(Destination, RangeClass)
            If dest IsNot Nothing Then
                dest.PasteCells(Me, Snapshot(), XlPasteType.xlPasteAll, False, False)
            Else
                Sheet.Workbook.App.SetClipboard(Me, Snapshot(), XlCutCopyMode.xlCopy)
            End If
            Return True
        End Function

        Public Function Cut(Optional Destination As Object = Nothing) As Object Implements Range.Cut
            Dim dest = TryCast(Destination, RangeClass)
            If dest IsNot Nothing Then
                Dim cells = Snapshot()
                Clear()
                dest.PasteCells(Me, cells, XlPasteType.xlPasteAll, False, False)
            Else
                Sheet.Workbook.App.SetClipboard(Me, Snapshot(), XlCutCopyMode.xlCut)
            End If
            Return True
        End Function

        Public Function PasteSpecial(Optional Paste As XlPasteType = XlPasteType.xlPasteAll, Optional Operation As XlPasteSpecialOperation = XlPasteSpecialOperation.xlPasteSpecialOperationNone, Optional SkipBlanks As Object = Nothing, Optional Transpose As Object = Nothing) As Object Implements Range.PasteSpecial
            Dim app = Sheet.Workbook.App
            If app.ClipboardCells Is Nothing Then Throw New COMException("PasteSpecial method of Range class failed", &H800A03EC)
            Dim source = app.ClipboardSource
            PasteCells(source, app.ClipboardCells, Paste, Flag(SkipBlanks, False), Flag(Transpose, False))
            If app.CutCopyMode = XlCutCopyMode.xlCut Then
                source.Clear()
                app.CutCopyMode = 0
            End If
            Return True
        End Function

        Public Function AutoFill(Destination As Range, Optional Type As XlAutoFillType = XlAutoFillType.xlFillDefault) As Object Implements Range.AutoFill
            Dim dest = DirectCast(Destination, RangeClass)
            Dim paste = If(Type = XlAutoFillType.xlFillFormats, XlPasteType.xlPasteFormats, If(Type = XlAutoFillType.xlFillValues, XlPasteType.xlPasteValues, XlPasteType.xlPasteAll))
            dest.PasteCells(Me, Snapshot(), paste, False, False)
            Return True
        End Function

        Public Function FillDown() As Object Implements Range.FillDown
            Dim a = First
            Dim top = Sheet.MakeRange(New CellArea(a.Row1, a.Col1, a.Row1, a.Col2))
            Sheet.MakeRange(New CellArea(a.Row1 + 1, a.Col1, a.Row2, a.Col2)).PasteCells(top, top.Snapshot(), XlPasteType.xlPasteAll, False, False)
            Return True
        End Function

        Public Function FillRight() As Object Implements Range.FillRight
            Dim a = First
            Dim left = Sheet.MakeRange(New CellArea(a.Row1, a.Col1, a.Row2, a.Col1))
            Sheet.MakeRange(New CellArea(a.Row1, a.Col1 + 1, a.Row2, a.Col2)).PasteCells(left, left.Snapshot(), XlPasteType.xlPasteAll, False, False)
            Return True
        End Function

        Public Function CopyPicture(Optional Appearance As XlPictureAppearance = XlPictureAppearance.xlScreen, Optional Format As XlCopyPictureFormat = XlCopyPictureFormat.xlPicture) As Object Implements Range.CopyPicture
            Sheet.Workbook.App.PictureOnClipboard = Address(External:=True)
            Return True
        End Function

        ''' <summary>Writes the range's shown text, row by row and tab-separated, to the file (a plain stand-in of a PDF/XPS export).</summary>
        Public Sub ExportAsFixedFormat(Type As XlFixedFormatType, Optional Filename As Object = Nothing, Optional Quality As Object = Nothing, Optional IncludeDocProperties As Object = Nothing, Optional IgnorePrintAreas As Object = Nothing, Optional [From] As Object = Nothing, Optional [To] As Object = Nothing, Optional OpenAfterPublish As Object = Nothing, Optional FixedFormatExtClassPtr As Object = Nothing) Implements Range.ExportAsFixedFormat
            Dim a = First
            Dim lines = Enumerable.Range(a.Row1, a.Rows).Select(Function(r) String.Join(vbTab, Enumerable.Range(a.Col1, a.Cols).Select(Function(c) FormatValue(If(Sheet.GetCell(r, c), New CellData())))))
            File.WriteAllLines(CStr(Filename), lines)
        End Sub

        Public Function PrintOutEx(Optional [From] As Object = Nothing, Optional [To] As Object = Nothing, Optional Copies As Object = Nothing, Optional Preview As Object = Nothing, Optional ActivePrinter As Object = Nothing, Optional PrintToFile As Object = Nothing, Optional Collate As Object = Nothing, Optional PrToFileName As Object = Nothing, Optional IgnorePrintAreas As Object = Nothing) As Object Implements Range.PrintOutEx
            Sheet.Workbook.App.Printed.Add(Address(External:=True))
            Return True
        End Function

        Public Function AutoFit() As Object Implements Range.AutoFit
            If _unit = 1 OrElse First.Cols = A1.MaxCols Then
                UseStandardHeight = True
                Return True
            End If
            For Each a In AreaList
                For c = a.Col1 To a.Col2
                    Dim col = c
                    Dim longest = Sheet.CellMap.Where(Function(kv) CInt(kv.Key And &HFFFF) = col).Select(Function(kv) FormatValue(kv.Value).Length).DefaultIfEmpty(0).Max()
                    Sheet.ColumnWidths(c) = If(longest = 0, WorksheetClass.StandardColumnWidth, longest + 0.71R)
                Next
            Next
            Return True
        End Function

        ''' <summary>Calculates the formulas in the range that call an automation add-in's worksheet function; other formulas are kept as text.</summary>
        Public Function Calculate() As Object Implements Range.Calculate
            For Each t In StoredCells().Where(Function(x) x.Item3.Formula IsNot Nothing)
                Sheet.Workbook.App.CalculateCell(Sheet.MakeRange(New CellArea(t.Item1, t.Item2, t.Item1, t.Item2)), t.Item3)
            Next
            Return True
        End Function

        Public Sub Dirty() Implements Range.Dirty
        End Sub

        ' Find and replace

        Private _lastFind As Tuple(Of Object, Object, Object, Object, Object)

        Public Function Find(What As Object, Optional After As Object = Nothing, Optional LookIn As Object = Nothing, Optional LookAt As Object = Nothing, Optional SearchOrder As Object = Nothing, Optional SearchDirection As XlSearchDirection = XlSearchDirection.xlNext, Optional MatchCase As Object = Nothing, Optional MatchByte As Object = Nothing, Optional SearchFormat As Object = Nothing) As Range Implements Range.Find
            _lastFind = Tuple.Create(What, LookIn, LookAt, SearchOrder, MatchCase)
            Dim whole = Not IsMissing(LookAt) AndAlso Convert.ToInt32(LookAt) = XlLookAt.xlWhole
            Dim byColumns = Not IsMissing(SearchOrder) AndAlso Convert.ToInt32(SearchOrder) = XlSearchOrder.xlByColumns
            Dim inValues = Not IsMissing(LookIn) AndAlso Convert.ToInt32(LookIn) = XlFindLookIn.xlValues
            Dim comparison = If(Flag(MatchCase, False), StringComparison.Ordinal, StringComparison.OrdinalIgnoreCase)
            Dim needle = Convert.ToString(What, CultureInfo.InvariantCulture)
            Dim hits = StoredCells().Where(Function(t)
                                               Dim text = If(inValues OrElse t.Item3.Formula Is Nothing, FormatValue(t.Item3), t.Item3.Formula)
                                               Return If(whole, String.Equals(text, needle, comparison), text.IndexOf(needle, comparison) >= 0)
                                           End Function).ToList()
            If hits.Count = 0 Then Return Nothing
            Dim order = If(byColumns, hits.OrderBy(Function(t) t.Item2).ThenBy(Function(t) t.Item1).ToList(), hits.OrderBy(Function(t) t.Item1).ThenBy(Function(t) t.Item2).ToList())
            If SearchDirection = XlSearchDirection.xlPrevious Then order.Reverse()
            Dim start = TryCast(After, RangeClass)
            Dim hit = order(0)
            If start IsNot Nothing Then
                Dim sr = start.First.Row1, sc = start.First.Col1
                Dim later = order.FirstOrDefault(Function(t)
                                                     Dim cmp = If(byColumns, If(t.Item2 <> sc, t.Item2.CompareTo(sc), t.Item1.CompareTo(sr)), If(t.Item1 <> sr, t.Item1.CompareTo(sr), t.Item2.CompareTo(sc)))
                                                     Return If(SearchDirection = XlSearchDirection.xlPrevious, cmp < 0, cmp > 0)
                                                 End Function)
                If later IsNot Nothing Then hit = later
            End If
            Return Sheet.MakeRange(New CellArea(hit.Item1, hit.Item2, hit.Item1, hit.Item2))
        End Function

        Public Function FindNext(Optional After As Object = Nothing) As Range Implements Range.FindNext
            If _lastFind Is Nothing Then Return Nothing
            Return Find(_lastFind.Item1, After, _lastFind.Item2, _lastFind.Item3, _lastFind.Item4, XlSearchDirection.xlNext, _lastFind.Item5)
        End Function

        Public Function Replace(What As Object, Replacement As Object, Optional LookAt As Object = Nothing, Optional SearchOrder As Object = Nothing, Optional MatchCase As Object = Nothing, Optional MatchByte As Object = Nothing, Optional SearchFormat As Object = Nothing, Optional ReplaceFormat As Object = Nothing) As Boolean Implements Range.Replace
            Dim whole = Not IsMissing(LookAt) AndAlso Convert.ToInt32(LookAt) = XlLookAt.xlWhole
            Dim options = If(Flag(MatchCase, False), RegexOptions.None, RegexOptions.IgnoreCase)
            Dim pattern = If(whole, "^" & Regex.Escape(CStr(What)) & "$", Regex.Escape(CStr(What)))
            Dim changed = False
            For Each t In StoredCells()
                Dim cell = t.Item3
                Dim text = If(cell.Formula, FormatValue(cell))
                If Regex.IsMatch(text, pattern, options) Then
                    Assign(cell, Regex.Replace(text, pattern, CStr(Replacement).Replace("$", "$$"), options))
                    changed = True
                End If
            Next
            If changed Then NotifyChange()
            Return True
        End Function

        Public Function SpecialCells(Type As XlCellType, Optional Value As Object = Nothing) As Range Implements Range.SpecialCells
            Dim used = Sheet.UsedArea()
            If Type = XlCellType.xlCellTypeLastCell Then
                Dim u = If(used.HasValue, used.Value, New CellArea(1, 1, 1, 1))
                Return Sheet.MakeRange(New CellArea(u.Row2, u.Col2, u.Row2, u.Col2))
            End If
            Dim scope = If(AreaList.Count = 1 AndAlso First.Rows = 1 AndAlso First.Cols = 1 AndAlso used.HasValue, Sheet.MakeRange(used.Value), Me)
            Dim found As New List(Of CellArea)()
            Dim kinds = If(IsMissing(Value), 23, Convert.ToInt32(Value))
            Dim kindOf = Function(c As CellData) As Integer
                             If c.Value Is Nothing Then Return 0
                             If TypeOf c.Value Is Double Then Return XlSpecialCellsValue.xlNumbers
                             If TypeOf c.Value Is Boolean Then Return XlSpecialCellsValue.xlLogical
                             If TypeOf c.Value Is Integer Then Return XlSpecialCellsValue.xlErrors
                             Return XlSpecialCellsValue.xlTextValues
                         End Function
            Select Case Type
                Case XlCellType.xlCellTypeFormulas, XlCellType.xlCellTypeConstants, XlCellType.xlCellTypeComments
                    For Each t In scope.StoredCells()
                        Dim c = t.Item3
                        Dim hit = If(Type = XlCellType.xlCellTypeComments, c.Comment IsNot Nothing,
                                     If(Type = XlCellType.xlCellTypeFormulas, c.Formula IsNot Nothing AndAlso (IsMissing(Value) OrElse (kindOf(c) And kinds) <> 0 OrElse c.Value Is Nothing),
                                        c.Formula Is Nothing AndAlso Not c.IsEmpty AndAlso (kindOf(c) And kinds) <> 0))
                        If hit Then found.Add(New CellArea(t.Item1, t.Item2, t.Item1, t.Item2))
                    Next
                Case XlCellType.xlCellTypeBlanks
                    For Each p In scope.CellPositions()
                        Dim c = Sheet.GetCell(p.Item1, p.Item2)
                        If c Is Nothing OrElse c.IsEmpty Then found.Add(New CellArea(p.Item1, p.Item2, p.Item1, p.Item2))
                    Next
                Case XlCellType.xlCellTypeVisible
                    For Each a In scope.AreaList
                        For r = a.Row1 To Math.Min(a.Row2, a.Row1 + 4095)
                            If Sheet.HiddenRows.Contains(r) Then Continue For
                            For c = a.Col1 To a.Col2
                                If Not Sheet.HiddenColumns.Contains(c) Then found.Add(New CellArea(r, c, r, c))
                            Next
                        Next
                    Next
                Case Else
                    found.AddRange(scope.AreaList)
            End Select
            If found.Count = 0 Then Throw New COMException("No cells were found.", &H800A03EC)
            Return Sheet.MakeRange(MergeRows(found))
        End Function

        ''' <summary>Joins single cells into row runs so a walk of Areas stays short.</summary>
        Friend Shared Function MergeRows(cells As List(Of CellArea)) As List(Of CellArea)
            Dim result As New List(Of CellArea)()
            For Each a In cells.OrderBy(Function(x) x.Row1).ThenBy(Function(x) x.Col1)
                If result.Count > 0 Then
                    Dim last = result(result.Count - 1)
                    If last.Row1 = a.Row1 AndAlso last.Row2 = a.Row2 AndAlso last.Col2 + 1 = a.Col1 Then
                        result(result.Count - 1) = New CellArea(last.Row1, last.Col1, last.Row2, a.Col2)
                        Continue For
                    End If
                End If
                result.Add(a)
            Next
            Return result
        End Function

        ' Precedents and dependents, from the references in the formulas' text

        Friend Function DirectPrecedentAreas() As List(Of CellArea)
            Dim result As New List(Of CellArea)()
            For Each t In StoredCells()
                If t.Item3.Formula Is Nothing Then Continue For
                For Each m As Match In A1.ReferencePattern.Matches(t.Item3.Formula)
                    If m.Groups("sheet").Success Then
                        Dim name = m.Groups("sheet").Value.Trim("'"c)
                        If Not String.Equals(name, Sheet.Name, StringComparison.OrdinalIgnoreCase) Then Continue For
                    End If
                    Dim a As CellArea
                    If A1.TryParseArea(m.Groups("ref").Value, a) Then result.Add(a)
                Next
            Next
            Return result
        End Function

        Friend Function DirectDependentAreas() As List(Of CellArea)
            Dim result As New List(Of CellArea)()
            For Each kv In Sheet.CellMap
                If kv.Value.Formula Is Nothing Then Continue For
                Dim r = CInt(kv.Key >> 16), c = CInt(kv.Key And &HFFFF)
                Dim refs = Sheet.MakeRange(New CellArea(r, c, r, c)).DirectPrecedentAreas()
                If refs.Any(Function(x) AreaList.Any(Function(a)
                                                          Dim i As CellArea
                                                          Return a.Intersect(x, i)
                                                      End Function)) Then result.Add(New CellArea(r, c, r, c))
            Next
            Return result
        End Function

        Private Function Closure(direct As Func(Of RangeClass, List(Of CellArea))) As List(Of CellArea)
            Dim seen As New List(Of CellArea)()
            Dim queue As New Queue(Of CellArea)(direct(Me))
            While queue.Count > 0
                Dim a = queue.Dequeue()
                If seen.Contains(a) Then Continue While
                seen.Add(a)
                For Each nxt In direct(Sheet.MakeRange(a))
                    queue.Enqueue(nxt)
                Next
            End While
            Return seen
        End Function

        Private Function NonEmpty(areas As List(Of CellArea)) As Range
            If areas.Count = 0 Then Throw New COMException("No cells were found.", &H800A03EC)
            Return Sheet.MakeRange(areas.Distinct().ToList())
        End Function

        Public ReadOnly Property DirectPrecedents As Range Implements Range.DirectPrecedents
            Get
                Return NonEmpty(DirectPrecedentAreas())
            End Get
        End Property

        Public ReadOnly Property Precedents As Range Implements Range.Precedents
            Get
                Return NonEmpty(Closure(Function(r) r.DirectPrecedentAreas()))
            End Get
        End Property

        Public ReadOnly Property DirectDependents As Range Implements Range.DirectDependents
            Get
                Return NonEmpty(DirectDependentAreas())
            End Get
        End Property

        Public ReadOnly Property Dependents As Range Implements Range.Dependents
            Get
                Return NonEmpty(Closure(Function(r) r.DirectDependentAreas()))
            End Get
        End Property

        Public Function ShowPrecedents(Optional Remove As Object = Nothing) As Object Implements Range.ShowPrecedents
            If Flag(Remove, False) Then
                Sheet.Arrows.RemoveAll(Function(a) a.Item2.Equals(First))
            Else
                Sheet.Arrows.AddRange(DirectPrecedentAreas().Select(Function(p) Tuple.Create(p, First)))
            End If
            Return True
        End Function

        Public Function ShowDependents(Optional Remove As Object = Nothing) As Object Implements Range.ShowDependents
            If Flag(Remove, False) Then
                Sheet.Arrows.RemoveAll(Function(a) a.Item1.Equals(First))
            Else
                Sheet.Arrows.AddRange(DirectDependentAreas().Select(Function(d) Tuple.Create(First, d)))
            End If
            Return True
        End Function

        ''' <summary>Follows the n-th arrow shown from this cell to a precedent (or dependent) and selects it; Nothing when no such arrow is shown.</summary>
        Public Function NavigateArrow(Optional TowardPrecedent As Object = Nothing, Optional ArrowNumber As Object = Nothing, Optional LinkNumber As Object = Nothing) As Object Implements Range.NavigateArrow
            Dim targets = If(Flag(TowardPrecedent, True),
                             Sheet.Arrows.Where(Function(a) a.Item2.Equals(First)).Select(Function(a) a.Item1),
                             Sheet.Arrows.Where(Function(a) a.Item1.Equals(First)).Select(Function(a) a.Item2)).Distinct().ToList()
            Dim n = If(IsMissing(ArrowNumber), 1, Convert.ToInt32(ArrowNumber))
            If Not Flag(TowardPrecedent, True) Then
                ' The arrows to this cell's dependents are one arrow; LinkNumber picks the dependent it leads to.
                Dim link = If(IsMissing(LinkNumber), 1, Convert.ToInt32(LinkNumber))
                If n <> 1 OrElse link < 1 OrElse link > targets.Count Then Throw New COMException("NavigateArrow method of Range class failed", &H800A03EC)
                n = link
            End If
            If n < 1 OrElse n > targets.Count Then Return Nothing
            Dim target = Sheet.MakeRange(targets(n - 1))
            target.Select()
            Return target
        End Function

        Public Function AutoFilter(Optional Field As Object = Nothing, Optional Criteria1 As Object = Nothing, Optional [Operator] As XlAutoFilterOperator = XlAutoFilterOperator.xlAnd, Optional Criteria2 As Object = Nothing, Optional VisibleDropDown As Object = Nothing) As Object Implements Range.AutoFilter
            If IsMissing(Field) Then
                If Sheet.AutoFilterState IsNot Nothing Then
                    Sheet.AutoFilterMode = False
                Else
                    Sheet.AutoFilterState = New AutoFilterClass(Sheet, If(First.Rows = 1 AndAlso First.Cols = 1, DirectCast(CurrentRegion, RangeClass), Me))
                End If
                Return True
            End If
            If Sheet.AutoFilterState Is Nothing Then Sheet.AutoFilterState = New AutoFilterClass(Sheet, Me)
            Sheet.AutoFilterState.SetFilter(Convert.ToInt32(Field), Criteria1, [Operator], Criteria2)
            Return True
        End Function

        Public Function GetEnumerator() As IEnumerator Implements IEnumerable.GetEnumerator
            If _unit = 1 Then Return AreaList.SelectMany(Function(a) Enumerable.Range(a.Row1, a.Rows).Select(Function(r) CObj(Sheet.MakeRange(New CellArea(r, a.Col1, r, a.Col2))))).GetEnumerator()
            If _unit = 2 Then Return AreaList.SelectMany(Function(a) Enumerable.Range(a.Col1, a.Cols).Select(Function(c) CObj(Sheet.MakeRange(New CellArea(a.Row1, c, a.Row2, c))))).GetEnumerator()
            Return CellPositions().Select(Function(p) CObj(Sheet.MakeRange(New CellArea(p.Item1, p.Item2, p.Item1, p.Item2)))).GetEnumerator()
        End Function

        Public Overrides Function Equals(obj As Object) As Boolean
            Dim other = TryCast(obj, RangeClass)
            Return other IsNot Nothing AndAlso other.Sheet Is Sheet AndAlso other.AreaList.SequenceEqual(AreaList)
        End Function

        Public Overrides Function GetHashCode() As Integer
            Return Sheet.GetHashCode() Xor First.Row1 Xor (First.Col1 << 20)
        End Function
    End Class
End Namespace
