' Stand-in for Excel (part of the in-memory Excel behind the interop interfaces): a range's font,
' fill, borders, characters, comments, hyperlinks, validation and areas, read from and written to
' the cells.
Imports System.Collections
Imports System.Collections.Generic
Imports System.Linq

Namespace Microsoft.Office.Interop.Excel

    Public Class FontClass
        Implements Font

        Private ReadOnly _range As RangeClass

        Public Sub New(range As RangeClass)
            _range = range
        End Sub

        Private Function [Get](read As Func(Of CellFont, Object)) As Object
            Return _range.Common(Function(c) read(c.Font))
        End Function

        Private Sub [Set](write As Action(Of CellFont))
            _range.ForEachCell(Sub(c) write(c.Font))
        End Sub

        Public Property Background As Object Implements Font.Background
            Get
                Return [Get](Function(f) f.Background)
            End Get
            Set(v As Object)
                [Set](Sub(f) f.Background = v)
            End Set
        End Property

        Public Property Bold As Object Implements Font.Bold
            Get
                Return [Get](Function(f) f.Bold)
            End Get
            Set(v As Object)
                [Set](Sub(f) f.Bold = CBool(v))
            End Set
        End Property

        Public Property Color As Object Implements Font.Color
            Get
                Return [Get](Function(f) f.Color)
            End Get
            Set(v As Object)
                [Set](Sub(f)
                          f.Color = Convert.ToDouble(v)
                          f.ColorIndex = Nothing
                          f.ThemeColor = Nothing
                      End Sub)
            End Set
        End Property

        Public Property ColorIndex As Object Implements Font.ColorIndex
            Get
                Return [Get](Function(f) f.ColorIndex)
            End Get
            Set(v As Object)
                [Set](Sub(f) f.ColorIndex = Convert.ToInt32(v))
            End Set
        End Property

        Public Property FontStyle As Object Implements Font.FontStyle
            Get
                Return [Get](Function(f) If(CBool(f.Bold) AndAlso CBool(f.Italic), "Bold Italic", If(CBool(f.Bold), "Bold", If(CBool(f.Italic), "Italic", "Regular"))))
            End Get
            Set(v As Object)
                Dim s = CStr(v)
                [Set](Sub(f)
                          f.Bold = s.IndexOf("Bold", StringComparison.OrdinalIgnoreCase) >= 0
                          f.Italic = s.IndexOf("Italic", StringComparison.OrdinalIgnoreCase) >= 0
                      End Sub)
            End Set
        End Property

        Public Property Italic As Object Implements Font.Italic
            Get
                Return [Get](Function(f) f.Italic)
            End Get
            Set(v As Object)
                [Set](Sub(f) f.Italic = CBool(v))
            End Set
        End Property

        Public Property Name As Object Implements Font.Name
            Get
                Return [Get](Function(f) f.Name)
            End Get
            Set(v As Object)
                [Set](Sub(f) f.Name = CStr(v))
            End Set
        End Property

        Public Property OutlineFont As Object Implements Font.OutlineFont
            Get
                Return [Get](Function(f) f.OutlineFont)
            End Get
            Set(v As Object)
                [Set](Sub(f) f.OutlineFont = CBool(v))
            End Set
        End Property

        Public Property Shadow As Object Implements Font.Shadow
            Get
                Return [Get](Function(f) f.Shadow)
            End Get
            Set(v As Object)
                [Set](Sub(f) f.Shadow = CBool(v))
            End Set
        End Property

        Public Property Size As Object Implements Font.Size
            Get
                Return [Get](Function(f) f.Size)
            End Get
            Set(v As Object)
                [Set](Sub(f) f.Size = Convert.ToDouble(v))
            End Set
        End Property

        Public Property Strikethrough As Object Implements Font.Strikethrough
            Get
                Return [Get](Function(f) f.Strikethrough)
            End Get
            Set(v As Object)
                [Set](Sub(f) f.Strikethrough = CBool(v))
            End Set
        End Property

        Public Property Subscript As Object Implements Font.Subscript
            Get
                Return [Get](Function(f) f.Subscript)
            End Get
            Set(v As Object)
                [Set](Sub(f) f.Subscript = CBool(v))
            End Set
        End Property

        Public Property Superscript As Object Implements Font.Superscript
            Get
                Return [Get](Function(f) f.Superscript)
            End Get
            Set(v As Object)
                [Set](Sub(f) f.Superscript = CBool(v))
            End Set
        End Property

        Public Property ThemeColor As Object Implements Font.ThemeColor
            Get
                Return [Get](Function(f) f.ThemeColor)
            End Get
            Set(v As Object)
                [Set](Sub(f) f.ThemeColor = Convert.ToInt32(v))
            End Set
        End Property

        Public Property ThemeFont As XlThemeFont Implements Font.ThemeFont
            Get
                Dim v = [Get](Function(f) f.ThemeFont)
                Return If(TypeOf v Is XlThemeFont, DirectCast(v, XlThemeFont), XlThemeFont.xlThemeFontNone)
            End Get
            Set(v As XlThemeFont)
                [Set](Sub(f) f.ThemeFont = v)
            End Set
        End Property

        Public Property TintAndShade As Object Implements Font.TintAndShade
            Get
                Return [Get](Function(f) f.TintAndShade)
            End Get
            Set(v As Object)
                [Set](Sub(f) f.TintAndShade = Convert.ToDouble(v))
            End Set
        End Property

        Public Property Underline As Object Implements Font.Underline
            Get
                Return [Get](Function(f) f.Underline)
            End Get
            Set(v As Object)
                [Set](Sub(f) f.Underline = If(TypeOf v Is Boolean, If(CBool(v), CInt(XlUnderlineStyle.xlUnderlineStyleSingle), CInt(XlUnderlineStyle.xlUnderlineStyleNone)), Convert.ToInt32(v)))
            End Set
        End Property
    End Class

    Public Class InteriorClass
        Implements Interior

        Private ReadOnly _range As RangeClass

        Public Sub New(range As RangeClass)
            _range = range
        End Sub

        Private Function [Get](read As Func(Of CellInterior, Object)) As Object
            Return _range.Common(Function(c) read(c.Interior))
        End Function

        Private Sub [Set](write As Action(Of CellInterior))
            _range.ForEachCell(Sub(c) write(c.Interior))
        End Sub

        Public Property Color As Object Implements Interior.Color
            Get
                Return [Get](Function(i) i.Color)
            End Get
            Set(v As Object)
                [Set](Sub(i)
                          i.Color = Convert.ToDouble(v)
                          i.ColorIndex = Nothing
                          i.ThemeColor = Nothing
                          If Convert.ToInt32(i.Pattern) = XlPattern.xlPatternNone Then i.Pattern = CInt(XlPattern.xlPatternSolid)
                      End Sub)
            End Set
        End Property

        Public Property ColorIndex As Object Implements Interior.ColorIndex
            Get
                Return [Get](Function(i) i.ColorIndex)
            End Get
            Set(v As Object)
                [Set](Sub(i)
                          i.ColorIndex = Convert.ToInt32(v)
                          If CInt(i.ColorIndex) = XlColorIndex.xlColorIndexNone Then
                              i.Pattern = CInt(XlPattern.xlPatternNone)
                              i.Color = 16777215.0R
                          ElseIf Convert.ToInt32(i.Pattern) = XlPattern.xlPatternNone Then
                              i.Pattern = CInt(XlPattern.xlPatternSolid)
                          End If
                      End Sub)
            End Set
        End Property

        ''' <summary>The first cell's gradient, where its pattern is a gradient.</summary>
        Public ReadOnly Property Gradient As Object Implements Interior.Gradient
            Get
                Dim first = _range.AreaList(0)
                Return _range.Sheet.GetCell(first.Row1, first.Col1)?.Interior.Gradient
            End Get
        End Property

        Public Property InvertIfNegative As Object Implements Interior.InvertIfNegative
            Get
                Return [Get](Function(i) i.InvertIfNegative)
            End Get
            Set(v As Object)
                [Set](Sub(i) i.InvertIfNegative = v)
            End Set
        End Property

        Public Property Pattern As Object Implements Interior.Pattern
            Get
                Return [Get](Function(i) i.Pattern)
            End Get
            Set(v As Object)
                Dim pattern = Convert.ToInt32(v)
                Dim gradient = pattern = XlPattern.xlPatternLinearGradient OrElse pattern = XlPattern.xlPatternRectangularGradient
                [Set](Sub(i)
                          i.Pattern = pattern
                          If Not gradient Then
                              i.Gradient = Nothing
                          ElseIf i.Gradient Is Nothing Then
                              ' A new gradient starts with two stops: white, then the cell's colour.
                              i.Gradient = New GradientClass()
                              i.Gradient.ColorStops.Add(0).Color = 16777215.0R
                              i.Gradient.ColorStops.Add(1).Color = i.Color
                          End If
                      End Sub)
            End Set
        End Property

        Public Property PatternColor As Object Implements Interior.PatternColor
            Get
                Return [Get](Function(i) i.PatternColor)
            End Get
            Set(v As Object)
                [Set](Sub(i) i.PatternColor = Convert.ToDouble(v))
            End Set
        End Property

        Public Property PatternColorIndex As Object Implements Interior.PatternColorIndex
            Get
                Return [Get](Function(i) i.PatternColorIndex)
            End Get
            Set(v As Object)
                [Set](Sub(i) i.PatternColorIndex = Convert.ToInt32(v))
            End Set
        End Property

        Public Property PatternThemeColor As Object Implements Interior.PatternThemeColor
            Get
                Return [Get](Function(i) i.PatternThemeColor)
            End Get
            Set(v As Object)
                [Set](Sub(i) i.PatternThemeColor = v)
            End Set
        End Property

        Public Property PatternTintAndShade As Object Implements Interior.PatternTintAndShade
            Get
                Return [Get](Function(i) i.PatternTintAndShade)
            End Get
            Set(v As Object)
                [Set](Sub(i) i.PatternTintAndShade = v)
            End Set
        End Property

        Public Property ThemeColor As Object Implements Interior.ThemeColor
            Get
                Return [Get](Function(i) i.ThemeColor)
            End Get
            Set(v As Object)
                [Set](Sub(i) i.ThemeColor = v)
            End Set
        End Property

        Public Property TintAndShade As Object Implements Interior.TintAndShade
            Get
                Return [Get](Function(i) i.TintAndShade)
            End Get
            Set(v As Object)
                [Set](Sub(i) i.TintAndShade = v)
            End Set
        End Property
    End Class

    ''' <summary>One border of a range: an edge touches the outer cells, an inside border the inner ones.</summary>
    Public Class BorderClass
        Implements Border

        Private ReadOnly _range As RangeClass
        Private ReadOnly _index As XlBordersIndex

        Public Sub New(range As RangeClass, index As XlBordersIndex)
            _range = range
            _index = index
        End Sub

        Private Iterator Function Targets() As IEnumerable(Of Tuple(Of Integer, Integer, XlBordersIndex))
            For Each a In _range.AreaList
                For r = a.Row1 To Math.Min(a.Row2, a.Row1 + 4095)
                    For c = a.Col1 To Math.Min(a.Col2, a.Col1 + 1023)
                        Select Case _index
                            Case XlBordersIndex.xlEdgeTop : If r = a.Row1 Then Yield Tuple.Create(r, c, _index)
                            Case XlBordersIndex.xlEdgeBottom : If r = a.Row2 Then Yield Tuple.Create(r, c, _index)
                            Case XlBordersIndex.xlEdgeLeft : If c = a.Col1 Then Yield Tuple.Create(r, c, _index)
                            Case XlBordersIndex.xlEdgeRight : If c = a.Col2 Then Yield Tuple.Create(r, c, _index)
                            Case XlBordersIndex.xlInsideHorizontal : If r < a.Row2 Then Yield Tuple.Create(r, c, XlBordersIndex.xlEdgeBottom)
                            Case XlBordersIndex.xlInsideVertical : If c < a.Col2 Then Yield Tuple.Create(r, c, XlBordersIndex.xlEdgeRight)
                            Case Else : Yield Tuple.Create(r, c, _index)
                        End Select
                    Next
                Next
            Next
        End Function

        Private Function [Get](read As Func(Of CellBorder, Object)) As Object
            Dim result As Object = Nothing
            Dim seen = False
            For Each t In Targets()
                Dim cell = _range.Sheet.GetCell(t.Item1, t.Item2)
                Dim b As CellBorder = Nothing
                If cell Is Nothing OrElse Not cell.Borders.TryGetValue(t.Item3, b) Then b = New CellBorder()
                Dim v = read(b)
                If Not seen Then
                    result = v : seen = True
                ElseIf Not Object.Equals(result, v) Then
                    Return DBNull.Value
                End If
            Next
            Return If(seen, result, read(New CellBorder()))
        End Function

        Friend Sub [Set](write As Action(Of CellBorder))
            _range.Sheet.CheckUnprotected()
            For Each t In Targets()
                write(_range.Sheet.CellFor(t.Item1, t.Item2).Border(t.Item3))
            Next
        End Sub

        Public Property Color As Object Implements Border.Color
            Get
                Return [Get](Function(b) b.Color)
            End Get
            Set(v As Object)
                [Set](Sub(b) b.Color = Convert.ToDouble(v))
            End Set
        End Property

        Public Property ColorIndex As Object Implements Border.ColorIndex
            Get
                Return [Get](Function(b) b.ColorIndex)
            End Get
            Set(v As Object)
                [Set](Sub(b) b.ColorIndex = Convert.ToInt32(v))
            End Set
        End Property

        Public Property LineStyle As Object Implements Border.LineStyle
            Get
                Return [Get](Function(b) b.LineStyle)
            End Get
            Set(v As Object)
                [Set](Sub(b) b.LineStyle = Convert.ToInt32(v))
            End Set
        End Property

        Public Property ThemeColor As Object Implements Border.ThemeColor
            Get
                Return [Get](Function(b) b.ThemeColor)
            End Get
            Set(v As Object)
                [Set](Sub(b) b.ThemeColor = v)
            End Set
        End Property

        Public Property TintAndShade As Object Implements Border.TintAndShade
            Get
                Return [Get](Function(b) b.TintAndShade)
            End Get
            Set(v As Object)
                [Set](Sub(b) b.TintAndShade = v)
            End Set
        End Property

        Public Property Weight As Object Implements Border.Weight
            Get
                Return [Get](Function(b) b.Weight)
            End Get
            Set(v As Object)
                [Set](Sub(b) b.Weight = Convert.ToInt32(v))
            End Set
        End Property
    End Class

    Public Class BordersClass
        Implements Borders

        Private Shared ReadOnly Edges As XlBordersIndex() = {XlBordersIndex.xlEdgeLeft, XlBordersIndex.xlEdgeTop, XlBordersIndex.xlEdgeBottom, XlBordersIndex.xlEdgeRight}
        Private ReadOnly _range As RangeClass

        Public Sub New(range As RangeClass)
            _range = range
        End Sub

        Default Public ReadOnly Property Item(Index As XlBordersIndex) As Border Implements Borders.Item
            Get
                Return New BorderClass(_range, Index)
            End Get
        End Property

        Public ReadOnly Property Count As Integer Implements Borders.Count
            Get
                Return 6
            End Get
        End Property

        Private Function Common(read As Func(Of Border, Object)) As Object
            Dim values = Edges.Select(Function(e) read(Item(e))).Distinct().ToList()
            Return If(values.Count = 1, values(0), DBNull.Value)
        End Function

        Public Property Color As Object Implements Borders.Color
            Get
                Return Common(Function(b) b.Color)
            End Get
            Set(v As Object)
                For Each e In Edges : Item(e).Color = v : Next
            End Set
        End Property

        Public Property LineStyle As Object Implements Borders.LineStyle
            Get
                Return Common(Function(b) b.LineStyle)
            End Get
            Set(v As Object)
                For Each e In Edges.Concat({XlBordersIndex.xlInsideHorizontal, XlBordersIndex.xlInsideVertical})
                    Item(e).LineStyle = v
                Next
            End Set
        End Property

        Public Function GetEnumerator() As IEnumerator Implements IEnumerable.GetEnumerator
            Return Edges.Select(Function(e) Item(e)).GetEnumerator()
        End Function
    End Class

    Public Class CharactersClass
        Implements Characters

        Private ReadOnly _range As RangeClass
        Private ReadOnly _start As Integer
        Private ReadOnly _length As Integer

        Public Sub New(range As RangeClass, start As Integer, length As Integer)
            _range = range
            _start = start
            _length = length
        End Sub

        ''' <summary>The stand-in keeps one font per cell: the characters' font is the cell's.</summary>
        Public ReadOnly Property Font As Font Implements Characters.Font
            Get
                Return _range.Font
            End Get
        End Property

        Public Property Text As String Implements Characters.Text
            Get
                Dim all = CStr(_range.Text)
                If _start > all.Length Then Return ""
                Dim len = If(_length < 0, all.Length - _start + 1, Math.Min(_length, all.Length - _start + 1))
                Return all.Substring(_start - 1, len)
            End Get
            Set(v As String)
                Dim all = CStr(_range.Text)
                Dim s = Math.Min(_start - 1, all.Length)
                Dim len = If(_length < 0, all.Length - s, Math.Min(_length, all.Length - s))
                _range.Value2 = all.Substring(0, s) & v & all.Substring(s + len)
            End Set
        End Property
    End Class

    Public Class CommentClass
        Implements Comment

        Private ReadOnly _cell As CellData
        Private _text As String

        Public Sub New(cell As CellData, text As String, author As String)
            _cell = cell
            _text = text
            Me.Author = author
        End Sub

        Public Property Author As String Implements Comment.Author

        Public ReadOnly Property Shape As Shape Implements Comment.Shape
            Get
                Return Nothing
            End Get
        End Property

        Public Property Visible As Boolean Implements Comment.Visible

        Public Sub Delete() Implements Comment.Delete
            _cell.Comment = Nothing
        End Sub

        Public Function Text(Optional TextValue As Object = Nothing, Optional Start As Object = Nothing, Optional Overwrite As Object = Nothing) As String Implements Comment.Text
            If Not RangeClass.IsMissing(TextValue) Then
                Dim s = If(RangeClass.IsMissing(Start), 1, Convert.ToInt32(Start))
                Dim overwriteIt = RangeClass.IsMissing(Overwrite) OrElse CBool(Overwrite)
                If RangeClass.IsMissing(Start) Then
                    _text = CStr(TextValue)
                ElseIf overwriteIt Then
                    _text = _text.Substring(0, Math.Min(s - 1, _text.Length)) & CStr(TextValue)
                Else
                    _text = _text.Insert(Math.Min(s - 1, _text.Length), CStr(TextValue))
                End If
            End If
            Return _text
        End Function
    End Class

    Public Class CommentsClass
        Implements Comments

        Private ReadOnly _items As List(Of CommentClass)

        Public Sub New(items As List(Of CommentClass))
            _items = items
        End Sub

        Public ReadOnly Property Count As Integer Implements Comments.Count
            Get
                Return _items.Count
            End Get
        End Property

        Default Public ReadOnly Property Item(Index As Integer) As Comment Implements Comments.Item
            Get
                Return _items(Index - 1)
            End Get
        End Property

        Public Function GetEnumerator() As IEnumerator Implements IEnumerable.GetEnumerator
            Return _items.GetEnumerator()
        End Function
    End Class

    Public Class HyperlinkClass
        Implements Hyperlink

        Public Property Address As String Implements Hyperlink.Address
    End Class

    Public Class HyperlinksClass
        Implements Hyperlinks

        Private ReadOnly _range As RangeClass

        Public Sub New(range As RangeClass)
            _range = range
        End Sub

        Public ReadOnly Property Count As Integer Implements Hyperlinks.Count
            Get
                Return _range.StoredCells().Where(Function(t) t.Item3.Hyperlink IsNot Nothing).Count()
            End Get
        End Property

        Default Public ReadOnly Property Item(Index As Object) As Hyperlink Implements Hyperlinks.Item
            Get
                Return _range.StoredCells().Where(Function(t) t.Item3.Hyperlink IsNot Nothing).Select(Function(t) New HyperlinkClass With {.Address = t.Item3.Hyperlink}).ElementAt(Convert.ToInt32(Index) - 1)
            End Get
        End Property

        Public Function Add(Anchor As Object, Address As String, Optional SubAddress As Object = Nothing, Optional ScreenTip As Object = Nothing, Optional TextToDisplay As Object = Nothing) As Object Implements Hyperlinks.Add
            Dim target = DirectCast(Anchor, RangeClass)
            target.ForEachCell(Sub(c) c.Hyperlink = Address)
            If Not RangeClass.IsMissing(TextToDisplay) Then target.Value2 = TextToDisplay
            Return New HyperlinkClass With {.Address = Address}
        End Function

        Public Sub Delete() Implements Hyperlinks.Delete
            _range.ClearHyperlinks()
        End Sub

        Public Function GetEnumerator() As IEnumerator Implements IEnumerable.GetEnumerator
            Return _range.StoredCells().Where(Function(t) t.Item3.Hyperlink IsNot Nothing).Select(Function(t) New HyperlinkClass With {.Address = t.Item3.Hyperlink}).GetEnumerator()
        End Function
    End Class

    Public Class ValidationClass
        Implements Validation

        Private ReadOnly _range As RangeClass

        Public Sub New(range As RangeClass)
            _range = range
            IgnoreBlank = True
            InCellDropdown = True
            ShowError = True
            ShowInput = True
        End Sub

        Public Property IgnoreBlank As Boolean Implements Validation.IgnoreBlank
        Public Property InCellDropdown As Boolean Implements Validation.InCellDropdown
        Public Property ShowError As Boolean Implements Validation.ShowError
        Public Property ShowInput As Boolean Implements Validation.ShowInput

        Public Sub Delete() Implements Validation.Delete
            _range.ForEachCell(Sub(c) c.Validation = Nothing)
        End Sub
    End Class

    Public Class AreasClass
        Implements Areas

        Private ReadOnly _items As List(Of RangeClass)

        Public Sub New(items As List(Of RangeClass))
            _items = items
        End Sub

        Public ReadOnly Property Count As Integer Implements Areas.Count
            Get
                Return _items.Count
            End Get
        End Property

        Default Public ReadOnly Property Item(Index As Integer) As Range Implements Areas.Item
            Get
                Return _items(Index - 1)
            End Get
        End Property

        Public Function GetEnumerator() As IEnumerator Implements IEnumerable.GetEnumerator
            Return _items.GetEnumerator()
        End Function
    End Class
End Namespace
