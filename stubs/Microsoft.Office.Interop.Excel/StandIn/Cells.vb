' Stand-in for Excel (part of the in-memory Excel behind the interop interfaces): what one cell
' holds — its value, its formula as text, its number format and its formats.
Imports System.Collections
Imports System.Collections.Generic

Namespace Microsoft.Office.Interop.Excel

    Public Class CellFont
        Public Name As Object = "Calibri"
        Public Size As Object = 11.0R
        Public Bold As Object = False
        Public Italic As Object = False
        Public Underline As Object = CInt(XlUnderlineStyle.xlUnderlineStyleNone)
        Public Strikethrough As Object = False
        Public Subscript As Object = False
        Public Superscript As Object = False
        Public Color As Object = 0.0R
        Public ColorIndex As Object = CInt(XlColorIndex.xlColorIndexAutomatic)
        Public ThemeColor As Object = Nothing
        Public ThemeFont As XlThemeFont = XlThemeFont.xlThemeFontMinor
        Public TintAndShade As Object = 0.0R
        Public FontStyle As Object = "Regular"
        Public Background As Object = CInt(XlBackground.xlBackgroundAutomatic)
        Public OutlineFont As Object = False
        Public Shadow As Object = False

        Public Function Clone() As CellFont
            Return DirectCast(MemberwiseClone(), CellFont)
        End Function
    End Class

    Public Class CellInterior
        Public Color As Object = 16777215.0R
        Public ColorIndex As Object = CInt(XlColorIndex.xlColorIndexNone)
        Public Pattern As Object = CInt(XlPattern.xlPatternNone)
        Public PatternColor As Object = 0.0R
        Public PatternColorIndex As Object = CInt(XlColorIndex.xlColorIndexAutomatic)
        Public PatternThemeColor As Object = Nothing
        Public PatternTintAndShade As Object = 0.0R
        Public ThemeColor As Object = Nothing
        Public TintAndShade As Object = 0.0R
        Public InvertIfNegative As Object = False
        Public Gradient As GradientClass

        Public Function Clone() As CellInterior
            Dim c = DirectCast(MemberwiseClone(), CellInterior)
            c.Gradient = Gradient?.Clone()
            Return c
        End Function
    End Class

    Public Class CellBorder
        Public LineStyle As Object = CInt(XlLineStyle.xlLineStyleNone)
        Public Weight As Object = CInt(XlBorderWeight.xlThin)
        Public Color As Object = 0.0R
        Public ColorIndex As Object = CInt(XlColorIndex.xlColorIndexAutomatic)
        Public ThemeColor As Object = Nothing
        Public TintAndShade As Object = 0.0R

        Public Function Clone() As CellBorder
            Return DirectCast(MemberwiseClone(), CellBorder)
        End Function
    End Class

    Public Class CellData
        Public Value As Object
        Public Formula As String
        Public ArrayFormula As Boolean
        Public Prefix As String = ""
        Public NumberFormat As String = "General"
        Public Font As New CellFont()
        Public Interior As New CellInterior()
        Public Borders As New Dictionary(Of XlBordersIndex, CellBorder)()
        Public HorizontalAlignment As Object = CInt(XlHAlign.xlHAlignGeneral)
        Public VerticalAlignment As Object = CInt(XlVAlign.xlVAlignBottom)
        Public WrapText As Object = False
        Public ShrinkToFit As Object = False
        Public Orientation As Object = 0
        Public IndentLevel As Object = 0
        Public AddIndent As Object = False
        Public ReadingOrder As Integer = -5002
        Public Locked As Object = True
        Public Style As Object = "Normal"
        Public Comment As CommentClass
        Public Hyperlink As String
        Public Validation As ValidationClass

        Public ReadOnly Property IsEmpty As Boolean
            Get
                Return Formula Is Nothing AndAlso (Value Is Nothing OrElse (TypeOf Value Is String AndAlso CStr(Value).Length = 0))
            End Get
        End Property

        Public Function Border(index As XlBordersIndex) As CellBorder
            Dim b As CellBorder = Nothing
            If Not Borders.TryGetValue(index, b) Then
                b = New CellBorder()
                Borders(index) = b
            End If
            Return b
        End Function

        ''' <summary>A copy of the cell; with formats only, or contents only, as paste asks.</summary>
        Public Function Clone(contents As Boolean, formats As Boolean) As CellData
            Dim c As New CellData()
            If contents Then
                c.Value = Value
                c.Formula = Formula
                c.ArrayFormula = ArrayFormula
                c.Prefix = Prefix
                c.Comment = Comment
                c.Hyperlink = Hyperlink
            End If
            If formats Then
                c.NumberFormat = NumberFormat
                c.Font = Font.Clone()
                c.Interior = Interior.Clone()
                For Each kv In Borders
                    c.Borders(kv.Key) = kv.Value.Clone()
                Next
                c.HorizontalAlignment = HorizontalAlignment
                c.VerticalAlignment = VerticalAlignment
                c.WrapText = WrapText
                c.ShrinkToFit = ShrinkToFit
                c.Orientation = Orientation
                c.IndentLevel = IndentLevel
                c.AddIndent = AddIndent
                c.Locked = Locked
                c.Style = Style
                c.Validation = Validation
            End If
            Return c
        End Function
    End Class

    Public Class ColorStopClass
        Implements ColorStop

        Public Property Color As Object = 0.0R Implements ColorStop.Color
        Public Property Position As Double Implements ColorStop.Position
        Public Property ThemeColor As Integer Implements ColorStop.ThemeColor
        Public Property TintAndShade As Object = 0.0R Implements ColorStop.TintAndShade
    End Class

    Public Class ColorStopsClass
        Implements ColorStops

        Friend ReadOnly Items As New List(Of ColorStopClass)()

        Public ReadOnly Property Count As Integer Implements ColorStops.Count
            Get
                Return Items.Count
            End Get
        End Property

        Default Public ReadOnly Property Item(Index As Object) As ColorStop Implements ColorStops.Item
            Get
                Return Items(Convert.ToInt32(Index) - 1)
            End Get
        End Property

        ''' <summary>Adds a stop at a position from 0 to 1, kept in order of position.</summary>
        Public Function Add(Position As Double) As ColorStop Implements ColorStops.Add
            If Position < 0 OrElse Position > 1 Then Throw New System.Runtime.InteropServices.COMException("Add method of ColorStops class failed", &H800A03EC)
            Dim stop_ As New ColorStopClass() With {.Position = Position}
            Dim at = Items.FindIndex(Function(x) x.Position > Position)
            If at < 0 Then Items.Add(stop_) Else Items.Insert(at, stop_)
            Return stop_
        End Function

        Public Sub Clear() Implements ColorStops.Clear
            Items.Clear()
        End Sub

        Public Function GetEnumerator() As IEnumerator Implements IEnumerable.GetEnumerator
            Return Items.ToList().GetEnumerator()
        End Function
    End Class

    ''' <summary>A cell's gradient fill: linear (by degree) or rectangular (by its centre rectangle).</summary>
    Public Class GradientClass
        Implements LinearGradient, RectangularGradient

        Private _stops As New ColorStopsClass()

        Public ReadOnly Property ColorStops As ColorStops Implements LinearGradient.ColorStops, RectangularGradient.ColorStops
            Get
                Return _stops
            End Get
        End Property

        Public Property Degree As Double Implements LinearGradient.Degree
        Public Property RectangleBottom As Double Implements RectangularGradient.RectangleBottom
        Public Property RectangleLeft As Double Implements RectangularGradient.RectangleLeft
        Public Property RectangleRight As Double Implements RectangularGradient.RectangleRight
        Public Property RectangleTop As Double Implements RectangularGradient.RectangleTop

        Public Function Clone() As GradientClass
            Dim g = DirectCast(MemberwiseClone(), GradientClass)
            g._stops = New ColorStopsClass()
            For Each s In _stops.Items
                g._stops.Items.Add(New ColorStopClass() With {.Color = s.Color, .Position = s.Position, .ThemeColor = s.ThemeColor, .TintAndShade = s.TintAndShade})
            Next
            Return g
        End Function
    End Class
End Namespace
