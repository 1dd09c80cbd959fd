/*
 * Stores one value at a time in growable shared memory under a given name. The serialization is
 * chosen by the format fixed at construction: binary, XML, JSON or String. Reads and writes go
 * straight to DynamicSharedMemoryManager, which handles locking, growth and resync across
 * processes.
 */
using System;
using FENDALIO.Exceptions;
using FENDALIO.Utilities;

namespace FENDALIO.IPC.SharedMemory
{
    public class SharedMemoryClipboard : IDisposable
    {
        #region Private Fields

        private SharedClipboardFormat _format;
        private DynamicSharedMemoryManager _smm;

        #endregion

        #region Public API

        public SharedMemoryClipboard(string name, long minimumSize, long maximumSize, int timeout, SharedClipboardFormat format = SharedClipboardFormat.Binary)
        {
            // NotSet is refused here. Any other unlisted format value fails later with
            // InvalidOperationException on each get or set.
            if (format == SharedClipboardFormat.NotSet)
            {
                throw new ArgumentOutOfRangeException("format", "NotSet is an invalid format");
            }

            _smm = new DynamicSharedMemoryManager(name, minimumSize, maximumSize, timeout);
            _format = format;
        }

        public virtual void SetClipboardData<T>(T data)
        {
            switch (_format)
            {
                case SharedClipboardFormat.Binary:
                    _smm.WriteBinaryObject<T>(data);
                    break;

                case SharedClipboardFormat.Xml:
                    _smm.WriteXmlObject<T>(data);
                    break;

                case SharedClipboardFormat.Json:
                    _smm.WriteJsonObject<T>(data);
                    break;

                case SharedClipboardFormat.String:
                    // In String format, text is stored as it is and any other value is stored as
                    // JSON text, so the String branch of GetClipboardData has to handle both.
                    if (data is string)
                    {
                        _smm.WriteString(Convert.ToString(data));
                    }
                    else
                    {
                        _smm.WriteJsonObject<T>(data);
                    }
                    break;

                default:
                    throw new InvalidOperationException();
            }
        }

        public virtual T GetClipboardData<T>()
        {
            T retVal;

            switch (_format)
            {
                case SharedClipboardFormat.Binary:
                    return _smm.ReadBinaryObject<T>();
                case SharedClipboardFormat.Xml:
                    return _smm.ReadXmlObject<T>();
                case SharedClipboardFormat.Json:
                    return _smm.ReadJsonObject<T>();
                case SharedClipboardFormat.String:
                    {
                        // Parsing as JSON comes first. If that throws, the raw text goes through
                        // Convert.ChangeType, so when T is string, text that fails to parse comes
                        // back unchanged.
                        var data = _smm.ReadString();
                        try
                        {
                            // Attempt to deserialize string as JSON.
                            retVal = JsonUtilities.ParseJson<T>(data);
                        }
                        catch (Exception)
                        {
                            // Failed to deserialize, so attempt to cast string into T.
                            retVal = (T)Convert.ChangeType(data, typeof(T));
                        }
                    }
                    break;

                default:
                    throw new InvalidOperationException();
            }

            return retVal;
        }

        /// <summary>
        /// Asks the manager, which first resyncs with the current data segment.
        /// </summary>
        public bool DataAvailable
        {
            get { return _smm.DataAvailable; }
        }

        public virtual void Clear()
        {
            _smm.Clear();
        }

        /// <summary>
        /// Disposes the manager, which disposes its segment managers and closes its mutex.
        /// </summary>
        public virtual void Dispose()
        {
            _smm.Dispose();
        }

        #endregion
    }
}
