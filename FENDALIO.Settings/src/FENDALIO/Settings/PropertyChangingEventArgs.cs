/*
 * Carries the name of a property about to change, plus a Cancel flag that handlers can set.
 */
using System;

namespace FENDALIO.Settings
{
    public class PropertyChangingEventArgs : EventArgs
    {
        public PropertyChangingEventArgs(string propertyName)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; private set; }

        public bool Cancel { get; set; }
    }
}
