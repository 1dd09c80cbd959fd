namespace WELRINIX.Clients.Office.Common.Exceptions
{
    // Used when a transaction (e.g. export) was cancelled by pressing Cancel button 
    internal class UserCancelException : OfficeException
    {
        #region Constructors

        public UserCancelException()
            : base("User cancelled operation.")
        {
            // Every cancel carries RetryOperation set to false in its Data dictionary.
            this.Data["RetryOperation"] = false;
        }

        #endregion // Constructors
    }
}
