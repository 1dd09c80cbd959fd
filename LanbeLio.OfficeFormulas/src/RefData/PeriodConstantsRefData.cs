/*
 * Provides period constants parsed from an XML file in the formula builder metadata directory. The
 * cached read, the download and the default load all turn an XmlDocument into a PeriodConstants
 * through DeserializePeriodConstants and treat a null result as a parse failure. The cached read
 * deletes an unparsable file, so the next call downloads. The download parses before saving, so a
 * response that cannot be parsed is never written to disk. GetDefaultRefData reads a copy from the
 * install directory under the same reader lock.
 */
using FENDALIO.IO;
using System;
using System.IO;
using System.Threading.Tasks;
using System.Xml;
using LanbeLio.Client;
using LanbeLio.Client.RefData;
using FENDALIO.Settings;
using FENDALIO.Utilities.Helper;

namespace LanbeLio.OfficeFormulas.RefData
{
    public class PeriodConstantsRefData : LanbeLio.Client.RefDataManager.BaseRefData<PeriodConstants>, LanbeLio.Client.IRefData, LanbeLio.Client.RefDataManager.IHasDefaultRefData<PeriodConstants>
    {
        private const string PERIOD_CONSTANT_XML_NAME = "periodconstants.xml";

        /// <summary>
        /// Created lazily by ReaderWriterLock under the XML file name; the cached read and the
        /// default load share its reader side, and the download takes its writer side.
        /// </summary>
        private GlobalReaderWriterLock _readerWriter;

        private static string PeriodConstantsXmlPath
        {
            get { return Path.Combine(RegistryOfficeSettings.Default.FormulaBuilderMetadata, PERIOD_CONSTANT_XML_NAME); }
        }

        private static bool PeriodConstantsFileExists
        {
            get { return File.Exists(PeriodConstantsXmlPath); }
        }

        protected override GlobalReaderWriterLock ReaderWriterLock
        {
            get { return _readerWriter ?? (_readerWriter = new GlobalReaderWriterLock(PERIOD_CONSTANT_XML_NAME, 1)); }
        }

        protected override Task<PeriodConstants> GetRefDataImpl(bool force)
        {
            // The cached file is read only when the call is not forced and CachedDataInvalid is
            // false; every other case takes the download branch below.
            if (!force && !CachedDataInvalid)
                return Task<PeriodConstants>.Factory.StartNew(() =>
                {
                    try
                    {
                        ReaderWriterLock.AcquireReaderLock();
                        var doc = new XmlDocument();
                        doc.Load(PeriodConstantsXmlPath);
						
                        // Loading can succeed on well-formed XML that still does not describe
                        // period constants; that case shows up as a null result from the parse.
                        var pc = DeserializePeriodConstants(doc);
                        if (pc == null)
                        {
                            // Removing the file makes CachedDataInvalid true, so the next request
                            // downloads fresh constants instead of parsing the same bad file
                            // again.
                            File.Delete(PeriodConstantsXmlPath);
                            throw new ArgumentException("Failed parsing the following period constants: " + doc);
                        }

                        return pc;
                    }
                    finally
                    {
                        ReaderWriterLock.ReleaseReaderLock();
                    }
                });

            return Task<PeriodConstants>.Factory.StartNew(() =>
                {
                    try
                    {
                        ReaderWriterLock.AcquireWriterLock();
                        // The existing file is deleted before downloading, so if the download or
                        // parse throws, no stale file is left and a later call retries.
                        if (File.Exists(PeriodConstantsXmlPath))
                        {
                            File.Delete(PeriodConstantsXmlPath);
                        }

                        var fileName = FormulaConstants.PeriodConstants;

                        var doc = this.DownloadRefData<XmlDocument>(fileName);

                        // Parsing happens before Save; on failure the exception is thrown while no
                        // cache file exists, so nothing unparsable is persisted.
                        var pc = DeserializePeriodConstants(doc);
                        if (pc == null)
                            throw new ArgumentException("The period constants returned from the server could not be parsed: " + doc);

                        // The original XML is saved rather than the parsed object, so later cached
                        // reads go through the same parse step.
                        doc.Save(PeriodConstantsXmlPath);
                        return pc;
                    }
                    finally
                    {
                        ReaderWriterLock.ReleaseWriterLock();
                    }

                });
        }

        protected override bool CachedDataInvalid
        {
            get
            {
                return !PeriodConstantsFileExists
	                   || CoreSettings.Instance.LegacyLanbeLioFormulasExpired
                       || LanbeLio.Client.Permissions.OfficeItemPermissionManager.Default.CapabilitiesChanged;
            }
        }

        protected override LanbeLio.Client.RefDataType RefDataType
        {
            get { return LanbeLio.Client.RefDataType.PeriodConstants; }
        }

        public override System.DateTime GetRefDataModifiedDate()
        {
            if (!File.Exists(PeriodConstantsXmlPath))
                return DateTime.MinValue;

            return File.GetLastWriteTimeUtc(PeriodConstantsXmlPath);
        }

        /// <summary>
        /// Returns whatever PeriodConstants.TryParse leaves in its out value and ignores the
        /// returned flag; callers treat null as failure.
        /// </summary>
        private PeriodConstants DeserializePeriodConstants(XmlDocument doc)
        {
            PeriodConstants periodConstants = null;

            PeriodConstants.TryParse(doc, out periodConstants);

            return periodConstants;
        }

        /// <summary>
        /// Loads the default period constants that ship with the install, independent of any cached
        /// or downloaded copy; the parse result is returned as is.
        /// </summary>
        public Task<PeriodConstants> GetDefaultRefData()
        {
            return Task<PeriodConstants>.Factory.StartNew(() =>
            {
                try
                {
                    var defaultMenuXmlPath = Path.Combine(RegistryOfficeSettings.Default.InstallPath, "defaultPeriodConstants.xml");
                    var xmlDocument = new System.Xml.XmlDocument();
                    // The reader lock is taken inside the try, so the finally releases it even if
                    // Load throws.
                    ReaderWriterLock.AcquireReaderLock();
                    xmlDocument.Load(defaultMenuXmlPath);
                    return DeserializePeriodConstants(xmlDocument);
                }
                finally
                {
                    ReaderWriterLock.ReleaseReaderLock();
                }
            });
        }
    }
}
