using FENDALIO.Interfaces;
using FENDALIO.Linking.Helper;
using FENDALIO.SystemConfiguration;
using FENDALIO.Utilities;
using FENDALIO.Utilities.Graphics;
using FENDALIO.Utilities.Helper;
using MITEZA.Linking;
using MITEZA.Utilities;
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Drawing;

namespace FENDALIO.Linking
{
    /// <summary>
    /// Represents information to link between Excel for Windows and PowerPoint for Windows
    /// </summary>
    [Serializable]
    public class LinkInfo : IComparable
    {
        /// <summary>
        /// Holds one link's source location (file, sheet, name, address), its display names and its
        /// destination id, and round-trips them through an XML element. Cloning and CopyInfoTo copy
        /// only part of this state.
        /// </summary>
        private bool _hasCustomDisplayName;
        private string _path;
        private string _fileName;
        private string _sheet;
        private string _name;
        private string _displayName;
        private string _defaultDisplayName;
        private string _selectedScenario;
        private string _selectedScenarioSheet;
        private string _address;
        private RangeInfo _range;
        private Image _image;
        private SourceType _sourceType;
        private string _linkedText;
        private int _position;
        private long _destinationId;
        private int _workbookNameRangeCount;

        /// <summary>
        /// Written out as the Version attribute by ToString. The XML constructor does not read it
        /// back.
        /// </summary>
        private static readonly Version VERSION = new Version("1.8");
        public static string ClipboardFormat = "LinkInfo";
        public const string LINKINFO_TAG_NAME = "CIQLI";
        public const string OLD_LINKINFO_TAG = "MELMEFENLink";

        /// <summary>
        /// Static and mutable, so a change affects every LinkInfo. ToString ignores it and always
        /// writes LINKINFO_TAG_NAME.
        /// </summary>
        private static string s_tagName = LINKINFO_TAG_NAME;
        public static string TagName
        {
            get { return s_tagName; }
            set { s_tagName = value; }
        }

        /// <summary>
        /// Position and destination id start at -1, which marks them as not yet set. ToString
        /// leaves out LinkId while it is -1.
        /// </summary>
        public LinkInfo()
        {
            Path = "";
            _fileName = "";
            _sheet = "";
            _name = "";
            _hasCustomDisplayName = false;
            _displayName = "";
            _defaultDisplayName = "";
            _address = "";
            _linkedText = "";
            _position = -1;
            _destinationId = -1;
        }

        /// <summary>
        /// Parses the element written by ToString. Any attribute that is missing or fails to parse
        /// leaves the field at its default, so older or partial tags still load. Scenario fields
        /// become empty strings rather than null when absent.
        /// </summary>
        public LinkInfo(string xmlString)
        {
            // Numbers and dates are written under en-US culture, so they must be read under the
            // same culture. Otherwise, for example, "1.5" would not parse as a double on a
            // comma-decimal system.
            using (new CultureContext(Cultures.EnUsCulture))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xmlString);
                // if new enum value added/removed in SourceType, for now just return -1
                if (!Enum.TryParse(doc.DocumentElement.GetAttribute("SourceType"), out _sourceType))
                {
                    // An unknown or non-numeric SourceType becomes -1, which matches no enum
                    // member, so every SourceType check on this link fails.
                    _sourceType = (SourceType)(-1);
                }
                // This goes through the Path setter, so UNC expansion and the trailing-separator
                // trim also run on loaded values.
                Path = doc.DocumentElement.GetAttribute("Path");
                _fileName = doc.DocumentElement.GetAttribute("FileName");
                _sheet = doc.DocumentElement.GetAttribute("Sheet");
                _name = doc.DocumentElement.GetAttribute("Name");
                _displayName = doc.DocumentElement.GetAttribute("DisplayName");
                _defaultDisplayName = doc.DocumentElement.GetAttribute("DefaultDisplayName");
                _selectedScenario = doc.DocumentElement.GetAttribute("SelectedScenario");
                _selectedScenarioSheet = doc.DocumentElement.GetAttribute("SelectedSheet");

