' Stand-in for Excel (part of the in-memory Excel behind the interop interfaces): workbooks —
' opened, saved and closed by path in a plain XML file of the stand-in's own — their sheets,
' defined names, styles, colour palette, document properties, VBA project and window.
Imports System.Collections
Imports System.Collections.Generic
Imports System.Globalization
Imports System.IO
Imports System.Linq
Imports System.Runtime.InteropServices
Imports System.Xml.Linq
Imports Microsoft.Office.Core
Imports Microsoft.Office.Core.StandIn

Namespace Microsoft.Office.Interop.Excel

    Public Class NameClass
        Implements Name

        Private ReadOnly _owner As NamesClass

        Public Sub New(owner As NamesClass, name As String, refersTo As String)
            _owner = owner
            Me.Name = name
            Me.RefersTo = refersTo
            Visible = True
        End Sub

        Public Property Comment As String = "" Implements Name.Comment

        Public ReadOnly Property Index As Integer Implements Name.Index
            Get
                Return _owner.NameList.IndexOf(Me) + 1
            End Get
        End Property

        Public Property MacroType As XlXLMMacroType = XlXLMMacroType.xlNotXLM Implements Name.MacroType
        Public Property Name As String Implements Name.Name

        Public Property NameLocal As String Implements Name.NameLocal
            Get
                Return Name
            End Get
            Set(v As String)
                Name = v
            End Set
        End Property

        Public Property RefersTo As Object Implements Name.RefersTo

        Public Property RefersToLocal As Object Implements Name.RefersToLocal
            Get
                Return RefersTo
            End Get
            Set(v As Object)
                RefersTo = v
            End Set
        End Property

        ''' <summary>The reference in R1C1 form, where it is a plain reference to cells.</summary>
        Public Property RefersToR1C1 As Object Implements Name.RefersToR1C1
            Get
                Dim r = TryCast(RefersToRange, RangeClass)
                If r Is Nothing Then Return RefersTo
                Return "=" & A1.QuoteSheet(r.Sheet.Name) & "!" & r.Address(True, True, XlReferenceStyle.xlR1C1)
            End Get
            Set(v As Object)
                RefersTo = v
            End Set
        End Property

        Public Property RefersToR1C1Local As Object Implements Name.RefersToR1C1Local
            Get
                Return RefersToR1C1
            End Get
            Set(v As Object)
                RefersToR1C1 = v
            End Set
        End Property

        ''' <summary>The cells the name refers to; an error where it refers to a constant or formula.</summary>
        Public ReadOnly Property RefersToRange As Range Implements Name.RefersToRange
            Get
                Dim text = CStr(RefersTo)
                Dim sheetName As String = Nothing, rest As String = Nothing
                A1.SplitSheet(text, sheetName, rest)
                Dim sheet = If(sheetName Is Nothing, _owner.Scope, _owner.Workbook.FindSheet(sheetName))
                Dim areas As New List(Of CellArea)()
                For Each part In rest.Split(","c)
                    Dim a As CellArea
                    If sheet Is Nothing OrElse Not A1.TryParseArea(part, a) Then Throw New COMException("Exception from HRESULT: 0x800A03EC", &H800A03EC)
                    areas.Add(a)
                Next
                Return sheet.MakeRange(areas)
            End Get
        End Property

        Public Property ShortcutKey As String = "" Implements Name.ShortcutKey

        Public Property Value As String Implements Name.Value
            Get
                Return CStr(RefersTo)
            End Get
            Set(v As String)
                RefersTo = v
            End Set
        End Property

        Public Property Visible As Boolean Implements Name.Visible

        Public ReadOnly Property Parent As Object Implements Name.Parent
            Get
                Return If(CObj(_owner.Scope), _owner.Workbook)
            End Get
        End Property

        Public Sub Delete() Implements Name.Delete
            _owner.NameList.Remove(Me)
        End Sub

        ''' <summary>
        ''' Follows cells of the sheet inserted or deleted as Excel does (the area's rows where down,
        ''' else its columns): a reference past them moves, one spanning an insertion grows, one that
        ''' loses cells shrinks, one wholly deleted becomes #REF!. A reference reaching beyond the
        ''' area across the shift, or over the whole sheet along it, stays; so do constants and formulas.
        ''' </summary>
        Friend Sub Shift(sheet As WorksheetClass, a As CellArea, down As Boolean, insert As Boolean)
            Dim text = CStr(RefersTo)
            Dim sheetName As String = Nothing, rest As String = Nothing
            A1.SplitSheet(text, sheetName, rest)
            If If(sheetName Is Nothing, _owner.Scope, _owner.Workbook.FindSheet(sheetName)) IsNot sheet Then Return
            Dim first = If(down, a.Row1, a.Col1), last = If(down, a.Row2, a.Col2), count = last - first + 1, max = If(down, A1.MaxRows, A1.MaxCols)
            Dim parts = rest.Split(","c)
            For i = 0 To parts.Length - 1
                Dim r As CellArea
                If Not A1.TryParseArea(parts(i), r) Then Return
                Dim lo = If(down, r.Row1, r.Col1), hi = If(down, r.Row2, r.Col2)
                Dim within = If(down, r.Col1 >= a.Col1 AndAlso r.Col2 <= a.Col2, r.Row1 >= a.Row1 AndAlso r.Row2 <= a.Row2)
                If Not within OrElse (lo = 1 AndAlso hi = max) Then Continue For
                If insert Then
                    If lo >= first Then lo += count
                    If hi >= first Then hi = Math.Min(hi + count, max)
                ElseIf lo >= first AndAlso hi <= last Then
                    parts(i) = "#REF!"
                    Continue For
                Else
                    lo = If(lo > last, lo - count, Math.Min(lo, first))
                    hi = If(hi > last, hi - count, If(hi >= first, first - 1, hi))
                End If
                r = If(down, New CellArea(lo, r.Col1, hi, r.Col2), New CellArea(r.Row1, lo, r.Row2, hi))
                parts(i) = A1.AreaAddress(r, parts(i).Contains("$"), parts(i).Contains("$"))
            Next
            RefersTo = text.Substring(0, text.Length - rest.Length) & String.Join(",", parts)
        End Sub
    End Class

    Public Class NamesClass
        Implements Names

        Friend ReadOnly Workbook As WorkbookClass
        Friend ReadOnly Scope As WorksheetClass
        Friend ReadOnly NameList As New List(Of NameClass)()

        Public Sub New(workbook As WorkbookClass, scope As WorksheetClass)
            Me.Workbook = workbook
            Me.Scope = scope
        End Sub

        Friend Function Find(name As String) As NameClass
            Return NameList.FirstOrDefault(Function(n) String.Equals(n.Name, name, StringComparison.OrdinalIgnoreCase))
        End Function

        Public ReadOnly Property Count As Integer Implements Names.Count
            Get
                Return NameList.Count
            End Get
        End Property

        Public Function Add(Optional Name As Object = Nothing, Optional RefersTo As Object = Nothing, Optional Visible As Object = Nothing, Optional MacroType As Object = Nothing, Optional ShortcutKey As Object = Nothing, Optional Category As Object = Nothing, Optional NameLocal As Object = Nothing, Optional RefersToLocal As Object = Nothing, Optional CategoryLocal As Object = Nothing, Optional RefersToR1C1 As Object = Nothing, Optional RefersToR1C1Local As Object = Nothing) As Name Implements Names.Add
            Dim text = CStr(If(RangeClass.IsMissing(Name), NameLocal, Name))
            Dim target = If(RangeClass.IsMissing(RefersTo), If(RangeClass.IsMissing(RefersToLocal), If(RangeClass.IsMissing(RefersToR1C1), RefersToR1C1Local, RefersToR1C1), RefersToLocal), RefersTo)
            If String.IsNullOrWhiteSpace(text) OrElse text.IndexOfAny(" !,;()".ToCharArray()) >= 0 OrElse Char.IsDigit(text(0)) Then
                Throw New COMException("The syntax of this name isn't correct.", &H800A03EC)
            End If
            Dim refersText = If(TypeOf target Is RangeClass, "=" & A1.QuoteSheet(DirectCast(target, RangeClass).Sheet.Name) & "!" & DirectCast(target, RangeClass).Address(), Convert.ToString(target, CultureInfo.InvariantCulture))
            If Not refersText.StartsWith("=") Then refersText = "=" & refersText
            Dim existing = Find(text)
            If existing IsNot Nothing Then
                existing.RefersTo = refersText
                Return existing
            End If
            Dim n As New NameClass(Me, text, refersText)
            If Not RangeClass.IsMissing(Visible) Then n.Visible = CBool(Visible)
            NameList.Add(n)
            Return n
        End Function

        Public Function Item(Optional Index As Object = Nothing, Optional IndexLocal As Object = Nothing, Optional RefersTo As Object = Nothing) As Name Implements Names.Item
            Dim key = If(RangeClass.IsMissing(Index), IndexLocal, Index)
            If TypeOf key Is String Then
                Dim n = Find(CStr(key))
                If n Is Nothing Then Throw New COMException("Exception from HRESULT: 0x800A03EC", &H800A03EC)
                Return n
            End If
            If Not RangeClass.IsMissing(RefersTo) Then
                Return NameList.First(Function(n) String.Equals(CStr(n.RefersTo), CStr(RefersTo), StringComparison.OrdinalIgnoreCase))
            End If
            Return NameList(Convert.ToInt32(key) - 1)
        End Function

        Public Function GetEnumerator() As IEnumerator Implements IEnumerable.GetEnumerator
            Return NameList.ToList().GetEnumerator()
        End Function
    End Class

    Public Class StyleClass
        Implements Style

        Private ReadOnly _owner As StylesClass

        Public Sub New(owner As StylesClass, name As String, builtIn As Boolean)
            _owner = owner
            Me.Name = name
            Me.BuiltIn = builtIn
        End Sub

        Public ReadOnly Property BuiltIn As Boolean Implements Style.BuiltIn
        Public ReadOnly Property Name As String Implements Style.Name

        Public Function Delete() As Object Implements Style.Delete
            If BuiltIn AndAlso Name = "Normal" Then Throw New COMException("Delete method of Style class failed", &H800A03EC)
            _owner.Items.Remove(Me)
            Return True
        End Function
    End Class

    Public Class StylesClass
        Implements Styles

        Friend ReadOnly Items As New List(Of StyleClass)()

        Public Sub New()
            For Each n In {"Normal", "Comma", "Currency", "Percent", "Good", "Bad", "Neutral", "Hyperlink"}
                Items.Add(New StyleClass(Me, n, True))
            Next
        End Sub

        Public ReadOnly Property Count As Integer Implements Styles.Count
            Get
                Return Items.Count
            End Get
        End Property

        Default Public ReadOnly Property Item(Index As Object) As Style Implements Styles.Item
            Get
                If TypeOf Index Is String Then
                    Dim s = Items.FirstOrDefault(Function(x) String.Equals(x.Name, CStr(Index), StringComparison.OrdinalIgnoreCase))
                    If s Is Nothing Then Throw New COMException("Exception from HRESULT: 0x800A03EC", &H800A03EC)
                    Return s
                End If
                Return Items(Convert.ToInt32(Index) - 1)
            End Get
        End Property

        Public Function Add(Name As String, Optional BasedOn As Object = Nothing) As Style Implements Styles.Add
            If Items.Any(Function(x) String.Equals(x.Name, Name, StringComparison.OrdinalIgnoreCase)) Then Throw New COMException("Add method of Styles class failed", &H800A03EC)
            Dim s As New StyleClass(Me, Name, False)
            Items.Add(s)
            Return s
        End Function

        Public Function GetEnumerator() As IEnumerator Implements IEnumerable.GetEnumerator
            Return Items.ToList().GetEnumerator()
        End Function
    End Class

    ''' <summary>The sheets of a workbook (also its Worksheets; Charts is always empty here).</summary>
    Public Class SheetsClass
        Inherits LateBoundObject
        Implements Worksheets

        Private ReadOnly _workbook As WorkbookClass
        Private ReadOnly _charts As Boolean
        Private ReadOnly _group As List(Of WorksheetClass)

        Public Sub New(workbook As WorkbookClass, charts As Boolean)
            _workbook = workbook
            _charts = charts
        End Sub

        ''' <summary>A group of sheets picked by name, as Sheets(Array("A", "B")).</summary>
        Public Sub New(workbook As WorkbookClass, group As List(Of WorksheetClass))
            _workbook = workbook
            _group = group
        End Sub

        Private ReadOnly Property List As List(Of WorksheetClass)
            Get
                Return If(_group, If(_charts, New List(Of WorksheetClass)(), _workbook.SheetList))
            End Get
        End Property

        Public ReadOnly Property Count As Integer Implements Sheets.Count
            Get
                Return List.Count
            End Get
        End Property

        Public ReadOnly Property Parent As Object Implements Sheets.Parent
            Get
                Return _workbook
            End Get
        End Property

        Default Public ReadOnly Property Item(Index As Object) As Object Implements Sheets.Item
            Get
                If TypeOf Index Is Array Then
                    Return New SheetsClass(_workbook, DirectCast(Index, Array).Cast(Of Object)().Select(Function(x) DirectCast(Item(x), WorksheetClass)).ToList())
                End If
                If TypeOf Index Is String Then
                    Dim s = List.FirstOrDefault(Function(x) String.Equals(x.Name, CStr(Index), StringComparison.OrdinalIgnoreCase))
                    If s Is Nothing Then Throw New COMException("Invalid index. (Exception from HRESULT: 0x8002000B (DISP_E_BADINDEX))", &H8002000B)
                    Return s
                End If
                Dim i = Convert.ToInt32(Index)
                If i < 1 OrElse i > List.Count Then Throw New COMException("Invalid index. (Exception from HRESULT: 0x8002000B (DISP_E_BADINDEX))", &H8002000B)
                Return List(i - 1)
            End Get
        End Property

        Public Property Visible As Object Implements Sheets.Visible
            Get
                Dim values = List.Select(Function(s) s.Visible).Distinct().ToList()
                Return If(values.Count = 1, CObj(values(0)), DBNull.Value)
            End Get
            Set(v As Object)
                For Each s In List : s.Visible = CType(Convert.ToInt32(v), XlSheetVisibility) : Next
            End Set
        End Property

        Public Function Add(Optional Before As Object = Nothing, Optional After As Object = Nothing, Optional Count As Object = Nothing, Optional Type As Object = Nothing) As Object Implements Sheets.Add
            If _charts OrElse (Not RangeClass.IsMissing(Type) AndAlso Convert.ToInt32(Type) = XlSheetType.xlChart) Then Throw New NotSupportedException("The Excel stand-in holds no chart sheets.")
            Dim n = If(RangeClass.IsMissing(Count), 1, Convert.ToInt32(Count))
            Dim added As WorksheetClass = Nothing
            For i = 1 To n
                added = New WorksheetClass(_workbook, _workbook.NextSheetName())
                If RangeClass.IsMissing(Before) AndAlso RangeClass.IsMissing(After) Then
                    _workbook.InsertSheet(added, _workbook.ActiveSheetObject, Nothing)
                Else
                    _workbook.InsertSheet(added, Before, After)
                End If
            Next
            added.Activate()
            Return added
        End Function

        Public Sub [Select](Optional Replace As Object = Nothing) Implements Sheets.Select
            If List.Count > 0 Then List(0).Activate()
        End Sub

        Public Function GetEnumerator() As IEnumerator Implements IEnumerable.GetEnumerator
            Return List.ToList().GetEnumerator()
        End Function
    End Class

    Public Class WorkbookClass
        Inherits LateBoundObject
        Implements Workbook

        ' Excel's default 56-colour palette (0xBBGGRR).
        Private Shared ReadOnly DefaultPalette As Integer() = {
            &H0, &HFFFFFF, &HFF, &HFF00, &HFF0000, &HFFFF, &HFF00FF, &HFFFF00, &H80, &H8000, &H800000, &H8080, &H800080, &H808000, &HC0C0C0, &H808080,
            &HFF9999, &H663399, &HCCFFFF, &HFFFFCC, &H660066, &H8080FF, &HCC6600, &HFFCCCC, &H800000, &HFF00FF, &HFFFF, &HFFFF00, &H800080, &H80, &H808000, &HFF0000,
            &HFFCC00, &HFFFFCC, &HCCFFCC, &H99FFFF, &HFFCC99, &HCC99FF, &HFF99CC, &H99CCFF, &HFF6633, &HCCCC33, &HCC99, &HCCFF, &H99FF, &H66FF,
            &H996666, &H969696, &H663300, &H669933, &H3300, &H3333, &H3399, &H663399, &H993333, &H333333}

        Friend ReadOnly App As ApplicationClass
        Friend ReadOnly SheetList As New List(Of WorksheetClass)()
        Friend ReadOnly NamesObject As NamesClass
        Private ReadOnly _styles As New StylesClass()
        Private ReadOnly _palette As Integer() = DefaultPalette.ToArray()
        Private ReadOnly _properties As New DocumentPropertiesStandIn()
        Private ReadOnly _vbProject As Global.Microsoft.Vbe.Interop.VBProjectStandIn
        Private ReadOnly _theme As OfficeThemeStandIn
        Private _active As WorksheetClass
        Private _name As String
        Private _path As String = ""
        Private _password As String
        Private _sheetCounter As Integer
        Friend ReadOnly WindowObject As WindowClass

        Public Sub New(app As ApplicationClass, name As String, sheets As Integer)
            Me.App = app
            _name = name
            NamesObject = New NamesClass(Me, Nothing)
            _vbProject = New Global.Microsoft.Vbe.Interop.VBProjectStandIn(Function() FullName)
            _theme = New OfficeThemeStandIn(app, New ThemeColorSchemeStandIn(app, &H0, &HFFFFFF, &H7A4A44, &HE1E8EE, &HC47244, &H317DED, &HA5A5A5, &HC0FF, &HC49A5B, &H47AD70, &HC1630, &H7F4F95))
            For i = 1 To Math.Max(1, sheets)
                SheetList.Add(New WorksheetClass(Me, NextSheetName()))
            Next
            _active = SheetList(0)
            WindowObject = New WindowClass(Me)
        End Sub

        Public Event BeforeClose As WorkbookEvents_BeforeCloseEventHandler Implements WorkbookEvents_Event.BeforeClose
        Public Event BeforeSave As WorkbookEvents_BeforeSaveEventHandler Implements WorkbookEvents_Event.BeforeSave
        Public Event AfterSave As WorkbookEvents_AfterSaveEventHandler Implements WorkbookEvents_Event.AfterSave
        Public Event Activated As WorkbookEvents_ActivateEventHandler Implements WorkbookEvents_Event.Activate
        Public Event SheetChange As WorkbookEvents_SheetChangeEventHandler Implements WorkbookEvents_Event.SheetChange

        Friend Function NextSheetName() As String
            Do
                _sheetCounter += 1
                Dim candidate = "Sheet" & _sheetCounter
                If Not SheetList.Any(Function(s) String.Equals(s.Name, candidate, StringComparison.OrdinalIgnoreCase)) Then Return candidate
            Loop
        End Function

        Friend Function UniqueSheetName(baseName As String) As String
            Dim i = 2
            Do
                Dim candidate = baseName & " (" & i & ")"
                If Not SheetList.Any(Function(s) String.Equals(s.Name, candidate, StringComparison.OrdinalIgnoreCase)) Then Return candidate
                i += 1
            Loop
        End Function

        Friend Function FindSheet(name As String) As WorksheetClass
            Return SheetList.FirstOrDefault(Function(s) String.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase))
        End Function

        Friend Function SheetByName(name As String) As WorksheetClass
            Dim s = FindSheet(name)
            If s Is Nothing Then Throw New COMException("Exception from HRESULT: 0x800A03EC", &H800A03EC)
            Return s
        End Function

        Friend ReadOnly Property ActiveSheetObject As WorksheetClass
            Get
                Return _active
            End Get
        End Property

        Friend Sub InsertSheet(sheet As WorksheetClass, before As Object, after As Object)
            If ProtectStructure Then Throw New COMException("Workbook is protected and cannot be changed.", &H800A03EC)
            Dim b = TryCast(before, WorksheetClass), a = TryCast(after, WorksheetClass)
            If b IsNot Nothing Then
                SheetList.Insert(SheetList.IndexOf(b), sheet)
            ElseIf a IsNot Nothing Then
                SheetList.Insert(SheetList.IndexOf(a) + 1, sheet)
            Else
                SheetList.Add(sheet)
            End If
        End Sub

        Friend Sub RemoveSheet(sheet As WorksheetClass)
            If SheetList.Where(Function(s) s.Visible = XlSheetVisibility.xlSheetVisible).Count() <= 1 AndAlso sheet.Visible = XlSheetVisibility.xlSheetVisible Then
                Throw New COMException("A workbook must contain at least one visible worksheet.", &H800A03EC)
            End If
            Dim i = SheetList.IndexOf(sheet)
            SheetList.Remove(sheet)
            If _active Is sheet Then ActivateSheet(SheetList(Math.Min(i, SheetList.Count - 1)))
        End Sub

        Friend Sub ActivateSheet(sheet As WorksheetClass)
            If sheet.Visible <> XlSheetVisibility.xlSheetVisible Then Throw New COMException("Activate method of Worksheet class failed", &H800A03EC)
            If App.ActiveWorkbookObject IsNot Me Then Activate()
            If _active Is sheet Then Return
            Dim old = _active
            _active = sheet
            old?.RaiseDeactivate()
            App.RaiseSheetDeactivate(old)
            sheet.RaiseActivate()
            App.RaiseSheetActivate(sheet)
        End Sub

        Friend Sub RaiseSheetChange(sheet As WorksheetClass, target As RangeClass)
            Saved = False
            RaiseEvent SheetChange(sheet, target)
            App.RaiseSheetChange(sheet, target)
        End Sub

        Public ReadOnly Property Application As Application Implements _Workbook.Application
            Get
                Return App
            End Get
        End Property

        Public ReadOnly Property Parent As Object Implements _Workbook.Parent
            Get
                Return App
            End Get
        End Property

        Public ReadOnly Property ActiveSheet As Object Implements _Workbook.ActiveSheet
            Get
                Return _active
            End Get
        End Property

        Public ReadOnly Property Charts As Sheets Implements _Workbook.Charts
            Get
                Return New SheetsClass(Me, True)
            End Get
        End Property

        Public Property DisplayDrawingObjects As XlDisplayDrawingObjects = XlDisplayDrawingObjects.xlDisplayShapes Implements _Workbook.DisplayDrawingObjects

        Public ReadOnly Property Excel8CompatibilityMode As Boolean Implements _Workbook.Excel8CompatibilityMode
            Get
                Return FileFormat = XlFileFormat.xlExcel8 OrElse FileFormat = XlFileFormat.xlWorkbookNormal
            End Get
        End Property

        Public ReadOnly Property FileFormat As XlFileFormat Implements _Workbook.FileFormat
            Get
                Select Case System.IO.Path.GetExtension(_name).ToLowerInvariant()
                    Case ".xls" : Return XlFileFormat.xlExcel8
                    Case ".xlsm" : Return XlFileFormat.xlOpenXMLWorkbookMacroEnabled
                    Case ".xlam" : Return XlFileFormat.xlOpenXMLAddIn
                    Case ".xla" : Return XlFileFormat.xlAddIn
                    Case ".csv" : Return XlFileFormat.xlCSV
                    Case Else : Return XlFileFormat.xlOpenXMLWorkbook
                End Select
            End Get
        End Property

        Public Property Final As Boolean Implements _Workbook.Final

        Public ReadOnly Property FullName As String Implements _Workbook.FullName
            Get
                Return If(_path.Length = 0, _name, System.IO.Path.Combine(_path, _name))
            End Get
        End Property

        Public ReadOnly Property HasPassword As Boolean Implements _Workbook.HasPassword
            Get
                Return Not String.IsNullOrEmpty(_password)
            End Get
        End Property

        Public Property IsAddin As Boolean Implements _Workbook.IsAddin
        Public ReadOnly Property MultiUserEditing As Boolean Implements _Workbook.MultiUserEditing

        Public ReadOnly Property Name As String Implements _Workbook.Name
            Get
                Return _name
            End Get
        End Property

        Public ReadOnly Property Names As Names Implements _Workbook.Names
            Get
                Return NamesObject
            End Get
        End Property

        Public ReadOnly Property Path As String Implements _Workbook.Path
            Get
                Return _path
            End Get
        End Property

        Public Property ProtectStructure As Boolean Implements _Workbook.ProtectStructure
        Public Property ProtectWindows As Boolean Implements _Workbook.ProtectWindows
        Public Property [ReadOnly] As Boolean Implements _Workbook.ReadOnly
        Public Property Saved As Boolean = True Implements _Workbook.Saved

        Public ReadOnly Property Sheets As Sheets Implements _Workbook.Sheets
            Get
                Return New SheetsClass(Me, False)
            End Get
        End Property

        Public ReadOnly Property Styles As Styles Implements _Workbook.Styles
            Get
                Return _styles
            End Get
        End Property

        Public ReadOnly Property Theme As OfficeTheme Implements _Workbook.Theme
            Get
                Return _theme
            End Get
        End Property

        Public ReadOnly Property Windows As Windows Implements _Workbook.Windows
            Get
                Return New WindowsClass(New List(Of WindowClass) From {WindowObject})
            End Get
        End Property

        Public ReadOnly Property Worksheets As Sheets Implements _Workbook.Worksheets
            Get
                Return Sheets
            End Get
        End Property

        Public ReadOnly Property CustomDocumentProperties As Object Implements _Workbook.CustomDocumentProperties
            Get
                Return _properties
            End Get
        End Property

        Public ReadOnly Property VBProject As Global.Microsoft.Vbe.Interop.VBProject Implements _Workbook.VBProject
            Get
                Return _vbProject
            End Get
        End Property

        Public Property Colors(Optional Index As Object = Nothing) As Object Implements _Workbook.Colors
            Get
                If RangeClass.IsMissing(Index) Then Return _palette.Cast(Of Object)().ToArray()
                Return _palette(Convert.ToInt32(Index) - 1)
            End Get
            Set(v As Object)
                If RangeClass.IsMissing(Index) Then
                    Dim values = DirectCast(v, Array)
                    For i = 0 To Math.Min(values.Length, 56) - 1 : _palette(i) = Convert.ToInt32(values.GetValue(values.GetLowerBound(0) + i)) : Next
                Else
                    _palette(Convert.ToInt32(Index) - 1) = Convert.ToInt32(v)
                End If
            End Set
        End Property

        Public Sub Activate() Implements _Workbook.Activate
            App.ActivateWorkbook(Me)
            RaiseEvent Activated()
        End Sub

        Public Sub BreakLink(Name As String, Type As XlLinkType) Implements _Workbook.BreakLink
            Dim pattern = "[" & System.IO.Path.GetFileName(Name) & "]"
            For Each sheet In SheetList
                For Each cell In sheet.CellMap.Values.Where(Function(c) c.Formula IsNot Nothing AndAlso c.Formula.IndexOf(pattern, StringComparison.OrdinalIgnoreCase) >= 0)
                    cell.Formula = Nothing
                Next
            Next
        End Sub

        ''' <summary>Closes the workbook: BeforeClose handlers may cancel; with SaveChanges it is saved first.</summary>
        Public Sub Close(Optional SaveChanges As Object = Nothing, Optional Filename As Object = Nothing, Optional RouteWorkbook As Object = Nothing) Implements _Workbook.Close
            Dim cancel = False
            If App.EnableEvents Then
                RaiseEvent BeforeClose(cancel)
                If Not cancel Then App.RaiseWorkbookBeforeClose(Me, cancel)
            End If
            If cancel Then Return
            If Not RangeClass.IsMissing(SaveChanges) AndAlso CBool(SaveChanges) Then
                If RangeClass.IsMissing(Filename) Then Save() Else SaveAs(Filename)
            End If
            App.RemoveWorkbook(Me)
        End Sub

        Public Sub DeleteNumberFormat(NumberFormat As String) Implements _Workbook.DeleteNumberFormat
            For Each sheet In SheetList
                For Each cell In sheet.CellMap.Values.Where(Function(c) c.NumberFormat = NumberFormat)
                    cell.NumberFormat = "General"
                Next
            Next
        End Sub

        Public Sub ResetColors() Implements _Workbook.ResetColors
            Array.Copy(DefaultPalette, _palette, DefaultPalette.Length)
        End Sub

        Public Sub Save() Implements _Workbook.Save
            If _path.Length = 0 Then
                SaveAs(System.IO.Path.Combine(App.DefaultFilePath, _name & ".xlsx"))
                Return
            End If
            Write(FullName, True)
        End Sub

        Public Sub SaveAs(Optional Filename As Object = Nothing, Optional FileFormat As Object = Nothing, Optional Password As Object = Nothing, Optional WriteResPassword As Object = Nothing, Optional ReadOnlyRecommended As Object = Nothing, Optional CreateBackup As Object = Nothing, Optional AccessMode As XlSaveAsAccessMode = XlSaveAsAccessMode.xlNoChange, Optional ConflictResolution As Object = Nothing, Optional AddToMru As Object = Nothing, Optional TextCodepage As Object = Nothing, Optional TextVisualLayout As Object = Nothing, Optional Local As Object = Nothing) Implements _Workbook.SaveAs
            Dim target = If(RangeClass.IsMissing(Filename), FullName, System.IO.Path.GetFullPath(CStr(Filename)))
            If Not RangeClass.IsMissing(Password) Then _password = CStr(Password)
            Dim oldName = _name, oldPath = _path
            _name = System.IO.Path.GetFileName(target)
            _path = System.IO.Path.GetDirectoryName(target)
            Try
                Write(target, True)
            Catch
                _name = oldName
                _path = oldPath
                Throw
            End Try
            [ReadOnly] = False
        End Sub

        Public Sub SaveCopyAs(Optional Filename As Object = Nothing) Implements _Workbook.SaveCopyAs
            Write(System.IO.Path.GetFullPath(CStr(Filename)), False)
        End Sub

        Private Sub Write(file As String, raiseEvents As Boolean)
            If raiseEvents AndAlso App.EnableEvents Then
                Dim cancel = False
                RaiseEvent BeforeSave(False, cancel)
                If Not cancel Then App.RaiseWorkbookBeforeSave(Me, False, cancel)
                If cancel Then Return
            End If
            If raiseEvents AndAlso [ReadOnly] AndAlso String.Equals(file, FullName, StringComparison.OrdinalIgnoreCase) Then
                Throw New COMException("The workbook is read-only; save it under another name.", &H800A03EC)
            End If
            ToXml().Save(file)
            If raiseEvents Then
                Saved = True
                If App.EnableEvents Then
                    RaiseEvent AfterSave(True)
                    App.RaiseWorkbookAfterSave(Me, True)
                End If
            End If
        End Sub

        ' The stand-in's file: sheets with their cells' values, formulas and number formats, and the names.

        Private Function ToXml() As XDocument
            Dim root As New XElement("workbook")
            For Each sheet In SheetList
                Dim s As New XElement("sheet", New XAttribute("name", sheet.Name), New XAttribute("visible", CInt(sheet.Visible)))
                For Each kv In sheet.CellMap.OrderBy(Function(k) k.Key)
                    Dim c = kv.Value
                    If c.IsEmpty AndAlso c.NumberFormat = "General" Then Continue For
                    Dim e As New XElement("c", New XAttribute("r", A1.CellAddress(CInt(kv.Key >> 16), CInt(kv.Key And &HFFFF), False, False)))
                    If c.Formula IsNot Nothing Then e.Add(New XAttribute("f", c.Formula))
                    If c.Value IsNot Nothing Then
                        e.Add(New XAttribute("t", If(TypeOf c.Value Is Double, "n", If(TypeOf c.Value Is Boolean, "b", "s"))))
                        e.Add(New XAttribute("v", Convert.ToString(c.Value, CultureInfo.InvariantCulture)))
                    End If
                    If c.NumberFormat <> "General" Then e.Add(New XAttribute("nf", c.NumberFormat))
                    s.Add(e)
                Next
                root.Add(s)
            Next
            For Each n In NamesObject.NameList
                root.Add(New XElement("name", New XAttribute("name", n.Name), New XAttribute("refersTo", CStr(n.RefersTo))))
            Next
            Return New XDocument(root)
        End Function

        ''' <summary>Loads a file the stand-in saved; any other file opens as a new, empty workbook of that name.</summary>
        Friend Sub Load(file As String)
            _name = System.IO.Path.GetFileName(file)
            _path = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(file))
            Dim doc As XDocument = Nothing
            Try
                doc = XDocument.Load(file)
            Catch ex As System.Xml.XmlException
                Return
            End Try
            If doc.Root Is Nothing OrElse doc.Root.Name <> "workbook" OrElse Not doc.Root.Elements("sheet").Any() Then Return
            SheetList.Clear()
            For Each s In doc.Root.Elements("sheet")
                Dim sheet As New WorksheetClass(Me, CStr(s.Attribute("name")))
                For Each e In s.Elements("c")
                    Dim a As CellArea
                    A1.TryParseArea(CStr(e.Attribute("r")), a)
                    Dim cell = sheet.CellFor(a.Row1, a.Col1)
                    cell.Formula = CStr(e.Attribute("f"))
                    Dim v = CStr(e.Attribute("v"))
                    Select Case CStr(e.Attribute("t"))
                        Case "n" : cell.Value = Double.Parse(v, CultureInfo.InvariantCulture)
                        Case "b" : cell.Value = Boolean.Parse(v)
                        Case "s" : cell.Value = v
                    End Select
                    If e.Attribute("nf") IsNot Nothing Then cell.NumberFormat = CStr(e.Attribute("nf"))
                Next
                SheetList.Add(sheet)
            Next
            ' each sheet's visibility once all are in the list (a hidden first sheet is not the last visible one)
            For Each pair In SheetList.Zip(doc.Root.Elements("sheet"), Function(sh, el) New With {sh, el})
                pair.sh.Visible = CType(CInt(pair.el.Attribute("visible")), XlSheetVisibility)
            Next
            For Each n In doc.Root.Elements("name")
                NamesObject.NameList.Add(New NameClass(NamesObject, CStr(n.Attribute("name")), CStr(n.Attribute("refersTo"))))
            Next
            _active = SheetList.FirstOrDefault(Function(x) x.Visible = XlSheetVisibility.xlSheetVisible)
            If _active Is Nothing Then _active = SheetList(0)
        End Sub
    End Class

    Public Class WorkbooksClass
        Inherits LateBoundObject
        Implements Workbooks

        Private ReadOnly _app As ApplicationClass

        Public Sub New(app As ApplicationClass)
            _app = app
        End Sub

        Public ReadOnly Property Count As Integer Implements Workbooks.Count
            Get
                Return _app.WorkbookList.Count
            End Get
        End Property

        Default Public ReadOnly Property Item(Index As Object) As Workbook Implements Workbooks.Item
            Get
                If TypeOf Index Is String Then
                    Dim w = _app.WorkbookList.FirstOrDefault(Function(x) String.Equals(x.Name, CStr(Index), StringComparison.OrdinalIgnoreCase))
                    If w Is Nothing Then Throw New COMException("Invalid index. (Exception from HRESULT: 0x8002000B (DISP_E_BADINDEX))", &H8002000B)
                    Return w
                End If
                Return _app.WorkbookList(Convert.ToInt32(Index) - 1)
            End Get
        End Property

        Public Function Add(Optional Template As Object = Nothing) As Workbook Implements Workbooks.Add
            Return _app.AddWorkbook(Nothing)
        End Function

        Public Sub Close() Implements Workbooks.Close
            For Each w In _app.WorkbookList.ToList()
                w.Close()
            Next
        End Sub

        Public Function Open(Filename As String, Optional UpdateLinks As Object = Nothing, Optional [ReadOnly] As Object = Nothing, Optional Format As Object = Nothing, Optional Password As Object = Nothing, Optional WriteResPassword As Object = Nothing, Optional IgnoreReadOnlyRecommended As Object = Nothing, Optional Origin As Object = Nothing, Optional Delimiter As Object = Nothing, Optional Editable As Object = Nothing, Optional Notify As Object = Nothing, Optional Converter As Object = Nothing, Optional AddToMru As Object = Nothing, Optional Local As Object = Nothing, Optional CorruptLoad As Object = Nothing) As Workbook Implements Workbooks.Open
            Dim full = Path.GetFullPath(Filename)
            Dim already = _app.WorkbookList.FirstOrDefault(Function(w) String.Equals(w.FullName, full, StringComparison.OrdinalIgnoreCase))
            If already IsNot Nothing Then
                already.Activate()
                Return already
            End If
            If Not File.Exists(full) Then Throw New COMException("'" & Filename & "' could not be found.", &H800A03EC)
            Dim book = _app.AddWorkbook(full)
            If Not RangeClass.IsMissing([ReadOnly]) Then book.ReadOnly = CBool([ReadOnly])
            Return book
        End Function

        Public Function GetEnumerator() As IEnumerator Implements IEnumerable.GetEnumerator
            Return _app.WorkbookList.ToList().GetEnumerator()
        End Function
    End Class
End Namespace
