namespace WELRINIX.Clients.Office.Excel.LegacyStorage
{
    /// <summary>
    /// IRegistryProvider implementation that delegates to the Win32 Registry.
    /// </summary>
    public class Win32RegistryProvider : IRegistryProvider
    {
        /// <summary>
        /// One instance is shared by every caller for the lifetime of the process.
        /// </summary>
        private static readonly Win32RegistryKey InnerCurrentUser = new Win32RegistryKey(Microsoft.Win32.Registry.CurrentUser);

        public IRegistryKeyProvider CurrentUser
        {
            get { return InnerCurrentUser; }
        }
    }
}
