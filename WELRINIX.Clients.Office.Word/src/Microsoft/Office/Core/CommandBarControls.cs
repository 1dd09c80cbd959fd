/*
 * Declares embedded COM interop types for Office command bars, ribbon controls and language
 * settings, so managed code can call those objects without a full interop assembly. The
 * TypeIdentifier attributes let these local copies be treated as the same types as matching
 * declarations elsewhere. The interfaces carry no managed code: each accessor is marked
 * InternalCall and the runtime routes it to the COM object. Each accessor repeats its property's
 * DispId so that early-bound and late-bound calls reach the same member.
 */
namespace Microsoft.Office.Core {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    #pragma warning disable CS1591

    #pragma warning disable 1591

	/// <summary>
	/// The handler's parameters decide how the call is marshaled: Ctrl arrives as a COM interface
	/// pointer, and because CancelDefault is [In, Out] by ref, whatever value the handler leaves in
	/// it is copied back to the caller.
	/// </summary>
	[TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", 
	    "Microsoft.Office.Core._CommandBarButtonEvents_ClickEventHandler")]
	public delegate void _CommandBarButtonEvents_ClickEventHandler(
	    [In, MarshalAs(UnmanagedType.Interface)] CommandBarButton Ctrl, 
	    [In, Out] ref bool CancelDefault);

	/// <summary>
	/// Inherits CommandBarControl, so a popup can be used wherever a control is expected. The Guid
	/// is the interface ID used when the runtime queries the COM object, so it must not be changed.
	/// </summary>
	[ComImport]
	[Guid("000C030A-0000-0000-C000-000000000046")]
	[TypeIdentifier]
	
	public interface CommandBarPopup : CommandBarControl
	{
		[DispId(1610874883)]
		string Caption
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610874883)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610874883)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1610874890)]
		bool Enabled
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610874890)]
			get;
			
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610874890)]
			[param: In]
			set;
		}

		[DispId(1610874915)]
		string Tag
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610874915)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610874915)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1610874921)]
		bool Visible
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610874921)]
			get;
			
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610874921)]
			[param: In]
			set;
		}

		/// <summary>
		/// Read-only. It returns the popup's child control collection as a COM interface, which
		/// gives a route into nested menus.
		/// </summary>
		[DispId(1610940417)]
		CommandBarControls Controls
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610940417)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}

	[ComImport]
	[Guid("000C0395-0000-0000-C000-000000000046")]
	[TypeIdentifier]
	
	public interface IRibbonControl
	{
		[DispId(1)]
		string Id
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
	}

	[ComImport]
	[Guid("000C0353-0000-0000-C000-000000000046")]
	[TypeIdentifier]
	
	public interface LanguageSettings : _IMsoDispObj
	{
		/// <summary>
		/// IndexerName exposes this indexer to COM and other languages as LanguageID, while C# code
		/// uses ordinary indexer syntax with an MsoAppLanguageID key.
		/// </summary>
		[IndexerName("LanguageID")]
		[DispId(1)]
		int this[
			[In] MsoAppLanguageID Id]
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1)]
			get;
		}
	}

	// Source for MsoAppLanguageID
	// Constant|Value
	// msoLanguageIDInstall|1
	// msoLanguageIDUI|2
	// msoLanguageIDHelp|3
	// msoLanguageIDExeMode|4
	// msoLanguageIDUIPrevious|5
	[TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", 
	    "Microsoft.Office.Core.MsoAppLanguageID")]
	public enum MsoAppLanguageID
	{
		/// <summary>
		/// The values are explicit and start at 1, so they pass to COM unchanged. Renumbering them
		/// would make the indexer ask for a different setting.
		/// </summary>
		msoLanguageIDInstall = 1,
		msoLanguageIDUI = 2,
		msoLanguageIDHelp = 3,
		msoLanguageIDExeMode = 4,
		msoLanguageIDUIPrevious = 5
	}

    #pragma warning restore 1591
}
