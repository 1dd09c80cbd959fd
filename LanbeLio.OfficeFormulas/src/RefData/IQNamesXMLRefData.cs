using FENDALIO.IO;
using System;
using System.IO;
using System.Xml;

using FENDALIO.Settings;

using FENDALIO.Utilities.Helper;
using LanbeLio.Client;
using ExcelLinkId = LanbeLio.Client.ExcelLinkId;

namespace LanbeLio.OfficeFormulas.RefData
{

    /// <summary>
    /// Reference Data for IQNamesXML.  
    /// </summary>
    public class IQNamesXMLRefData : Client.RefDataManager.BaseRefData<XmlDocument>, IRefData
    {

        #region Private Static Members
        // constant member for passing to functions, constructors so we don't have to
		// create a new object every time
        private static readonly string IQ_NAMES_FILENAME = "formulaMetricNames.xml";
        #endregion

        #region PRIVATE MEMBERS
        /// <summary>
        /// Created lazily by ReaderWriterLock and reused for every later read or write of the names
        /// file.
        /// </summary>
        private GlobalReaderWriterLock _readerWriter;
        #endregion PRIVATE MEMBERS

        #region PROTECTED MEMBERS OVERRIDEN

        /// <summary>
        /// PathInfo
        /// </summary>
        private static string IQNamesXmlPath
        {
            get
            {
                return Path.Combine(RegistryOfficeSettings.Default.FormulaBuilderMetadata, IQ_NAMES_FILENAME);
            }
        }

        private static bool IQNamesXmlExists
        {
            get
            {
                return File.Exists(IQNamesXmlPath);
            }
        }
        /// <summary>
        /// Gets the ReaderWriterLock for RefDataManagement
        /// </summary>
        protected override GlobalReaderWriterLock ReaderWriterLock
        {
            get
            {
                if (this._readerWriter == null)
                {
                    //inside of the function, the user's profile information is appended to make it a user-specific lock
                    this._readerWriter = new GlobalReaderWriterLock(IQ_NAMES_FILENAME, GlobalReaderWriterLock.LockType.UserLocal);
                }
                return this._readerWriter;
            }
        }

        /// <summary>
        /// Validate if All the conditions are there to using the Cached Data Manager
        /// </summary>
        protected override bool CachedDataInvalid
        {
            get
            {
                //cache is invalid if the file doesn't exist or if the formulas or capabilities have changed
                return (!IQNamesXmlExists
                    || FENDALIO.Settings.CoreSettings.Instance.LegacyLanbeLioFormulasExpired
                    || Client.Permissions.OfficeItemPermissionManager.Default.CapabilitiesChanged);
            }
        }

        #endregion

        #region PROTECTED FUNCTIONS OVERRIDEN
        /// <summary>
        /// Gets the corresponding RefData
        /// </summary>
        /// <param name="force">whether to force the refresh of the data</param>
        /// <returns>RefData</returns>
        protected override System.Threading.Tasks.Task<XmlDocument> GetRefDataImpl(bool force)
        {

            // A forced refresh or an invalid cache triggers a download.
            if (force || CachedDataInvalid)
            {
                return System.Threading.Tasks.Task<XmlDocument>.Factory.StartNew(DownloadAllFormulaMetricNames);
            }

            // Otherwise the cached file is read under the reader lock so that it is never read
            // while a download is replacing it.
            return System.Threading.Tasks.Task<XmlDocument>.Factory.StartNew(() =>
            {
                try
                {
                    var doc = new System.Xml.XmlDocument();
                    ReaderWriterLock.AcquireReaderLock();
                    doc.Load(IQNamesXmlPath);
                    return doc;
                }
                finally
                {
                    ReaderWriterLock.ReleaseReaderLock();
                }
            });
        }
        /// <summary>
        /// Clears all formula information in cache and re-download the data from IQ
        /// </summary>
        /// <returns></returns>
        private XmlDocument DownloadAllFormulaMetricNames()
        {
            try
            {
                // The writer lock is held across delete, download, write and reload, so readers
                // never see a partial file.
                ReaderWriterLock.AcquireWriterLock();
                //if file just exists, delete it
                if (File.Exists(IQNamesXmlPath))
                    File.Delete(IQNamesXmlPath);
                const ExcelLinkId resultSetId = ExcelLinkId.XLGetMetricNames;

                // Only the content under the first Response element is kept. If no such element
                // exists, xDoc is null and the write below throws; by then the old file is already
                // deleted.
                XmlNode xDoc = DownloadRefData(resultSetId).SelectSingleNode("//Response");
                // A null encoding makes XmlTextWriter write UTF-8 with no encoding attribute in
                // the declaration.
                using (XmlTextWriter wr = new XmlTextWriter(IQNamesXmlPath, null))
                {
                    // WriteContentTo writes only the children of Response, so the file must
                    // contain a single root element for the reload to succeed.
                    xDoc.WriteContentTo(wr);
                }
                XmlDocument doc = new XmlDocument();
                // Reloading from disk returns exactly what was written, so it matches what later
                // cached reads will see.
                doc.Load(IQNamesXmlPath);
                return doc;
            }
            finally
            {
                ReaderWriterLock.ReleaseWriterLock();
            }
        }
        protected override RefDataType RefDataType
        {
            // Unlike the formula catalogs, which report FormulaBuilderAll, this data is reported
            // as Killable.
            get { return RefDataType.Killable; }
        }
        #endregion
        public override DateTime GetRefDataModifiedDate()
        {
            //Return the Min Date if there's no cached File
            if (!File.Exists(IQNamesXmlPath)) return DateTime.MinValue;
            // A missing file gives MinValue so the names count as never downloaded.
            return File.GetLastWriteTimeUtc(IQNamesXmlPath);
        }
    }
}
