/*
 * Local type-equivalent declaration of a pop-up command bar control. It extends CommandBarControl
 * with a caption, a tag, visibility and the list of its child controls.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Excel;

namespace Microsoft.Office.Core
{
	[ComImport, Guid("000C030A-0000-0000-C000-000000000046"), TypeIdentifier]
	public interface CommandBarPopup : CommandBarControl
	{
		
		/// <summary>
		/// BStr marshalling converts between .NET strings and COM BSTRs in both directions.
		/// </summary>
		[DispId(1610874883)]
		string Caption { [DispId(1610874883), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(1610874883), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

		/// <summary>
		/// new hides the inherited Enabled, so the member is declared again on this interface with
		/// the same DispId.
		/// </summary>
		[DispId(1610874890)]
		new bool Enabled { [DispId(1610874890), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(1610874890), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }

		/// <summary>
		/// A string chosen by the caller and stored on the control.
		/// </summary>
		[DispId(1610874915)]
		string Tag { [DispId(1610874915), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(1610874915), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

		[DispId(1610874921)]
		bool Visible { [DispId(1610874921), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; [DispId(1610874921), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }

		/// <summary>
		/// Read-only: child controls are added through the returned collection's Add.
		/// </summary>
		[DispId(1610940417)]
		CommandBarControls Controls { [DispId(1610940417), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }
	}
}
