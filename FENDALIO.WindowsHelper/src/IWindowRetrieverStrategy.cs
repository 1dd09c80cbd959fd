/*
 * Declares a lookup of a window handle by class, caption and parent.
 */
using System;

// ReSharper disable once CheckNamespace
namespace FENDALIO.WindowsHelper
    {
    public interface IWindowRetrieverStrategy
        {
        IntPtr GetWindow(string className, string captionName, IntPtr parent, bool throwOnNotFound = false);
        }
    }
