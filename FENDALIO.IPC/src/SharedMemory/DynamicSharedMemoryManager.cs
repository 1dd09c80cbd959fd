/*
 * Keeps a resizable shared-memory area that several processes reach by one name. A fixed 512-byte
 * segment under that name holds metadata, a GUID segment name and a size, and the data itself
 * lives in a second segment opened from that metadata. Each read, write, Clear and DataAvailable
 * call takes the named mutex and runs SynchronizeDynamicSharedMemory to reopen the data segment if
 * another process has replaced it, then delegates to SharedMemoryManager. A write that raises
 * SharedMemoryManagerObjectTooLarge moves the data to a new, larger GUID-named segment and retries
 * once. An abandoned mutex causes both segments to be cleared before the work continues.
 */
using System;
using System.Threading;
using FENDALIO.Exceptions;

namespace FENDALIO.IPC.SharedMemory
{
    /// <summary>
    /// Metadata record kept in the fixed-size segment: the name of the current data segment and its
    /// size in bytes. It is read and written with the binary object methods and is marked
    /// [Serializable].
    /// </summary>
    [Serializable]
    class DynamicSharedMemoryMetaData
    {
        public string Name;
        public long Size;

        public DynamicSharedMemoryMetaData(string name, long size)
        {
            Name = name;
            Size = size;
        }
    }

    public class DynamicSharedMemoryManager : IDisposable
    {
        /// <summary>
        /// Capacity of the metadata segment, which is never resized. The serialized name and size
        /// must fit in these 512 bytes.
        /// </summary>
        const long MaxSharedMemoryMetaDataObjectSize = 512;
        /// <summary>
        /// Milliseconds for every mutex wait, also handed to each SharedMemoryManager;
        /// Timeout.Infinite (-1) waits without limit.
        /// </summary>
        private int _timeout;
        private long _minimumSize;
        /// <summary>
        /// Upper bound checked by ResizeDynamicSharedMemory; the minimum only sizes a newly created
        /// data segment.
        /// </summary>
        private long _maximumSize;
        /// <summary>
        /// Named system mutex used by every process that shares the name; it is also passed to both
        /// SharedMemoryManager instances.
        /// </summary>
        private Mutex _mutex;
        private string _name;
        private SharedMemoryManager _sharedMemoryMetaData;
        /// <summary>
        /// Data segment as this process sees it. It is null until SynchronizeDynamicSharedMemory
        /// opens it, and null again after an abandoned mutex clears it.
        /// </summary>
        private SharedMemoryManager _dynamicSharedMemory;


        #region Constructor

