using System;

namespace WELRINIX.Clients.Office.Common.Dispose
{
    /// <summary>
    /// The two halves of the dispose pattern that DisposableImpl.Dispose calls.
    /// </summary>
    public interface IDisposableImpl : IDisposable
    {
        void DisposeManaged();

        void DisposeUnmanaged();
    }
}
