' Stand-in for Excel (part of the in-memory Excel behind the interop interfaces): what one cell
' holds — its value, its formula as text, its number format and its formats.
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

        Public Function Clone() As CellInterior
            Return DirectCast(MemberwiseClone(), CellInterior)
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
End Namespace
