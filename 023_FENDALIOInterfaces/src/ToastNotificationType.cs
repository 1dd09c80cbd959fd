namespace FENDALIO.Interfaces
{
    /// <summary>
    /// Severity of a toast message, used with the DisplayToast command.
    /// </summary>
    public enum ToastNotificationType
    {
        Info,
        Error,
        Warning,
        Success,
    }
}
