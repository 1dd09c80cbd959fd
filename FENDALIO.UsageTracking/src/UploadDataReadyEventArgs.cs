using System;

namespace FENDALIO.UsageTracking
{
    /// <summary>
    /// Raised by <see cref="UsageTracking.UploadDataReady"/> when BeginPrepareUpload has finished.
    /// </summary>
    public class UploadDataReadyEventArgs : EventArgs
    {
        internal UploadDataReadyEventArgs(DataUploadInfo uploadInfo)
        {
            UploadInfo = uploadInfo;
        }

        public DataUploadInfo UploadInfo { get; private set; }
    }
}
