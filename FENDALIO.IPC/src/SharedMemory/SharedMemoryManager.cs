/*
 * Passes one serialized payload at a time between processes through a named memory-mapped file.
 * Each public writer turns its input into bytes (XML, JSON, BinaryFormatter or UTF-8 text).
 * WriteByteBuffer then stores a 4-byte length prefix and the bytes at offset 0 while holding a
 * mutex, and sets a named manual-reset event. Each public reader polls that event without waiting,
 * and ReadByteBuffer copies the bytes back out under the same mutex. A new write overwrites the
 * previous payload, and reads leave the event set, so the same data stays readable until Clear is
 * called. A static instance count hooks the assembly-resolve handler when the first instance is
 * built and unhooks it when Dispose brings the count back to zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO.MemoryMappedFiles;
using System.Threading;
using System.Xml.Serialization;
using System.IO;
using System.Xml;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using FENDALIO.Utilities;
using FENDALIO.Exceptions;
using System.Reflection;

namespace FENDALIO.IPC.SharedMemory
{
    /// <summary>
    /// Instances in different processes that use the same name share the mapping, the event and
    /// (unless a parent mutex is passed) the mutex, because all three are opened by name.
    /// </summary>
    public class SharedMemoryManager : IDisposable
    {
        /// <summary>
        /// Milliseconds passed to Mutex.WaitOne, so Timeout.Infinite (-1) would wait without limit.
        /// </summary>
        private int _timeout;
        public string Name;
        /// <summary>
        /// Mapping capacity, which is the requested size plus 8; only the first 4 extra bytes are
        /// used, for the length prefix.
        /// </summary>
        private long _size;

        private MemoryMappedFile _sharedMemory;
        private Mutex _mutex;
        /// <summary>
        /// Records ownership, so that Dispose closes the mutex only when this instance created it.
        /// </summary>
        private bool _usingParentMutex;
        /// <summary>
        /// Manual-reset, so the event stays signaled across any number of reads until Clear or a
        /// failed write resets it.
        /// </summary>
        private EventWaitHandle _dataAvailable;

        /// <summary>
        /// Number of live instances in this AppDomain; it is read and changed only inside
        /// lock(_locker).
        /// </summary>
        private static int _sharedMemoryMangerCount = 0;
        private static object _locker = new object();

        /// <summary>
        /// Resolves an assembly by its simple name from the assemblies
        /// already loaded in the current AppDomain.
        /// </summary>
        public static Assembly ResolveAssembly(object sender, ResolveEventArgs args)
        {
            Assembly assembly = null;

            string fullAssemblyName = args.Name;
            string assemblyName = fullAssemblyName.Split(',')[0];
            Assembly[] loadedAssemblies = AppDomain.CurrentDomain.GetAssemblies();
            foreach (Assembly asm in loadedAssemblies)
            {
                if (assemblyName == asm.FullName.Split(',')[0])
                {
                    assembly = asm;
                    break;
                }
            }

            return (assembly);
        }

        public SharedMemoryManager(string name, long size, int timeout, Mutex parentMutex)
        {
            Name = name;
            // For example, size 1024 gives a 1032-byte mapping.
            _size = size + 8; // allow 8 bytes for payload size
            _timeout = timeout;
            _sharedMemory = null;

            if (parentMutex == null)
            {
                // Not initially owned, so building the manager does not take the lock.
                _mutex = new Mutex(false, name + ".Mutex");
                _usingParentMutex = false;
            }
            else
            {
                _mutex = parentMutex;
                _usingParentMutex = true;
            }

            // If an event with this name already exists, it is opened with its current state and
            // the false initial state is ignored.
            _dataAvailable = new EventWaitHandle(false, EventResetMode.ManualReset, Name + ".Available");

            // The inheritable handle lets child processes inherit the mapping.
            _sharedMemory = MemoryMappedFile.CreateOrOpen(Name, _size, MemoryMappedFileAccess.ReadWrite, MemoryMappedFileOptions.None, null, HandleInheritability.Inheritable);

            lock (_locker)
            {
                // Hooks the handler only once per AppDomain, however many managers exist.
                if (_sharedMemoryMangerCount == 0) // first instance of SharedMemoryManager
                { 
                    AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(ResolveAssembly);
                }
                _sharedMemoryMangerCount++;
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            lock (_locker)
            {
                _sharedMemoryMangerCount--;

                if (_sharedMemoryMangerCount == 0)
                {
                    // A new delegate for the same static method compares equal, so this removes
                    // the one added in the constructor.
                    AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(ResolveAssembly);
                }
            }

            _sharedMemory.Dispose();
            _sharedMemory = null;

            if (!_usingParentMutex)
            {
                _mutex.Close();
                _mutex.Dispose();
            }
            _dataAvailable.Close();
            _dataAvailable.Dispose();
        }

        #endregion

        /// <summary>
        /// Stops readers (they throw "No Data") until the next successful write; the bytes in the
        /// mapping are left as they are.
        /// </summary>
        public void Clear()
        {
            _dataAvailable.Reset();
        }

        /// <summary>
        /// Reads an Int32 at currentPosition and advances it by 4, so from position 0 the payload
        /// starts at offset 4.
        /// </summary>
        private int ReadObjectSize(ref long currentPosition)
        {
            int dataSize = 0;
            using (MemoryMappedViewAccessor sizeAccessor = _sharedMemory.CreateViewAccessor(currentPosition, sizeof(Int32)))
            {
                sizeAccessor.Read<int>(0, out dataSize);
                currentPosition += sizeof(Int32);
            }
            return dataSize;
        }

        private void WriteObjectSize(int size, ref long currentPosition)
        {
            using (MemoryMappedViewAccessor sizeAccessor = _sharedMemory.CreateViewAccessor(currentPosition, sizeof(Int32)))
            {
                sizeAccessor.Write<int>(0, ref size);
                currentPosition += sizeof(Int32);
            }
        }

        private byte[] ReadByteBuffer()
        {
            // Lets the finally block release the mutex only when this call actually holds it.
            bool acquired = false;
            byte[] buffer = null;
                     
            try
            {
                try
                {
                    acquired = _mutex.WaitOne(_timeout);
                    if (!acquired) { throw (new SharedMemoryManagerException("Read Timed Out")); }
                }
                catch (AbandonedMutexException )
                {
                    // An abandoned mutex still grants ownership, so marking it acquired makes the
                    // finally block release it before the exception propagates.
                    acquired = true; // even though we got abandoned mutex, we did get a lock.
                    throw (new SharedMemoryManagerException("Abandoned Mutex : Possible Data Corruption"));
                }
                if (acquired)
                {
                    // Layout: bytes 0–3 hold the length and the data follows from offset 4.
                    long currentPosition = 0;

                    //*** Read out length of Data Buffer
                    int dataSize = ReadObjectSize(ref currentPosition);

                    buffer = new byte[dataSize];

                    using (MemoryMappedViewAccessor accessor = _sharedMemory.CreateViewAccessor(currentPosition, dataSize))
                    {
                        accessor.ReadArray<byte>(0, buffer, 0, dataSize);
                        currentPosition += dataSize;
                    }
                }
            }
            finally
            {
                if (acquired)
                {
                    _mutex.ReleaseMutex();
                }
            }
            return buffer;
        }

        private void WriteByteBuffer(byte[] buffer)
        {
            // Checks against the full capacity: with _size 1032, buffers up to 1028 bytes pass.
            // Throwing here, before the try, leaves the event untouched.
            if ((buffer.Length + sizeof(Int32)) > _size)
            {
                throw (new SharedMemoryManagerObjectTooLarge("This object is too large for the current shared memory segment.", buffer.Length));
            }

            bool acquired = false;
            try
            {
                try
                {
                    acquired = _mutex.WaitOne(_timeout);
                    if (!acquired) { throw (new SharedMemoryManagerException("Write Timed Out")); }
                }
                catch (AbandonedMutexException)
                {
                    // Unlike a read, a write continues after abandonment and overwrites whatever
                    // the previous owner left.
                    acquired = true; // even though we got abandoned mutex, we did get a lock.
                }

                if (acquired)
                {
                    long currentPosition = 0;

                    //*** Write the length of the Data Buffer first.
                    int dataSize = buffer.Length;
                    WriteObjectSize(dataSize, ref currentPosition);

                    using (MemoryMappedViewAccessor accessor = _sharedMemory.CreateViewAccessor(currentPosition, dataSize))
                    {
                        accessor.WriteArray<byte>(0, buffer, 0, dataSize);
                        currentPosition += dataSize;
                    }
                    // Signaled only after the bytes are copied and while the mutex is still held.
                    _dataAvailable.Set();
                }
            }
            catch (Exception)
            {
                // Any failure after the size check, including a timeout, hides the payload from
                // readers until a later write succeeds.
                _dataAvailable.Reset();
                throw;
            }
            finally
            {
                if (acquired)
                {
                    _mutex.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// The XmlSerializer is built for T, so the type written here must match the T a reader
        /// passes to ReadXmlObject.
        /// </summary>
        public void WriteXmlObject<T>(T obj)
        {
            byte[] buffer;
            using (MemoryStream writeStream = new MemoryStream())
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));

                using (XmlTextWriter writeTextStream = new XmlTextWriter(writeStream, Encoding.UTF8))
                {
                    // serializer to write XML to memory stream
                    serializer.Serialize(writeTextStream, obj);

                    // copy xml data from memory stream to shared memory
                    using (MemoryStream byteStream = (MemoryStream)writeTextStream.BaseStream)
                    {
                        buffer = byteStream.ToArray();
                    }
                }
            }

            WriteByteBuffer(buffer);
        }

        public T ReadXmlObject<T>()
        {
            // Zero timeout: this only polls and throws at once instead of waiting for a writer.
            if (!_dataAvailable.WaitOne(0))
            {
                throw (new SharedMemoryManagerException("No Data in Shared Memory"));
            }

            T result;

            // get the xml data serialized into memory stream
            byte[] buffer = ReadByteBuffer();

            // read XML document from shared memory
            XmlSerializer serializer = new XmlSerializer(typeof(T));

            using (MemoryStream readStream = new MemoryStream(buffer))
            {
                XmlTextWriter readTextStream = new XmlTextWriter(readStream, Encoding.UTF8);
                // Deserializes straight from the byte stream.
                result = (T)serializer.Deserialize(readStream);
            }
            return result;
        }

        public void WriteJsonObject<T>(T obj)
        {
            // The JSON text is stored as UTF-8 and read back with JsonUtilities.ParseJson<T>.
            string jsonstr = obj.ToJson(true, false);
            byte[] buffer = Encoding.UTF8.GetBytes(jsonstr);
            WriteByteBuffer(buffer);
        }

        public T ReadJsonObject<T>()
        {
            if (!_dataAvailable.WaitOne(0))
            {
                throw (new SharedMemoryManagerException("No Data in Shared Memory"));
            }
            byte[] buffer = ReadByteBuffer();
            string jsonstr = Encoding.UTF8.GetString(buffer);

            return JsonUtilities.ParseJson<T>(jsonstr);
        }

        public void WriteBinaryObject<T>(T obj)
        {
            byte[] buffer;
            using (MemoryStream writeStream = new MemoryStream())
            {
                // The reader rebuilds objects with a binder limited to T's reachable types, so
                // types outside that set fail on read.
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(writeStream, obj);

                // copy binary data from memory stream to shared memory
                buffer = writeStream.ToArray();
            }
            WriteByteBuffer(buffer);
        }


        public T ReadBinaryObject<T>()
        {
            if (!_dataAvailable.WaitOne(0))
            {
                throw (new SharedMemoryManagerException("No Data in Shared Memory"));
            }

            // Returned as is when the stored length is 0, e.g. when a zero-length buffer was
            // written.
            T result = default(T);

            // get the binary data from shared memory
            byte[] buffer = ReadByteBuffer();

            // deserialize the object from the buffer, making only T and the types its fields hold
            BinaryFormatter bf = new BinaryFormatter();
            // Limits which types the formatter may create while reading this buffer.
            bf.Binder = new ExpectedTypesBinder(typeof(T));
            using (MemoryStream readStream = new MemoryStream(buffer))
            {
                if (readStream.Length > 0)
                {
                    result = (T)bf.Deserialize(readStream);
                }
            }
            return result;
        }

        public void WriteString(string str)
        {
            // The text is stored as UTF-8 bytes with no terminator, because the length prefix
            // marks the end.
            byte[] buffer = Encoding.UTF8.GetBytes(str);
            WriteByteBuffer(buffer);
        }

        public string ReadString()
        {
            if (!_dataAvailable.WaitOne(0))
            {
                throw (new SharedMemoryManagerException("No Data in Shared Memory"));
            }
            byte[] buffer = ReadByteBuffer();
            return Encoding.UTF8.GetString(buffer);
        }

        public bool DataAvailable
        {
            get
            {
                // A zero-timeout wait on a manual-reset event does not consume the signal, so
                // polling this leaves the state unchanged.
                return _dataAvailable.WaitOne(0);
            }
        }

        /// <summary>
        /// Binds only the type a binary read asked for and the types that its serialized fields,
        /// array elements and generic arguments declare; any other type named in the data is refused.
        /// </summary>
        private class ExpectedTypesBinder : SerializationBinder
        {
            /// <summary>
            /// Also serves as the visited set, so self-referencing or cyclic field types end the
            /// recursion.
            /// </summary>
            private HashSet<Type> _expectedTypes = new HashSet<Type>();

            public ExpectedTypesBinder(Type type)
            {
                AddExpectedType(type);
            }

            /// <summary>
            /// Adds a type and everything reachable from it. For example, for Foo[] it adds Foo[],
            /// then Foo through the element type, then the types of Foo's serialized fields.
            /// </summary>
            private void AddExpectedType(Type type)
            {
                if (!_expectedTypes.Add(type))
                {
                    return;
                }
                if (type.HasElementType)
                {
                    AddExpectedType(type.GetElementType());
                }
                if (type.IsGenericType)
                {
                    foreach (Type argument in type.GetGenericArguments())
                    {
                        AddExpectedType(argument);
                    }
                }
                // Walks up the base classes while each is marked serializable, adding the fields
                // each one declares itself.
                for (Type declaringType = type; declaringType != null && declaringType.IsSerializable; declaringType = declaringType.BaseType)
                {
                    foreach (FieldInfo field in declaringType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Fields marked [NonSerialized] are skipped, since the formatter does not
                        // write them.
                        if (!field.IsNotSerialized)
                        {
                            AddExpectedType(field.FieldType);
                        }
                    }
                }
            }

            public override Type BindToType(string assemblyName, string typeName)
            {
                // Matching uses the simple assembly name, so a version difference between writer
                // and reader is tolerated; typeName must still equal Type.FullName exactly.
                string assemblySimpleName = assemblyName.Split(',')[0];
                foreach (Type type in _expectedTypes)
                {
                    if (type.FullName == typeName && type.Assembly.FullName.Split(',')[0] == assemblySimpleName)
                    {
                        return type;
                    }
                }
                // The exception aborts Deserialize and propagates out of ReadBinaryObject.
                throw new SerializationException("Unexpected type in shared memory: " + typeName);
            }
        }
    }
}