        public DynamicSharedMemoryManager(string name, long minimumSize, long maximumSize, int timeout)
        {

            _timeout = timeout;
            _minimumSize = minimumSize;
            _maximumSize = maximumSize;
            _name = name;
            // The mutex name is derived from the shared name, so every process that uses the same
            // name contends for the same lock.
            _mutex = new Mutex(false, name + ".Mutex");
            // The metadata segment is opened under the plain name; data segments get GUID names
            // that are recorded inside it.
            _sharedMemoryMetaData = new SharedMemoryManager(name, MaxSharedMemoryMetaDataObjectSize, timeout, _mutex);
            // Opens the data segment before any other call. If no process has done so yet, it
            // creates and publishes fresh metadata first.
            SynchronizeDynamicSharedMemory();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Brings this process's data segment in line with the shared metadata. Public members call
        /// it while they already hold the mutex. A thread may re-acquire a mutex it owns, so the
        /// wait here succeeds at once, and the matching ReleaseMutex below only undoes this nesting
        /// level.
        /// </summary>
        private void SynchronizeDynamicSharedMemory()
        {
            bool mutexSuccess = false;
            try
            {
                try
                {
                    mutexSuccess = _mutex.WaitOne(_timeout);
                    if (!mutexSuccess)
                        throw new SharedMemoryManagerException("Synchonized Dynamic Shared Memory(" + _name + ") Timed Out");
                }
                catch (AbandonedMutexException)
                {
                    // AbandonedMutexException still grants ownership, but a process ended while
                    // holding the lock and the shared contents may be incomplete. Both segments
                    // are therefore cleared and the data segment is dropped, to be rebuilt below.
                    mutexSuccess = true;
                    _sharedMemoryMetaData.Clear();
                    if (_dynamicSharedMemory != null)
                    {
                        _dynamicSharedMemory.Clear();
                        _dynamicSharedMemory.Dispose();
                        _dynamicSharedMemory = null;
                    }
                }
                if (mutexSuccess)
                {
                    DynamicSharedMemoryMetaData metadata;

                    // If metadata is present, a process or an earlier call has already chosen the
                    // data segment; otherwise a new GUID name at the minimum size is proposed.
                    if (_sharedMemoryMetaData.DataAvailable)
                    {
                        metadata = GetMetadata();
                    }
                    else
                    {
                        metadata = new DynamicSharedMemoryMetaData(Guid.NewGuid().ToString(), _minimumSize);
                    }

                    if (_dynamicSharedMemory == null)
                    {
                        // On first open the metadata is written back even when it was just read,
                        // so a newly generated name is published before its segment is created.
                        SetMetadata(metadata);
                        _dynamicSharedMemory = new SharedMemoryManager(metadata.Name, metadata.Size, _timeout, _mutex);
                    }
                    else if (_dynamicSharedMemory.Name != metadata.Name)
                    {
                        _dynamicSharedMemory.Dispose();
                        _dynamicSharedMemory = new SharedMemoryManager(metadata.Name, metadata.Size, _timeout, _mutex);
                    }
                }
            }
            finally
            {
                // The mutex is released only if it was acquired, so the timeout exception never
                // releases a mutex this thread does not own.
                if (mutexSuccess)
                {
                    _mutex.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Reads the metadata record; the caller must hold the mutex.
        /// </summary>
        private DynamicSharedMemoryMetaData GetMetadata()
        {
            return _sharedMemoryMetaData.ReadBinaryObject<DynamicSharedMemoryMetaData>();
        }

        private void SetMetadata(DynamicSharedMemoryMetaData metadata)
        {
            _sharedMemoryMetaData.WriteBinaryObject<DynamicSharedMemoryMetaData>(metadata);
        }
        #endregion

        #region cleanup

        /// <summary>
        /// Disposes both segment managers and closes the mutex without clearing either segment.
        /// </summary>
        public void Dispose()
        {
            _dynamicSharedMemory.Dispose();
            _dynamicSharedMemory = null;
            _sharedMemoryMetaData.Dispose();
            _sharedMemoryMetaData = null;
            _mutex.Close();
            _mutex.Dispose();
            _mutex = null;
        }
        #endregion

        /// <summary>
        /// Empties the data segment under the mutex. The metadata is kept, so the segment name and
        /// size stay as they are.
        /// </summary>
        public void Clear()
        {
            bool mutexSuccess = false;
            try
            {
                try
                {
                    mutexSuccess = _mutex.WaitOne(_timeout);
                    if (!mutexSuccess)
                        throw new SharedMemoryManagerException("Synchonized Dynamic Shared Memory(" + _name + ") Timed Out");
                }
                catch (AbandonedMutexException)
                {
                    mutexSuccess = true;
                    _sharedMemoryMetaData.Clear();
                    if (_dynamicSharedMemory != null)
                    {
                        _dynamicSharedMemory.Clear();
                        _dynamicSharedMemory.Dispose();
                        _dynamicSharedMemory = null;
                    }
                }
                if (mutexSuccess)
                {
                    SynchronizeDynamicSharedMemory();
                    _dynamicSharedMemory.Clear();
                }
            }
            finally
            {
                if (mutexSuccess)
                {
                    _mutex.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Serializes obj as XML into the data segment and grows the segment once if it is too
        /// small.
        /// </summary>
        public void WriteXmlObject<T>(T obj)
        {
            bool mutexSuccess = false;
            try
            {
                try
                {
                    mutexSuccess = _mutex.WaitOne(_timeout);
                    if (!mutexSuccess)
                        throw new SharedMemoryManagerException("Synchonized Dynamic Shared Memory(" + _name + ") Timed Out");
                }
                catch (AbandonedMutexException)
                {
                    mutexSuccess = true;
                    _sharedMemoryMetaData.Clear();
                    if (_dynamicSharedMemory != null)
                    {
                        _dynamicSharedMemory.Clear();
                        _dynamicSharedMemory.Dispose();
                        _dynamicSharedMemory = null;
                    }
                }
                if (mutexSuccess)
                {
                    // Syncing first makes the write land in the segment that other processes will
                    // read.
                    SynchronizeDynamicSharedMemory();
                    try
                    {
                        _dynamicSharedMemory.WriteXmlObject<T>(obj);
                    }
                    catch (SharedMemoryManagerObjectTooLarge x)
                    {
                        // The size carried by the exception becomes the new segment size, and the
                        // write is retried once; a second failure propagates. Example: if the
                        // exception carries 3000 while the segment holds 1024, a new 3000-byte
                        // segment replaces it before the retry.
                        ResizeDynamicSharedMemory(x.Size);
                        _dynamicSharedMemory.WriteXmlObject<T>(obj);
                    }
                }

            }
            finally
            {
                if (mutexSuccess)
                {
                    _mutex.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Syncs before deserializing, so data written by a process that resized the area is read
        /// from the new segment.
        /// </summary>
        public T ReadXmlObject<T>()
        {
            T ret = default(T);
            bool mutexSuccess = false;

            try
            {
                try
                {
                    mutexSuccess = _mutex.WaitOne(_timeout);
                    if (!mutexSuccess)
                        throw new SharedMemoryManagerException("Synchonized Dynamic Shared Memory(" + _name + ") Timed Out");
                }
                catch (AbandonedMutexException)
                {
                    mutexSuccess = true;
                    _sharedMemoryMetaData.Clear();
                    if (_dynamicSharedMemory != null)
                    {
                        _dynamicSharedMemory.Clear();
                        _dynamicSharedMemory.Dispose();
                        _dynamicSharedMemory = null;
                    }
                }
                if (mutexSuccess)
                {
                    SynchronizeDynamicSharedMemory();
                    ret = _dynamicSharedMemory.ReadXmlObject<T>();
                }
            }
            finally
            {
                if (mutexSuccess)
                {
                    _mutex.ReleaseMutex();
                }
            }
            return ret;
        }

        /// <summary>
        /// Binary counterpart of WriteXmlObject, with the same grow-once-and-retry path.
        /// </summary>
        public void WriteBinaryObject<T>(T obj)
        {
            bool mutexSuccess = false;
            try
            {
                try
                {
                    mutexSuccess = _mutex.WaitOne(_timeout);
                    if (!mutexSuccess)
                        throw new SharedMemoryManagerException("Synchonized Dynamic Shared Memory(" + _name + ") Timed Out");
                }
                catch (AbandonedMutexException)
                {
                    mutexSuccess = true;
                    _sharedMemoryMetaData.Clear();
                    if (_dynamicSharedMemory != null)
                    {
                        _dynamicSharedMemory.Clear();
                        _dynamicSharedMemory.Dispose();
                        _dynamicSharedMemory = null;
                    }
                }
                if (mutexSuccess)
                {
                    SynchronizeDynamicSharedMemory();
                    try
                    {
                        _dynamicSharedMemory.WriteBinaryObject<T>(obj);
                    }
                    catch (SharedMemoryManagerObjectTooLarge x)
                    {
                        ResizeDynamicSharedMemory(x.Size);
                        _dynamicSharedMemory.WriteBinaryObject<T>(obj);
                    }
                }

            }
            finally
            {
                if (mutexSuccess)
                {
                    _mutex.ReleaseMutex();
                }
            }
        }
        /// <summary>
        /// JSON counterpart of WriteXmlObject, with the same grow-once-and-retry path.
        /// </summary>
        public void WriteJsonObject<T>(T obj)
        {
            bool mutexSuccess = false;
            try
            {
                try
                {
                    mutexSuccess = _mutex.WaitOne(_timeout);
                    if (!mutexSuccess)
                        throw new SharedMemoryManagerException("Synchonized Dynamic Shared Memory(" + _name + ") Timed Out");
                }
                catch (AbandonedMutexException)
                {
                    mutexSuccess = true;
                    _sharedMemoryMetaData.Clear();
                    if (_dynamicSharedMemory != null)
                    {
                        _dynamicSharedMemory.Clear();
                        _dynamicSharedMemory.Dispose();
                        _dynamicSharedMemory = null;
                    }
                }
                if (mutexSuccess)
                {
                    SynchronizeDynamicSharedMemory();
                    try
                    {
                        _dynamicSharedMemory.WriteJsonObject<T>(obj);
                    }
                    catch (SharedMemoryManagerObjectTooLarge x)
                    {
                        ResizeDynamicSharedMemory(x.Size);
                        _dynamicSharedMemory.WriteJsonObject<T>(obj);
                    }
                }

            }
            finally
            {
                if (mutexSuccess)
                {
                    _mutex.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Writes raw text, with the same grow-once-and-retry path as the object writers.
        /// </summary>
        public void WriteString(string str)
        {
            bool mutexSuccess = false;
            try
            {
                try
                {
                    mutexSuccess = _mutex.WaitOne(_timeout);
                    if (!mutexSuccess)
                        throw new SharedMemoryManagerException("Synchonized Dynamic Shared Memory(" + _name + ") Timed Out");
                }
                catch (AbandonedMutexException)
                {
                    mutexSuccess = true;
                    _sharedMemoryMetaData.Clear();
                    if (_dynamicSharedMemory != null)
                    {
                        _dynamicSharedMemory.Clear();
                        _dynamicSharedMemory.Dispose();
                        _dynamicSharedMemory = null;
                    }
                }
                if (mutexSuccess)
                {
                    SynchronizeDynamicSharedMemory();
                    try
                    {
                        _dynamicSharedMemory.WriteString(str);
                    }
                    catch (SharedMemoryManagerObjectTooLarge x)
                    {
                        ResizeDynamicSharedMemory(x.Size);
                        _dynamicSharedMemory.WriteString(str);
                    }
                }

            }
            finally
            {
                if (mutexSuccess)
                {
                    _mutex.ReleaseMutex();
                }
            }
        }


        /// <summary>
        /// Moves the shared area to a new segment of the given size; the caller holds the mutex.
        /// Publishing the new GUID name in the metadata lets other processes notice the move in
        /// SynchronizeDynamicSharedMemory. The old contents are not copied, and each caller writes
        /// the full value straight afterwards.
        /// </summary>
        private void ResizeDynamicSharedMemory(long size)
        {
            // A size above the maximum is refused with the same exception type. Because it is
            // thrown from inside the write methods' catch block, that catch does not handle it and
            // it reaches the caller.
            if (size > _maximumSize)
                throw new SharedMemoryManagerObjectTooLarge("Size is larger than maximum allowed.", size);
            DynamicSharedMemoryMetaData metadata = new DynamicSharedMemoryMetaData(Guid.NewGuid().ToString(), size);
            SetMetadata(metadata);
            _dynamicSharedMemory.Dispose();
            _dynamicSharedMemory = new SharedMemoryManager(metadata.Name, metadata.Size, _timeout, _mutex);
        }


        /// <summary>
        /// Binary counterpart of ReadXmlObject.
        /// </summary>
        public T ReadBinaryObject<T>()
        {
            T ret = default(T);
            bool mutexSuccess = false;

            try
            {
                try
                {
                    mutexSuccess = _mutex.WaitOne(_timeout);
                    if (!mutexSuccess)
                        throw new SharedMemoryManagerException("Synchonized Dynamic Shared Memory(" + _name + ") Timed Out");
                }
                catch (AbandonedMutexException)
                {
                    mutexSuccess = true;
                    _sharedMemoryMetaData.Clear();
                    if (_dynamicSharedMemory != null)
                    {
                        _dynamicSharedMemory.Clear();
                        _dynamicSharedMemory.Dispose();
                        _dynamicSharedMemory = null;
                    }
                }
                if (mutexSuccess)
                {
                    SynchronizeDynamicSharedMemory();
                    ret = _dynamicSharedMemory.ReadBinaryObject<T>();
                }
            }
            finally
            {
                if (mutexSuccess)
                {
                    _mutex.ReleaseMutex();
                }
            }
            return ret;
        }

        /// <summary>
        /// JSON counterpart of ReadXmlObject.
        /// </summary>
        public T ReadJsonObject<T>()
        {
            T ret = default(T);
            bool mutexSuccess = false;

            try
            {
                try
                {
                    mutexSuccess = _mutex.WaitOne(_timeout);
                    if (!mutexSuccess)
                        throw new SharedMemoryManagerException("Synchonized Dynamic Shared Memory(" + _name + ") Timed Out");
                }
                catch (AbandonedMutexException)
                {
                    mutexSuccess = true;
                    _sharedMemoryMetaData.Clear();
                    if (_dynamicSharedMemory != null)
                    {
                        _dynamicSharedMemory.Clear();
                        _dynamicSharedMemory.Dispose();
                        _dynamicSharedMemory = null;
                    }
                }
                if (mutexSuccess)
                {
                    SynchronizeDynamicSharedMemory();
                    ret = _dynamicSharedMemory.ReadJsonObject<T>();
                }
            }
            finally
            {
                if (mutexSuccess)
                {
                    _mutex.ReleaseMutex();
                }
            }
            return ret;
        }

        /// <summary>
        /// Text counterpart of ReadXmlObject.
        /// </summary>
        public string ReadString()
        {
            string ret = null;
            bool mutexSuccess = false;

            try
            {
                try
                {
                    mutexSuccess = _mutex.WaitOne(_timeout);
                    if (!mutexSuccess)
                        throw new SharedMemoryManagerException("Synchonized Dynamic Shared Memory(" + _name + ") Timed Out");
                }
                catch (AbandonedMutexException)
                {
                    mutexSuccess = true;
                    _sharedMemoryMetaData.Clear();
                    if (_dynamicSharedMemory != null)
                    {
                        _dynamicSharedMemory.Clear();
                        _dynamicSharedMemory.Dispose();
                        _dynamicSharedMemory = null;
                    }
                }
                if (mutexSuccess)
                {
                    SynchronizeDynamicSharedMemory();
                    ret = _dynamicSharedMemory.ReadString();
                }
            }
            finally
            {
                if (mutexSuccess)
                {
                    _mutex.ReleaseMutex();
                }
            }
            return ret;
        }

        /// <summary>
        /// Syncs before asking, so the answer comes from the segment currently named in the
        /// metadata and not from one another process has replaced.
        /// </summary>
        public bool DataAvailable
        {
            get
            {
                bool data = false;
                bool mutexSuccess = false;

                try
                {
                    try
                    {
                        mutexSuccess = _mutex.WaitOne(_timeout);
                        if (!mutexSuccess)
                            throw new SharedMemoryManagerException("Synchonized Dynamic Shared Memory(" + _name + ") Timed Out");
                    }
                    catch (AbandonedMutexException)
                    {
                        mutexSuccess = true;
                        _sharedMemoryMetaData.Clear();
                        if (_dynamicSharedMemory != null)
                        {
                            _dynamicSharedMemory.Clear();
                            _dynamicSharedMemory.Dispose();
                            _dynamicSharedMemory = null;
                        }
                    }
                    if (mutexSuccess)
                    {
                        SynchronizeDynamicSharedMemory();
                        data = _dynamicSharedMemory.DataAvailable;
                    }
                }
                finally
                {
                    if (mutexSuccess)
                    {
                        _mutex.ReleaseMutex();
                    }
                }
                return data;
            }
        }
    }
}
