/*
 * Unity interception behavior that answers credential lookups for proxy authentication. The
 * intercepted call's first argument is a target compared with MelmefenProxyUri, and its second is
 * the authentication type. For basic or digest, it returns a NetworkCredential built from
 * SecurityProvider values and the real method is never run. It uses the Melmefen proxy account
 * when the target matches that URI and the general proxy account otherwise. Every other case is
 * passed to the next behavior.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

using Microsoft.Practices.Unity.InterceptionExtension;

namespace WELRINIX.Clients.Office.Common.Security
{
    public class ProxyCredentialsInterceptionBehavior : IInterceptionBehavior
    {
        private readonly SecurityProvider securityProvider;
        private readonly HashSet<string> authenticationTypesToIntercept;

        public ProxyCredentialsInterceptionBehavior(SecurityProvider securityProvider)
        {
            this.securityProvider = securityProvider;
            // The comparison ignores case, so "Basic" or "DIGEST" also match.
            this.authenticationTypesToIntercept = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);
            this.authenticationTypesToIntercept.Add("basic");
            this.authenticationTypesToIntercept.Add("digest");
        }

        #region IInterceptionBehavior Members
        public IEnumerable<Type> GetRequiredInterfaces()
        {
            return Enumerable.Empty<Type>();
        }

        public IMethodReturn Invoke(IMethodInvocation input, GetNextInterceptionBehaviorDelegate getNext)
        {
            // Expects at least two arguments with a string at index 1; anything else there fails
            // the cast.
            string authenticationType = (string)input.Inputs[1];
            if (this.authenticationTypesToIntercept.Contains(authenticationType))
            {
                string userName;
                string password;
                // Both sides are compared by string form. Convert.ToString turns null into an
                // empty string, so two nulls count as a match.
                if (Convert.ToString(input.Inputs[0]) == Convert.ToString(this.securityProvider.MelmefenProxyUri))
                {
                    userName = this.securityProvider.MelmefenProxyUsername;
                    password = this.securityProvider.MelmefenProxyPassword;
                }
                else
                {
                    userName = this.securityProvider.ProxyUsername;
                    password = this.securityProvider.ProxyPassword;
                }

                // With no user name configured, the real method runs instead of returning empty
                // credentials.
                if (!String.IsNullOrEmpty(userName))
                {
                    return input.CreateMethodReturn(
                        new NetworkCredential(userName, password),
                        new object[] { });
                }
                else
                {
                    return getNext()(input, getNext);
                }
            }
            else
            {
                return getNext()(input, getNext);
            }
        }

        /// <summary>
        /// Always true, so this behavior takes part in every intercepted call.
        /// </summary>
        public bool WillExecute { get { return true; } }
        #endregion
    }
}
