using System;

namespace WELRINIX.Clients.Office.Common.Utilities
{
    internal static class ReflectionUtilities
    {
        public static object GetDefaultType(this Type type)
        {
            // Reference types default to null; value types get a new default instance.
            if (!type.IsValueType)
            {
                return null;
            }

            return Activator.CreateInstance(type);
        }

        public static bool IsNullableType(this Type type)
        {
            // True only for Nullable<T> itself, such as int?; a plain int returns false.
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>);
        }
    }
}
