/*
 * Encrypts written data and decrypts read data with streams built by an injected crypto stream
 * factory.
 */
namespace WELRINIX.Clients.Office.Common.Storage
{
    using System.IO;
    using Encryption;
    using Microsoft.Practices.Unity;
    using Utilities;

    public class StorageEncryptionBehavior : StorageBehaviorBase
    {
        /// <summary>
        /// Set by Unity property injection; it must be set before any stream is wrapped.
        /// </summary>
        [Dependency]
        public ICryptoStreamFactory CryptoStreamFactory { get; set; }

        protected override StreamAndDisposables CreateReadStream(Stream stream)
        {
            return CryptoStreamFactory.CreateReadStream(stream);
        }

        protected override StreamAndDisposables CreateWriteStream(Stream stream)
        {
            return CryptoStreamFactory.CreateWriteStream(stream);
        }
    }
}
