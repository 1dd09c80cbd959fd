using System;
using System.Runtime.InteropServices;
using System.Text;
using WELRINIX.Clients.Office.Common.Dialogs;

namespace WELRINIX.Clients.Office.Common.Interop
{
    /// <summary>
    /// Contains methods invoke unmanaged code
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1060:MovePInvokesToNativeMethodsClass")]
    internal static class UnsafeNativeMethods
    {
        /// <summary>
        /// CredUI limits, in characters, used to size the buffers passed to the credential prompt
        /// and parse calls.
        /// </summary>
        internal const int CREDUI_MAX_MESSAGE_LENGTH = 100;
        internal const int CREDUI_MAX_CAPTION_LENGTH = 100;

        internal const int CREDUI_MAX_GENERIC_TARGET_LENGTH = 100;

        internal const int CREDUI_MAX_DOMAIN_TARGET_LENGTH = 100;

        internal const int CREDUI_MAX_USERNAME_LENGTH = 100;

        internal const int CREDUI_MAX_PASSWORD_LENGTH = 100;

        /// <summary>
        /// Banner size in pixels for the credential dialog bitmap; a larger image is not scaled to
        /// fit.
        /// </summary>
        internal const int CREDUI_BANNER_HEIGHT = 60;
        
        internal const int CREDUI_BANNER_WIDTH = 320;


        /// <summary>
        /// Returns an HRESULT; the previous filter comes back through the out parameter so the
        /// caller can restore it when done.
        /// </summary>
        [DllImport("ole32.dll", ExactSpelling = true)]
        public static extern int CoRegisterMessageFilter(
            IMessageFilter newFilter,
            out IMessageFilter oldMsgFilter);


        /// <summary>
        /// With bRevert false this returns the window's current system menu handle; the handle is
        /// owned by the window and is not destroyed here.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, ExactSpelling = true)]
        public static extern IntPtr GetSystemMenu(HandleRef hWnd, bool bRevert);

        /// <summary>
        /// uEnable combines a position or command flag with an enabled or grayed flag; the result
        /// is the item's previous state, not success.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, ExactSpelling = true)]
        public static extern bool EnableMenuItem(
        HandleRef hMenu,
        int UIDEnabledItem,
        int uEnable);

        /// <summary>
        /// Win32 error codes that the registry calls return.
        /// </summary>
        internal enum Result
        {
            ERROR_SUCCESS = 0
        }

        /// <summary>
        /// Returns a Win32 error code rather than setting last error; zero means success, and a key
        /// opened here must be released with RegCloseKey.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Auto)]
        public static extern int RegOpenKeyEx(UIntPtr hKey, string subKey, int ulOptions, int samDesired, out UIntPtr hkResult);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern int RegCloseKey(UIntPtr hKey);

        /// <summary>
        /// Counts passed as IntPtr.Zero are skipped; only the class name and last write time, as a
        /// FILETIME in an Int64, are read.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern int RegQueryInfoKey(UIntPtr hkey, StringBuilder lpClass, ref UInt32 lpcbClass, IntPtr lpReserved, IntPtr lpcSubKeys, IntPtr lpcbMaxSubKeyLen, IntPtr lpcbMaxClassLen, IntPtr lpcValues, IntPtr lpcbMaxValueNameLen, IntPtr lpcbMaxValueLen, IntPtr lpcbSecurityDescriptor, out Int64 lpftLastWriteTime);

        /// <summary>
        /// Deletes a logical pen, brush, font, bitmap, region, or palette, freeing all system resources associated with the object.
        /// </summary>
        /// <param name="hObject">Handle to Object</param>
        /// <returns>true of success, false of otherwise</returns>
        [DllImport("gdi32.dll")]
        internal static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// Closes an open object handle. 
        /// </summary>
        /// <param name="handle">a Handle</param>
        /// <returns>true if success, false otherwise</returns>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        internal static extern bool CloseHandle(IntPtr handle);

        /// <summary>
        /// Frees the string memory which was allocated by interop.
        /// </summary>
        /// <param name="ptr">String memory ptr</param>
        [DllImport("ole32.dll")]
        public static extern void CoTaskMemFree(IntPtr ptr);

