/*
 * Stored as plain integers in WELRINIXCustomException.Severity, which defaults to Error, 100.
 */
namespace WELRINIX.Services.Common.Client.DataContract.Exceptions
{
    public enum ErrorSeverityLevel
    {
        Warning = 1,
        Error = 100,
    }
}
