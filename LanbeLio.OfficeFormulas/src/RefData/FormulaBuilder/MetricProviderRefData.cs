/*
 * Caches the metric provider as a protobuf file under the formula builder directory and serves it
 * through the base reference data class. A valid cache is deserialized under the reader lock. A
 * forced call or a stale cache takes the writer lock, drops the file, downloads the provider and
 * writes it back. Besides the conditions used by its sibling providers, validity here also depends
 * on the legacy property formulas expired setting.
 */
using FENDALIO.IO;
using System;
using System.IO;
using System.Threading.Tasks;
using LanbeLio.OfficeFormulas.Builder.Models;
using LanbeLio.OfficeFormulas.Metrics;
using LanbeLio.Client;
using FENDALIO.Logging;
using FENDALIO.Utilities.Helper;

namespace LanbeLio.OfficeFormulas.RefData.FormulaBuilder
{
    public class MetricProviderRefData : LanbeLio.Client.RefDataManager.BaseRefData<MetricProvider>, LanbeLio.Client.IRefData
    {
        private const string METRICPROVIDER_DATA_NAME = "metricprovider.bin";

        /// <summary>
        /// Assigned on first access through ReaderWriterLock, with the cache file name as the lock
        /// name.
        /// </summary>
        private GlobalReaderWriterLock _readerWriter;

        private static string MetricProviderDataPath
        {
            get { return Path.Combine(RegistryOfficeSettings.Default.FormulaBuilderDirectory, METRICPROVIDER_DATA_NAME); }
        }

        private static bool MetricProviderDataExists
        {
            get { return File.Exists(MetricProviderDataPath); }
        }

        protected override GlobalReaderWriterLock ReaderWriterLock
        {
            get { return _readerWriter ?? (_readerWriter = new GlobalReaderWriterLock(METRICPROVIDER_DATA_NAME, 1)); }
        }

        /// <summary>
        /// Like the display contexts, this cache is also rebuilt when
        /// LegacyLanbeLioPropFormulasExpired is set.
        /// </summary>
        protected override bool CachedDataInvalid
        {
            get
            {
                // Any single true term marks the cache invalid and makes GetRefDataImpl download
                // again.
                return !MetricProviderDataExists
                        || FENDALIO.Settings.CoreSettings.Instance.LegacyLanbeLioFormulasExpired
                         || FENDALIO.Settings.CoreSettings.Instance.LegacyLanbeLioPropFormulasExpired
						 || LanbeLio.Client.Permissions.OfficeItemPermissionManager.Default.CapabilitiesChanged;
            }
        }
        protected override Task<MetricProvider> GetRefDataImpl(bool force)
        {
            if (!force && !CachedDataInvalid)
                return Task<MetricProvider>.Factory.StartNew(() =>
                {
                    try
                    {
                        ReaderWriterLock.AcquireReaderLock();
                        // FileMode.Open fails if the file disappeared since the validity check;
                        // that failure goes through the catch, which logs and deletes.
                        using (var fileStream = new FileStream(MetricProviderDataPath, FileMode.Open, FileAccess.Read, FileShare.Read))
                            return ProtoBuf.Serializer.Deserialize<MetricProvider>(fileStream);
                    }
                    catch (Exception e)
                    {
                        Logger.Default.Error(e);

                        // With the file gone, CachedDataInvalid is true on the next call, so a
                        // corrupt cache is replaced by a fresh download instead of failing
                        // repeatedly.
                        File.Delete(MetricProviderDataPath);
                        throw;
                    }
                    finally
                    {
                        ReaderWriterLock.ReleaseReaderLock();
                    }
                });

            return Task<MetricProvider>.Factory.StartNew(() =>
                {
                    try
                    {
                        ReaderWriterLock.AcquireWriterLock();

                        // Removing the file first means a failed download leaves the cache
                        // invalid, so a later call tries again.
                        if (File.Exists(MetricProviderDataPath))
                        {
                            File.Delete(MetricProviderDataPath);
                        }

                        var fileName = FormulaConstants.SvcExRequest;

                        // DownloadRefData is given the shared service request name plus the
                        // MetricProvider request type as a string and returns the deserialized
                        // provider.
                        var obj = DownloadRefData(fileName, RequestType.MetricProvider.ToString());

                        // Because OpenOrCreate does not truncate, the earlier delete is what keeps
                        // a shorter new payload from being followed by stale bytes.
                        using (var fileStream = new FileStream(MetricProviderDataPath, FileMode.OpenOrCreate))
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
            get { return RefDataType.MetricProvider; }
        }

        /// <summary>
        /// DateTime.MinValue when nothing is cached, so a missing file looks older than any real
        /// write time; otherwise the UTC last write time.
        /// </summary>
        public override DateTime GetRefDataModifiedDate()
        {
            if (!MetricProviderDataExists)
                return DateTime.MinValue;

            return File.GetLastWriteTimeUtc(MetricProviderDataPath);
        }
    }
}
