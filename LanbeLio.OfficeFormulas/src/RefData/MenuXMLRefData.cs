/*
 * Serves the function menu as an XmlDocument, cached as menu.xml in the formula builder metadata
 * directory. Forced calls or a stale cache take the writer lock, delete the file, download the
 * menu from the service and save it. Otherwise the saved file is loaded under the reader lock.
 * GetDefaultRefData loads a default menu that ships in the install directory, and it takes the
 * same reader lock.
 */
using FENDALIO.IO;
using FENDALIO.Utilities.Helper;
using System.IO;
using System.Threading.Tasks;
using System.Xml;
using LanbeLio.Client;
using FENDALIO.Settings;

namespace LanbeLio.OfficeFormulas.RefData
{
    /// <summary>
    /// This is the refDataProvider object which will get the refdata of type Menu Xml.
    /// It accesses the Refdata persisted object on disk or requests a new copy from the server if the disk is invalid.
    /// </summary>
    public class MenuXMLRefData : LanbeLio.Client.RefDataManager.BaseRefData<XmlDocument>, LanbeLio.Client.IRefData, LanbeLio.Client.RefDataManager.IHasDefaultRefData<XmlDocument>
    {
        /// <summary>
        /// Created on first use through ReaderWriterLock under the name menu.xml, and shared by the
        /// cached read, the download and the default load.
        /// </summary>
        private GlobalReaderWriterLock _readerWriter;

        private static string MenuXmlPath
        {
            get { return Path.Combine(RegistryOfficeSettings.Default.FormulaBuilderMetadata, "menu.xml"); }
        }

        private static bool MenuXmlLocalExists
        {
            get { return File.Exists(MenuXmlPath); }
        }

        protected override GlobalReaderWriterLock ReaderWriterLock
        {
            get { return _readerWriter ?? (_readerWriter =  new GlobalReaderWriterLock("menu.xml", 1));}
        }

        protected override Task<XmlDocument> GetRefDataImpl(bool force)
        {
            // Unlike the protobuf providers, the download branch is tested first here; the read
            // branch below is the fall-through.
            if (force || CachedDataInvalid)
                return Task<XmlDocument>.Factory.StartNew(() =>
                {
                    try
                    {
                        ReaderWriterLock.AcquireWriterLock();

                        // Deleting before the download means a failure in DownloadRefData leaves
                        // no menu.xml, so CachedDataInvalid stays true and the next call downloads
                        // again.
                        if (File.Exists(MenuXmlPath))
                        {
                            File.Delete(MenuXmlPath);
                        }
                        var fileName = LanbeLio.Client.FormulaConstants.SvcExFunctionMenuXml;
                        var xDoc = this.DownloadRefData(fileName);

                        // XmlDocument.Save replaces any file at the path, so no separate
                        // truncation is needed; the same document instance is returned to the
                        // caller.
                        xDoc.Save(MenuXmlPath);
                        return xDoc;
                    }
                    finally
                    {
                        ReaderWriterLock.ReleaseWriterLock();
                    }

                });

            return Task<XmlDocument>.Factory.StartNew(() =>
            {
                try
                {
                    // A load failure here faults the returned task and leaves menu.xml on disk;
                    // there is no catch that deletes it.
                    ReaderWriterLock.AcquireReaderLock();
                    var xmlDocument = new System.Xml.XmlDocument();
                    xmlDocument.Load(MenuXmlPath);
                    return xmlDocument;
                }
                finally
                {
                    ReaderWriterLock.ReleaseReaderLock();
                }
                
            });
        }

        public Task<XmlDocument> GetDefaultRefData()
        {
            return Task<XmlDocument>.Factory.StartNew(() =>
            {
                try
                {
                    // The default menu comes from the install path rather than the metadata cache
                    // directory, so it does not depend on any earlier download.
                    var defaultMenuXmlPath = Path.Combine(RegistryOfficeSettings.Default.InstallPath, "defaultMenu.xml");
                    System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
                    ReaderWriterLock.AcquireReaderLock();
                    xmlDocument.Load(defaultMenuXmlPath);
                    return xmlDocument;
                }
                finally
                {
                    ReaderWriterLock.ReleaseReaderLock();
                }
            });
        }
        

        protected override bool CachedDataInvalid
        {
            // The cache is rebuilt when menu.xml is missing, when the legacy formulas expired
            // setting is on, or when permission capabilities changed.
            get { return !MenuXmlLocalExists
                        || CoreSettings.Instance.LegacyLanbeLioFormulasExpired
                        || LanbeLio.Client.Permissions.OfficeItemPermissionManager.Default.CapabilitiesChanged;}
        }

        protected override LanbeLio.Client.RefDataType RefDataType
        {
            get { return LanbeLio.Client.RefDataType.MenuXml; }
        }

        /// <summary>
        /// Missing menu.xml yields DateTime.MinValue, otherwise the file's UTC last write time.
        /// </summary>
        public override System.DateTime GetRefDataModifiedDate()
        {
            if (!File.Exists(MenuXmlPath))
                return System.DateTime.MinValue;

            return File.GetLastWriteTimeUtc(MenuXmlPath);
        }
    }
}
