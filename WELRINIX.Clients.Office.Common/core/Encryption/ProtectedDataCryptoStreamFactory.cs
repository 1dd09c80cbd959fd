/*
 * Supplies AES crypto streams for reading and writing. The constructor builds one 256-bit AES
 * object, picking the managed or provider class by OS version, and hands it to
 * CryptoSecrets.Initialize. CreatedKeys is the negation of that call's result. Each stream call
 * takes a fresh transform from the shared algorithm. Only Dispose() releases the algorithm.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using WELRINIX.Clients.Office.Common.Utilities;

namespace WELRINIX.Clients.Office.Common.Encryption
{
    public class ProtectedDataCryptoStreamFactory : ICryptoStreamFactory, IDisposable
    {
        protected static readonly Version minimumFipsCompliantVersion = new Version(6, 0, 6002);
        private bool disposed;

        private readonly SymmetricAlgorithm symmetricAlgorithm;

        public ProtectedDataCryptoStreamFactory()
        {
            symmetricAlgorithm = GetAlgorithm(256);
            var cryptoSecrets = new CryptoSecrets();
            CreatedKeys = !cryptoSecrets.Initialize(symmetricAlgorithm);
        }

        ~ProtectedDataCryptoStreamFactory()
        {
            Dispose(false);
        }

        private static SymmetricAlgorithm GetAlgorithm(int keySize)
        {
            // Below OS version 6.0.6002 the managed AES class is used; from that version on, the
            // provider-backed class is used.
            if (Environment.OSVersion.Version < minimumFipsCompliantVersion)
            {
                return new AesManaged {KeySize = keySize};
            }
            return new AesCryptoServiceProvider {KeySize = keySize};
        }

        public bool CreatedKeys { get; private set; }

        public StreamAndDisposables CreateReadStream(Stream stream)
        {
            CryptoStream cryptoStream;
            ICryptoTransform decryptor;

            // The algorithm object is shared by every stream, so transform creation is serialized
            // on it.
            lock (symmetricAlgorithm)
            {
                decryptor = symmetricAlgorithm.CreateDecryptor();
            }

            cryptoStream = new CryptoStream(stream, decryptor, CryptoStreamMode.Read);
            // The decryptor is returned in Disposables beside the stream rather than disposed
            // here, because the CryptoStream keeps using it.
            return new StreamAndDisposables(cryptoStream)
            {
                Disposables = { decryptor }
            };
        }

        public StreamAndDisposables CreateWriteStream(Stream stream)
        {
            CryptoStream cryptoStream;
            ICryptoTransform encryptor;

            lock (symmetricAlgorithm)
            {
                encryptor = symmetricAlgorithm.CreateEncryptor();
            }

            cryptoStream = new CryptoStream(stream, encryptor, CryptoStreamMode.Write);
            return new StreamAndDisposables(cryptoStream)
            {
                Disposables = { encryptor }
            };
        }

        protected void Dispose(bool disposing)
        {
            // The finalizer passes false, so only the flag is set there; the algorithm is disposed
            // only through Dispose().
            if (!disposed)
            {
                // dispose managed resources
                if (disposing)
                {
                    symmetricAlgorithm.Dispose();
                }

                disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
