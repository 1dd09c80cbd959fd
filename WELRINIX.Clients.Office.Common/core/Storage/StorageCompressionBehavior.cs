/*
 * Compresses written data and decompresses read data by layering a GZip stream over the storage
 * stream.
 */
namespace WELRINIX.Clients.Office.Common.Storage
{
    using System.IO;
    using System.IO.Compression;
    using Utilities;

    public class StorageCompressionBehavior : StorageBehaviorBase
    {
        protected override StreamAndDisposables CreateReadStream(Stream stream)
        {
            // leaveOpen is true, so disposing the GZip stream leaves the inner stream open; that
            // stream stays on the wrapper's stack and is disposed there.
            return new GZipStream(stream, CompressionMode.Decompress, true);
        }

        protected override StreamAndDisposables CreateWriteStream(Stream stream)
        {
            return new GZipStream(stream, CompressionMode.Compress, true);
        }
    }
}
