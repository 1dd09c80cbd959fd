using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Common.Dialogs
{
    /// <summary>
    /// CREDUI_INFO: the parent window, texts and banner of a credentials prompt.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct CredUIInfo
    {
        /// <summary>
        /// CREDUI_INFO requires cbSize to hold the marshalled size of this struct; set it with
        /// Marshal.SizeOf.
        /// </summary>
        public int cbSize;
        public IntPtr hwndParent;
        public string pszMessageText;
        public string pszCaptionText;
        public IntPtr hbmBanner;
    }

    /// <summary>
    /// CREDUI_FLAGS for CredUIPromptForCredentials.
    /// </summary>
    [Flags]
    public enum CredentialsDialogFlags
    {
        /// <summary>
        /// These values are the native CREDUI_FLAGS bits and are combined with |, so none may be
        /// renumbered.
        /// </summary>
        None = 0x0,
        IncorrectPassword = 0x1,
        DoNotPersist = 0x2,
        RequestAdministrator = 0x4,
        ExcludeCertificates = 0x8,
        RequireCertificate = 0x10,
        ShowSaveCheckBox = 0x40,
        AlwaysShowUI = 0x80,
        RequireSmartCard = 0x100,
        PasswordOnlyOk = 0x200,
        ValidateUsername = 0x400,
        CompleteUserName = 0x800,
        Persist = 0x1000,
        ServerCredential = 0x4000,
        ExpectConfirmation = 0x20000,
        GenericCredentials = 0x40000,
        UsernameTargetCredentials = 0x80000,
        KeepUsername = 0x100000,
    }

    /// <summary>
    /// CREDENTIAL as CredWrite takes it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct NATIVECREDENTIAL
    {
        /// <summary>
        /// Field order and types must match the native CREDENTIAL layout, or CredWrite reads the
        /// wrong fields.
        /// </summary>
        public uint Flags;
        public uint Type;
        public string TargetName;
        public string Comment;
        public System.Runtime.InteropServices.ComTypes.FILETIME LastWritten;
        /// <summary>
        /// The size is in bytes, not characters: a 5-character Unicode blob gives 10.
        /// </summary>
        public uint CredentialBlobSize;
        public IntPtr CredentialBlob;
        public uint Persist;
        public uint AttributeCount;
        public IntPtr Attributes;
        public string TargetAlias;
        public string UserName;
    }
}
