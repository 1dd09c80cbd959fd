namespace WELRINIX.Clients.Office.Common.Views
{
    using System.Runtime.InteropServices;

    using WELRINIX.Clients.Office.Common.Interop;

    /// <summary>
    /// A browser context interface used manage interactions between browser parts.
    /// </summary>
    [ComVisible(true)]
    [ComConvertible(ignoreOverload: true)]
    [Guid("28EBBF7C-F15B-45D9-AC4C-E870E6226E58")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IBrowserContext
    {
        /// <summary>Gets the authenticate interface.</summary>
        /// <value>The authenticate.</value>
        IAuthenticate Authenticate { get; }

        /// <summary>Presents a prompt to get the proxy credentials from the user.</summary>
        void PromptForProxyCredentials();
    }
}
