/*
 * Lazily builds and caches one value per key: the indexer returns the stored value, or on a miss
 * calls the factory and stores its result. A ReaderWriterLockSlim guards the dictionary. A lookup
 * takes the upgradeable read lock and moves to the write lock only when the key is missing.
 * Dispose releases the lock, after which the indexer can no longer be used.
 */
namespace WELRINIX.Services.Common.Client.Collections
{
    using System;
    using System.Collections.Generic;
    using System.Threading;

    public class JitMap<K, V> : IDisposable
    {
        private bool disposed;
        private readonly ReaderWriterLockSlim readerWriterLock;
        private readonly Dictionary<K, V> dictionary;
        private readonly Func<K, V> factoryFunc;

        public V this[K key]
        {
            get
            {
                // Only one thread at a time can hold the upgradeable lock, so concurrent getters
                // pass through this block one after another.
                this.readerWriterLock.EnterUpgradeableReadLock();
                try
                {
                    V value;
                    if (!this.dictionary.TryGetValue(key, out value))
                    {
                        this.readerWriterLock.EnterWriteLock();
                        try
                        {
                            // need to use this instead of add because in a multi-threaded environment the did the add while we were waiting for
                            // our write lock
                            if (!this.dictionary.TryGetValue(key, out value))
                            {
                                // The factory runs while the write lock is held. If it throws,
                                // nothing is stored, both finally blocks release their locks and
                                // the exception reaches the caller. The lock is created without
                                // recursion support, so the factory must not read this map.
                                value = this.factoryFunc(key);
                                this.dictionary.Add(key, value);
                            }
                        }
                        finally
                        {
                            this.readerWriterLock.ExitWriteLock();
                        }
                    }

                    return value;
                }
                finally
                {
                    this.readerWriterLock.ExitUpgradeableReadLock();
                }
            }
        }

        public JitMap(Func<K, V> factoryFunc, IEqualityComparer<K> comparer)
        {
            this.factoryFunc = factoryFunc;
            this.dictionary = new Dictionary<K, V>(comparer);
            this.readerWriterLock = new ReaderWriterLockSlim();
        }

        public JitMap(Func<K, V> factoryFunc)
        {
            this.factoryFunc = factoryFunc;
            this.dictionary = new Dictionary<K, V>();
            this.readerWriterLock = new ReaderWriterLockSlim();
        }

        ~JitMap()
        {
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    this.readerWriterLock.Dispose();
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
