namespace WELRINIX.Clients.Office.Common.Views
{
    /// <summary>
    /// Win32 hook ids, messages and CBT codes that FocusMessageHook installs and reads.
    /// </summary>
    internal static class NativeConstants
    {
        public const int WH_GETMESSAGE = 3;
        public const int WH_CALLWNDPROC = 4;
        public const int WH_CBT = 5;

        public const int HCBT_DESTROYWND = 4;

        public const int WM_SETFOCUS = 0x0007;
        public const int WM_LBUTTONDOWN = 0x0201;
    }
}
