/*
 * Wraps any failure from RemoteHostProvider.Create with a fixed message and keeps the cause as the
 * inner exception.
 */
using WELRINIX.Clients.Office.Common.Exceptions;
using System;

namespace WELRINIX.Clients.Office.Common.Remote
{
    public class RemoteHostActivationException : OfficeException
    {
        public RemoteHostActivationException(Exception innerException = null)
            : base("Remote host failed to launch", innerException)
        { }
    }
}
