using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace FENDALIO.ComWrappers 
{
    /// <summary>
    /// Holds COM objects so they can be released together; ReleaseAll and Dispose release each
    /// once and clear the list.
    /// </summary>
    public class ComObjectLifetimeManager : IDisposable
    {
        private List<object> _comObjects = new List<object>();

        public void Add(object o)
        {
            _comObjects.Add(o);
        }

        public void ReleaseAll()
        {
            foreach (var c in _comObjects)
            {
                ComWrapperHelperFunctions.SafeComRelease(c);
            }
            _comObjects.Clear();
        }

        public void Dispose()
        {
            ReleaseAll();
        }
    }
}
