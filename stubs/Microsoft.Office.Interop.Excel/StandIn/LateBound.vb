' Stand-in for Excel (part of the in-memory Excel behind the interop interfaces): late-bound calls.
' Code written against Excel's embedded interop types calls members of returned objects late
' (range.Cells[1, 1].Value = x); Excel answers those through IDispatch. The stand-in's objects
' answer them from their public members, by name, with missing optional arguments.
Imports System.Dynamic
Imports System.Linq
Imports System.Linq.Expressions
Imports System.Reflection

Namespace Microsoft.Office.Interop.Excel

    Public MustInherit Class LateBoundObject
        Implements IDynamicMetaObjectProvider

        Private Const Flags As BindingFlags = BindingFlags.Public Or BindingFlags.Instance Or BindingFlags.IgnoreCase

        Public Function GetMetaObject(parameter As Expression) As DynamicMetaObject Implements IDynamicMetaObjectProvider.GetMetaObject
            Return New Meta(parameter, Me)
        End Function

        Private Shared Function Fill(parameters As ParameterInfo(), args As Object()) As Object()
            Return parameters.Select(Function(p, i) If(i < args.Length, args(i), Type.Missing)).ToArray()
        End Function

        Private Shared Function Accepts(parameters As ParameterInfo(), count As Integer) As Boolean
            Return parameters.Length >= count AndAlso parameters.Skip(count).All(Function(p) p.IsOptional)
        End Function

        Public Shared Function GetMemberValue(target As Object, name As String) As Object
            Dim p = target.GetType().GetProperties(Flags).Where(Function(x) String.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase) AndAlso Accepts(x.GetIndexParameters(), 0)).OrderBy(Function(x) x.GetIndexParameters().Length).FirstOrDefault()
            If p Is Nothing Then Throw New MissingMemberException(target.GetType().Name, name)
            Return p.GetValue(target, Fill(p.GetIndexParameters(), New Object() {}))
        End Function

        Public Shared Function SetMemberValue(target As Object, name As String, value As Object) As Object
            Dim p = target.GetType().GetProperties(Flags).Where(Function(x) String.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase) AndAlso x.CanWrite AndAlso Accepts(x.GetIndexParameters(), 0)).OrderBy(Function(x) x.GetIndexParameters().Length).FirstOrDefault()
            If p Is Nothing Then Throw New MissingMemberException(target.GetType().Name, name)
            p.SetValue(target, value, Fill(p.GetIndexParameters(), New Object() {}))
            Return value
        End Function

        Public Shared Function InvokeMemberValue(target As Object, name As String, args As Object()) As Object
            Dim m = target.GetType().GetMethods(Flags).Where(Function(x) String.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase) AndAlso Accepts(x.GetParameters(), args.Length)).OrderBy(Function(x) x.GetParameters().Length).FirstOrDefault()
            If m IsNot Nothing Then Return m.Invoke(target, Fill(m.GetParameters(), args))
            ' A property with arguments called like a method, as VBA and IDispatch allow: sheet.Range("A1").
            Dim p = target.GetType().GetProperties(Flags).Where(Function(x) String.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase) AndAlso Accepts(x.GetIndexParameters(), args.Length)).FirstOrDefault()
            If p IsNot Nothing Then Return p.GetValue(target, Fill(p.GetIndexParameters(), args))
            ' A collection property called with an index, as IDispatch allows: book.Worksheets("Sheet1").
            Return GetIndexValue(GetMemberValue(target, name), args)
        End Function

        Public Shared Function GetIndexValue(target As Object, args As Object()) As Object
            Dim p = target.GetType().GetProperties(Flags).Where(Function(x) x.GetIndexParameters().Length > 0 AndAlso Accepts(x.GetIndexParameters(), args.Length) AndAlso target.GetType().GetCustomAttributes(GetType(DefaultMemberAttribute), True).Cast(Of DefaultMemberAttribute)().Any(Function(d) d.MemberName = x.Name)).FirstOrDefault()
            If p Is Nothing Then Throw New MissingMemberException(target.GetType().Name, "Item")
            Return p.GetValue(target, Fill(p.GetIndexParameters(), args))
        End Function

        Private Class Meta
            Inherits DynamicMetaObject

            Public Sub New(expression As Expression, value As Object)
                MyBase.New(expression, BindingRestrictions.Empty, value)
            End Sub

            Private Function Target() As Expression
                Return Expression.Convert(Me.Expression, GetType(Object))
            End Function

            Private Function Restrictions() As BindingRestrictions
                Return BindingRestrictions.GetTypeRestriction(Me.Expression, Me.LimitType)
            End Function

            Private Shared Function Args(values As DynamicMetaObject()) As Expression
                Return Expression.NewArrayInit(GetType(Object), values.Select(Function(v) CType(Expression.Convert(v.Expression, GetType(Object)), Expression)))
            End Function

            Private Function Helper(name As String, ParamArray arguments As Expression()) As DynamicMetaObject
                Return New DynamicMetaObject(Expression.Call(GetType(LateBoundObject).GetMethod(name), arguments), Restrictions())
            End Function

            Public Overrides Function BindGetMember(binder As GetMemberBinder) As DynamicMetaObject
                Return Helper("GetMemberValue", Target(), Expression.Constant(binder.Name))
            End Function

            Public Overrides Function BindSetMember(binder As SetMemberBinder, value As DynamicMetaObject) As DynamicMetaObject
                Return Helper("SetMemberValue", Target(), Expression.Constant(binder.Name), Expression.Convert(value.Expression, GetType(Object)))
            End Function

            Public Overrides Function BindInvokeMember(binder As InvokeMemberBinder, values As DynamicMetaObject()) As DynamicMetaObject
                Return Helper("InvokeMemberValue", Target(), Expression.Constant(binder.Name), Args(values))
            End Function

            Public Overrides Function BindGetIndex(binder As GetIndexBinder, indexes As DynamicMetaObject()) As DynamicMetaObject
                Return Helper("GetIndexValue", Target(), Args(indexes))
            End Function
        End Class
    End Class
End Namespace
