/*
 * COM callback registered through RegisterAuthenticationCallback that signals an authentication
 * token is needed.
 */
namespace FENDALIO.Interfaces.Empower
{
    using System.Runtime.InteropServices;

    [Guid("5517A629-D83E-465C-92DC-C1028929C201")]
    [ComVisible(true)]
    public interface IAuthenticationCallback
    {
        [DispId(1)]
        void AuthenticationTokenRequired();
    }
}
