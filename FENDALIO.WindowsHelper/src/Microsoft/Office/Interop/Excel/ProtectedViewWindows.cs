namespace Microsoft.Office.Interop.Excel
	{
	using System.Collections;
	using System.Reflection;
	using System.Runtime.InteropServices;
	using System.Runtime.CompilerServices;

	/// <summary>
	/// Provides a collection of Window objects that represents all visible windows of
	/// the specified type associated with a document.
	/// </summary>
	/// <remarks>
	/// <para>
	/// The ProtectedViewWindows collection object contains all existing documents in protected view that are the 
	/// specified type. You can use the ProtectedViewWindows object's Item method to return a single 
	/// Window object from the collection. This collection is useful when you want to perform an action 
	/// on every existing protected view window of a specified type.
	/// </para>
	/// <para>
	/// Note: ProtectedViewWindow objects can only be added to the Workbook.ProtectedViewWindows collection by the 
	/// Application.ProtectedViewWindow.Add() method.
	/// </para>
	/// </remarks>
	[ComImport]
	[Guid("000244CC-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[DefaultMember("_Default")]
	[TypeIdentifier]
	public interface ProtectedViewWindows : IEnumerable
	{


		/// <summary>
		/// Returns a Long value representing the number of objects in the collection. Read-only.
		/// </summary>
		[DispId(0x76)]
		int Count
			{
			// PreserveSig and InternalCall leave the call to the COM runtime; DispId 0x76 must
			// match the dispatch id of Count.
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			[DispId(0x76)]
			get;
			}


		}
	}
