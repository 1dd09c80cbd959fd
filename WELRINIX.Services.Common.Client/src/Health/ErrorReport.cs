using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Services.Common.Client.Health {
   /// <summary>
   /// The report that IErrorReportFactory hands out: filled in by the caller, then posted to the
   /// errors service by Submit.
   /// </summary>
   [ComVisible(true)]
   [ClassInterface(ClassInterfaceType.None)]
   public class ErrorReport : IErrorReport {
      private readonly string errorsUri;

      private readonly string accessToken;

      public ErrorReport(string errorsUri, string accessToken) {
         this.errorsUri = errorsUri;
         this.accessToken = accessToken;
         this.GlobalId = Guid.NewGuid().ToString();
      }

      public string Client { get; set; }

      public ExceptionCategories ExceptionCategory { get; set; }

      public string ManagedExceptionType { get; set; }

      public int ErrorCode { get; set; }

      public string Message { get; set; }

      public string StackTrace { get; set; }

      public string GlobalId { get; set; }

      public int EventCode { get; set; }

      public void Submit() {
         this.Submit(errorsUri, accessToken);
      }
   }
}
