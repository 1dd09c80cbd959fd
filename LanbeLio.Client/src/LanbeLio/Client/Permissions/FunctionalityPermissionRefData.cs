/*
 * Downloads the user's entitlements from the server on every load and keeps them in a file in the
 * formula metadata folder. It compares each download with the kept copy and reports the outcome
 * through the flags of OfficeItemPermissionManager. BaseRefData calls GetRefDataImpl and stores
 * the task it returns, while this class only supplies the lock, the file and the cache test.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Xml;
using FENDALIO.IO;
using FENDALIO.Utilities.Helper;

namespace LanbeLio.Client.Permissions
{
    /// <summary>
    /// The user's entitlements: downloaded with the user's token and kept beside the other
    /// metadata; a download that differs from the kept copy marks the capabilities as changed.
    /// </summary>
    public class FunctionalityPermissionRefData : RefDataManager.BaseRefData<XmlDocument>
    {
        private const string PERMISSIONS_FILE_NAME = "officeItemPermissions.xml";

        private GlobalReaderWriterLock _readerWriter;

        private static string PermissionsPath
        {
            get { return Path.Combine(RegistryOfficeSettings.Default.FormulaBuilderMetadata, PERMISSIONS_FILE_NAME); }
        }

        protected override GlobalReaderWriterLock ReaderWriterLock
        {
            // Made on first use and named after the file, so the lock is shared by every holder of
            // that name.
            get { return _readerWriter ?? (_readerWriter = new GlobalReaderWriterLock(PERMISSIONS_FILE_NAME, 1)); }
        }

        /// <summary>
        /// Only a missing file makes the cache invalid; the file's age or content is never checked.
        /// </summary>
        protected override bool CachedDataInvalid
        {
            get { return !File.Exists(PermissionsPath); }
        }

        protected override RefDataType RefDataType
        {
            get { return RefDataType.OfficeItemPermissions; }
        }

        public override DateTime GetRefDataModifiedDate()
        {
            // DateTime.MinValue when no file has been written yet.
            return File.Exists(PermissionsPath) ? File.GetLastWriteTimeUtc(PermissionsPath) : DateTime.MinValue;
        }

        /// <summary>
        /// Always asks the server: the entitlements are what the other providers' caches are
        /// checked against.
        /// </summary>
        protected override Task<XmlDocument> GetRefDataImpl(bool force)
        {
            return Task<XmlDocument>.Factory.StartNew(() =>
            {
                XmlDocument downloaded = DownloadRefData(ExcelLinkId.OfficeItemPermissions);
                // Reached only after a successful download, because Download sets the failure flag
                // and throws on a refused token.
                OfficeItemPermissionManager.Default.AuthorizationFailureDetected = false;
                try
                {
                    // The read, the comparison and the overwrite all happen under the writer lock,
                    // so another holder of the lock never sees the file half-written.
                    ReaderWriterLock.AcquireWriterLock();
                    string previous = File.Exists(PermissionsPath) ? File.ReadAllText(PermissionsPath) : null;
                    // On the first download there is no file, so previous is null and the result
                    // is false. The comparison is textual, so any difference in the serialized XML
                    // counts as a change.
                    OfficeItemPermissionManager.Default.CapabilitiesChanged = previous != null && previous != downloaded.OuterXml;
                    File.WriteAllText(PermissionsPath, downloaded.OuterXml);
                }
                finally
                {
                    ReaderWriterLock.ReleaseWriterLock();
                }
                return downloaded;
            });
        }
    }
}
