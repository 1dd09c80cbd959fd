namespace FENDALIO.WordLinking
{
    /// <summary>
    /// Trace event ids of the Word link manager's clipboard work.
    /// </summary>
    public enum MessageId
    {
        CopyPaste = 8001
    }
}
