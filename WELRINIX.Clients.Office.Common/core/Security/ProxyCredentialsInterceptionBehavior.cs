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
            this.authenticationTypesToIntercept = new HashSet<string>((IEqualityComparer<string>)StringComparer.InvariantCultureIgnoreCase);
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
            string str1;
            string str2;
            if (Convert.ToString(input.Inputs[0]) == Convert.ToString((object)this.securityProvider.MelmefenProxyUri))
            {
                str1 = this.securityProvider.MelmefenProxyUsername;
                str2 = this.securityProvider.MelmefenProxyPassword;
            }
            else
            {
                str1 = this.securityProvider.ProxyUsername;
                str2 = this.securityProvider.ProxyPassword;
            }
            return !string.IsNullOrEmpty(str1) ? input.CreateMethodReturn((object)new NetworkCredential(str1, str2)) : getNext()(input, getNext);
        }

        public bool WillExecute => true;
    }
}
