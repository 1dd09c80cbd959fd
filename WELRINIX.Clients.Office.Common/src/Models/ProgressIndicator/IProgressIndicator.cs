/*
 * Starts, stops and checks a progress indicator. Stop takes a native pointer-sized IntPtr value.
 */
namespace WELRINIX.Clients.Office.Common.Models.ProgressIndicator
{
    using System;

    public interface IProgressIndicator
    {
        void Start();
        void Stop(IntPtr intPtr);
        
        bool IsOpen();

        void DisposeProgressIndicator();
    }
}
