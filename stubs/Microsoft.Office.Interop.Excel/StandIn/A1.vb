' Stand-in for Excel (part of the in-memory Excel behind the interop interfaces): A1 and R1C1
' addresses, and the cell references in formula text.
Imports System.Collections.Generic
Imports System.Globalization
Imports System.Text
Imports System.Text.RegularExpressions

Namespace Microsoft.Office.Interop.Excel

    ''' <summary>A rectangle of cells, 1-based and inclusive.</summary>
    Public Structure CellArea
        Public Row1 As Integer
        Public Col1 As Integer
        Public Row2 As Integer
        Public Col2 As Integer

        Public Sub New(r1 As Integer, c1 As Integer, r2 As Integer, c2 As Integer)
            Row1 = Math.Min(r1, r2) : Row2 = Math.Max(r1, r2)
            Col1 = Math.Min(c1, c2) : Col2 = Math.Max(c1, c2)
        End Sub

        Public ReadOnly Property Rows As Integer
            Get
                Return Row2 - Row1 + 1
            End Get
        End Property

        Public ReadOnly Property Cols As Integer
            Get
                Return Col2 - Col1 + 1
            End Get
        End Property

        Public Function Contains(r As Integer, c As Integer) As Boolean
            Return r >= Row1 AndAlso r <= Row2 AndAlso c >= Col1 AndAlso c <= Col2
        End Function

        Public Function Intersect(other As CellArea, ByRef result As CellArea) As Boolean
            Dim r1 = Math.Max(Row1, other.Row1), r2 = Math.Min(Row2, other.Row2)
            Dim c1 = Math.Max(Col1, other.Col1), c2 = Math.Min(Col2, other.Col2)
            If r1 > r2 OrElse c1 > c2 Then Return False
            result = New CellArea(r1, c1, r2, c2)
            Return True
        End Function
    End Structure

    Public NotInheritable Class A1
        Public Const MaxRows As Integer = 1048576
        Public Const MaxCols As Integer = 16384

        Private Shared ReadOnly CellPattern As New Regex("^\$?([A-Za-z]{1,3})\$?(\d+)$")
        Private Shared ReadOnly ColPattern As New Regex("^\$?([A-Za-z]{1,3})$")
        Private Shared ReadOnly RowPattern As New Regex("^\$?(\d+)$")

        ''' <summary>Cell references in formula text: optional sheet, then a cell or cell:cell.</summary>
        Public Shared ReadOnly ReferencePattern As New Regex("(?:(?<sheet>'[^']+'|[A-Za-z_][A-Za-z0-9_.]*)!)?(?<ref>\$?[A-Za-z]{1,3}\$?\d+(?::\$?[A-Za-z]{1,3}\$?\d+)?)(?![A-Za-z0-9_(])")

        Public Shared Function ColumnName(col As Integer) As String
            Dim sb As New StringBuilder()
            While col > 0
                Dim m = (col - 1) Mod 26
                sb.Insert(0, ChrW(AscW("A"c) + m))
                col = (col - 1) \ 26
            End While
            Return sb.ToString()
        End Function

        Public Shared Function ColumnNumber(name As String) As Integer
            Dim n = 0
            For Each ch In name.ToUpperInvariant()
                n = n * 26 + (AscW(ch) - AscW("A"c) + 1)
            Next
            Return n
        End Function

        Public Shared Function CellAddress(row As Integer, col As Integer, rowAbs As Boolean, colAbs As Boolean) As String
            Return If(colAbs, "$", "") & ColumnName(col) & If(rowAbs, "$", "") & row.ToString(CultureInfo.InvariantCulture)
        End Function

        ''' <summary>The address of an area as Excel writes it: whole rows as 1:3, whole columns as A:C.</summary>
        Public Shared Function AreaAddress(a As CellArea, rowAbs As Boolean, colAbs As Boolean) As String
            Dim r = If(rowAbs, "$", ""), c = If(colAbs, "$", "")
            If a.Col1 = 1 AndAlso a.Col2 = MaxCols Then
                Return r & a.Row1 & ":" & r & a.Row2
            End If
            If a.Row1 = 1 AndAlso a.Row2 = MaxRows Then
                Return c & ColumnName(a.Col1) & ":" & c & ColumnName(a.Col2)
            End If
            Dim first = CellAddress(a.Row1, a.Col1, rowAbs, colAbs)
            If a.Row1 = a.Row2 AndAlso a.Col1 = a.Col2 Then Return first
            Return first & ":" & CellAddress(a.Row2, a.Col2, rowAbs, colAbs)
        End Function

        Public Shared Function AreaAddressR1C1(a As CellArea, rowAbs As Boolean, colAbs As Boolean, baseRow As Integer, baseCol As Integer) As String
            Dim cell = Function(row As Integer, col As Integer) As String
                           Dim rs = If(rowAbs, "R" & row, If(row = baseRow, "R", "R[" & (row - baseRow) & "]"))
                           Dim cs = If(colAbs, "C" & col, If(col = baseCol, "C", "C[" & (col - baseCol) & "]"))
                           Return rs & cs
                       End Function
            Dim first = cell(a.Row1, a.Col1)
            If a.Row1 = a.Row2 AndAlso a.Col1 = a.Col2 Then Return first
            Return first & ":" & cell(a.Row2, a.Col2)
        End Function

        ''' <summary>Parses one area: A1, $A$1, A1:B2, A:C, 1:3.</summary>
        Public Shared Function TryParseArea(text As String, ByRef area As CellArea) As Boolean
            Dim parts = text.Trim().Split(":"c)
            If parts.Length < 1 OrElse parts.Length > 2 Then Return False
            Dim first = parts(0), last = If(parts.Length = 2, parts(1), parts(0))
            Dim m1 = CellPattern.Match(first), m2 = CellPattern.Match(last)
            If m1.Success AndAlso m2.Success Then
                area = New CellArea(Integer.Parse(m1.Groups(2).Value), ColumnNumber(m1.Groups(1).Value), Integer.Parse(m2.Groups(2).Value), ColumnNumber(m2.Groups(1).Value))
                Return area.Row1 >= 1 AndAlso area.Row2 <= MaxRows AndAlso area.Col1 >= 1 AndAlso area.Col2 <= MaxCols
            End If
            If parts.Length = 2 Then
                Dim c1 = ColPattern.Match(first), c2 = ColPattern.Match(last)
                If c1.Success AndAlso c2.Success Then
                    area = New CellArea(1, ColumnNumber(c1.Groups(1).Value), MaxRows, ColumnNumber(c2.Groups(1).Value))
                    Return True
                End If
                Dim r1 = RowPattern.Match(first), r2 = RowPattern.Match(last)
                If r1.Success AndAlso r2.Success Then
                    area = New CellArea(Integer.Parse(r1.Groups(1).Value), 1, Integer.Parse(r2.Groups(1).Value), MaxCols)
                    Return True
                End If
            End If
            Return False
        End Function

        ''' <summary>Splits "Sheet1!A1:B2" or "'My sheet'!A1" into sheet name (or Nothing) and the rest.</summary>
        Public Shared Sub SplitSheet(text As String, ByRef sheet As String, ByRef rest As String)
            text = text.Trim()
            If text.StartsWith("=") Then text = text.Substring(1)
            Dim bang = text.LastIndexOf("!"c)
            If bang < 0 Then
                sheet = Nothing
                rest = text
                Return
            End If
            sheet = text.Substring(0, bang)
            If sheet.StartsWith("'") AndAlso sheet.EndsWith("'") Then sheet = sheet.Substring(1, sheet.Length - 2).Replace("''", "'")
            Dim book = sheet.IndexOf("]"c)
            If book >= 0 Then sheet = sheet.Substring(book + 1)
            rest = text.Substring(bang + 1)
        End Sub

        Private Shared ReadOnly R1C1Pattern As New Regex("(?<![A-Za-z0-9_])R(\[-?\d+\]|\d+)?C(\[-?\d+\]|\d+)?(?![A-Za-z0-9_(])", RegexOptions.IgnoreCase)
        Private Shared ReadOnly A1CellPattern As New Regex("(?<![A-Za-z0-9_$])(\$?)([A-Za-z]{1,3})(\$?)(\d+)(?![A-Za-z0-9_(])")

        ''' <summary>
        ''' Rewrites the cell references in formula text from one style to the other; relative parts are
        ''' taken from / to the base cell. Where absolute is given (XlReferenceType) it sets the kind of
        ''' every reference, else each keeps its own.
        ''' </summary>
        Public Shared Function ConvertFormula(text As String, fromR1C1 As Boolean, toR1C1 As Boolean, absolute As Integer, baseRow As Integer, baseCol As Integer) As String
            Dim write = Function(row As Integer, col As Integer, rowAbs As Boolean, colAbs As Boolean) As String
                            If absolute > 0 Then
                                rowAbs = absolute = 1 OrElse absolute = 2
                                colAbs = absolute = 1 OrElse absolute = 3
                            End If
                            If Not toR1C1 Then Return CellAddress(row, col, rowAbs, colAbs)
                            Dim rs = If(rowAbs, "R" & row, If(row = baseRow, "R", "R[" & (row - baseRow) & "]"))
                            Dim cs = If(colAbs, "C" & col, If(col = baseCol, "C", "C[" & (col - baseCol) & "]"))
                            Return rs & cs
                        End Function
            If fromR1C1 Then
                Return R1C1Pattern.Replace(text, Function(m)
                                                     Dim r = m.Groups(1).Value, c = m.Groups(2).Value
                                                     Dim rowAbs = r.Length > 0 AndAlso Not r.StartsWith("[")
                                                     Dim colAbs = c.Length > 0 AndAlso Not c.StartsWith("[")
                                                     Dim row = If(rowAbs, Integer.Parse(r), baseRow + If(r.Length = 0, 0, Integer.Parse(r.Trim("["c, "]"c))))
                                                     Dim col = If(colAbs, Integer.Parse(c), baseCol + If(c.Length = 0, 0, Integer.Parse(c.Trim("["c, "]"c))))
                                                     Return write(row, col, rowAbs, colAbs)
                                                 End Function)
            End If
            Return A1CellPattern.Replace(text, Function(m) write(Integer.Parse(m.Groups(4).Value), ColumnNumber(m.Groups(2).Value), m.Groups(3).Value = "$", m.Groups(1).Value = "$"))
        End Function

        Public Shared Function QuoteSheet(name As String) As String
            If Regex.IsMatch(name, "^[A-Za-z_][A-Za-z0-9_.]*$") Then Return name
            Return "'" & name.Replace("'", "''") & "'"
        End Function
    End Class
End Namespace
