using System;

namespace FENDALIO.IPC.SharedMemory
{
    public delegate void IpcPubSubEventHandler();

    /// <summary>
    /// These specify what format the primary clipboard item
    /// is currently in.
    /// </summary>
    public enum SharedClipboardFormat
    {
        /// <summary>
        /// Text, Bool and Custom all equal String, so they cannot be told apart once stored.
        /// </summary>
        NotSet,
        Xml,
        Binary,
        Json,
        String,

        // Other spellings callers use for the text format (both ends of a channel must agree)
        Text = String,
        Bool = String,
        Custom = String
    }
}
