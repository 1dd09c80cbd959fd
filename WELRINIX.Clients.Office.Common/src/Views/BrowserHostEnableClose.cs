/*
 * Decides whether the browser host's close button should be enabled from a busy counter, a lock
 * that starts set, and a force flag. Each change runs under a lock on this object and notifies the
 * host only when the computed answer flips.
 */
using System;
using System.Linq;

namespace WELRINIX.Clients.Office.Common.Views
{
    public class BrowserHostEnableClose
    {
        private readonly BrowserHost browserHost;
        private int busyCount;
        private bool locked;
        private bool forceEnableClose;

        public BrowserHostEnableClose(BrowserHost browserHost)
        {
            this.browserHost = browserHost;

            busyCount = 0;
            forceEnableClose = false;

            locked = true;
        }

        public void ChangeBusyCount(int delta)
        {
            ChangeState(() => { busyCount += delta; });
        }

        public void Unlock()
        {
            ChangeState(() => { locked = false; });
        }

        public void ForceEnableClose()
        {
            ChangeState(() => { forceEnableClose = true; });
        }

        /// <summary>
        /// Force wins over everything, then the lock blocks closing, and otherwise closing is
        /// allowed once busyCount is zero or below; for example, +1 then -1 leaves 0 and enables
        /// it.
        /// </summary>
        public bool GetEnableClose()
        {
            if (forceEnableClose)
                return true;
            else if (locked)
                return false;
            else
                return busyCount <= 0;
        }

        private void ChangeState(Action changeAction)
        {
            lock (this)
            {
                bool from = GetEnableClose();

                changeAction();

                bool to = GetEnableClose();
                // Reporting only on a flip keeps repeated busy changes from re-sending the same
                // state.
                if (from != to)
                    browserHost.EnableCloseButton(to);
            }
        }
    }
}
