/*
 * Keeps one object per requested type and window handle, so callers that pass the same window get
 * the same instance back. The main-window overloads look up the handle through GetMainWindow and
 * then call GetWindowScopedInstance. On a first request, that method creates the inner map for the
 * type and then the instance for the window. Both creations use double-checked locking: a lookup
 * without a lock, then a second lookup under the shared lock. Concurrent callers therefore build
 * only one map per type and call the constructor once per window.
 */
using System;
using System.Collections.Concurrent;

using LanbeLio.Client.InternalServices.Interfaces;

namespace LanbeLio.Client.InternalServices.Helpers
{
    public static class ApplicationServiceExtensions
    {
        /// <summary>
        /// The outer key is T and the inner key is the window handle; an entry stays until
        /// RemoveWindowScopedInstance removes it.
        /// </summary>
        private static ConcurrentDictionary<Type, ConcurrentDictionary<nint, object>> _scopedInstances =
            new ConcurrentDictionary<Type, ConcurrentDictionary<nint, object>>();
        private static object _instancesLock = new object();

        public static T GetMainWindowScopedInstance<T>(this IApplicationService applicationService)
            where T : new()
        {
            return applicationService.GetMainWindowScopedInstance<T>(() => new T());
        }

        public static T GetMainWindowScopedInstance<T>(this IApplicationService applicationService,
            Func<T> constructor)
        {
            return applicationService.GetWindowScopedInstance(constructor, applicationService.GetMainWindow());
        }

        public static void RemoveWindowScopedInstance<T>(this IApplicationService applicationService, nint window)
        {
            // Requires an earlier GetWindowScopedInstance call for T on any window, since the
            // indexer throws KeyNotFoundException for a type with no map.
            ConcurrentDictionary<nint, object> typeDict = _scopedInstances[typeof(T)];
            if (!typeDict.ContainsKey(window))
            {
                return;
            }
            lock (_instancesLock)
            {
                if (typeDict.ContainsKey(window))
                {
                    typeDict.TryRemove(window, out _);
                }
            }
            return;
        }

        public static T GetWindowScopedInstance<T>(this IApplicationService applicationService, Func<T> constructor, nint window)
        {
            object retVal;
            ConcurrentDictionary<nint, object> typeDict;
            if (!_scopedInstances.TryGetValue(typeof(T), out typeDict))
            {
                lock (_instancesLock)
                {
                    if (!_scopedInstances.TryGetValue(typeof(T), out typeDict))
                    {
                        _scopedInstances[typeof(T)] = typeDict = new ConcurrentDictionary<nint, object>();
                    }
                }
            }
            if (!typeDict.TryGetValue(window, out retVal))
            {
                lock (_instancesLock)
                {
                    if (!typeDict.TryGetValue(window, out retVal))
                    {
                        // The constructor runs while the shared lock is held, so instance creation
                        // for all types and windows is serialized.
                        retVal = constructor();
                        typeDict[window] = retVal;
                    }
                }
            }
            return (T)retVal;
        }
    }
}
