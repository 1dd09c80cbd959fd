/*
 * Supplies proxy credentials for an intercepted call whose first argument is a URI and whose
 * second is an authentication scheme name. For the "basic" and "digest" schemes it returns a
 * NetworkCredential built from the security provider, and the target method does not run. It uses
 * the MelmefenProxy pair when the URI text matches MelmefenProxyUri, and the general proxy pair
 * otherwise. Other schemes, or an empty chosen user name, pass the call on unchanged.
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
            // Case-insensitive, so "Basic" or "DIGEST" also match.
            this.authenticationTypesToIntercept = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);
            this.authenticationTypesToIntercept.Add("basic");
            this.authenticationTypesToIntercept.Add("digest");
        }

        public IEnumerable<Type> GetRequiredInterfaces()
        {
            return Enumerable.Empty<Type>();
        }

        public IMethodReturn Invoke(
          IMethodInvocation input,
          GetNextInterceptionBehaviorDelegate getNext)
        {
            if (!this.authenticationTypesToIntercept.Contains((string)input.Inputs[1]))
                return getNext()(input, getNext);
            string userName;
            string password;
            // Both sides go through Convert.ToString, so a Uri argument compares by its string
            // form and a null on either side becomes an empty string.
            if (Convert.ToString(input.Inputs[0]) == Convert.ToString((object)this.securityProvider.MelmefenProxyUri))
            {
                userName = this.securityProvider.MelmefenProxyUsername;
                password = this.securityProvider.MelmefenProxyPassword;
            }
            else
            {
                userName = this.securityProvider.ProxyUsername;
                password = this.securityProvider.ProxyPassword;
            }
            // Only the user name is checked, so an empty password still yields a credential.
            return !string.IsNullOrEmpty(userName) ? input.CreateMethodReturn(new NetworkCredential(userName, password)) : getNext()(input, getNext);
        }

        public bool WillExecute => true;
    }
}
