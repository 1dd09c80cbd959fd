/*
 * OfficeException subtype with the same message and inner-exception constructor and nothing added.
 */
using System;

namespace WELRINIX.Clients.Office.Common.Exceptions
{
    public class StorageFolderException : OfficeException
    {
        public StorageFolderException(string message, Exception innerException = null)
            : base(message, innerException)
        { }
    }
}
