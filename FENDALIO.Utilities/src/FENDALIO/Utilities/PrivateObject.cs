/*
 * Wraps an object so that its instance fields can be read or written, and its instance methods
 * called, by name through reflection, whether they are public or not.
 */
using System.Reflection;

namespace FENDALIO.Utilities
{
    public class PrivateObject
    {
       private object _object;

       public PrivateObject(object o)
       {
           _object = o;

       }

       public void SetField(string fieldName, object fieldValue)
       {
           var type = _object.GetType();
           // Only fields visible on the runtime type are searched, so private fields declared in a
           // base class are not found; a name that is not found leaves field null, and the next
           // line then throws.
           var field = type.GetField(fieldName, BindingFlags.Instance  | BindingFlags.Public | BindingFlags.NonPublic);
           field.SetValue(_object, fieldValue);
       }

       public object GetField(string fieldName)
       {
           var type = _object.GetType();
           var field = type.GetField(fieldName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
           return field.GetValue(_object);

       }

       public object Invoke(string methodName, object[] args = null)
       {
           var type = _object.GetType();
           return type.InvokeMember(methodName, BindingFlags.InvokeMethod |
                            BindingFlags.NonPublic | BindingFlags.Public |
                            BindingFlags.Instance, null, _object, args);
       }
    }
}