        /// <summary>
        /// Creates a new one-dimensional array.
        /// </summary>
        /// <param name="vt">The VARTYPE of the data that will be stored in the safe array.</param>                
        /// <param name="lLbound">The lower bound of the dimension.</param>
        /// <param name="cElements">The number of elements in the dimension.</param>
        /// <returns>A pointer that points to the new safe array.</returns>
        [DllImport("oleaut32.dll", ExactSpelling = true, PreserveSig = true, SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr SafeArrayCreateVector(
                System.Runtime.InteropServices.VarEnum vt,
                int lLbound,
                int cElements);

        /// <summary>
        /// Increments the lock count of an array, and retrieves a pointer to the array data.
        /// </summary>
        /// <param name="psa">A pointer that points to the array whose data is to be accessed and returned.</param>                
        /// <param name="ppvData">The address of a void * variable that receives a pointer to the array data.</param>
        /// <returns>Zero if this function succeeds, otherwise an HRESULT error code.</returns>
        [DllImport("oleaut32.dll", ExactSpelling = true, PreserveSig = true, SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern int SafeArrayAccessData(
            System.IntPtr psa,
            ref System.IntPtr ppvData);


        /// <summary>
        /// Balances one SafeArrayAccessData call; the data pointer is invalid afterwards, and the
        /// array cannot be destroyed while still locked.
        /// </summary>
        [DllImport("oleaut32.dll", ExactSpelling = true, PreserveSig = true, SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern int SafeArrayUnaccessData(System.IntPtr psa);


        /// <summary>
        /// Size in bytes of one element, used to step through the data pointer.
        /// </summary>
        [DllImport("oleaut32.dll", ExactSpelling = true, PreserveSig = true, SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern uint SafeArrayGetElemsize(System.IntPtr psa);


        /// <summary>
        /// Frees the array and its contents; fails if the array is still locked by
        /// SafeArrayAccessData.
        /// </summary>
        [DllImport("oleaut32.dll", ExactSpelling = true, PreserveSig = true, SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern int SafeArrayDestroy(System.IntPtr psa);

        /// <summary>
        /// Clears a varient
        /// This function is used to clear a variant. By calling VariantClear your code
        /// releases resources allocated within the VARIANT and sets the VARIANT type to VT_EMPTY. 
        /// If pvarg is a command button that contains a reference to a bitmap, the bitmap's reference 
        /// count is decreased. If the bitmap's reference count drops to zero, the memory for the bitmap 
        /// is freed.
        /// </summary>
        /// <param name="variant">A pointer to the variant to be cleared.</param>
        [DllImport("oleaut32.dll", PreserveSig = false)]
        internal static extern void VariantClear(IntPtr variant);


        /// <summary>
        /// Deletes a credential from the user's credential set.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "CredDeleteW", SetLastError = true, CharSet = CharSet.Unicode)]
        internal static extern bool DeleteCredential(string targetName, uint credType, int flags);

        /// <summary>
        /// Enumerates the credentials from the user's credential set.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "CredEnumerateW", SetLastError = true, CharSet = CharSet.Unicode)]
        internal static extern bool EnumerateCredentials(string filter, int flags, out int count, out IntPtr pCredentials);

        /// <summary>
        /// Frees memory allocated for a credential buffer by the CredEnumerate, CredRead, or CredUIPromptForCredentials function.
        /// </summary>
        /// <param name="pBuffer">Memory allocation to free</param>
        [DllImport("advapi32.dll", SetLastError = true)]
        internal static extern void CredFree(IntPtr pBuffer);

        /// <summary>
        /// Displays a dialog box that accepts credentials information from a user.
        /// </summary>
        [DllImport("credui.dll", EntryPoint = "CredUIPromptForCredentialsW", SetLastError = true, CharSet = CharSet.Unicode)]
        internal static extern CredUIReturnCodes CredUIPromptForCredentials(ref CredUIInfo creditUR, string targetName, IntPtr reserved1, int iError, StringBuilder userName, int maxUserName, StringBuilder password, int maxPassword, [MarshalAs(UnmanagedType.Bool)] ref bool iSave, CredentialsDialogFlags flags);

        /// <summary>
        /// Extracts the domain and user account name from a fully qualified user name.
        /// </summary>
        [DllImport("credui.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        internal static extern CredUIReturnCodes CredUIParseUserNameW(string userName, StringBuilder user, int userMaxChars, StringBuilder domain, int domainMaxChars);

        /// <summary>
        /// Confirms the validity of credentials returned by the credentials prompt.
        /// </summary>
        [DllImport("credui.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        internal static extern CredUIReturnCodes CredUIConfirmCredentialsW(string targetName, bool confirm);
        
        /// <summary>
        /// Displays a configurable dialog box that accepts credentials information from a user.
        /// </summary>
        [DllImport("credui.dll", CharSet = CharSet.Unicode)]
        internal static extern CredUIReturnCodes CredUIPromptForWindowsCredentials(ref CredUIInfo creditUR, int authError, ref uint authPackage, IntPtr InAuthBuffer, uint InAuthBufferSize, out IntPtr refOutAuthBuffer, out uint refOutAuthBufferSize, ref bool fSave, PromptForWindowsCredentialsFlags flags);

        /// <summary>
        /// Converts an authentication buffer into a user name, domain name and password.
        /// </summary>
        [DllImport("credui.dll", CharSet = CharSet.Auto)]
        internal static extern bool CredUnPackAuthenticationBuffer(int dwFlags, IntPtr pAuthBuffer, uint cbAuthBuffer, StringBuilder pszUserName, ref int pcchMaxUserName, StringBuilder pszDomainName, ref int pcchMaxDomainame, StringBuilder pszPassword, ref int pcchMaxPassword);

        /// <summary>
        /// Creates or updates a credential in the user's credential set.
        /// </summary>
        [DllImport("Advapi32.dll", EntryPoint = "CredWriteW", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern bool CredWrite([In] ref NATIVECREDENTIAL userCredential, [In] uint flags);
    }
}
