namespace FENDALIO.Linking.Interfaces
{
    /// <summary>
    /// Updates its collection of links.
    /// </summary>
    public interface IUpdateInvoker : ILinkActionInvoker<UpdateLinkActionResult>
    {
    }
}
