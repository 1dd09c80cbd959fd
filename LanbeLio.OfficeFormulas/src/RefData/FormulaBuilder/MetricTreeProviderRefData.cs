using FENDALIO.IO;
using LanbeLio.Client;
using LanbeLio.Client.Permissions;
using static LanbeLio.Client.RefDataManager;
using LanbeLio.OfficeFormulas.Builder.Models;
using LanbeLio.OfficeFormulas.Builder.Models.MetricTree;
using FENDALIO.Logging;
using FENDALIO.Settings;
using FENDALIO.Utilities.Helper;
using ProtoBuf;
using System;
using System.IO;
using System.Threading.Tasks;

namespace LanbeLio.OfficeFormulas.RefData.FormulaBuilder
{
    /// <summary>
    /// Downloads RefData. If the data has already been downloaded to the file system, it is
    /// deserialized and returned to the Get function.
    /// </summary>
    public class MetricTreeProviderRefData : BaseRefData<MetricTreeProvider>
    {
        /// <summary>
        /// The file name doubles as the name of the cross-process lock, so renaming it also changes
        /// which lock other processes share.
        /// </summary>
        private const string METRICTREEPROVIDER_DATA_NAME = "metrictreeprovider.bin";

        #region Private members
        private static string MetricTreeProviderDataPath
        {
            // The path is rebuilt on each access, so a change to the configured directory takes
            // effect on the next call.
            get { return Path.Combine(RegistryOfficeSettings.Default.FormulaBuilderDirectory, METRICTREEPROVIDER_DATA_NAME); }
        }

        private static bool MetricTreeProviderDataExists
        {
            get { return File.Exists(MetricTreeProviderDataPath); }
        }

        private GlobalReaderWriterLock _readerWriter;
        #endregion

        #region Abstract Members
        /// <summary>
        /// Protect multiple threads from writing/reading the cached data.
        /// </summary>
        protected override GlobalReaderWriterLock ReaderWriterLock
        {
            get
            {
                if (_readerWriter == null)
                {
                    // The lock is created lazily on first use and named after the cache file, so
                    // every instance and process reading this file contends on the same lock.
                    _readerWriter = new GlobalReaderWriterLock(METRICTREEPROVIDER_DATA_NAME, 1);
                }
                return _readerWriter;
            }
        }

        /// <summary>
        /// Determine whether the cached data is invalid.
        /// </summary>
        protected override bool CachedDataInvalid
        {
            get
            {
                // Any one of these conditions forces a fresh download; a missing file counts as
                // invalid rather than as an error.
                return !MetricTreeProviderDataExists
                    || CoreSettings.Instance.LegacyLanbeLioFormulasExpired
                    || CoreSettings.Instance.LegacyLanbeLioPropFormulasExpired
                    || OfficeItemPermissionManager.Default.CapabilitiesChanged;
            }
        }
        #endregion

        #region Base RefData Overides
  
        /// <summary>
        /// A forced refresh or an invalid cache downloads; otherwise the cache is read.
        /// </summary>
        protected override Task<MetricTreeProvider> GetRefDataImpl(bool force)
        {
            // No need to go through all operations at the async task when the cache is valid.
            // Attempt to get the cached data.
            if (!force && !CachedDataInvalid)
            {
                return Task<MetricTreeProvider>.Factory.StartNew(() =>
                {
                    try
                    {
                        // The reader lock is taken inside the try, so the finally releases it even
                        // if acquisition is what threw.
                        ReaderWriterLock.AcquireReaderLock();
                        using (var fileStream = new FileStream(MetricTreeProviderDataPath, FileMode.Open, FileAccess.Read, FileShare.Read))
                        {
                            return Serializer.Deserialize<MetricTreeProvider>(fileStream);
                        }
                    }
                    catch (Exception x)
                    {
                        // A file that cannot be read or deserialized is removed, so the next call
                        // finds no file and downloads again; the exception still reaches the
                        // caller.
                        Logger.Default.Error(x);
                        // Delete cache file
                        File.Delete(MetricTreeProviderDataPath);
                        throw;
                    }
                    finally
                    {
                        ReaderWriterLock.ReleaseReaderLock();
                    }
                });
            }

            // User needs to wait until data is synced
            // Cached data isn't valid anymore. Download new data.
            return Task<MetricTreeProvider>.Factory.StartNew(() =>
            {
                try
                {
                    // The writer lock covers the delete, download and write together, so no reader
                    // sees a half-written file.
                    ReaderWriterLock.AcquireWriterLock();
                    // Delete the existing cache file.
                    if (File.Exists(MetricTreeProviderDataPath))
                    {
                        File.Delete(MetricTreeProviderDataPath);
                    }
                    const ExcelLinkId PROD_ID_LANBELIO_OFFICE_FORMULAS = ExcelLinkId.LanbeLioOfficeFormulas;
                    // If the download throws, the old file has already been deleted, and the next
                    // call will try to download again.
                    MetricTreeProvider metricTreeProvider = DownloadRefData(PROD_ID_LANBELIO_OFFICE_FORMULAS, RequestType.MetricTreeProvider.ToString());

                    // Store response to cache file
                    using (var fileStream = new FileStream(MetricTreeProviderDataPath, FileMode.OpenOrCreate))
                    {
                        // OpenOrCreate does not truncate, but the file was deleted above, so the
                        // stream always starts empty here.
                        Serializer.Serialize(fileStream, metricTreeProvider);
                    }

                    return metricTreeProvider;
                }
                finally
                {
                    ReaderWriterLock.ReleaseWriterLock();
                }
            });


        }
        #endregion

        #region RefData implementation
        protected override RefDataType RefDataType
        {
            get { return RefDataType.MetricTreeProvider; }
        }

        public override DateTime GetRefDataModifiedDate()
        {
            if (!MetricTreeProviderDataExists)
            {
                // MinValue stands for "never downloaded" so that any real timestamp compares as
                // newer.
                return DateTime.MinValue;
            }
            // UTC keeps the comparison free of local time-zone and daylight-saving shifts.
            return File.GetLastWriteTimeUtc(MetricTreeProviderDataPath);
        }
        #endregion
    }
}
