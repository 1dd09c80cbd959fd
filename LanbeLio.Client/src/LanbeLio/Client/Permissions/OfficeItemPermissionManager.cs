namespace LanbeLio.Client.Permissions
{
    /// <summary>
    /// What the permission download found: whether the server refused the user's token, and
    /// whether the user's capabilities differ from those cached before (so cached reference data
    /// has to be downloaded again).
    /// </summary>
    public class OfficeItemPermissionManager
    {
        private static readonly OfficeItemPermissionManager s_default = new OfficeItemPermissionManager();

        public static OfficeItemPermissionManager Default
        {
            get { return s_default; }
        }

        public bool AuthorizationFailureDetected { get; set; }

        public bool CapabilitiesChanged { get; set; }
    }
}
