/*
 * Stores a sequence of objects as one gzip-compressed run of BinaryFormatter output, with Count
 * tracking each Add. The default constructor opens the gzip stream for compression. Serializing
 * the collection closes that stream and saves its bytes together with the count. The serialization
 * constructor reopens those bytes for decompression, so Elements can read the objects back in the
 * order they were added.
 */
namespace WELRINIX.Services.Common.Client.Containers
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.IO.Compression;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;

    [Serializable]
    public class CompressedCollection<T> : ISerializable, IDisposable
    {
        private readonly MemoryStream memoryStream;
        private readonly GZipStream compressionStream;
        private readonly BinaryFormatter formatter;
        private bool disposed;

        public int Count { get; private set; }

        public IEnumerable<T> Elements
        {
            get
            {
                for (var i = 0; i < this.Count; i++)
                {
                    // Each step deserializes the next object from the current stream position.
                    // Elements therefore come out in Add order, and the stream is consumed as the
                    // loop runs.
                    yield return (T)this.formatter.Deserialize(this.compressionStream);
                }
            }
        }

        public CompressedCollection()
        {
            this.memoryStream = new MemoryStream();
            this.compressionStream = new GZipStream(this.memoryStream, CompressionMode.Compress);
            this.formatter = new BinaryFormatter();
            this.Count = 0;
        }

        // For serialization.
        protected CompressedCollection(SerializationInfo info, StreamingContext context)
        {
            this.memoryStream = new MemoryStream((byte[])info.GetValue("stream", typeof(byte[])));
            this.compressionStream = new GZipStream(this.memoryStream, CompressionMode.Decompress, true);
            this.formatter = new BinaryFormatter();
            this.Count = info.GetInt32("count");
        }

        ~CompressedCollection()
        {
            Dispose(false);
        }

        public void Add(T element)
        {
            this.formatter.Serialize(this.compressionStream, element);
            this.Count++;
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Closing the gzip stream writes its final block, so the saved bytes are complete;
            // MemoryStream.ToArray still works after the stream is closed. This must follow the
            // last Add, because the stream stays closed afterwards.
            this.compressionStream.Close();
            info.AddValue("count", this.Count);
            info.AddValue("stream", this.memoryStream.ToArray());
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    this.compressionStream.Dispose();
                    this.memoryStream.Dispose();
                }

                this.disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
