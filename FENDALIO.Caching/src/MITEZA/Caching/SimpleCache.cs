using System;
using System.Collections.Generic;

namespace MITEZA.Caching
{
    /// <summary>
    /// Simple implementation of an in-memory cache that has the following characteristics:
    /// 
    /// 1. The capacity of the cache is fixed, and set when an instance is created.
    /// 
    /// 2. When the max size is reached, adding an item to a full cache will cause the oldest
    ///    item in the cache to be removed.
    ///    
    /// 3. Items can optionally expire after a timeout, in which case they are removed
    ///    when they are next looked up.
    /// </summary>
    public class SimpleCache<TKey, TValue>
    {
        private static readonly int MinCacheSize = 1;

        public SimpleCache(int maxCacheSize, int timeoutInMilliseconds)
        {
            // A size below one would leave no room for the item being added after an eviction.
            if (maxCacheSize < MinCacheSize)
            {
                throw new ArgumentException(
                    string.Format("Max cache size must be great than or equal to {0}", MinCacheSize),
                    "maxCacheSize");
            }
            MaxCacheSize = maxCacheSize;
            TimeoutInMilliseconds = timeoutInMilliseconds;
            CacheLookup = new Dictionary<TKey, CacheItem<TKey, TValue>>();
            NewestToOldestItems = new LinkedList<CacheItem<TKey, TValue>>();
        }

        public int MaxCacheSize
        {
            get;
            private set;
        }

        /// <summary>
        /// Indicates how long until an item is considered expired. A value of zero
        /// or less means that items never expire.
        /// </summary>
        public int TimeoutInMilliseconds
        {
            get;
            private set;
        }

        public bool DoesCacheExpire
        {
            get { return TimeoutInMilliseconds > 0; }
        }

        public int Count
        {
            // The list and the dictionary are always updated together, so either one gives the
            // same count.
            get { return NewestToOldestItems.Count; }
        }

        /// <summary>
        /// Dictionary use to lookup items by their Key value.
        /// </summary>
        private Dictionary<TKey, CacheItem<TKey, TValue>> CacheLookup
        {
            get;
            set;
        }

        /// <summary>
        /// A linked list is used to maintain the most recently added items
        /// to the front of the list, and removal of the oldest item will occur from the
        /// end of the list.
        /// </summary>
        private LinkedList<CacheItem<TKey, TValue>> NewestToOldestItems
        {
            get;
            set;
        }


        /// <summary>
        /// Inserts the supplied item into this cache.
        /// Note the removal of the oldest item to ensure space for the 
        /// supplied item if necessary.
        /// </summary>
        /// <param name="key">
        /// The key for the value to be cached. If an item already exists with the same key,
        /// it will be replaced.
        /// </param>
        /// <param name="value">
        /// The new cached value.
        /// </param>
        public void Add(TKey key, TValue value)
        {
            // The creation time is stamped here, so replacing an existing key also restarts its
            // expiry clock.
            CacheItem<TKey, TValue> cachedItem = new CacheItem<TKey, TValue>(key, value);
            Add(cachedItem);
        }

        /// <summary>
        /// Removes an item from the cache that matches the supplied key
        /// if such an item exists.
        /// </summary>
        /// <returns>
        /// True if an item is removed from the cache, otherwise false.
        /// </returns>
        public bool Remove(TKey key)
        {
            bool didRemove = false;

            if (CacheLookup.ContainsKey(key))
            {
                var item = CacheLookup[key];
                Remove(item);
                didRemove = true;
            }
            return didRemove;
        }

