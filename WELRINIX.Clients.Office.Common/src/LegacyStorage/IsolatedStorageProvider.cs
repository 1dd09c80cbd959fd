/*
 * Opens the isolated store scoped to the current user and to an assembly identity built from a
 * strong name: a public key read from an embedded resource plus a fixed name and version.
 * Supplying this evidence selects the store by that identity rather than by the calling assembly's
 * own.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Reflection;
using System.Security.Permissions;
using System.Security.Policy;
using Microsoft.Practices.Unity.Utility;

namespace WELRINIX.Clients.Office.Common.LegacyStorage
{
	internal class IsolatedStorageProvider : IIsolatedStorageProvider
	{
        public IsolatedStorageFile GetIsolatedStorage()
		{
            return IsolatedStorageFile.GetStore(
                IsolatedStorageScope.User |
                IsolatedStorageScope.Assembly,
                null, 
                GetAssemblyEvidence());
		}

        private static StrongName GetAssemblyEvidence()
        {
            return
                new StrongName(
                    new StrongNamePublicKeyBlob(GetPublicKeyBytes()),
                    "SNLDSClient",
                    new Version("1.5.2.0"));
         }

        private static byte[] GetPublicKeyBytes()
        {
            using (var publicKeyStream = new MemoryStream())
            {
                using (Stream manifestResourceStream = Assembly.GetExecutingAssembly()
                    .GetManifestResourceStream("WELRINIX.Clients.Office.Common.Resources.SNLxl-Public.snk"))
                {
                    // A missing resource makes GetManifestResourceStream return null, and this
                    // call then throws NullReferenceException.
                    manifestResourceStream.CopyTo(publicKeyStream);
                    return publicKeyStream.ToArray();
                }
            }
        }
    }
}
