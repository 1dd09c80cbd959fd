namespace LanbeLio.Client
{
    /// <summary>
    /// Ids of the Outlook deep links, served under the same /Excel/ handler.
    /// </summary>
    public enum OutlookLinkId
    {
    }
}
