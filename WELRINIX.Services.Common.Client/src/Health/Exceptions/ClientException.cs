/*
 * Base for client-reported exceptions: subclasses fix the Category, while ErrorCode and a stack
 * trace can be set from outside.
 */
using System;

namespace WELRINIX.Services.Common.Client.Health.Exceptions {
   public abstract class ClientException : ApplicationException {
      private string stackTrace;

      public int ErrorCode { get; set; }

      /// <summary>
      /// A trace given through SetStackTrace wins; a null or empty one falls back to the runtime's
      /// own trace.
      /// </summary>
      public override string StackTrace {
         get {
            if (!string.IsNullOrEmpty(stackTrace))
               return stackTrace;

            return base.StackTrace;
         }
      }

      public abstract ExceptionCategories Category { get; }

      protected ClientException(string message)
         : base(message) { }

      public void SetStackTrace(string stackTrace) {
         this.stackTrace = stackTrace;
      }
   }
}
