using System;
using System.Collections.Generic;
using FENDALIO.PlatformInvoke;

namespace FENDALIO.WindowsHelper
{
    public class WindowInfo
    {
        /// <summary>
        /// A trailing * turns the name into a prefix match; null matches any value.
        /// </summary>
        public String ClassName { get; set; } //can end with *
        public String Caption { get; set; } //can end with *        
        public Action<IntPtr> OnFound { get; set; }        
        public bool Found { get; set; }

        public WindowInfo(String className, String caption, Action<IntPtr> onFound)
        {
            ClassName = className;
            Caption = caption;
            OnFound = onFound;                        
        }
    }

    public class BulkWindowLoader
    {
        private List<WindowInfo> _windowsToFind;
        private int _windowsToFindCount;
        private int _foundWindowsCount;
        private IntPtr _parentWindow;        

        public BulkWindowLoader(IntPtr parentWindow, List<WindowInfo> windowsToFind)
        {   
            _windowsToFind = windowsToFind;
            _parentWindow = parentWindow;
            _windowsToFindCount = windowsToFind.Count;
        }

        /// <summary>
        /// Found flags and the count are reset, so the same loader can be run again.
        /// </summary>
        public void LoadWindows()
        {
            //Reset the state            
            _foundWindowsCount = 0;
            _windowsToFind.ForEach(windowInfo => windowInfo.Found = false);

            // FindWindows returning false stops the enumeration once every entry has matched.
            User32.EnumChildWindows(_parentWindow, FindWindows, IntPtr.Zero);
        }

        private Boolean FindWindows(IntPtr hWnd, IntPtr lParam)
        {
            // Each child window satisfies at most the first entry it matches that is not yet
            // Found.
            string className = User32.GetClassName(hWnd), windowText = null;
            int windowTextSize = 0;

            foreach (WindowInfo windowInfo in _windowsToFind)
            {
                if (windowInfo.Found)
                {
                    continue;
                }

                if ((windowInfo.ClassName != null) &&
                    ((windowInfo.ClassName.EndsWith("*") && !className.StartsWith(windowInfo.ClassName.Substring(0, windowInfo.ClassName.Length - 1))) ||
                    (!windowInfo.ClassName.EndsWith("*") && windowInfo.ClassName != className)))
                {
                    continue;
                }
                
                if (windowInfo.Caption != null)
                {                    
                    // The window text is read lazily and cached for this hWnd; it is read again
                    // with a larger buffer when a longer caption pattern needs it.
                    if (windowText == null || windowInfo.Caption.Length + 10 > windowTextSize)//Evaluate this only when need it - performacne reason: not every window has classname and caption specified, but when it does,the caption is evaluated only when class name matches
                    {
                        windowTextSize = windowInfo.Caption.Length + 10;
                        windowText = User32.GetWindowText(hWnd, windowTextSize); //10 ensures reserve space if the FENDALIO.Common.Frameworks.WindowsHelper.User32.GetWindowText() wasn't able to determine the real size                                                                          
                    }
                                        
                    if ((windowInfo.Caption.EndsWith("*") && !windowText.StartsWith(windowInfo.Caption.Substring(0, windowInfo.Caption.Length - 1))) ||
                        (!windowInfo.Caption.EndsWith("*") && windowInfo.Caption != windowText))
                    {                        
                        continue;                        
                    }
                }

                // OnFound must be set for every entry; it is invoked with no null check.
                windowInfo.OnFound(hWnd);
                windowInfo.Found = true;
                
                _foundWindowsCount++;

                // Duplicate entries in the list can keep this count from ever being reached, so
                // enumeration then runs over all children.
                if (_foundWindowsCount != _windowsToFindCount)
                {
                    return true;//continue search
                }                

                return false;//stop search
            }

            return true;//continue search
        }
    }
}
