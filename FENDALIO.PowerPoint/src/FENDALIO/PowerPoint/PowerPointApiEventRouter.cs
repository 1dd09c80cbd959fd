/*
 * Turns changes on the shared link clipboard into global API events: each time data availability
 * flips, it publishes linksAvailable or linksCleared on the powerPoint/links channel. Initialize
 * publishes the current state once, subscribes to the clipboard and hooks the shape-format cycle
 * action to window selection changes. Disposing, explicitly or from the finalizer, drops the
 * clipboard subscription.
 */
using FENDALIO.Events;
using FENDALIO.Interfaces;
using FENDALIO.IPC.SharedMemory;
using FENDALIO.Linking;
using FENDALIO.PowerPointWrappers;
using System;
using MITEZA.PowerPointLayoutApi;

namespace FENDALIO.PowerPoint
{
    public class PowerPointApiEventRouter : IDisposable
    {
        private const string PowerPointLinksClipboardName = "powerPoint/links";

        private const string LinksAvailableEventId = "linksAvailable";
        private const string LinksClearedEventId = "linksCleared";

        private bool _initialized = false;
        /// <summary>
        /// Last availability state that was published; events go out only when the clipboard's
        /// value differs from it.
        /// </summary>
        private bool _linkAvailable = false;
        private ApplicationWrapper _application;

        #region Constructor

        public PowerPointApiEventRouter(ApplicationWrapper _app)
        {
            _application = _app;
        }

        #endregion Constructor

        #region Destructor
        ~PowerPointApiEventRouter()
        {
            Dispose(false);
        }

        #endregion Destructor

        #region Public Methods

        public void Initialize()
        {
            // Repeated calls do nothing until Dispose clears the flag.
            if (_initialized) return;

            _linkAvailable = LinkClipboard.Instance.DataAvailable;
            // Publishes the starting state unconditionally, so listeners know it before any change
            // happens.
            OnLinkChanged();
            LinkClipboard.Instance.Subscribe(LinkClipboardChanged);
            _application.WindowSelectionChangeEvent += ShapeFormatCycleAutomationAction.OnSelectionChange;
            _initialized = true;
        }

        #endregion Public Methods

        #region Private Methods

        private void LinkClipboardChanged()
        {
            // Notifications that don't change availability publish nothing; e.g. false to false is
            // dropped, while false to true publishes linksAvailable.
            if (_linkAvailable != LinkClipboard.Instance.DataAvailable)
            {
                _linkAvailable = LinkClipboard.Instance.DataAvailable;
                OnLinkChanged();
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
        #endregion Private Methods

        #region IDispose
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Unsubscribes only when Initialize subscribed, so disposing an uninitialized router,
            // or disposing twice, does nothing.
            if (_initialized)
            {
                LinkClipboard.Instance.Unsubscribe(LinkClipboardChanged);
                _initialized = false;
            }
        }
        #endregion IDispose

        #region Publish
        private static void PublishLinksAvailable()
        {
            ApiEventPublisher.Instance.PublishApiEvent(
                clipboardName: PowerPointLinksClipboardName,
                eventId: LinksAvailableEventId,
                isGlobal: true);
        }

        private static void PublishLinksCleared()
        {
            ApiEventPublisher.Instance.PublishApiEvent(
                clipboardName: PowerPointLinksClipboardName, 
                eventId: LinksClearedEventId, 
                isGlobal: true);
        }
        #endregion Publish
    }
}
