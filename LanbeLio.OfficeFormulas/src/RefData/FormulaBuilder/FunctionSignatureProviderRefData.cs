/*
 * Keeps the function signature provider in a protobuf file under the formula builder directory.
 * When the call is not forced and the cache is valid, GetRefDataImpl reads that file under the
 * reader lock. Otherwise it takes the writer lock, removes the file, downloads the provider and
 * serializes it back. A failed read deletes the file, so the next call takes the download path.
 */
using FENDALIO.IO;
using System;
using System.IO;
using System.Threading.Tasks;
using LanbeLio.OfficeFormulas.Builder.Models;
using LanbeLio.Client;
using FENDALIO.Utilities.Helper;
using FENDALIO.Logging;

namespace LanbeLio.OfficeFormulas.RefData.FormulaBuilder
{
    public class FunctionSignatureProviderRefData : LanbeLio.Client.RefDataManager.BaseRefData<FunctionSignatureProvider>, LanbeLio.Client.IRefData
    {
        private const string FUNCTIONSIGNATUREPROVIDER_DATA_NAME = "functionsignatureprovider.bin";

        /// <summary>
        /// Lazily created by ReaderWriterLock and named after the cache file, so reads and rewrites
        /// of this provider go through one lock object.
        /// </summary>
        private GlobalReaderWriterLock _readerWriter;

        private static string FunctionSignatureDataPath
        {
            get { return Path.Combine(RegistryOfficeSettings.Default.FormulaBuilderDirectory, FUNCTIONSIGNATUREPROVIDER_DATA_NAME); }
        }

        private static bool FunctionSignatureDataExists
        {
            get { return File.Exists(FunctionSignatureDataPath); }
        }
        protected override GlobalReaderWriterLock ReaderWriterLock
        {
            get { return _readerWriter ?? (_readerWriter = new GlobalReaderWriterLock(FUNCTIONSIGNATUREPROVIDER_DATA_NAME, 1)); }
        }

        protected override bool CachedDataInvalid
        {
            get
            {
                // The file must exist, the legacy formulas setting must not be expired and
                // capabilities must be unchanged; if any check fails, the cache is rebuilt.
                return !FunctionSignatureDataExists
                       || FENDALIO.Settings.CoreSettings.Instance.LegacyLanbeLioFormulasExpired
                       || LanbeLio.Client.Permissions.OfficeItemPermissionManager.Default.CapabilitiesChanged;
            }
        }

        protected override Task<FunctionSignatureProvider> GetRefDataImpl(bool force)
        {
            if (!force && !CachedDataInvalid)
                return Task<FunctionSignatureProvider>.Factory.StartNew(() =>
                {
                    try
                    {
                        ReaderWriterLock.AcquireReaderLock();
                        // Opened read-only with FileShare.Read, so concurrent readers holding the
                        // reader lock do not block each other.
                        using (var fileStream = new FileStream(FunctionSignatureDataPath, FileMode.OpenOrCreate, FileAccess.Read, FileShare.Read))
                            return ProtoBuf.Serializer.Deserialize<FunctionSignatureProvider>(fileStream);
                    }
                    catch (Exception e)
                    {
                        Logger.Default.Error(e);

                        // Deleting the unreadable file flips CachedDataInvalid to true for the
                        // next request; the exception is still rethrown to fault the task.
                        File.Delete(FunctionSignatureDataPath);
                        throw;
                    }
                    finally
                    {
                        ReaderWriterLock.ReleaseReaderLock();
                    }
                });

            return Task<FunctionSignatureProvider>.Factory.StartNew(() =>
                {
                    try
                    {
                        ReaderWriterLock.AcquireWriterLock();

                        // The old file is gone before the download starts, so a download failure
                        // leaves no cache and a later call retries.
                        if (File.Exists(FunctionSignatureDataPath))
                        {
                            File.Delete(FunctionSignatureDataPath);
                        }

                        var fileName = FormulaConstants.SvcExRequest;

                        // The request type string sent here is FunctionSignatureProvider, while
                        // RefDataType below reports FunctionSigProvider, which is the key
                        // RefDataHelper registers this class under.
                        var obj = DownloadRefData(fileName, RequestType.FunctionSignatureProvider.ToString());

                        // The stream starts empty because of the delete above; OpenOrCreate alone
                        // would overwrite in place without shortening the file.
                        using (var fileStream = new FileStream(FunctionSignatureDataPath, FileMode.OpenOrCreate))
                            ProtoBuf.Serializer.Serialize(fileStream, obj);

                        return obj;
                    }
                    finally
                    {
                        ReaderWriterLock.ReleaseWriterLock();
                    }
                });
        }

        protected override RefDataType RefDataType
        {
            get { return RefDataType.FunctionSigProvider; }
        }

        /// <summary>
        /// DateTime.MinValue stands for no cached file; otherwise the last write time is taken in
        /// UTC.
        /// </summary>
        public override DateTime GetRefDataModifiedDate()
        {
            if (!FunctionSignatureDataExists)
                return DateTime.MinValue;

            return File.GetLastWriteTimeUtc(FunctionSignatureDataPath);
        }
    }
}
