namespace LanbeLio.Client.Windows
{
    /// <summary>
    /// Trace event ids of the shared forms.
    /// </summary>
    public enum CommonUIEventType
    {
        FORM_INFORMATION = 1
    }
}
