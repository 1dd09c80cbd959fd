/*
 * Shared-memory clipboard that notifies other processes after each change. Every write or Clear
 * calls Set on an IpcPubSubEvent named after the clipboard, and that event runs the handlers of
 * all subscribed instances except the writer's own.
 */
namespace FENDALIO.IPC.SharedMemory
{
    public class PubSubSharedMemoryClipboard : SharedMemoryClipboard
    {
        private IpcPubSubEvent OnChangedEvent;

        #region Constructor

        public PubSubSharedMemoryClipboard(string name, long minimumSize, long maximumSize, int timeout, SharedClipboardFormat format = SharedClipboardFormat.Binary)
            : base(name, minimumSize, maximumSize, timeout, format)
        {
            // The suffix keeps the subscriber registry and its mutex apart from this clipboard's
            // own segments.
            OnChangedEvent = new IpcPubSubEvent(name + ".IpcPubSubEvent", timeout, format);
        }
        #endregion

        #region Public Methods

        public override void SetClipboardData<T>(T data)
        {
            base.SetClipboardData<T>(data);
            OnChangedEvent.Set();
        }

        public override void Clear()
        {
            base.Clear();
            OnChangedEvent.Set();
        }

        public void Subscribe(IpcPubSubEventHandler function)
        {
            OnChangedEvent.Subscribe(function);
        }

        public void Unsubscribe(IpcPubSubEventHandler function)
        {
            OnChangedEvent.Unsubscribe(function);
        }

        public override void Dispose()
        {
            // The event is disposed first, which removes this process's subscription before the
            // shared memory is released.
            OnChangedEvent.Dispose();
            base.Dispose();
        }
        #endregion
    }
}
