/*
 * Builds the ClientException subclass that matches a category, through reflection.
 */
using System;
using System.Collections.Generic;

namespace WELRINIX.Services.Common.Client.Health.Exceptions {
   public static class ExceptionUtilities {
      private static readonly Dictionary<ExceptionCategories, Type> exceptionCategories = new Dictionary<ExceptionCategories, Type>
            {
                { ExceptionCategories.Javascript, typeof(JavascriptException) },
                { ExceptionCategories.Managed, typeof(ManagedException) },
                { ExceptionCategories.Unmanaged, typeof(UnmanagedException) }
            };

      public static ClientException CreateException(this ExceptionCategories category, string message) {
         // Each mapped type needs a public constructor taking one string; a category missing from
         // the map throws KeyNotFoundException.
         return (ClientException)Activator.CreateInstance(exceptionCategories[category], new object[] { message });
      }
   }
}
