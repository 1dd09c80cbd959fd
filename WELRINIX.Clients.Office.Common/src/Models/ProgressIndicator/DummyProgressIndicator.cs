/*
 * No-op progress indicator: every method does nothing and IsOpen always reports true.
 */
using System;


namespace WELRINIX.Clients.Office.Common.Models.ProgressIndicator
{
    public class DummyProgressIndicator : IProgressIndicator
    {
        public void Start()
        {
        }

        public void Stop(IntPtr intPtr)
        {
        }

        public bool IsOpen()
        {
            return true;
        }

        public void DisposeProgressIndicator()
        {
        }
    }
}
