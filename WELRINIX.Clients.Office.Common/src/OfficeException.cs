/*
 * Base exception for this library, carrying a message and an optional inner cause.
 */
using System;

namespace WELRINIX.Clients.Office.Common
{
    public class OfficeException : ApplicationException
    {
        public OfficeException(string message, Exception innerException = null)
            : base(message, innerException)
        {
        }
    }
}
