using System;
using System.Reflection;
using FENDALIO.IPC.SharedMemory;
using WELRINIX.Clients.Office.Common;
using Xunit.Sdk;

[assembly: Suite.Tests.Welrinix.SignedOutAtStart]

namespace Suite.Tests.Welrinix
{
    /// <summary>
    /// Each test starts as a new Office process does, signed out: the access token an earlier test's sign-in shared
    /// with every security provider of the process (WELRINIX.Clients.Office.Common SecurityProvider, over the shared memory that outlives the
    /// test while any provider holds it) is cleared.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public class SignedOutAtStart : BeforeAfterTestAttribute
    {
        public override void Before(MethodInfo methodUnderTest)
        {
            using (var shared = new SharedMemoryClipboard(CommonConstants.SharedClipboardSecurityAccessTokenName, 1024, 524288, 5000, SharedClipboardFormat.String))
            {
                shared.Clear();
            }
        }
    }
}