        /// <summary>
        /// If the supplied key exists within the cache then the 
        /// value that it maps to is returned in cachedValue and the function 
        /// returns true to indicate a successful cache hit, otherwise 
        /// cachedValue will be the default value and the function will return false.
        /// </summary>
        public bool TryGetItem(TKey key, out TValue cachedValue)
        {
            bool foundCachedItem = false;
            cachedValue = default(TValue);
            CacheItem<TKey, TValue> item = GetItem(key);
            if (item != null)
            {
                if (!IsCachedItemExpired(item))
                {
                    foundCachedItem = true;
                    cachedValue = item.Value;
                }
                else
                {
                    // Expired items are dropped only when they are looked up; until then they
                    // still count towards Count and MaxCacheSize.
                    Remove(item);
                }
            }
            return foundCachedItem;
        }

        /// <summary>
        /// Removes the specified item from the cache.
        /// </summary>
        private void Remove(CacheItem<TKey, TValue> item)
        {
            CacheLookup.Remove(item.Key);
            // LinkedList.Remove(T) searches the list from the front by equality, so this step is
            // linear in Count, unlike the eviction from the end.
            NewestToOldestItems.Remove(item);
        }

        /// <summary>
        /// Finds and returns the cached item which matches the specified key.
        /// Note that an item could be returned here even if the item would
        /// consider itself as expired.
        /// </summary>
        private CacheItem<TKey, TValue> GetItem(TKey key)
        {
            CacheItem<TKey, TValue> item = null;

            if (CacheLookup.ContainsKey(key))
            {
                item = CacheLookup[key];
            }
            return item;
        }

        /// <summary>
        /// Adds the supplied item to the collection of cached items.
        /// </summary>
        private void Add(CacheItem<TKey, TValue> itemToCache)
        {
            CacheItem<TKey, TValue> existingItem;
            if (CacheLookup.TryGetValue(itemToCache.Key, out existingItem))
            {
                Remove(existingItem);
            }
            // Runs after any same-key entry was removed, so replacing a key in a full cache never
            // evicts another item. With MaxCacheSize 2 holding A and B, re-adding B leaves A in
            // place.
            if (NewestToOldestItems.Count >= MaxCacheSize)
            {
                RemoveOldest();
            }
            // Dictionary.Add throws on a duplicate key; the earlier removal of an existing entry
            // keeps this from happening.
            CacheLookup.Add(itemToCache.Key, itemToCache);
            // New items go to the front, so the last node is always the oldest, and a replaced key
            // counts as newest again.
            NewestToOldestItems.AddFirst(itemToCache);
        }

        /// <summary>
        /// Removes the oldest item in the cache.
        /// </summary>
        private void RemoveOldest()
        {
            // The guard only matters if the cache is empty, which Add never causes because
            // MaxCacheSize is at least one.
            if (NewestToOldestItems.Count > 0)
            {
                CacheItem<TKey, TValue> item = NewestToOldestItems.Last.Value;
                // The key is read from the node before it is unlinked, so the dictionary and the
                // list drop the same entry.
                CacheLookup.Remove(item.Key);
                NewestToOldestItems.RemoveLast();
            }
        }

        /// <summary>
        /// Determines if a cached item should be considered expired.
        /// </summary>
        private bool IsCachedItemExpired(CacheItem<TKey, TValue> item)
        {
            bool isExpired = false;
            // A timeout of zero or less turns expiry off, and items then leave only by eviction,
            // replacement or Remove.
            if (DoesCacheExpire)
            {
                // Age is measured from when the item was created, not last read, so reads never
                // extend its life. With a timeout of 500, an item read at 499 ms is a hit and one
                // read at 500 ms is a miss.
                isExpired = (DateTime.UtcNow - item.CreateTime).TotalMilliseconds >= TimeoutInMilliseconds;
            }
            return isExpired;
        }
    }

    /// <summary>
    /// A simple data structure which represents the item stored in a cache.
    /// </summary>
    public class CacheItem<TKey, TValue>
    {
        public CacheItem(TKey key, TValue value)
        {
            Key = key;
            Value = value;
            CreateTime = DateTime.UtcNow;
        }

        public TKey Key
        {
            get;
            private set;
        }

        public DateTime CreateTime
        {
            get;
            private set;
        }

        public TValue Value
        {
            get;
            set;
        }
    }
}