                _address = doc.DocumentElement.GetAttribute("Address");
                bool hasCustomDisplayNameTemp;
                if (bool.TryParse(doc.DocumentElement.GetAttribute("HasCustomDisplayName"), out hasCustomDisplayNameTemp))
                {
                    _hasCustomDisplayName = hasCustomDisplayNameTemp;
                }
                Guid sourceGuid;
                if (Guid.TryParse(doc.DocumentElement.GetAttribute("SourceObjectGuid"), out sourceGuid))
                {
                    SourceObjectGuid = sourceGuid;
                }
                DateTime lastUpdate;
                if (DateTime.TryParse(doc.DocumentElement.GetAttribute("LastUpdate"), out lastUpdate))
                {
                    LastUpdate = lastUpdate;
                }
                _linkedText = doc.DocumentElement.GetAttribute("LinkedText");
                double height;
                double width;
                // ImageInfo is created only when both height and width parse. If either is absent,
                // ImageInfo stays null and ToString writes neither.
                if (double.TryParse(doc.DocumentElement.GetAttribute("SourceHeight"), out height)
                    && double.TryParse(doc.DocumentElement.GetAttribute("SourceWidth"), out width))
                {
                    ImageInfo = new ImageInfo();
                    ImageInfo.Height = (float)height;
                    ImageInfo.Width = (float)width;
                }
                int position;
                if (int.TryParse(doc.DocumentElement.GetAttribute("Position"), out position))
                {
                    Position = position;
                }

