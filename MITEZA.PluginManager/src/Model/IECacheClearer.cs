using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace MITEZA.PluginManager.Model
{
    /// <summary>
    /// A class capable of deleting entries in the Internet Explorer cache
    /// </summary>
    internal class IECacheClearer
    {
        /// <summary>
        /// Deletes cache entries that match the supplied filter.
        /// </summary>
        public void DeleteCacheEntries(Func<string, bool> filter, bool includeCookies)
        {
            // Calculate set of urls to delete from the cache
            IEnumerable<string> urlsToDelete = EnumerateCache(includeCookies).Where(cacheEntryUrl => filter(cacheEntryUrl));

            // The filter runs lazily while the deletes proceed, so entries are deleted as the
            // enumeration walks the cache rather than after it finishes.
            DeleteCacheEntries(urlsToDelete);
        }

        /// <summary>
        /// Deletes cache entries listed in the supplied urls enumeration
        /// </summary>
        /// <param name="urls">The urls to the cache items to delete</param>
        private void DeleteCacheEntries(IEnumerable<string> urls)
        {
            // A failed delete is only logged; the loop carries on with the remaining urls and
            // nothing is reported back to the caller.
            foreach (string url in urls)
            {
                int lastError = this.DeleteCacheEntry(url);
                if (lastError != 0)
                {
                    FENDALIO.Logging.Logger.Default.Error(string.Format("Error deleting {0}: {1}", url, lastError));
                }
            }
        }

        /// <summary>
        /// Returns zero on success, otherwise the Win32 error captured straight after the call,
        /// before any other call could overwrite it.
        /// </summary>
        private int DeleteCacheEntry(string url)
        {
            if (!WinInet.DeleteUrlCacheEntry(url))
            {
                return Marshal.GetLastWin32Error();
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Enumerates the urls of all cache entries, leaving out cookies unless they are requested
        /// </summary>
        /// <returns>A list of cache entry urls</returns>
        private IEnumerable<string> EnumerateCache(bool includeCookies)
        {
            int entryByteSize = 0;

            // Query how much space to allocate first; error code 259 tells us that the cache is empty
            WinInet.FindFirstUrlCacheEntry(null, IntPtr.Zero, ref entryByteSize);
            // The first call passes no buffer, so it fails on purpose and writes the required size
            // into entryByteSize; only the "no more items" code means the cache is empty.
            int lastError = Marshal.GetLastWin32Error();
            if (lastError == (int)WinInet.Error.ERROR_NO_MORE_ITEMS)
            {
                yield break; // Nothing in cache
            }

            // Allocate enough space from the buffer
            int bufferByteSize = entryByteSize;
            // The buffer is sized from the probe call; a later entry larger than this is handled
            // by growing the buffer inside the loop.
            IntPtr bufferPtr = Marshal.AllocHGlobal(bufferByteSize);
            IntPtr hEnum = IntPtr.Zero;

            try
            {
                // Start the enumeration
                hEnum = WinInet.FindFirstUrlCacheEntry(null, bufferPtr, ref entryByteSize);
                bool hasNextItem;
                do
                {
                    // The url strings are copied out of unmanaged memory here, so they stay valid
                    // after the buffer is reused or freed.
                    WinInet.INTERNET_CACHE_ENTRY_INFO bufferObj = Marshal.PtrToStructure<WinInet.INTERNET_CACHE_ENTRY_INFO>(bufferPtr);

                    // Cookie entries are skipped unless includeCookies is set; the check uses the
                    // flag bit, so entries carrying other flags as well are still recognised as
                    // cookies.
                    if (includeCookies)
                    {
                        yield return bufferObj.lpszSourceUrlName;
                    }
                    else if ((bufferObj.CacheEntryType & (int)WinInet.CacheItemType.COOKIE_CACHE_ENTRY) != (int)WinInet.CacheItemType.COOKIE_CACHE_ENTRY)
                    {
                        yield return bufferObj.lpszSourceUrlName;
                    }

                    // Reset for next use
                    entryByteSize = bufferByteSize;

                    // Location of the next item
                    hasNextItem = WinInet.FindNextUrlCacheEntry(hEnum, bufferPtr, ref entryByteSize);
                    lastError = Marshal.GetLastWin32Error();

                    // A failed call that reports a larger needed size means the next entry did not
                    // fit; the buffer is grown and the call is made again to retry that same entry,
                    // which the enumeration has not yet advanced past.
                    if (!hasNextItem && entryByteSize > bufferByteSize && lastError != (int)WinInet.Error.ERROR_NO_MORE_ITEMS)
                    {
                        bufferByteSize = entryByteSize;
                        // ReAllocHGlobal may move the block, so bufferPtr must be reassigned
                        // before the retry reads from it.
                        bufferPtr = Marshal.ReAllocHGlobal(bufferPtr, (IntPtr)bufferByteSize);
                        entryByteSize = bufferByteSize;
                        hasNextItem = WinInet.FindNextUrlCacheEntry(hEnum, bufferPtr, ref entryByteSize);
                    }
                } while (hasNextItem);
            }
            finally
            {
                // The finally also runs when the caller stops iterating early and disposes the
                // enumerator, so the handle and buffer are released in that case too.
                if (hEnum != IntPtr.Zero)
                {
                    WinInet.FindCloseUrlCache(hEnum);
                }
                Marshal.FreeHGlobal(bufferPtr);
            }
        }

        /// <summary>
        /// Nested wrapper class for the Win32 WinInet APIs that we need to enumerate and delete the cache
        /// </summary>
        class WinInet
        {
            /// <summary>
            /// CharSet.Auto picks the wide entry points on current Windows, which must match the
            /// Auto charset on the struct so the string fields marshal correctly.
            /// </summary>
            [DllImport("wininet.dll", SetLastError = true, CharSet = CharSet.Auto)]
            public static extern IntPtr FindFirstUrlCacheEntry([MarshalAs(UnmanagedType.LPTStr)] string lpszUrlSearchPattern, IntPtr lpFirstCacheEntryInfo, ref int lpdwFirstCacheEntryInfoBufferSize);

            [DllImport("wininet.dll", SetLastError = true, CharSet = CharSet.Auto)]
            public static extern bool FindNextUrlCacheEntry(IntPtr hEnumHandle, IntPtr lpNextCacheEntryInfo, ref int lpdwNextCacheEntryInfoBufferSize);

            [DllImport("wininet.dll")]
            public static extern bool FindCloseUrlCache(IntPtr hEnumHandle);

            [DllImport("wininet.dll", SetLastError = true, CharSet = CharSet.Auto)]
            public static extern bool DeleteUrlCacheEntry(string lpszUrlName);

            /// <summary>
            /// Field order and sizes must match the native layout exactly, because PtrToStructure
            /// reads the buffer by position.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
            public struct INTERNET_CACHE_ENTRY_INFO
            {
                public int dwStructSize;
                [MarshalAs(UnmanagedType.LPTStr)] public string lpszSourceUrlName;
                [MarshalAs(UnmanagedType.LPTStr)] public string lpszLocalFileName;
                public int CacheEntryType;
                public int dwUseCount;
                public int dwHitRate;
                public int dwSizeLow;
                public int dwSizeHigh;
                public System.Runtime.InteropServices.ComTypes.FILETIME LastModifiedTime;
                public System.Runtime.InteropServices.ComTypes.FILETIME ExpireTime;
                public System.Runtime.InteropServices.ComTypes.FILETIME LastAccessTime;
                public System.Runtime.InteropServices.ComTypes.FILETIME LastSyncTime;
                public System.IntPtr lpHeaderInfo;
                public int dwHeaderInfoSize;
                public System.IntPtr lpszFileExtension;
                public int dwExemptDelta;
            }

            [Flags]
            public enum CacheItemType
            {
                NORMAL_CACHE_ENTRY = 1,
                /// <summary>
                /// Tested as a bit flag because an entry's type can combine several of these
                /// values.
                /// </summary>
                COOKIE_CACHE_ENTRY = 0x00100000,
                URLHISTORY_CACHE_ENTRY = 0x00200000
            }

            public enum Error: int
            {
                /// <summary>
                /// The Win32 "no more items" code, returned both when the cache is empty and when
                /// the enumeration is finished.
                /// </summary>
                ERROR_NO_MORE_ITEMS = 259
            }
        }
    }
}
