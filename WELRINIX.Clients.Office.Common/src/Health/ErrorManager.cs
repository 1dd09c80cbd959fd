using System.Runtime.InteropServices;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using WELRINIX.Services.Common.Client.Health;
using WELRINIX.Services.Common.Client.Health.Exceptions;

namespace WELRINIX.Clients.Office.Common.Health
{
    /// <summary>
    /// Takes errors that script or native callers report and runs them through the exception
    /// policy named by PolicyName.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class ErrorManager : IErrorManager
    {
        public string PolicyName { get; set; }

        public bool HandleError(ExceptionCategories exceptionCategory, string message, int errorCode, string stackTrace)
        {
            var exception = exceptionCategory.CreateException(message);
            exception.ErrorCode = errorCode;
            exception.SetStackTrace(stackTrace);

            return ExceptionPolicy.HandleException(exception, this.PolicyName);
        }
    }
}
