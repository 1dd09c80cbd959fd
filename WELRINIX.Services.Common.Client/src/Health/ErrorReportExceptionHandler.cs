/*
 * An Enterprise Library exception handler that submits at most one error report per exception
 * object and marks the exception so later handling skips it. An aggregate is flattened and each
 * inner exception is handled on its own. A ClientException reports its own category and error
 * code; any other exception is reported as a managed exception with its type name.
 */
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.Configuration;
using WELRINIX.Services.Common.Client.Health.Exceptions;
using System;
using System.Collections.Specialized;

namespace WELRINIX.Services.Common.Client.Health {
   [ConfigurationElementType(typeof(CustomHandlerData))]
   public class ErrorReportExceptionHandler : IExceptionHandler {
      public const string SuppressReport = "SuppressReport";

      /// <summary>
      /// Enterprise Library's custom handler configuration calls this NameValueCollection
      /// constructor; the values are not used.
      /// </summary>
      public ErrorReportExceptionHandler(NameValueCollection values) { }

      public Exception HandleException(Exception exception, Guid handlingInstanceId) {
         var agEx = exception as AggregateException;

         if (agEx != null) {
            // Process each inner exception
            foreach (Exception ex in agEx.Flatten().InnerExceptions) {
               InnerHandleException(ex, handlingInstanceId);
            }

            // The aggregate itself is returned without being reported or marked; only its inner
            // exceptions are.
            return exception;
         }

         return InnerHandleException(exception, handlingInstanceId);
      }

      private Exception InnerHandleException(Exception exception, Guid handlingInstanceId) {
         // An exception already marked true in Data is returned untouched, so handling it again
         // does not report it twice.
         if (exception.Data.Contains(SuppressReport) && (bool)exception.Data[SuppressReport])
            return exception;

         // Cancellations are never reported.
         if (exception is OperationCanceledException)
            return exception;

         var errorReport = EnterpriseLibraryContainer
                  .Current
                  .GetInstance<IErrorReportFactory>()
                  .CreateErrorReport();

         errorReport.Message = exception.Message;

         var clientException = exception as ClientException;
         var healthException = exception as HealthException;
         // A HealthException with AllowSubmit false is returned without submitting, although a
         // report was already created above.
         if (healthException != null && !healthException.AllowSubmit)
            return exception;

         if (clientException == null) {
            errorReport.StackTrace = exception.StackTrace;
            errorReport.ExceptionCategory = ExceptionCategories.Managed;
            errorReport.ManagedExceptionType = exception.GetType().FullName;
            errorReport.EventCode = 100001;
         } else {
            errorReport.StackTrace = clientException.StackTrace;
            errorReport.ExceptionCategory = clientException.Category;
            errorReport.ErrorCode = clientException.ErrorCode;
            errorReport.EventCode = 100002;
         }

         errorReport.Submit();
         // The report's GlobalId and the suppress flag are stored only when absent, since Data.Add
         // throws on an existing key.
         if (!exception.Data.Contains("ID"))
            exception.Data.Add("ID", errorReport.GlobalId);
         if (!exception.Data.Contains(SuppressReport))
            exception.Data.Add(SuppressReport, true);

         return exception;
      }
   }
}
