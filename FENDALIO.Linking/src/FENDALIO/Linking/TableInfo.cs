namespace FENDALIO.Linking
{
    using System.Xml;

    using FENDALIO.SystemConfiguration;
    using FENDALIO.Utilities;
    
    /// <summary>
    /// This class contains information about the 
    /// Excel Table object for the link created from List Object.
    /// Version - is the version of the TableInfo class XML String format.
    /// This info is used by Data links only.
    /// </summary>
    public class TableInfo
    {
        /// <summary>
        /// The version currently supported by this TableInfo class.
        /// </summary>
        protected readonly System.Version VERSION = new System.Version("1.0");

        /// <summary>
        /// The xml name for the version field.
        /// </summary>
        protected const string Version = "Version";

        /// <summary>
        /// The xml name for the Object Type field.
        /// </summary>
        protected const string TagTypeStr = "TagType";
        /// <summary>
        /// The xml name for the Row Count field.
        /// </summary>
        protected const string RowCountStr = "RowCount";
        /// <summary>
        /// The xml name for the Col Count field.
        /// </summary>
        protected const string ColCountStr = "ColCount";
        /// <summary>
        /// XML attribute names for the table anchors; the anchors are only set when both row and
        /// column parse.
        /// </summary>
        protected const string UpperLeftAnchorRow = "UpperLeftAnchorRow";
        protected const string UpperLeftAnchorCol = "UpperLeftAnchorCol";
        protected const string LowerRightAnchorRow = "LowerRightAnchorRow";
        protected const string LowerRightAnchorCol = "LowerRightAnchorCol";

        public TableInfo(int rowSize, int colSize, CellPosition upperLeftAnchor, CellPosition lowerRightAnchor)
        {
            RowCount = rowSize;
            ColCount = colSize;
            UpperLeftAnchor = upperLeftAnchor;
            LowerRightAnchor = lowerRightAnchor;
        }

        public TableInfo(int rowSize, int colSize)
        {
            RowCount = rowSize;
            ColCount = colSize;
        }

        public int RowCount { get; set; }

        public int ColCount { get; set; }

        public CellPosition UpperLeftAnchor { get; set; }

        public CellPosition LowerRightAnchor { get; set; }

        /// <summary>
        /// Constructor that takes an XmlString to define the TableType properties.
        /// </summary>
        /// <param name="xmlString"></param>
        public TableInfo(string xmlString)
        {
            Update(xmlString);
        }

        /// <summary>
        /// Parses with en-US culture so numbers read the same on any machine locale; attributes
        /// that are missing or fail to parse leave the current values untouched.
        /// </summary>
        public void Update(string xmlString)
        {
            using (new CultureContext(Cultures.EnUsCulture))
            {
                int rowCount;
                int colCount;
                int upperLeftRow;
                int upperLeftCol;
                int lowerRightRow;
                int lowerRightCol;
                var xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(xmlString);
                if (int.TryParse(xmlDoc.DocumentElement.GetAttribute(RowCountStr), out rowCount))
                {
                    RowCount = rowCount;
                }

                if (int.TryParse(xmlDoc.DocumentElement.GetAttribute(ColCountStr), out colCount))
                {
                    ColCount = colCount;
                }

                if (int.TryParse(xmlDoc.DocumentElement.GetAttribute(UpperLeftAnchorRow), out upperLeftRow) &&
                    int.TryParse(xmlDoc.DocumentElement.GetAttribute(UpperLeftAnchorCol), out upperLeftCol))
                {
                    UpperLeftAnchor = new CellPosition(upperLeftRow, upperLeftCol);
                }

                if (int.TryParse(xmlDoc.DocumentElement.GetAttribute(LowerRightAnchorRow), out lowerRightRow) && 
                    int.TryParse(xmlDoc.DocumentElement.GetAttribute(LowerRightAnchorCol), out lowerRightCol))
                {
                    LowerRightAnchor = new CellPosition(lowerRightRow, lowerRightCol);
                }
            }
        }
    }
}
