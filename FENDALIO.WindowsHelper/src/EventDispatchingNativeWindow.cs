namespace FENDALIO.WindowsHelper
{
    using System.Windows.Forms;

    /// <summary>
    /// Handles standard window messages and dispatches them into an event handler. 
    /// </summary>
    /// <preliminary />
    public class EventDispatchingNativeWindow : NativeWindow
    {
        #region Singleton

        /// <summary>
        /// Conductor to the music of singleton-hood.
        /// </summary>
        private static object myLock = new object();

        /// <summary>
        /// Backing field for the singleton instance.
        /// </summary>
        private static EventDispatchingNativeWindow _instance;

        /// <summary>
        /// Accessor for the singleton instance of this class.
        /// </summary>
        public static EventDispatchingNativeWindow Instance
        {
            // The window handle is created in the constructor, so the first caller's thread owns
            // the window and must pump messages for it.
            get
            {
                lock(myLock)
                {
                    if (_instance == null)
                    {
                        _instance = new EventDispatchingNativeWindow();
                    }
                    return _instance;
                }
            }
        }

        #endregion Singleton

        #region Public Events

        /// <summary>
        /// An event that allows clients to perform notification style event tasks when a window message has been
        ///   encountered
        /// </summary>
        public event WndProcEventHandler EventHandler;

        #endregion Public Events

        #region Constructors

        /// <summary>
        /// Instantiates the events dispatcher native window
        /// </summary>
        private EventDispatchingNativeWindow()
        {
            CreateParams param = new CreateParams();
            // An all-default CreateParams is passed, and CreateHandle receives this window's
            // messages through WndProc.
            this.CreateHandle(param);
        }

        #endregion Constructors

        #region NativeWindow Overrides

        /// <summary>
        /// Handles all messages in the message queue for the infra-structure windows of FENDALIO.
        /// </summary>
        /// <param name="m">The Windows <see cref="Message"/> to process.</param>
        protected override void WndProc(ref Message m)
        {
            // Every subscriber receives the same handled flag, so a later subscriber can see that
            // an earlier one already consumed the message.
            bool handled = false;

            // if there are available subscribers
            if (this.EventHandler != null)
            {
                // The event field is read twice, and unsubscribing between the check and the call
                // can leave it null.
                EventHandler(ref m, ref handled);
            }

            // store the result
            if (!handled)
            {
                // Only unhandled messages reach the default window procedure.
                base.WndProc(ref m);
            }
        }

        #endregion NativeWindow Overrides
    }
}
