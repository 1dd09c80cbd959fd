/*
 * Four severity levels; None, Partial, Error and FatalError are aliases sharing those same values.
 */
namespace FENDALIO.Linking.Api
{
    public enum ErrorSeverity
    {
        NoError,
        ValidationError,
        GlobalError,
        ValidationErrorInChangeSource,
        None = NoError,
        Partial = ValidationError,
        Error = ValidationErrorInChangeSource,
        FatalError = GlobalError
    }
}
