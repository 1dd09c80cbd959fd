// Stand-in for Word's objects (Microsoft.Office.Interop.Word): the common part of the in-memory
// objects behind the interfaces: the owner, the application, and the values set on the object.
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    public abstract class StandInObject
    {
        internal object Owner;
        internal ApplicationClass App;
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        internal T Get<T>(string name, T fallback = default(T))
        {
            object value;
            return values.TryGetValue(name, out value) && value is T ? (T)value : fallback;
        }

        internal void Set(string name, object value)
        {
            values[name] = value;
        }

        /// <summary>The one object of type T that belongs to this object under the given name.</summary>
        internal object Child<T>(string name) where T : StandInObject, new()
        {
            object value;
            if (!values.TryGetValue(name, out value))
            {
                value = New<T>();
                values[name] = value;
            }
            return value;
        }

        internal T New<T>() where T : StandInObject, new()
        {
            return new T { Owner = this, App = App };
        }

        /// <summary>Copies the plain values (not the child objects) of another object of the same kind.</summary>
        internal void CopyValuesFrom(StandInObject other)
        {
            foreach (KeyValuePair<string, object> pair in other.values)
            {
                if (!(pair.Value is StandInObject))
                {
                    values[pair.Key] = pair.Value;
                }
                else if (values.TryGetValue(pair.Key, out object mine) && mine is StandInObject child && child.GetType() == pair.Value.GetType())
                {
                    child.CopyValuesFrom((StandInObject)pair.Value);
                }
                else
                {
                    StandInObject copy = (StandInObject)System.Activator.CreateInstance(pair.Value.GetType());
                    copy.Owner = this;
                    copy.App = App;
                    copy.CopyValuesFrom((StandInObject)pair.Value);
                    values[pair.Key] = copy;
                }
            }
        }

        internal static COMException Fail(string message)
        {
            // Word answers a call that its state does not allow with a COM error.
            return new COMException(message, unchecked((int)0x800A16B0));
        }

        internal static int ToIndex(object index)
        {
            return System.Convert.ToInt32(index);
        }
    }
}
