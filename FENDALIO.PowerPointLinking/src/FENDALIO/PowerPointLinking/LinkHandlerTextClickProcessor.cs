using System;

namespace FENDALIO.PowerPointLinking
{
    /// <summary>
    /// This class encapsulates an update to a link handler A locked link handler is one ultimately
    /// clicked on by the user We need to know when a link handler becomes locked, stays locked and
    /// becomes unlocked
    /// </summary>
    public class LinkHandlerTextClickProcessor
    {
        /// <summary>
        /// Single shared processor, created on first access through Lazy so construction is
        /// thread-safe and happens once.
        /// </summary>
        public static LinkHandlerTextClickProcessor Instance
        {
            get
            {
                return Lazy.Value;
            }
        }

        #region Variables

        /// <summary>
        /// Nothing in this class ever sets Stopping, so only Waiting and Tracking are reached by
        /// the code shown here.
        /// </summary>
        private enum State
        {
            Waiting,
            Tracking,
            Stopping
        }

        private State _currentState;

        /// <summary>
        /// This is a link handler to which LinkHandler.Track is to be applied This link handler is
        /// the one most recently identified as one upon which the mouse has been placed
        /// </summary>
        private LinkHandler _linkHandlerToTrack;

        #endregion Variables

        #region Ctor

        private LinkHandlerTextClickProcessor()
        {
        }

        private static readonly Lazy<LinkHandlerTextClickProcessor> Lazy = new Lazy<LinkHandlerTextClickProcessor>(() => new LinkHandlerTextClickProcessor());

        #endregion Ctor

        #region Methods

        public void ProcessMouseMove(LinkHandler linkHandler)
        {
            // Waiting is the default enum value, so the first mouse move after creation always
            // starts tracking.
            switch (_currentState)
            {
                case State.Waiting:
                    StartTracking(linkHandler);
                    break;
                case State.Tracking:
                    ContinueTracking(linkHandler);
                    break;
                case State.Stopping:
                    StopTracking(linkHandler);
                    break;
                default:
                    throw new ApplicationException("Unknown State");
            }
        }

        /// <summary>
        /// This is called upon first detection of a mouse move over a shape calls a method on the
        /// link handler that the mouse is entering
        /// </summary>
        private void StartTracking(LinkHandler linkHandler)
        {
            _currentState = State.Tracking;
            linkHandler.StartTracking();

            // Stored after StartTracking so later moves can compare against it; until the first
            // move it is null and the Tracking branch is never reached.
            _linkHandlerToTrack = linkHandler;
        }

        /// <summary>
        /// Wait until the linkHandler changes and then stop updating the previous one calls a
        /// method on the previous link handler that the mouse is leaving
        /// </summary>
        private void ContinueTracking(LinkHandler linkHandler)
        {
            // Reference comparison: repeated moves over the same handler do nothing, so
            // StartTracking runs once per entry, not once per move.
            if (_linkHandlerToTrack != linkHandler)
            {
                // The old handler is stopped before the new one starts, so at most one handler is
                // tracking at a time.
                _linkHandlerToTrack.StopTracking();
                linkHandler.StartTracking();
                _linkHandlerToTrack = linkHandler;
            }
        }

        /// <summary>
        /// Stop updating the previous link handler calls a method on the previous link handler
        /// that the mouse is leaving
        /// </summary>
        private void StopTracking(LinkHandler linkHandler)
        {
            _linkHandlerToTrack.StopTracking();
            linkHandler.StartTracking();
            _linkHandlerToTrack = linkHandler;
        }

        #endregion Methods
    }
}
