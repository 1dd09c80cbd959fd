using System;

namespace LanbeLio.Client.InternalServices.Interfaces
{
    public interface IAuthenticationService
    {
        /// <summary>
        /// Raised after a login succeeds.
        /// </summary>
        event EventHandler LoginSuccessful;

        /// <summary>
        /// If the user is not logged in, will attempt to login and return the result.
        /// </summary>
        bool EnsureLogin();

        /// <summary>
        /// Returns true if the user has logged into the add-in during this excel session.
        /// </summary>
        bool HasLoggedIn { get; }
    }
}
