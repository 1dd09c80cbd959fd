/*
 * Mirrors whether the link clipboard holds data as API events: Initialize publishes the current
 * state once, then subscribes and republishes only when availability flips. Dispose or the
 * finalizer removes the subscription.
 */
using FENDALIO.Events;
using FENDALIO.IPC.SharedMemory;
using FENDALIO.Linking;
using System;

namespace FENDALIO.Word
{
    public class WordApiEventRouter : IDisposable
    {
        #region Fields

        private const string WordLinksClipboardName = "Word/links";
        private const string LinksAvailableEventId = "linksAvailable";
        private const string LinksClearedEventId = "linksCleared";

        /// <summary>
        /// Guards against a second subscription and makes Dispose skip the unsubscribe when nothing
        /// was subscribed.
        /// </summary>
        private bool _initialized;
        private bool _linkAvailable;

        #endregion

        #region Constructors

        public WordApiEventRouter()
        {
        }

        ~WordApiEventRouter()
        {
            this.Dispose(false);
        }

        #endregion

        #region Public methods

        public void Initialize()
        {
            if (_initialized)
            {
                return;
            }

            // The flag is seeded before publishing, so the first event reflects the state at
            // initialization.
            _linkAvailable = LinkClipboard.Instance.DataAvailable;
            this.OnLinkChanged();

            LinkClipboard.Instance.Subscribe(this.LinkClipboardChanged);
            _initialized = true;
        }

        private void LinkClipboardChanged()
        {
            // Notifications that leave availability unchanged publish nothing; for example, two
            // data-available notices in a row yield only one linksAvailable event.
            if (_linkAvailable != LinkClipboard.Instance.DataAvailable)
            {
                _linkAvailable = LinkClipboard.Instance.DataAvailable;
                this.OnLinkChanged();
            }
        }

        private void OnLinkChanged()
        {
            if (_linkAvailable)
            {
                PublishLinksAvailable();
            }
            else
            {
                PublishLinksCleared();
            }
        }

        #endregion Public methods

        #region IDisposable implementation
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Both Dispose() and the finalizer come here and do the same unsubscribe; the disposing
        /// flag is not consulted.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_initialized)
            {
                LinkClipboard.Instance.Unsubscribe(this.LinkClipboardChanged);
                _initialized = false;
            }
        }
        #endregion

        #region Private methods

        private static void PublishLinksAvailable()
        {
            // Both events go out on the same "Word/links" channel and differ only in the event id.
            ApiEventPublisher.Instance.PublishApiEvent(WordLinksClipboardName,
                                                LinksAvailableEventId, true);
        }

        private static void PublishLinksCleared()
        {
            ApiEventPublisher.Instance.PublishApiEvent(WordLinksClipboardName,
                                  LinksClearedEventId, true);
        }
        #endregion Private methods

    }
}
