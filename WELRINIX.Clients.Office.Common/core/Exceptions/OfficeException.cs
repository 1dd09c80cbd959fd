using System;

namespace WELRINIX.Clients.Office.Common.Exceptions
{
    /// <summary>
    /// base class for user and unhandled exceptions in the add-in
    /// </summary>
    public class OfficeException : ApplicationException
    {
        /// <summary>
        /// innerException defaults to null, so a message alone is enough.
        /// </summary>
        public OfficeException(string message, Exception innerException = null)
            : base(message, innerException)
        { }
    }
}
