namespace LanbeLio.Client.Native
{
    /// <summary>
    /// Win32 constants the forms pass to User32.
    /// </summary>
    public static class Win32API
    {
        public static class ShowWindow
        {
            public const int SW_SHOWRESTORE = 9;
        }
    }
}
