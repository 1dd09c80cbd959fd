/*
 * Carries a stack of streams for one stored item: storage pushes the base stream, and each
 * behavior pushes a wrapping stream on top. Readers and writers always use the top stream. Commit
 * flushes and closes the streams, then runs an optional commit action. Dispose disposes the
 * streams and any extra disposables the behaviors registered.
 */
namespace WELRINIX.Clients.Office.Common.Storage
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Exceptions;
    using Utilities;

    public class StorageStreamWrapper : IDisposable
    {
        private bool disposed;
        private readonly Stack<Stream> streams;
        private readonly Action commitAction;

        public List<IDisposable> Disposables { get; private set; }
        /// <summary>
        /// An empty stack means storage had nothing to return; Load relies on this to return a
        /// fresh object.
        /// </summary>
        public bool IsValid => streams.Count > 0;

        public Stream Stream
        {
            get
            {
                if (!IsValid)
                {
                    throw new OfficeException("Invalid attempt to read stream that is not in a valid state");
                }

                return streams.Peek();
            }
        }

        /// <summary>
        /// Lets the wrapper be passed wherever a Stream is expected, such as to BinaryFormatter or
        /// CopyTo; it throws OfficeException when the wrapper holds no stream.
        /// </summary>
        public static implicit operator Stream(StorageStreamWrapper wrapper)
        {
            return wrapper.Stream;
        }

        /// <summary>
        /// The stack is kept as passed, not copied, so Push changes the caller's stack too.
        /// </summary>
        public StorageStreamWrapper(Stack<Stream> streams, Action commitAction = null)
        {
            this.streams = streams;
            this.commitAction = commitAction;

            Disposables = new List<IDisposable>();
        }

        ~StorageStreamWrapper()
        {
            Dispose(false);
        }

        public void Push(Stream stream)
        {
            streams.Push(stream);
        }

        public void Commit()
        {
            // Every stream is flushed before any is closed, and the commit action runs only after
            // all are closed.
            CommonUtilities.ForEach(streams, s => s.Flush());
            CommonUtilities.ForEach(streams, s => s.Close());

            if (commitAction != null)
            {
                commitAction.Invoke();
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // Streams are disposed before the extra disposables; the finalizer path
                    // disposes nothing.
                    CommonUtilities.ForEach(streams, s => s.Dispose());

                    Disposables.ForEach(d => d.Dispose());
                }

                disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
