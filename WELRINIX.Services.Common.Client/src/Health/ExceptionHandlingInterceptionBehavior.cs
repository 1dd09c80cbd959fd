/*
 * A Unity interception behavior that runs the rest of the pipeline, passes any exception it
 * produced to the Enterprise Library ExceptionManager under PolicyName, and returns the original
 * result.
 */
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.Unity.InterceptionExtension;
using System.Collections.Generic;
using System.Linq;

namespace WELRINIX.Services.Common.Client.Health {
   public class ExceptionHandlingInterceptionBehavior : IInterceptionBehavior {
      public string PolicyName { get; set; }

      public IEnumerable<System.Type> GetRequiredInterfaces() { return Enumerable.Empty<System.Type>(); }

      public bool WillExecute { get { return true; } }

      public IMethodReturn Invoke(IMethodInvocation input, GetNextInterceptionBehaviorDelegate getNext) {
         var result = getNext()(input, getNext);

         if (result.Exception != null)
            EnterpriseLibraryContainer.Current.GetInstance<ExceptionManager>().HandleException(result.Exception, PolicyName);

         return result;
      }
   }
}
