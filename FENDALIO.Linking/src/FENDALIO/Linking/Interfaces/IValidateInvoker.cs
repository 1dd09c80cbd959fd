using FENDALIO.Linking.Validators;

namespace FENDALIO.Linking.Interfaces
{
    /// <summary>
    /// Validates its collection of links.
    /// </summary>
    public interface IValidateInvoker : ILinkActionInvoker<ValidateLinkActionResult>
    {
    }
}
