using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Common.Models
{
    /// <summary>
    /// Keeps COM objects handed to the model, and releases them all at once on Dispose.
    /// </summary>
    public class ComObjectCache : IDisposable
    {
        private readonly List<object> comObjects = new List<object>();

        /// <summary>
        /// Returns its argument, so a call can wrap an expression. Null is returned but not kept.
        /// </summary>
        public T Add<T>(T comObject)
        {
            if (comObject != null)
            {
                lock (this.comObjects)
                {
                    this.comObjects.Add(comObject);
                }
            }

            return comObject;
        }

        public void Dispose()
        {
            object[] released;
            lock (this.comObjects)
            {
                // Copying and clearing under the lock, then releasing outside it, means a second
                // Dispose finds nothing and releases nothing twice.
                released = this.comObjects.ToArray();
                this.comObjects.Clear();
            }

            foreach (var comObject in released)
            {
                // Objects that are not COM objects are dropped without a release.
                if (Marshal.IsComObject(comObject))
                {
                    Marshal.ReleaseComObject(comObject);
                }
            }
        }
    }
}
