/*
 * Moves native windows of class NUIDialog from one parent window to another. SetParentWindow does
 * nothing when the Office version is below 15. Otherwise it collects the matching windows under
 * oldParent, or among top-level windows when oldParent is zero, into a shared static list, then
 * reparents each one to newParent. Errors are logged, not thrown.
 */
using System;
using System.Collections.Generic;
using FENDALIO.Logging;
using FENDALIO.PlatformInvoke;
using FENDALIO.Utilities.Helper;


namespace FENDALIO.Utilities {

	public class OnObjectCustomizationButtonsHelper{
		private static readonly List<IntPtr> ButtonWindows = new List<IntPtr>();

		public static void SetParentWindow( IntPtr newParent, IntPtr oldParent ){
			try{
				if( (int)RegistryOfficeSettings.Default.MsoVersion < 15)
					return;
				FindOnObjectCustomizationButtons( oldParent );
				ButtonWindows.ForEach( w => { User32.SetParent( w, newParent ); } );
			} catch( Exception ex ){
				Logger.Default.Error(ex);
				} }

	  	private static void FindOnObjectCustomizationButtons( IntPtr parent ){
			ButtonWindows.Clear();
			var callback = new User32.EnumThreadWindowsCallback( EnumWindowsCallback );
			if( parent == IntPtr.Zero )
				User32.EnumWindows( callback, IntPtr.Zero );
			else
				User32.EnumChildWindows( parent, callback, IntPtr.Zero );
		}
		private static bool EnumWindowsCallback( IntPtr handle, IntPtr extraParameter ){
			string className = User32.GetClassName( handle );
			if( string.CompareOrdinal(className, "NUIDialog") == 0 )
				ButtonWindows.Add( handle );
			// Returning true keeps the enumeration going, so every match is collected.
			return true;
		}
	}
}
