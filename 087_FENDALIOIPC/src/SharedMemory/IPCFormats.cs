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
        NotSet,
        Xml,
        Binary,
        Json,
        String
    }
}
