using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace FENDALIO.ComWrappers 
{
    /// <summary>
    /// Holds COM objects so they can be released together; Dispose releases each once but never
    /// clears the list.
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
        }

        public void Dispose()
        {
            ReleaseAll();
        }
    }
}
