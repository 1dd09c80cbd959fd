using System;
using System.IO;
using System.Runtime.InteropServices;
using FENDALIO.Logging;
using FENDALIO.Utilities.Helper;

namespace FENDALIO.Utilities
{
	/// <summary>
	/// Converts mapped-drive paths to their UNC network form through the Windows networking API.
	/// </summary>
	public static class UncPathHelper
	{
		#region Fields

		private const string c_MultipleProviderRouterDllName = "mpr.dll";

		#endregion

		#region P/Inv

		/// <summary>
		/// WNetGetUniversalName API
		/// </summary>
		/// <param name="lpLocalPath">Specifies the local device name.</param>
		/// <param name="dwInfoLevel">Specifies a mapping format to be returned in the lpBuffer buffer.</param>
		/// <param name="lpBuffer">Pointer to the structure that receives the instance specified by dwInfoLevel. The format of this buffer is determined by the dwInfoLevel parameter.</param>
		/// <param name="lpbuffersize">Pointer to the size of the buffer.</param>
		/// <returns>Call returns an errorlevel. Zero is no error.</returns>
		[DllImport(c_MultipleProviderRouterDllName)]
		private static extern int WNetGetUniversalNameA(string lpLocalPath, int dwInfoLevel, IntPtr lpBuffer, ref int lpbuffersize);

		#endregion

		#region Methods

		/// <summary>
		/// Will get the UNC equivalent of the specified local path
		/// </summary>
		/// <param name="localPath">The full local file name</param>
		/// <param name="maxLen">The maximum length, in Windows symbols, of the UNC path</param>
		/// <returns>Either the UNC name of the file, or null if no UNC name could be obtained. Due to the nature of 
		/// mapped drives, it's completely possible to have a local-based path with no UNC equivalent (local printer mapping)</returns>
		public static string GetUNCName(string localPath, int maxLen = 2000)
		{
			string memPtrString = null;

			IntPtr allocatedPtr = new IntPtr();
			try
			{
				// The buffer receives a structure whose first field points to the UNC string;
				// maxLen is a byte count.
				allocatedPtr = Marshal.AllocHGlobal(maxLen);

				// Info level 1 asks for the UNIVERSAL_NAME_INFO form; on return maxLen may hold
				// the size required.
				int result = WNetGetUniversalNameA(localPath, 1, allocatedPtr, ref maxLen);

				if (result == 0)
					memPtrString = Marshal.PtrToStringAnsi(Marshal.ReadIntPtr(allocatedPtr));
			}
			catch (Exception ex)
			{
				// Any failure is only traced and null is returned, so callers must handle null.
				FENDALIO.Logging.TraceLogger.Instance.Get(TraceCategory.FileCache).TraceInformation("PresentationUtils.GetUNCName.caughtNotThrownException: " + ex.Message);
			}
			finally
			{
				// Freeing here means the returned string must be copied out first, which
				// PtrToStringAnsi does.
				Marshal.FreeHGlobal(allocatedPtr);
			}
			return memPtrString;
		}

		[DllImport("mpr.dll",CharSet=CharSet.Unicode,SetLastError=true)]
		public static extern int WNetGetConnection([MarshalAs(UnmanagedType.LPTStr)] string localName,
			[MarshalAs(UnmanagedType.LPTStr)] System.Text.StringBuilder remoteName, ref int length);

		public static string ExpandMappedSharePath( string path ){
		// Get the drivename. This is assuming that the path supplied has a drive name in it.
		if( path.Length < 2 || path[1] != ':' )
			return path;
		   var fileInfo = new FileInfo( path );
		   DriveInfo dinfo;
		   string drivename = null;
		   if( fileInfo.Directory != null ){
			dinfo = new DriveInfo( fileInfo.Directory.Root.FullName );
			if( dinfo.DriveType == DriveType.Network ){
			   // "Z:\" becomes "Z:", the local name form WNetGetConnection expects.
			   drivename = fileInfo.Directory.Root.FullName.Replace( "\\", "" );
			}
		   }else{
			dinfo = new DriveInfo( fileInfo.ToString() );
			if( dinfo.DriveType == DriveType.Network ){
			   drivename = fileInfo.ToString().Replace( "\\", "" );
					 } }
		// If we were able to find the drivename we can now lookup the UNC
		// path
		if( dinfo.DriveType == DriveType.Network ){
		// The 255-character buffer limits the share name; a longer one fails, and the path is then
		// returned unchanged.
		var share = new System.Text.StringBuilder( 255 );
		int bufSize = share.Capacity;
		int result = WNetGetConnection( drivename, share, ref bufSize );
		if( result == 0 && share.Length > 0 )
			path = path.Replace( drivename, share.ToString() ); }
		   return path; }

		public static string GetFileNameForCacheKey( string effectiveFullFilename )
		{
			// Falls back to the given name when no UNC form can be found.
			if (RegistryOfficeSettings.Default.UseUncPaths == 1)
			{
				//For UNC path, we need specific case-sensitive path as the key, since the 
				//  file system is case insensitive, but the cache persists across document
				//  instances.
				return UncPathHelper.GetUNCName(effectiveFullFilename) ?? effectiveFullFilename;
			}
			else
			{
				// If UNC is turned off, we will take the given filename - it is already full path, but we would like
				// it to be case insensitive - see FENDALIO89.TaskPane.FileSystemWatcher methods / fields to see the 
				// usage of it. This is what previous implementation of FileSystemWatcher was doing.
				return effectiveFullFilename; // try to avoid using .ToUpper with CurrentThread.CurrentCulture.Invariant, 
														//because it can throw .NET exceptions if there is buffer overflow in COM ('.' + ".")
			}
		}
		#endregion
	}
}
