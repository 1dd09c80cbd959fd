namespace FENDALIO.WindowsHelper
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.Linq;
    using FENDALIO.Exceptions;
    using FENDALIO.PlatformInvoke;
    using MITEZA.Localization;

    /// <summary>
    /// Utilizes windows enumeration, and caches the results for later use
    /// </summary>
    public class CachingEnumeratingWindowStrategy : IWindowRetrieverStrategy
    {
        #region Supporting Types

        private class StoredWindows
        {
            public Dictionary<string, IntPtr> WindowsByCaption { get; set; }
            public Dictionary<string, IntPtr> WindowsByClass { get; set; }
            public Dictionary<Tuple<string, string>, IntPtr> WindowsByClassAndCaption { get; set; }

            public StoredWindows()
            {
                this.WindowsByCaption = new Dictionary<string, IntPtr>();
                this.WindowsByClass = new Dictionary<string, IntPtr>();
                this.WindowsByClassAndCaption = new Dictionary<Tuple<string, string>, IntPtr>();
            }
        }
        #endregion

        /// <summary>
        /// The cache is keyed by parent handle, and each StoredWindows keeps the first child seen
        /// for each key. This class is not safe for concurrent callers.
        /// </summary>
        private Dictionary<IntPtr, StoredWindows> _allWindows = new Dictionary<IntPtr, StoredWindows>();

        /// <summary>
        /// EnumCallback writes into this field, so PopulateWindows must set it before enumerating.
        /// </summary>
        private StoredWindows _windowsToPopulate;

        #region IWindowRetrieverStrategy Members

        /// <summary>
        /// Retrieves window using by looking in available cached information about windows.
        /// </summary>
        /// <param name="className">Name of the class of the window being sought.</param>
        /// <param name="captionName">Caption of the window being sought.</param>
        /// <param name="parent">Pointer to window on whose <see cref="System.Windows.Forms.Control.Controls"/> it
        ///   exists.</param>
        /// <param name="throwOnNotFound">Indicates if an exception is to be thrown if the window is not found.</param>
        /// <returns>The <see cref="IntPtr"/> to window's handle.</returns>
        public IntPtr GetWindow(string className, string captionName, IntPtr parent, bool throwOnNotFound = false)
        {
            if (parent == IntPtr.Zero)
            {
                Process process = Process.GetCurrentProcess();
                parent = process.MainWindowHandle;
            }

            bool retrying = false;

            StoredWindows storedWindows;
            // A cache miss populates the cache immediately and marks the lookup as already fresh,
            // so no second enumeration happens.
            if (!this._allWindows.TryGetValue(parent, out storedWindows))
            {
                storedWindows = this.PopulateWindows(parent);
                retrying = true;
            }
            
            IntPtr window = this.GetWindow(className, captionName, storedWindows, false);

            // A stale handle, one destroyed since caching, is treated the same as a missing entry.
            if (window == IntPtr.Zero || !User32.IsWindow(window))
            {
                if (!retrying)
                {
                    storedWindows = this.PopulateWindows(parent);
                    // The cache is rebuilt once for a cached parent and the lookup retried, and
                    // then throwOnNotFound is ignored; a window that is still missing returns
                    // IntPtr.Zero.
                    return this.GetWindow(className, captionName, storedWindows, throwOnNotFound);
                }
            
                if (throwOnNotFound)
                {
                    throw new WindowNotFoundException(String.Format(ResourceStrings.WindowsHelper_NoWindowFoundForClassCaption, className, captionName));
                }

                return window;
            }

            return window;
        }

        #endregion IWindowRetrieverStrategy Members

        /// <summary>
        /// Retrieves window using the value of the displacement comparer.
        /// </summary>
        /// <param name="className">Name of the class of the window being sought.</param>
        /// <param name="parent">Pointer to window on whose <see cref="System.Windows.Forms.Control.Controls"/> it exists.</param>
        /// <param name="comparer">Comparer function evaluates based on offest from TOP of screen or LEFT of screen. Returns negative if window is behind/right of potential window or positive if window is in front/left of potential window.</param>
        /// <returns>The <see cref="IntPtr"/> to window's handle.</returns>
        public IntPtr GetSpecifiedWindow(string className, IntPtr parent, Func<int, int, int> comparer)
        {
            if (parent == IntPtr.Zero)
            {
                Process process = Process.GetCurrentProcess();
                parent = process.MainWindowHandle;
            }

            StoredWindows storedWindows;
            // Unlike GetWindow, this never refreshes the cache or checks IsWindow, so a cached
            // destroyed window can be returned.
            if (!this._allWindows.TryGetValue(parent, out storedWindows))
            {
                storedWindows = this.PopulateWindows(parent);
            }

            return this.GetWindow(className, storedWindows, comparer);
        }

        /// <summary>
        /// Returns window with passed class name based on the comparer passed in. 
        /// </summary>
        /// <param name="className">Name of class.</param>
        /// <param name="storedWindows">Collection of stored windows.</param>
        /// <param name="comparer">Function that compares two integers. Returning negative if first is behind/right of the second and positive if first is in front/left of second.</param>
        /// <returns>Chosen window</returns>
        private IntPtr GetWindow(string className, StoredWindows storedWindows, Func<int, int, int> comparer)
        {
            IntPtr retValue = IntPtr.Zero;

            try
            {
                // Only the class-and-caption table is scanned, so every cached caption variant of
                // the class takes part.
                var matchingWindows = storedWindows.WindowsByClassAndCaption.Where(window => window.Key.Item1.Equals(className)).Select(window => window.Value).ToList();
                if (matchingWindows.Any())
                {
                    if (matchingWindows.Count == 1)
                    {
                        retValue = matchingWindows.First();
                    }
                    else
                    {
                        var windowDisplacements = matchingWindows.Select(window => new Tuple<IntPtr, Rectangle>(window, User32.GetWindowRectangle(window))).ToList();
                        var chosenDisplacement = windowDisplacements.First();
                        foreach (var windowDisplacement in windowDisplacements)
                        {
                            // Only the Y offsets are compared. A positive result moves the choice
                            // to the candidate, so with a comparer of (a, b) => b - a, the topmost
                            // window wins.
                            var compareResult = comparer(windowDisplacement.Item2.Y, chosenDisplacement.Item2.Y);
                            if (!windowDisplacement.Equals(chosenDisplacement) && compareResult > 0)
                            {
                                chosenDisplacement = windowDisplacement;
                            }
                        }
                        retValue = chosenDisplacement.Item1;
                    }
                }
            }
            catch (KeyNotFoundException)
            {
                return IntPtr.Zero;
            }

            return retValue;
        }

        /// <summary>
        /// Returns window with passed caption and class, if they exist.
        /// </summary>
        /// <param name="className">Name of the class of the window being sought</param>
        /// <param name="captionName">Caption of the window being sought.</param>
        /// <param name="storedWindows">All cached data related to existing windows</param>
        /// <param name="throwOnNotFound">Indicates if an exception is to be thrown if the window is not found.</param>
        /// <returns>The window with the specified class and caption or <see cref="IntPtr.Zero">NullHandle</see>.</returns>
        private IntPtr GetWindow(String className, String captionName, StoredWindows storedWindows, bool throwOnNotFound)
        {
            IntPtr window;
            try
            {
                // A class-only lookup happens when the caption is empty. When both are empty, the
                // class indexer is given a null or empty key and throws, or finds the empty key.
                if (string.IsNullOrEmpty(captionName))
                {
                    // Only the first enumerated child with this class is stored, so the result
                    // depends on enumeration order.
                    window = storedWindows.WindowsByClass[className];
                }
                else if (string.IsNullOrEmpty(className))
                {
                    window = storedWindows.WindowsByCaption[captionName];
                }
                else
                {
                    window = storedWindows.WindowsByClassAndCaption[new Tuple<string, string>(className, captionName)];
                }
            }
            catch (KeyNotFoundException)
            {
                return IntPtr.Zero;
            }

            return window;
        }

        /// <summary>
        /// (Re)populates the cache of existing windows.
        /// </summary>
        /// <param name="parent">Root parent for lookup</param>
        /// <returns>The cached window data that was populated.</returns>
        private StoredWindows PopulateWindows(IntPtr parent)
        {
            // The old entry is replaced before enumeration, so a failure partway through leaves a
            // partial cache for this parent.
            this._allWindows.Remove(parent);
            this._windowsToPopulate = new StoredWindows();
            this._allWindows[parent] = this._windowsToPopulate;
            // EnumChildWindows visits all descendants, not only direct children, unlike
            // FindWindowEx.
            User32.EnumChildWindows(parent, EnumCallback, IntPtr.Zero);

            return this._windowsToPopulate;
        }

        private Boolean EnumCallback(IntPtr hWnd, IntPtr lParam)
        {
            String caption = User32.GetWindowText(hWnd);
            String className = User32.GetClassName(hWnd);

            // The first window wins for each key; later duplicates are ignored.
            if (!this._windowsToPopulate.WindowsByCaption.ContainsKey(caption))
            {
                this._windowsToPopulate.WindowsByCaption[caption] = hWnd;
            }

            if (!this._windowsToPopulate.WindowsByClass.ContainsKey(className))
            {
                this._windowsToPopulate.WindowsByClass[className] = hWnd;
            }

            Tuple<String,String> key = new Tuple<string, string>(className, caption);
            if (!this._windowsToPopulate.WindowsByClassAndCaption.ContainsKey(key))
            {
                this._windowsToPopulate.WindowsByClassAndCaption[key] = hWnd;
            }

            // Returning true continues enumeration across all descendants.
            return true;
        }
    }
}
