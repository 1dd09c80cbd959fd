/*
 * Caches the control display context provider as a protobuf file in the formula builder directory
 * and serves it through the base reference data class. GetRefDataImpl either deserializes that
 * file under the shared reader lock, or deletes it, downloads a fresh object from the service and
 * writes it back under the writer lock. The second path runs when the call is forced or
 * CachedDataInvalid reports the cache stale. CachedDataInvalid and GetRefDataModifiedDate look
 * only at the file on disk, so deleting the file is what sends the next call down the download
 * path.
 */
using FENDALIO.IO;
using System;
using System.IO;
using System.Threading.Tasks;
using LanbeLio.OfficeFormulas.Builder.Models;
using LanbeLio.OfficeFormulas.Builder.Models.Controls;
using LanbeLio.Client;
using FENDALIO.Logging;
using FENDALIO.Utilities.Helper;

namespace LanbeLio.OfficeFormulas.RefData.FormulaBuilder
{
    public class ControlDisplayContextProviderRefData : LanbeLio.Client.RefDataManager.BaseRefData<ControlDisplayContextProvider>, LanbeLio.Client.IRefData
    {
        private const string CONTROL_DISPLAY_CONTEXTPROVIDER_DATA_NAME = "controlDisplayContextProvider.bin";

        /// <summary>
        /// Created on first access through ReaderWriterLock and named after the cache file; both
        /// branches of GetRefDataImpl take it before touching the file.
        /// </summary>
        private GlobalReaderWriterLock _readerWriter;

        private static string ControlDisplayContextProviderDataPath
        {
            get
            {
                return Path.Combine(RegistryOfficeSettings.Default.FormulaBuilderDirectory, CONTROL_DISPLAY_CONTEXTPROVIDER_DATA_NAME);
            }
        }

        private static bool ControlDisplayContextProviderDataExists
        {
            get { return File.Exists(ControlDisplayContextProviderDataPath); }
        }

        protected override GlobalReaderWriterLock ReaderWriterLock
        {
            get { return _readerWriter ?? (_readerWriter = new GlobalReaderWriterLock(CONTROL_DISPLAY_CONTEXTPROVIDER_DATA_NAME, 1)); }
        }

        protected override bool CachedDataInvalid
        {
            get
            {
                // Any one of these forces a rebuild: the file is missing, the legacy formulas
                // expired setting is on, or the permission manager reports changed capabilities.
                return !ControlDisplayContextProviderDataExists || FENDALIO.Settings.CoreSettings.Instance.LegacyLanbeLioFormulasExpired
                       || LanbeLio.Client.Permissions.OfficeItemPermissionManager.Default.CapabilitiesChanged;
            }
        }

        protected override Task<ControlDisplayContextProvider> GetRefDataImpl(bool force)
        {
            if (!force && !CachedDataInvalid)
                return Task<ControlDisplayContextProvider>.Factory.StartNew(() =>
                {
                    try
                    {
                        ReaderWriterLock.AcquireReaderLock();
                        // FileShare.Read lets other readers open the file at the same time;
                        // FileMode.Open throws if the file is gone by now, and that ends in the
                        // catch below.
                        using (var fileStream = new FileStream(ControlDisplayContextProviderDataPath, FileMode.Open, FileAccess.Read, FileShare.Read))
                            return ProtoBuf.Serializer.Deserialize<ControlDisplayContextProvider>(fileStream);
                    }
                    catch (Exception e)
                    {
                        Logger.Default.Error(e);

                        // Removing a file that could not be read makes CachedDataInvalid true, so
                        // the next call downloads instead of failing the same way; the rethrow
                        // still faults this task.
                        File.Delete(ControlDisplayContextProviderDataPath);
                        throw;
                    }
                    finally
                    {
                        ReaderWriterLock.ReleaseReaderLock();
                    }
                });

            return Task<ControlDisplayContextProvider>.Factory.StartNew(() =>
                {
                    try
                    {
                        ReaderWriterLock.AcquireWriterLock();

                        // The delete comes before the download, so if the download throws, no
                        // cache file is left and the next call tries again.
                        if (File.Exists(ControlDisplayContextProviderDataPath))
                        {
                            File.Delete(ControlDisplayContextProviderDataPath);
                        }

                        var fileName = FormulaConstants.SvcExRequest;

                        var obj = DownloadRefData(fileName, RequestType.ControlDisplayContextProvider.ToString());

                        // OpenOrCreate does not truncate, so the delete above is what keeps
                        // leftover bytes from a longer earlier file out of the new one.
                        using (var fileStream = new FileStream(ControlDisplayContextProviderDataPath, FileMode.OpenOrCreate))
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
            get { return RefDataType.ControlDisplayContextProvider; }
        }

        /// <summary>
        /// A missing file gives DateTime.MinValue, which sorts before any real timestamp; otherwise
        /// the file's last write time in UTC is returned.
        /// </summary>
        public override DateTime GetRefDataModifiedDate()
        {
            if (!ControlDisplayContextProviderDataExists)
                return DateTime.MinValue;

            return File.GetLastWriteTimeUtc(ControlDisplayContextProviderDataPath);
        }

        
    }
}
