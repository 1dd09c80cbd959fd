using System.IO;
using WELRINIX.Clients.Office.Common.Utilities;

namespace WELRINIX.Clients.Office.Common.Encryption
{
    /// <summary>
    /// Wraps storage streams so what is written is encrypted and what is read is decrypted.
    /// </summary>
    public interface ICryptoStreamFactory
    {
        /// <summary>
        /// True when the keys did not exist and were made by this factory.
        /// </summary>
        bool CreatedKeys { get; }

        StreamAndDisposables CreateReadStream(Stream stream);

        StreamAndDisposables CreateWriteStream(Stream stream);
    }
}
