/*
 * Routes Excel range-selection changes, and general trace messages, to subscribers. Initialize
 * records whether Excel is at or above Excel15 and hooks the application's selection event to the
 * private publisher. That publisher sends each change both to a global publisher and to a pub-sub
 * broadcast scoped by the application handle. The subscribe, unsubscribe and notify helpers choose
 * the global path below Excel15 and the handle-scoped path otherwise, so Initialize must run
 * before any of them.
 */
namespace MITEZA.Trace
{
    using System;
    using System.Diagnostics;
    using ExcelWrappers;
    using FENDALIO.ExcelWrappers;
    using FENDALIO.Interfaces;
    using FENDALIO.Logging;
    using FENDALIO.SystemConfiguration;
    using PubSub;
    using Trace = System.Diagnostics.Trace;

    /// <summary>
    /// Carries the selected range and whether the change came from the UI; ToEventMessage wraps
    /// this instance itself, so subscribers receive it as the message payload.
    /// </summary>
    public class TraceEventParams
    {
        public bool IsTriggerredByUi { get; private set; }
        public Range Range { get; private set; }

        public TraceEventParams(Range range, bool isUi)
        {
            IsTriggerredByUi = isUi;
            Range = range;
        }

        public Message ToEventMessage()
        {
            return new Message(this);
        }
    }
    public static class TraceEventManager
    {

        #region Handles
        public static IntPtr TracePrecedentsHandle = IntPtr.Zero;
        public static IntPtr TraceDependentsHandle = IntPtr.Zero;
        #endregion
        /// <summary>
        /// Stays false until Initialize runs, so any call made earlier takes the global path even
        /// on newer Excel.
        /// </summary>
        public static bool _is2013OrHigher { get; private set; }
        public static Publisher GlobalRangeSelectionChangePublisher = new Publisher();
        public const string RANGE_SELECTION_CHANGE_EVENT_NAME = "RangeSelectionChanged";
        public static bool ShouldFixPrecedentsFocus = false;
        public static bool ShouldFixDependentsFocus = false;



        /// <summary>
        /// Handler attached in Initialize: selections reported by Excel are always published as not
        /// UI-triggered.
        /// </summary>
        private static void PublishRangeSelectionChange(Range range)
        {
            Trace.WriteLine("================TraceEventManager:  PublishRangeSelectionChange Called");
            PublishRangeSelectionChange(range, false);
        }
        /// <summary>
        /// The global publisher is notified outside the try and always fires; the scoped broadcast
        /// follows, keyed by the application handle as a string. Both run on every version, so
        /// which subscribers get the event depends only on how they subscribed.
        /// </summary>
        public static void PublishRangeSelectionChange(Range range, bool isUiTriggered)
        {
            GlobalRangeSelectionChangePublisher.Notify(null,
                new TraceEventParams(range, isUiTriggered).ToEventMessage());

            try
            {

                // Reading range.Application can throw when the range no longer exists; the catch
                // below logs that at information level and swallows it.
                using (Application app = range.Application)
                {
                    PubSubManager.NotifyScopedBroadcast(app.Handle.ToString(),
                        RANGE_SELECTION_CHANGE_EVENT_NAME, null,
                        new TraceEventParams(range, isUiTriggered).ToEventMessage());
                }
            }
            catch (Exception e)
            {
                string methodName = "PublishRangeSelectionChange";
                string otherInfo = "Exception in " + methodName + " : " + e.Message;
                TraceLogger
                    .Instance
                    .Get(TraceCategory.RunTime)
                    .TraceInformation("Catch expected - range no longer exists. " + otherInfo);
            }
        }

        public static void Initialize(Application app)
        {
            // Must be called once before anything subscribes, so that subscriptions and
            // notifications pick the same path.
            _is2013OrHigher = (app.MsoVersion >= MsoVersion.Excel15);
            app.RangeSelectionChangeEvent += PublishRangeSelectionChange;
        }


        #region Pub-Sub methods
        /// <summary>
        /// Below Excel15 the handle is ignored and every global subscriber to the topic is
        /// notified.
        /// </summary>
        public static void NotifyScopedBroadcast(string workbookWinHandle, string topic, object sender, Message msg)
        {
            // Use global pub-sub
            if (!_is2013OrHigher)
            {
                PubSubManager.NotifyBroadcast(topic, sender, msg);
                return;
            }

            // Use application scoped pub-sub for concurrent support
            PubSubManager.NotifyScopedBroadcast(workbookWinHandle, topic, sender, msg);
        }

        public static void SubscribeToScopedBroadcast(string workbookWinHandle,
            string eventName,
            EventHandler<Message> action)
        {
            // Use global pub-sub
            if (!_is2013OrHigher)
            {
                PubSubManager.SubscribeToBroadcast(eventName, action);
                return;
            }
            PubSubManager.SubscribeToScopedBroadcast(workbookWinHandle, eventName, action);
        }

        public static void UnsubscribeFromScopedBroadcast(string workbookWinHandle,
            string eventName,
            EventHandler<Message> action)
        {
            // Use global pub-sub
            if (!_is2013OrHigher)
            {
                PubSubManager.UnsubscribeFromBroadcast(eventName, action);
                return;
            }
            PubSubManager.UnsubscribeFromScopedBroadcast(workbookWinHandle, eventName, action);
        }

        /// <summary>
        /// Below Excel15 the handler attaches to the global publisher that
        /// PublishRangeSelectionChange notifies first. Otherwise it joins the scoped broadcast,
        /// which is keyed by the application handle, so the handle string passed here has to match
        /// that key to receive events.
        /// </summary>
        public static void SubscribeToRangeSelectionChange(string workbookWinHandle, EventHandler<Message> action)
        {
            // Use global pub-sub publisher
            if (!_is2013OrHigher)
            {
                GlobalRangeSelectionChangePublisher.Event += action;
                return;
            }

            // Use application scoped pub-sub for concurrent support
            PubSubManager.SubscribeToScopedBroadcast(workbookWinHandle, RANGE_SELECTION_CHANGE_EVENT_NAME, action);
        }

        /// <summary>
        /// Pass the same handle and delegate used to subscribe, or the handler stays attached.
        /// </summary>
        public static void UnsubscribeFromRangeSelectionChange(string workbookWinHandle, EventHandler<Message> action)
        {
            // Use global pub-sub publisher
            if (!_is2013OrHigher)
            {
                GlobalRangeSelectionChangePublisher.Event -= action;
                return;
            }

            // Use application scoped pub-sub for concurrent support
            PubSubManager.UnsubscribeFromScopedBroadcast(workbookWinHandle, RANGE_SELECTION_CHANGE_EVENT_NAME, action);
        }
        #endregion
    }
}
