/*
 * Static argument checks that throw the standard argument exceptions, each with an optional
 * parameter name.
 */
using System;
using System.Collections.Generic;

namespace FENDALIO.Utilities
{
   public static class Guard
   {
      public static void CheckIndex(int index, Array array, string paramName = null)
      {
         // The bounds of the first dimension are used, so non-zero-based arrays also work: for a
         // zero-based array of length 3, index 3 exceeds the upper bound of 2 and throws.
         if(index < array.GetLowerBound(0) || index > array.GetUpperBound(0))
         {
            string nullParamName = (paramName ?? "index");
            throw new ArgumentOutOfRangeException(nullParamName);
         }
      }

      public static void CheckNull(object obj, string paramName = null)
      {
         if(obj == null)
            throw new ArgumentNullException(paramName);
      }

      public static TValue GetByKey<TKey,TValue>(TKey key, IDictionary<TKey, TValue> dictionary, string paramName = null)
      {
         if(!dictionary.ContainsKey(key))
         {
            // The missing key is passed as the exception's actual value; with paramName "rates",
            // the message reads "Key not found in rates".
            throw new System.ArgumentOutOfRangeException(paramName, key, "Key not found" + (!String.IsNullOrEmpty(paramName)? " in " + paramName : String.Empty));
         }

         return dictionary[key];
      }
   }
}
