/*
 * Seventeen toast kinds take values 0 to 16 in declared order; Information, ERROR and WARNING
 * alias 0, 1 and 2.
 */
namespace FENDALIO.Interfaces
{
    public enum ToastNotificationType
    {
        Info,
        Error,
        Warning,
        Success,
        Default,
        Alert,
        Confirmation,
        ErrorOrWarning,
        Exclamation,
        Failure,
        Green,
        InfoOrSuccess,
        Notification,
        Notify,
        Orange,
        Persistent,
        ShowShort1Second,
        Information = Info,
        ERROR = Error,
        WARNING = Warning,
    }
}
