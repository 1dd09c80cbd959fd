using System;

namespace LanbeLio.Client.Net
{
    /// <summary>
    /// A request to one of the server's deep links: where it goes and the body it posts.
    /// </summary>
    public interface IRequest
    {
        Uri Address { get; }

        string GetBody();
    }
}
