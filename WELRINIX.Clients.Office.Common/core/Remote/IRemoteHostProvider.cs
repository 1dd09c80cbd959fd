using System;
using System.Threading;

namespace WELRINIX.Clients.Office.Common.Remote
{
    /// <summary>
    /// Starts host processes and is pinged back by them while the Office process lives.
    /// </summary>
    public interface IRemoteHostProvider : IDisposable
    {
        IRemoteHost Create(CancellationToken cancellationToken);

        void Ping();

        bool ShuttingDown { get; }

        void UnregisterHost(string id);
    }
}
