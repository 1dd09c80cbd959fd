/*
 * Holds the file providers injected by the Unity container and a cancellation token whose source
 * is cancelled when the object's managed resources are disposed.
 */
using System.Threading;
using Microsoft.Practices.Unity;
using WELRINIX.Clients.Office.Common.Models.Controls;
using WELRINIX.Clients.Office.Common.Models.Files;
using WELRINIX.Clients.Office.Common.Remote;

namespace WELRINIX.Clients.Office.Common.Models
{
    public class HostModel : RemoteObject
    {
        private readonly CancellationTokenSource cancellationTokenSource;

        public CancellationToken CancellationToken { get { return cancellationTokenSource.Token; } }
        /// <summary>
        /// Filled by Unity property injection after construction; an instance created with new
        /// leaves both provider properties null.
        /// </summary>
        [Dependency]
        public FileProvider FileProvider { get; set; }
        [Dependency]
        public WELRINIX.Clients.Office.Common.Models.Files.FileDownloadProvider FileDownloadProvider { get; set; }

        public HostModel() : base(true)
        {
            cancellationTokenSource = new CancellationTokenSource();
        }

        public override void DisposeManaged()
        {
            // Cancelling before the base disposal signals any work watching CancellationToken
            // before the rest of the teardown runs.
            cancellationTokenSource.Cancel();
            base.DisposeManaged();
        }
    }
}