                // A missing LinkId falls back to -1, which is the same as "no destination id" in
                // the default constructor.
                if (!long.TryParse(doc.DocumentElement.GetAttribute("LinkId"), out _destinationId)) { _destinationId = -1; }
                int workbookNameRangeCount;
                if (int.TryParse(doc.DocumentElement.GetAttribute("WorkbookNameRangeCount"), out workbookNameRangeCount)) { _workbookNameRangeCount = workbookNameRangeCount; }
            }

        }

        public long DestinationId
        {
            get { return _destinationId; }
            set { _destinationId = value; }
        }

        /// <summary>
        /// Get the unique source Id of the current LinkInfo object.
        /// </summary>
        public string SourceId
        {
            // Used in a cached image file name. Dots, colons and dollar signs are stripped. For
            // example, file "a.xlsx", type ExcelRange, sheet "S1", empty name and address
            // "$A$1:$B$2" give "axlsx_ExcelRange_S1_A1_B2".
            get
            {
                // Note: do not change the format of this property
                // Source ID is part of the filename of the cached range image

                return FileName.Replace(".", "") + "_" + SourceType.ToString() + "_" + Sheet + "_" +
                        Name.Replace(":", "") + Address.Replace("$", "").Replace(":", "_");
            }
        }

        public string Path
        {
            get
            {
                return _path;
            }
            set
            {
                // With the UNC setting equal to 1, mapped drive paths are expanded to share paths
                // before being stored.
                if (RegistryOfficeSettings.Default.UseUncPaths == 1)
                {
                    _path = UncPathHelper.ExpandMappedSharePath(value);
                }
                else
                {
                    _path = value;
                }

                // A trailing '/' or '\' is trimmed, so "C:\dir\" and "C:\dir" store the same
                // value. Combine then adds the separator back.
                _path = RemoveTrailingPathSeparatorIfExists(_path);
            }
        }

        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        /// <summary>
        /// Returns the full file name (the path concatenated with the file name),
        /// or the cloud file name.
        /// </summary>
        public string FullFileName
        {
            get
            {
                String fullFileName;
                // A non-empty cloud path from the cache takes precedence over combining Path and
                // FileName.
                string cloudLinkingPath = CloudLinkingCache.Instance.GetCloudLinkingPath(Path, FileName);
                // If the file path is a cloud path, return if from the cache
                if (cloudLinkingPath != "")
                {
                    fullFileName = cloudLinkingPath;
                }
                else
                {
                    fullFileName = LinkingPathHelper.Combine(Path, _fileName);
                }
                return fullFileName;
            }
            set
            {
                // Local paths are split by FileInfo. Cloud paths are split at the last '/', so a
                // cloud value with no '/' makes Substring throw.
                if (!CloudFileHelper.IsCloudPath(value))
                {
                    // Split the value into the path and filename and
                    // store them in the object
                    FileInfo file = new FileInfo(value);
                    Path = file.DirectoryName;
                    _fileName = file.Name;
                    return;
                }
                int last = value.LastIndexOf("/");
                Path = value.Substring(0, last);
                _fileName = value.Substring(last + 1);
            }
        }

        /// <summary>
        /// Returns the name of the sheet in which the link resides
        /// </summary>
        public string Sheet
        {
            get { return _sheet; }
            set { _sheet = value; }
        }

        /// <summary>
        /// Returns the full name of the worksheet in the following format:
        /// [PathWithCorrespondingSlashType + File Name] + Sheet Name
        /// </summary>
        public string FullSheetName
        {
            get
            {
                // For example, Path "C:\d", FileName "b.xlsx" and Sheet "S" give roughly
                // "C:\d\[b.xlsx]S", depending on how Combine joins the parts.
                return LinkingPathHelper.Combine(Path, '[' + FileName + ']') + Sheet;
            }
        }

        /// <summary>
        /// Gets or sets the name of the object we are linking to. This can be, for example,
        /// a named range.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Gets or sets the name of the link, as displayed on the keys dialog
        /// </summary>
        public string DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }

        /// <summary>
        /// Gets or sets the default display name of the link; used when the
        /// user did not enter a custom name for the link
        /// </summary>
        public string DefaultDisplayName
        {
            get { return _defaultDisplayName; }
            set { _defaultDisplayName = value; }
        }
        public bool HasCustomDisplayName
        {
            get { return _hasCustomDisplayName; }
            set { _hasCustomDisplayName = value; }
        }

        public string SelectedScenario
        {
            get { return _selectedScenario; }
        }

        /// <summary>
        /// The sheet on which scenario is selected
        /// </summary>
        public string SelectedScenarioSheet 
        {
            get { return _selectedScenarioSheet; }
        } 

        /// <summary>
        /// Returns true if there is a selected scenario for this range 
        /// </summary>
        /// <returns></returns>
        public bool ExistsSelectedScenario()
        {
            return !String.IsNullOrEmpty(SelectedScenario);
        }

        /// <summary>
        /// Sets the current workbook scenario to what's being stored in the LinkInfo object for the passed in sheetName
        /// Note: It's the responsibility of the callers of this API to pass in the sheet object whose active scenario
        /// needs to be switched
        /// </summary>
        /// <param name="sheetName">The sheet whose scenario needs to be switched</param>
        public void SetScenario(string scenarioName, string sheetName)
        {
            // Scenario and sheet are stored as a pair. ClearScenario sets both to null.
            _selectedScenarioSheet = sheetName;
            _selectedScenario = scenarioName;
        }

        public void ClearScenario()
        {
            SetScenario(null, null);
        }

        /// <summary>
        /// Gets or sets the address of the range within the worksheet
        /// </summary>
        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }

        /// <summary>
        /// Get or set the GUID of the object to which the link points
        /// </summary>
        public Guid SourceObjectGuid { get; set; }

        /// <summary>
        /// Gets or sets associated <see cref="RangeInfo"/> object associated in the link,
        /// which contains paste options information
        /// </summary>
        public RangeInfo RangeInfo
        {
            get { return _range; }
            set { _range = value; }
        }

        /// <summary>
        /// Gets or sets the associated in <see cref="Image"/> object
        /// </summary>
        public Image Image
        {
            get { return _image; }
            set { _image = value; }
        }

        public ImageInfo ImageInfo
        {
            get;
            set;
        }

        public TextInfo TextInfo
        {
            get;
            set;
        }
        
        /// <summary>
        /// Get or set the type of the link source, i.e. if the link points
        /// to a picture, a cell range, or something else
        /// </summary>
        public SourceType SourceType
        {
            get { return _sourceType; }
            set { _sourceType = value; }
        }

        public Version Version
        {
            get { return VERSION; }
        }

        /// <summary>
        /// Get or set the last time the link was updated
        /// </summary>
        public DateTime LastUpdate { get; set; }

        /// <summary>
        /// Get or set the linked text to the link destination
        /// </summary>
        public string LinkedText
        {
            get { return _linkedText; }
            set { _linkedText = value; }
        }

        /// <summary>
        /// Gets or sets the position of the LinkInfo in the Car, which
        /// determines the order in which the LinkInfos are evaluated and
        /// in how they should appear on the Refresh link dialog.
        /// </summary>
        public int Position
        {
            get { return _position; }
            set { _position = value; }
        }

        public int WorkbookNameRangeCount
        {
            get { return _workbookNameRangeCount; }
            set { _workbookNameRangeCount = value; }
        }

        /// <summary>
        /// Always writes the root as LINKINFO_TAG_NAME, whatever TagName currently holds, so
        /// readers that expect that tag keep working.
        /// </summary>
        public override string ToString()
        {
            XmlDocument doc = new XmlDocument();
            using (new CultureContext(Cultures.EnUsCulture))
            {
                //  always use default tag for backwards compatibility
                doc.LoadXml("<" + LINKINFO_TAG_NAME + "/>");
                doc.DocumentElement.SetAttribute("Version", Version.ToString());
                doc.DocumentElement.SetAttribute("Path", Path);
                // SelectedSheet is written under the same condition as SelectedScenario, so a
                // sheet without a scenario is not saved.
                if (!string.IsNullOrEmpty(_selectedScenario))
                {
                    doc.DocumentElement.SetAttribute("SelectedScenario", _selectedScenario);
                }
                if (!string.IsNullOrEmpty(_selectedScenario))
                {
                    doc.DocumentElement.SetAttribute("SelectedSheet", _selectedScenarioSheet);
                }
                doc.DocumentElement.SetAttribute("FileName", _fileName);
                doc.DocumentElement.SetAttribute("Address", _address);
                doc.DocumentElement.SetAttribute("SourceObjectGuid", SourceObjectGuid.ToString());
                doc.DocumentElement.SetAttribute("Sheet", _sheet);
                doc.DocumentElement.SetAttribute("Name", _name);
                doc.DocumentElement.SetAttribute("DisplayName", _displayName);
                doc.DocumentElement.SetAttribute("HasCustomDisplayName", _hasCustomDisplayName.ToString());
                doc.DocumentElement.SetAttribute("DefaultDisplayName", _defaultDisplayName);
                // SourceType is written as its integer value. Enum.TryParse in the XML constructor
                // accepts that form.
                doc.DocumentElement.SetAttribute("SourceType", ((int)_sourceType).ToString());
                // LastUpdate uses the en-US default format, which matches the en-US parse in the
                // XML constructor.
                doc.DocumentElement.SetAttribute("LastUpdate", LastUpdate.ToString());
                doc.DocumentElement.SetAttribute("LinkedText", _linkedText);
                doc.DocumentElement.SetAttribute("Position", _position.ToString());
                if (ImageInfo != null)
                {
                    doc.DocumentElement.SetAttribute("SourceHeight", ImageInfo.Height.ToString());
                    doc.DocumentElement.SetAttribute("SourceWidth", ImageInfo.Width.ToString());
                }

                if (_destinationId != -1) { doc.DocumentElement.SetAttribute("LinkId", _destinationId.ToString()); }

                doc.DocumentElement.SetAttribute("WorkbookNameRangeCount", _workbookNameRangeCount.ToString());
            }

            return doc.OuterXml;
        }

        private static readonly object s_destinationIdLock = new object();
        private static long s_lastDestinationId;

        /// <summary>
        /// Generate a unique destination id for this linkinfo.
        /// </summary>
        public void GenerateDestinationId()
        {
            // Uses the current tick count as the id. Calls within the same clock tick get the
            // next value after the last id handed out, so ids stay distinct.
            long id = DateTime.Now.Ticks; // Current time in 100-nanosecond ticks
            lock (s_destinationIdLock)
            {
                if (id <= s_lastDestinationId)
                {
                    id = s_lastDestinationId + 1;
                }
                s_lastDestinationId = id;
            }
            this._destinationId = id;
        }

        /// <summary>
        /// Returns a separate copy of the source and destination properties within this LinkInfo.
        /// Note that LinkInfo.Image, RangeInfo are not copied.
        /// </summary>
        /// <returns></returns>
        public LinkInfo Clone()
        {
            // ImageInfo is shared by reference, not copied. WorkbookNameRangeCount, TextInfo,
            // RangeInfo and Image are left at their defaults.
            LinkInfo cloneLinkInfo = new LinkInfo
            {
                SourceType = _sourceType,
                Address = _address,
                ImageInfo = ImageInfo,
                Path = Path,
                FileName = _fileName,
                Sheet = _sheet   
            };
            cloneLinkInfo.SetScenario(_selectedScenario, _selectedScenarioSheet);
            cloneLinkInfo.Name = _name;
            cloneLinkInfo.DisplayName = _displayName;
            cloneLinkInfo.DefaultDisplayName = _defaultDisplayName;
            cloneLinkInfo.HasCustomDisplayName = _hasCustomDisplayName;
            cloneLinkInfo.LastUpdate = LastUpdate;
            cloneLinkInfo.LinkedText = _linkedText;
            cloneLinkInfo.Position = _position;	
            // Sets the field directly. CopyInfoTo does not copy the destination id, so the target
            // keeps its own.
            cloneLinkInfo._destinationId = _destinationId;
            cloneLinkInfo.SourceObjectGuid = SourceObjectGuid;

            return cloneLinkInfo;
        }

        public void CopyInfoTo(LinkInfo ret)
        {
            ret.SourceType = _sourceType;
            ret.Address = _address;
            ret.ImageInfo = ImageInfo;
            ret.Path = Path;
            ret.FileName = _fileName;
            ret.Sheet = _sheet;
            ret.SetScenario(_selectedScenario, _selectedScenarioSheet);
            ret.Name = _name;
            ret.DisplayName = _displayName;
            ret.DefaultDisplayName = _defaultDisplayName;
            ret.HasCustomDisplayName = _hasCustomDisplayName;
            ret.LastUpdate = LastUpdate;
            ret.LinkedText = _linkedText;
            ret.Position = _position;
            ret.SourceObjectGuid = SourceObjectGuid;
        }

        public bool IsExcelSource()
        {
            return SourceType == SourceType.ExcelRange || SourceType == SourceType.Chart;
        }

        public bool IsPowerPointSource()
        {
            return SourceType == SourceType.PowerPointShape || SourceType == SourceType.PowerPointSlide;
        }

        /// <summary>
        /// Inline text is allowed only for an Excel range that has text, and only when it is a
        /// single cell or all of its cells are merged.
        /// </summary>
        public bool CanPasteAsInlineText()
        {
            bool toReturn = false;
            if (SourceType == SourceType.ExcelRange && TextInfo != null && TextInfo.Text != null)
            {
                if (TextInfo.OriginalRangeCount == 1)
                {
                    toReturn = true;
                }
                else if (RangeInfo != null && RangeInfo.AreAllCellsMerged)
                {
                    toReturn = true;
                }
            }
            return toReturn;
        }

        public bool IsSingleCellRange()
        {
            if (SourceType != SourceType.ExcelRange || TextInfo == null) return false;
            return TextInfo.OriginalRangeCount == 1;
        }
        
        public int CompareTo(object obj)
        {
            if (obj == null)
            {
                return 1;
            }

            LinkInfo other = obj as LinkInfo;
            if (other == null)
                throw new ArgumentException("LinkInfo can only be compared to LinkInfo");

            // Orders links by ascending Position. Subtraction cannot overflow for normal
            // positions, which start at -1.
            return Position - other.Position;
        }

        private string RemoveTrailingPathSeparatorIfExists(string path)
        {
            string modifiedPath = path;
            if (path != null)
            {
                modifiedPath = path.TrimEnd('/', '\\');
            }
            return modifiedPath;
        }
    }
}
