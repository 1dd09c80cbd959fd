/*
 * A TableInfo for PowerPoint tables that is written out under its own XML root tag. Parsing is
 * left to the base constructor, and ToString writes the version, the row and column counts, and
 * the row and column of both anchor cells as attributes.
 */
using FENDALIO.SystemConfiguration;
using FENDALIO.Utilities;
using System;
using System.Xml;

namespace FENDALIO.Linking
{
    /// <summary>
    /// Table information attached to a PowerPoint table
    /// </summary>
    public class PowerPointTableInfo : TableInfo
    {
        public const string MELMEFEN_TABLE_TAG_NAME = "MELMEFEN_PPT_TABLE";

        public PowerPointTableInfo(int rowSize, int colSize, CellPosition upperLeftAnchor, CellPosition lowerRightAnchor)
            : base(rowSize, colSize, upperLeftAnchor, lowerRightAnchor)
        {
        }

        public PowerPointTableInfo(string xmlString)
            : base(xmlString)
        {
        }

        /// <summary>
        /// The attribute names come from base members, with Version used as a name and VERSION as
        /// the value. Numbers are formatted under the en-US culture so that reading them back does
        /// not depend on the machine's locale.
        /// </summary>
        public override string ToString()
        {
            XmlDocument doc = new XmlDocument();
            using (new CultureContext(Cultures.EnUsCulture))
            {
                doc.LoadXml("<" + MELMEFEN_TABLE_TAG_NAME + "/>");
                doc.DocumentElement.SetAttribute(Version, VERSION.ToString());
                doc.DocumentElement.SetAttribute(RowCountStr, RowCount.ToString());
                doc.DocumentElement.SetAttribute(ColCountStr, ColCount.ToString());
                doc.DocumentElement.SetAttribute(UpperLeftAnchorRow, UpperLeftAnchor.Row.ToString());
                doc.DocumentElement.SetAttribute(UpperLeftAnchorCol, UpperLeftAnchor.Col.ToString());
                doc.DocumentElement.SetAttribute(LowerRightAnchorRow, LowerRightAnchor.Row.ToString());
                doc.DocumentElement.SetAttribute(LowerRightAnchorCol, LowerRightAnchor.Col.ToString());
            }

            return doc.OuterXml;
        }
    }
}
