using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;

namespace LanbeLio.OfficeFormulas.ContentCache
{
    /// <summary>
    /// Type, property and constructor look-ups of the cache, kept once per type, and the byte
    /// form in which field values are stored.
    /// </summary>
    public static class ReflectionCache
    {
        private static readonly ConcurrentDictionary<Type, PropertyInfo[]> s_properties = new ConcurrentDictionary<Type, PropertyInfo[]>();
        private static readonly ConcurrentDictionary<string, Type> s_types = new ConcurrentDictionary<string, Type>();

        /// <summary>
        /// The name under which a type is stored: its full name and the simple name of its
        /// assembly, which GetTypeFromName resolves again.
        /// </summary>
        public static string GetFullTypeName(Type type)
        {
            return type.FullName + ", " + type.Assembly.GetName().Name;
        }

        public static Type GetTypeFromName(string typeName)
        {
            return s_types.GetOrAdd(typeName, name => Type.GetType(name, true));
        }

        public static PropertyInfo[] GetProperties(Type type)
        {
            return s_properties.GetOrAdd(type, t => t.GetProperties(BindingFlags.Public | BindingFlags.Instance));
        }

        public static T GetNewObject<T>()
        {
            return (T)GetNewObject(typeof(T));
        }

        public static object GetNewObject(Type type)
        {
            return Activator.CreateInstance(type, true);
        }

        public static object GetNewObject(string typeName)
        {
            return GetNewObject(GetTypeFromName(typeName));
        }

        /// <summary>
        /// True when the property holds something other than its type's default value.
        /// </summary>
        public static bool IsSet(PropertyInfo property, object item)
        {
            object value = property.GetValue(item, null);
            if (value == null)
                return false;
            Type type = property.PropertyType;
            return !type.IsValueType || !value.Equals(Activator.CreateInstance(type));
        }

        public static byte[] GetBytesForObject(object value)
        {
            using (var stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, value);
                return stream.ToArray();
            }
        }

        public static object GetObjectFromBytes(Type type, byte[] bytes)
        {
            using (var stream = new MemoryStream(bytes))
            {
                object value = new BinaryFormatter().Deserialize(stream);
                return type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type);
            }
        }
    }
}
