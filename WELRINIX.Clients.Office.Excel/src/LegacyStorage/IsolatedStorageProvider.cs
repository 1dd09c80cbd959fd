/*
 * Opens the isolated store scoped to the current user and an assembly. That assembly is named by
 * strong-name evidence built here from a public key embedded as a resource, a fixed name and a
 * fixed version.
 */
using System.IO;
using System.IO.IsolatedStorage;
using System.Reflection;
using System.Security.Permissions;
using System.Security.Policy;

namespace WELRINIX.Clients.Office.Excel.LegacyStorage
{
    internal class IsolatedStorageProvider : IIsolatedStorageProvider
    {
        public IsolatedStorageFile GetIsolatedStorage()
        {
            return IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Assembly, null, GetAssemblyEvidence());
        }

        private static StrongName GetAssemblyEvidence()
        {
            // The name and version are constants, so the same store is found on every call.
            return new StrongName(new StrongNamePublicKeyBlob(GetPublicKeyBytes()), "SNLDSClient", new System.Version("1.5.2.0"));
        }

        private static byte[] GetPublicKeyBytes()
        {
            // The whole resource stream is copied into memory, and its bytes form the key blob.
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (Stream publicKeyStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("WELRINIX.Clients.Office.Excel.Resources.SNLxl-Public.snk"))
                {
                    publicKeyStream.CopyTo(memoryStream);
                    return memoryStream.ToArray();
                }
            }
        }
    }
}
