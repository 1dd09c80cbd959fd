/*
 * Finds child windows of a parent that satisfy a predicate, through Win32 EnumChildWindows and
 * instance callbacks. Each public call stores its predicate and result holders in fields that the
 * callbacks read, so results sit in shared instance state until the next call replaces them.
 */
using System.Collections.Generic;

namespace FENDALIO.WindowsHelper
    {
    using System;

    using PlatformInvoke;

    public class WindowFinder
        {
        public IList<IntPtr> FindWindows(IntPtr parent, Func<IntPtr, bool> criteria) 
            {
            // A new list is made on each call, so a list returned earlier is never cleared by
            // later searches.
            _findWindowsResults = new List<IntPtr>();
            _findWindowsCriteria  = criteria;
            User32.EnumChildWindows(parent, FindWindows, IntPtr.Zero);
            return _findWindowsResults;
            }


        public IntPtr FindFirstWindow(IntPtr parent, Func<IntPtr, bool> criteria)
            {
            _findWindowsResults = new List<IntPtr>();
            _findSingleWindowResult = IntPtr.Zero;
            _findWindowsCriteria = criteria;
            User32.EnumChildWindows(parent, FindSingleWindow, IntPtr.Zero);
            return _findSingleWindowResult;
            }

        private List<IntPtr> _findWindowsResults;
        private IntPtr _findSingleWindowResult;
        private Func<IntPtr, bool> _findWindowsCriteria;

        private bool FindWindows(IntPtr hwnd, IntPtr lparam) 
            {
            if (_findWindowsCriteria(hwnd))
                {
                _findWindowsResults.Add(hwnd);
                }

            return true;
            }


        private bool FindSingleWindow(IntPtr hwnd, IntPtr lparam)
            {
            if (_findWindowsCriteria(hwnd))
                {
                _findSingleWindowResult = hwnd;
                // Returning false stops EnumChildWindows, so the first match in enumeration order
                // is kept. With no match the result stays IntPtr.Zero.
                return false;
                }

            return true;
            }

        }
    }
