using System;

namespace LanbeLio.Client.Net
{
    /// <summary>
    /// A failed connection: handlers set Retry above zero to have the request tried again.
    /// </summary>
    public class ProxyConnectionFailedArgs : EventArgs
    {
        public ProxyConnectionFailedArgs(bool isAuthenticationIssue, string scheme)
        {
            IsAuthenticationIssue = isAuthenticationIssue;
            Scheme = scheme;
        }

        public bool IsAuthenticationIssue { get; private set; }

        public string Scheme { get; private set; }

        public int Retry { get; set; }

        public bool UserCanceled { get; set; }
    }
}
