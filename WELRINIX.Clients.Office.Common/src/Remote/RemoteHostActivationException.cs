/*
 * Signals that starting or connecting to the remote host process failed, keeping a fixed message
 * and the underlying cause.
 */
using System;
using WELRINIX.Clients.Office.Common;

namespace WELRINIX.Clients.Office.Common.Remote
{
    public class RemoteHostActivationException : OfficeException
    {
        public RemoteHostActivationException(Exception innerException = null)
            : base("Remote host failed to launch", innerException)
        {
        }
    }
}
