' Stand-in for Excel (part of the in-memory Excel behind the interop interfaces): the shapes and
' pictures on a sheet, with their position, size, fill, line and text. Charts are not modelled.
Imports System.Collections
Imports System.Collections.Generic
Imports System.Linq
Imports System.Runtime.InteropServices
Imports Microsoft.Office.Core
Imports Microsoft.Office.Core.StandIn

Namespace Microsoft.Office.Interop.Excel

    Public Class ColorFormatClass
        Implements ColorFormat

        Public Property RGB As Integer Implements ColorFormat.RGB
        Public Property ObjectThemeColor As MsoThemeColorIndex Implements ColorFormat.ObjectThemeColor
        Public Property TintAndShade As Single Implements ColorFormat.TintAndShade
    End Class

    Public Class FillFormatClass
        Implements FillFormat

        Public ReadOnly Property BackColor As ColorFormat = New ColorFormatClass() With {.RGB = &HFFFFFF} Implements FillFormat.BackColor
        Public ReadOnly Property ForeColor As ColorFormat = New ColorFormatClass() With {.RGB = &HFFFFFF} Implements FillFormat.ForeColor
        Public Property Pattern As MsoPatternType Implements FillFormat.Pattern
        Public Property Transparency As Single Implements FillFormat.Transparency
        Public Property Type As MsoFillType = MsoFillType.msoFillSolid Implements FillFormat.Type
        Public Property Visible As MsoTriState = MsoTriState.msoTrue Implements FillFormat.Visible

        Public Sub Patterned(Pattern As MsoPatternType) Implements FillFormat.Patterned
            Me.Pattern = Pattern
            Type = MsoFillType.msoFillPatterned
        End Sub

        Public Sub Solid() Implements FillFormat.Solid
            Type = MsoFillType.msoFillSolid
        End Sub
    End Class

    Public Class LineFormatClass
        Implements LineFormat

        Public Property DashStyle As MsoLineDashStyle = MsoLineDashStyle.msoLineSolid Implements LineFormat.DashStyle
        Public ReadOnly Property ForeColor As ColorFormat = New ColorFormatClass() Implements LineFormat.ForeColor
        Public Property Style As MsoLineStyle = MsoLineStyle.msoLineSingle Implements LineFormat.Style
        Public Property Transparency As Single Implements LineFormat.Transparency
        Public Property Visible As MsoTriState = MsoTriState.msoTrue Implements LineFormat.Visible
        Public Property Weight As Single = 0.75F Implements LineFormat.Weight
    End Class

    Public Class TextFrameClass
        Implements TextFrame, TextFrame2

        Friend Text As String = ""
        Private ReadOnly _range As New TextRange2StandIn(Nothing)

        Public Property AutoSize As Boolean Implements TextFrame.AutoSize

        Public Function Characters(Optional Start As Object = Nothing, Optional Length As Object = Nothing) As Characters Implements TextFrame.Characters
            Return New ShapeCharacters(Me, If(RangeClass.IsMissing(Start), 1, Convert.ToInt32(Start)), If(RangeClass.IsMissing(Length), -1, Convert.ToInt32(Length)))
        End Function

        Public ReadOnly Property TextRange As TextRange2 Implements TextFrame2.TextRange
            Get
                _range.Text = Text
                Return _range
            End Get
        End Property

        Private Class ShapeCharacters
            Implements Characters

            Private ReadOnly _frame As TextFrameClass
            Private ReadOnly _start As Integer
            Private ReadOnly _length As Integer

            Public Sub New(frame As TextFrameClass, start As Integer, length As Integer)
                _frame = frame
                _start = start
                _length = length
            End Sub

            Public ReadOnly Property Font As Font Implements Characters.Font
                Get
                    Return Nothing
                End Get
            End Property

            Public Property Text As String Implements Characters.Text
                Get
                    Dim all = _frame.Text
                    If _start > all.Length Then Return ""
                    Return If(_length < 0, all.Substring(_start - 1), all.Substring(_start - 1, Math.Min(_length, all.Length - _start + 1)))
                End Get
                Set(v As String)
                    Dim all = _frame.Text
                    Dim s = Math.Min(_start - 1, all.Length)
                    Dim len = If(_length < 0, all.Length - s, Math.Min(_length, all.Length - s))
                    _frame.Text = all.Substring(0, s) & v & all.Substring(s + len)
                End Set
            End Property
        End Class
    End Class

    Public Class ControlFormatClass
        Implements ControlFormat

        Public Property PrintObject As Boolean = True Implements ControlFormat.PrintObject
    End Class

    Public Class ShapeClass
        Inherits LateBoundObject
        Implements Shape, Picture, TextBox, Button

        Friend ReadOnly Owner As ShapesClass
        Private ReadOnly _type As MsoShapeType
        Private ReadOnly _fill As New FillFormatClass()
        Private ReadOnly _line As New LineFormatClass()
        Private ReadOnly _text As New TextFrameClass()
        Private ReadOnly _control As New ControlFormatClass()

        Public Sub New(owner As ShapesClass, type As MsoShapeType, id As Integer, name As String, left As Single, top As Single, width As Single, height As Single)
            Me.Owner = owner
            _type = type
            Me.ID = id
            Me.Name = name
            Me.Left = left
            Me.Top = top
            Me.Width = width
            Me.Height = height
        End Sub

        ''' <summary>The file a picture shows.</summary>
        Public Property PictureFile As String

        Public ReadOnly Property Application As Application Implements Shape.Application, TextBox.Application
            Get
                Return Owner.Sheet.Workbook.App
            End Get
        End Property

        Public ReadOnly Property Parent As Object Implements Shape.Parent, Picture.Parent, TextBox.Parent
            Get
                Return Owner.Sheet
            End Get
        End Property

        Public Property AlternativeText As String = "" Implements Shape.AlternativeText

        Public ReadOnly Property Chart As Chart Implements Shape.Chart
            Get
                Throw New COMException("This member can only be accessed for a chart object.", &H800A03EC)
            End Get
        End Property

        Public ReadOnly Property ControlFormat As ControlFormat Implements Shape.ControlFormat
            Get
                Return _control
            End Get
        End Property

        Public ReadOnly Property DrawingObject As Object Implements Shape.DrawingObject
            Get
                Return Me
            End Get
        End Property

        Public ReadOnly Property Fill As FillFormat Implements Shape.Fill
            Get
                Return _fill
            End Get
        End Property

        Public ReadOnly Property HasChart As MsoTriState Implements Shape.HasChart
            Get
                Return MsoTriState.msoFalse
            End Get
        End Property

        Public Property Height As Single Implements Shape.Height

        Public ReadOnly Property ID As Integer Implements Shape.ID

        Public Property Left As Single Implements Shape.Left

        Public ReadOnly Property Line As LineFormat Implements Shape.Line
            Get
                Return _line
            End Get
        End Property

        Public Property LockAspectRatio As MsoTriState Implements Shape.LockAspectRatio
        Public Property Locked As Boolean = True Implements Shape.Locked, Picture.Locked
        Public Property Name As String Implements Shape.Name, Picture.Name
        Public Property Placement As XlPlacement = XlPlacement.xlMoveAndSize Implements Shape.Placement

        Public ReadOnly Property TextFrame As TextFrame Implements Shape.TextFrame
            Get
                Return _text
            End Get
        End Property

        Public Property Top As Single Implements Shape.Top

        Public ReadOnly Property Type As MsoShapeType Implements Shape.Type
            Get
                Return _type
            End Get
        End Property

        Public Property Width As Single Implements Shape.Width

        ''' <summary>The cell under a point of the sheet, from the row heights and column widths.</summary>
        Private Function CellAt(x As Double, y As Double) As Range
            Dim sheet = Owner.Sheet
            Dim row = 1, col = 1
            Dim acc = 0.0R
            While acc + sheet.RowHeight(row) <= y AndAlso row < A1.MaxRows
                acc += sheet.RowHeight(row) : row += 1
            End While
            acc = 0
            While acc + sheet.ColumnWidth(col) * WorksheetClass.PointsPerWidthUnit <= x AndAlso col < A1.MaxCols
                acc += sheet.ColumnWidth(col) * WorksheetClass.PointsPerWidthUnit : col += 1
            End While
            Return sheet.MakeRange(New CellArea(row, col, row, col))
        End Function

        Public ReadOnly Property TopLeftCell As Range Implements Shape.TopLeftCell
            Get
                Return CellAt(Left, Top)
            End Get
        End Property

        Public ReadOnly Property BottomRightCell As Range Implements Shape.BottomRightCell
            Get
                Return CellAt(Left + Width, Top + Height)
            End Get
        End Property

        Public Sub Delete() Implements Shape.Delete
            Owner.ShapeList.Remove(Me)
        End Sub

        Public Sub [Select](Optional Replace As Object = Nothing) Implements Shape.Select
            Owner.Sheet.Workbook.App.SelectedShapes = New List(Of ShapeClass) From {Me}
        End Sub

        ' Picture and TextBox (drawing objects) views of the same shape

        Private Property PictureHeight As Double Implements Picture.Height, TextBox.Height, Button.Height
            Get
                Return Height
            End Get
            Set(v As Double)
                Height = CSng(v)
            End Set
        End Property

        Private Property PictureLeft As Double Implements Picture.Left, TextBox.Left, Button.Left
            Get
                Return Left
            End Get
            Set(v As Double)
                Left = CSng(v)
            End Set
        End Property

        Private Property PictureTop As Double Implements Picture.Top, TextBox.Top, Button.Top
            Get
                Return Top
            End Get
            Set(v As Double)
                Top = CSng(v)
            End Set
        End Property

        Private Property PictureWidth As Double Implements Picture.Width, TextBox.Width, Button.Width
            Get
                Return Width
            End Get
            Set(v As Double)
                Width = CSng(v)
            End Set
        End Property

        Private Property PicturePlacement As Object Implements Picture.Placement
            Get
                Return Placement
            End Get
            Set(v As Object)
                Placement = CType(Convert.ToInt32(v), XlPlacement)
            End Set
        End Property

        Private ReadOnly Property PictureShapeRange As ShapeRange Implements Picture.ShapeRange, TextBox.ShapeRange
            Get
                Return New ShapeRangeClass(Owner, New List(Of ShapeClass) From {Me})
            End Get
        End Property

        ' A Forms button (Buttons.Add) is a shape too: its caption is the shape's text.

        Public Property OnAction As String = "" Implements Button.OnAction

        Public Property Text As String Implements Button.Text
            Get
                Return _text.Text
            End Get
            Set(v As String)
                _text.Text = If(v, "")
            End Set
        End Property

        ''' <summary>Turned on, the button takes the size its caption needs (7 points a character, one line).</summary>
        Public Property AutoSize As Boolean Implements Button.AutoSize
            Get
                Return _text.AutoSize
            End Get
            Set(v As Boolean)
                _text.AutoSize = v
                If v Then
                    Width = Math.Max(1, _text.Text.Length) * 7.0F + 8.0F
                    Height = WorksheetClass.StandardRowHeight + 4.0F
                End If
            End Set
        End Property

        Private Property ButtonName As String Implements Button.Name
            Get
                Return Name
            End Get
            Set(v As String)
                Name = v
            End Set
        End Property

        Private Function PictureDelete() As Object Implements Picture.Delete, TextBox.Delete, Button.Delete
            Delete()
            Return True
        End Function
    End Class

    Public Class ShapeRangeClass
        Implements ShapeRange

        Private ReadOnly _owner As ShapesClass
        Private ReadOnly _shapes As List(Of ShapeClass)

        Public Sub New(owner As ShapesClass, shapes As List(Of ShapeClass))
            _owner = owner
            _shapes = shapes
        End Sub

        Public ReadOnly Property Count As Integer Implements ShapeRange.Count
            Get
                Return _shapes.Count
            End Get
        End Property

        Public ReadOnly Property HasChart As MsoTriState Implements ShapeRange.HasChart
            Get
                Return MsoTriState.msoFalse
            End Get
        End Property

        Public ReadOnly Property ID As Integer Implements ShapeRange.ID
            Get
                If _shapes.Count <> 1 Then Throw New COMException("This member can only be accessed for a single shape.", &H80070057)
                Return _shapes(0).ID
            End Get
        End Property

        Public Property LockAspectRatio As MsoTriState Implements ShapeRange.LockAspectRatio
            Get
                Dim values = _shapes.Select(Function(s) s.LockAspectRatio).Distinct().ToList()
                Return If(values.Count = 1, values(0), MsoTriState.msoTriStateMixed)
            End Get
            Set(v As MsoTriState)
                For Each s In _shapes : s.LockAspectRatio = v : Next
            End Set
        End Property

        Public ReadOnly Property Parent As Object Implements ShapeRange.Parent
            Get
                Return _owner?.Sheet
            End Get
        End Property

        Public Function Item(Index As Object) As Shape Implements ShapeRange.Item
            If TypeOf Index Is String Then Return _shapes.First(Function(s) String.Equals(s.Name, CStr(Index), StringComparison.OrdinalIgnoreCase))
            Return _shapes(Convert.ToInt32(Index) - 1)
        End Function

        Public Sub [Select](Optional Replace As Object = Nothing) Implements ShapeRange.Select
            If _owner IsNot Nothing Then _owner.Sheet.Workbook.App.SelectedShapes = _shapes.ToList()
        End Sub

        Public Function GetEnumerator() As IEnumerator Implements IEnumerable.GetEnumerator
            Return _shapes.ToList().GetEnumerator()
        End Function
    End Class

    Public Class ShapesClass
        Implements Shapes

        Friend ReadOnly Sheet As WorksheetClass
        Friend ReadOnly ShapeList As New List(Of ShapeClass)()
        Private _nextId As Integer = 1

        Public Sub New(sheet As WorksheetClass)
            Me.Sheet = sheet
        End Sub

        Public ReadOnly Property Count As Integer Implements Shapes.Count
            Get
                Return ShapeList.Count
            End Get
        End Property

        Public ReadOnly Property Parent As Object Implements Shapes.Parent
            Get
                Return Sheet
            End Get
        End Property

        Public ReadOnly Property Range(Index As Object) As ShapeRange Implements Shapes.Range
            Get
                Dim picked As New List(Of ShapeClass)()
                Dim items = If(TypeOf Index Is Array, DirectCast(Index, Array).Cast(Of Object)(), {Index})
                For Each i In items
                    picked.Add(DirectCast(Item(i), ShapeClass))
                Next
                Return New ShapeRangeClass(Me, picked)
            End Get
        End Property

        Friend Function AddNew(type As MsoShapeType, baseName As String, left As Single, top As Single, width As Single, height As Single) As ShapeClass
            Dim id = _nextId
            _nextId += 1
            Dim shape As New ShapeClass(Me, type, id, baseName & " " & id, left, top, width, height)
            ShapeList.Add(shape)
            Return shape
        End Function

        Public Function AddChart(Optional XlChartType As Object = Nothing, Optional Left As Object = Nothing, Optional Top As Object = Nothing, Optional Width As Object = Nothing, Optional Height As Object = Nothing) As Shape Implements Shapes.AddChart
            Throw New NotSupportedException("The Excel stand-in holds no charts.")
        End Function

        Public Function AddPicture(Filename As String, LinkToFile As MsoTriState, SaveWithDocument As MsoTriState, Left As Single, Top As Single, Width As Single, Height As Single) As Shape Implements Shapes.AddPicture
            If Not System.IO.File.Exists(Filename) Then Throw New System.IO.FileNotFoundException("The picture file was not found.", Filename)
            Dim shape = AddNew(If(LinkToFile = MsoTriState.msoTrue, MsoShapeType.msoLinkedPicture, MsoShapeType.msoPicture), "Picture", Left, Top, Width, Height)
            shape.PictureFile = Filename
            Return shape
        End Function

        Public Function AddShape(Type As MsoAutoShapeType, Left As Single, Top As Single, Width As Single, Height As Single) As Shape Implements Shapes.AddShape
            Return AddNew(MsoShapeType.msoAutoShape, If(Type = MsoAutoShapeType.msoShapeRectangle, "Rectangle", "AutoShape"), Left, Top, Width, Height)
        End Function

        Public Function Item(Index As Object) As Shape Implements Shapes.Item
            If TypeOf Index Is String Then
                Dim s = ShapeList.FirstOrDefault(Function(x) String.Equals(x.Name, CStr(Index), StringComparison.OrdinalIgnoreCase))
                If s Is Nothing Then Throw New COMException("The item with the specified name wasn't found.", &H80070057)
                Return s
            End If
            Return ShapeList(Convert.ToInt32(Index) - 1)
        End Function

        Public Function GetEnumerator() As IEnumerator Implements IEnumerable.GetEnumerator
            Return ShapeList.ToList().GetEnumerator()
        End Function
    End Class
End Namespace

Namespace Microsoft.Office.Interop.Excel

    ''' <summary>The Forms buttons on a sheet (shapes of type form control).</summary>
    Public Class ButtonsClass
        Inherits LateBoundObject
        Implements Buttons

        Private ReadOnly _shapes As ShapesClass

        Public Sub New(shapes As ShapesClass)
            _shapes = shapes
        End Sub

        Private ReadOnly Property List As List(Of ShapeClass)
            Get
                Return _shapes.ShapeList.Where(Function(s) s.Type = MsoShapeType.msoFormControl).ToList()
            End Get
        End Property

        Public ReadOnly Property Count As Integer Implements Buttons.Count
            Get
                Return List.Count
            End Get
        End Property

        Public Function Add(Left As Double, Top As Double, Width As Double, Height As Double) As Button Implements Buttons.Add
            Return _shapes.AddNew(MsoShapeType.msoFormControl, "Button", CSng(Left), CSng(Top), CSng(Width), CSng(Height))
        End Function

        Public Function Item(Index As Object) As Button Implements Buttons.Item
            If TypeOf Index Is String Then Return List.First(Function(s) String.Equals(s.Name, CStr(Index), StringComparison.OrdinalIgnoreCase))
            Return List(Convert.ToInt32(Index) - 1)
        End Function

        Public Function GetEnumerator() As IEnumerator Implements IEnumerable.GetEnumerator
            Return List.GetEnumerator()
        End Function
    End Class
End Namespace
