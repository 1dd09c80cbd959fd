using System;
using System.Collections.Generic;
using System.Net;
using WELRINIX.Services.Common.Client;

#pragma warning disable 618
namespace WELRINIX.Clients.Office.Common.Net
{
    /// <summary>
    /// Provides the correct CookieContainer to use for a particular uri.
    /// </summary>
    /// <remarks>
    /// By default this class will attempt to look for Internet Explorer cookies using WinInet.
    /// If this functionality is not desired then a specific CookieContainer can be provided and it will always be used.
    ///
    /// The class tracks which uris have attempted to access cookies for in order to support incremental loading
    /// of functionality.
    /// </remarks>
    public class CookieContainerProvider
    {
        /// <summary>
        /// WinInet cookie lookup is enabled, and this container is passed to every lookup.
        /// </summary>
        public CookieContainerProvider()
        {
            this.enableWinInet = true;
            this.CookieContainer = new CookieContainer();
            this.RequestedUris = new HashSet<Uri>();
        }

        /// <summary>
        /// Use the provided cookie container for all access.
        /// </summary>
        /// <param name="cookieContainer"></param>
        public CookieContainerProvider(CookieContainer cookieContainer)
        {
            // With an explicit container, WinInet is never consulted.
            if(cookieContainer == null)
            {
                throw new ArgumentNullException();
            }

            this.enableWinInet = false;
            this.CookieContainer = cookieContainer;
            this.RequestedUris = new HashSet<Uri>();
        }

        public CookieContainer GetCookieContainer(Uri uri)
        {
            // The shared SyncRoot serialises access to the non-thread-safe RequestedUris set.
            lock (ClientUtilities.SyncRoot)
            {
                // Recorded before the mode check, so URIs are tracked in both modes. Repeats are
                // ignored by the set.
                this.RequestedUris.Add(uri);

                if (!this.enableWinInet)
                {
                    return this.CookieContainer;
                }

                return CommonUtilities.GetCookies(uri, this.CookieContainer);
            }
        }

        private bool enableWinInet;

        public HashSet<Uri> RequestedUris { get; private set; }

        public CookieContainer CookieContainer { get; private set; }
    }
}
#pragma warning restore 618
