/*
 * Keeps a DisplayContextProvider as a protobuf file in the formula builder directory and returns
 * it through a task. GetRefDataImpl uses CachedDataInvalid and the force flag to choose between
 * two paths. One reads the cached file under the shared reader lock. The other, under the writer
 * lock, downloads a fresh copy, writes it to disk and returns it. GetRefDataModifiedDate reports
 * the file's write time so callers can tell whether a cached copy exists and how old it is.
 */
using FENDALIO.IO;
using System;
using System.IO;
using System.Threading.Tasks;
using LanbeLio.OfficeFormulas.Builder.Models;
using LanbeLio.Client;
using FENDALIO.Logging;
using FENDALIO.Utilities.Helper;

namespace LanbeLio.OfficeFormulas.RefData.FormulaBuilder
{
    public class DisplayContextProviderRefData : LanbeLio.Client.RefDataManager.BaseRefData<DisplayContextProvider>, LanbeLio.Client.IRefData
    {
        private const string DISPLAYCONTEXTPROVIDER_DATA_NAME = "displaycontextprovider.bin";

        /// <summary>
        /// Stays null until ReaderWriterLock is first read, which then creates a lock keyed by the
        /// data file's name.
        /// </summary>
        private GlobalReaderWriterLock _readerWriter;

        private static string DisplayContextProviderDataPath
        {
            get
            {
                // The path is rebuilt from settings on every access, so a changed
                // FormulaBuilderDirectory takes effect on the next call.
                return Path.Combine(RegistryOfficeSettings.Default.FormulaBuilderDirectory, DISPLAYCONTEXTPROVIDER_DATA_NAME);
            }
        }

        private static bool DisplayContextProviderDataExists
        {
            get { return File.Exists(DisplayContextProviderDataPath); }
        }
        protected override GlobalReaderWriterLock ReaderWriterLock
        {
            get { return _readerWriter ?? (_readerWriter = new GlobalReaderWriterLock(DISPLAYCONTEXTPROVIDER_DATA_NAME, 1)); }
        }

        /// <summary>
        /// Unlike the control variant, this cache also expires on
        /// LegacyLanbeLioPropFormulasExpired.
        /// </summary>
        protected override bool CachedDataInvalid
        {
            get
            {
                return !DisplayContextProviderDataExists
                       || FENDALIO.Settings.CoreSettings.Instance.LegacyLanbeLioFormulasExpired
                       || FENDALIO.Settings.CoreSettings.Instance.LegacyLanbeLioPropFormulasExpired
					   || LanbeLio.Client.Permissions.OfficeItemPermissionManager.Default.CapabilitiesChanged;
            }
        }

        protected override Task<DisplayContextProvider> GetRefDataImpl(bool force)
        {
            // The cached file is read only when force is false and every CachedDataInvalid
            // condition is false. For example, an existing file with no expiry flags and unchanged
            // capabilities is read, while force = true always downloads.
            if (!force && !CachedDataInvalid)
                return Task<DisplayContextProvider>.Factory.StartNew(() =>
                {
                    try
                    {
                        // Several readers can hold this lock at once, but not while the download
                        // path holds the writer lock.
                        ReaderWriterLock.AcquireReaderLock();
                        // FileMode.Open fails if the file is gone; the catch then deletes the file
                        // and rethrows.
                        using (var fileStream = new FileStream(DisplayContextProviderDataPath, FileMode.Open, FileAccess.Read, FileShare.Read))
                            return ProtoBuf.Serializer.Deserialize<DisplayContextProvider>(fileStream);
                    }
                    catch (Exception e)
                    {
                        // A corrupt or unreadable file is logged and deleted so the next call
                        // downloads again; the error still reaches the caller.
                        Logger.Default.Error(e);

                        File.Delete(DisplayContextProviderDataPath);
                        throw;
                    }
                    finally
                    {
                        ReaderWriterLock.ReleaseReaderLock();
                    }
                });

            return Task<DisplayContextProvider>.Factory.StartNew(() =>
                {
                    try
                    {
                        // The writer lock covers the delete, download and write together, so a
                        // reader never opens a half-written file.
                        ReaderWriterLock.AcquireWriterLock();

                        // The old file is deleted before downloading, so a failed request leaves
                        // no stale or partial cache.
                        if (File.Exists(DisplayContextProviderDataPath))
                        {
                            File.Delete(DisplayContextProviderDataPath);
                        }

                        var fileName = FormulaConstants.SvcExRequest;

                        // The other providers in this folder send the same request constant; the
                        // RequestType name sent with it selects this data set.
                        var obj = DownloadRefData(fileName, RequestType.DisplayContextProvider.ToString());

                        // The file was deleted just before, so OpenOrCreate writes into a new,
                        // empty file.
                        using (var fileStream = new FileStream(DisplayContextProviderDataPath, FileMode.OpenOrCreate))
                            ProtoBuf.Serializer.Serialize(fileStream, obj);

                        // The object from the download is returned directly rather than being read
                        // back from the file just written.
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
            get { return RefDataType.DisplayContextProvider; }
        }

        /// <summary>
        /// Returns DateTime.MinValue when no cached file exists.
        /// </summary>
        public override DateTime GetRefDataModifiedDate()
        {
            if (!DisplayContextProviderDataExists)
                return DateTime.MinValue;

            // A UTC write time keeps comparisons independent of the local time zone.
            return File.GetLastWriteTimeUtc(DisplayContextProviderDataPath);
        }
    }
}
