/*
 * Gives a table record a Word-specific XML form, emitted by ToString as one empty element carrying
 * the version, row count and column count. The XML-string constructor passes its input straight to
 * the base class.
 */
using FENDALIO.Linking;
using FENDALIO.SystemConfiguration;
using System.Xml;

namespace FENDALIO.WordLinking
{
    public class WordTableInfo : TableInfo
    {
        private const string MelmefenTableTagName = "MELMEFEN_W_TABLE_AD";

        public WordTableInfo(int rowSize, int colSize)
            : base(rowSize, colSize) { }

        /// <summary>
        /// The string is handed to the TableInfo constructor unchanged, and this class does no
        /// parsing of its own.
        /// </summary>
        public WordTableInfo(string xmlString)
            : base(xmlString) { }

        public override string ToString()
        {
            XmlDocument xDoc = new XmlDocument();
            // The attribute strings are formatted inside this using block, so the context made
            // from Cultures.EnUsCulture is in force while they are built and is disposed
            // afterwards.
            using (new CultureContext(Cultures.EnUsCulture))
            {
                xDoc.LoadXml("<" + MelmefenTableTagName +"/>");
                xDoc.DocumentElement.SetAttribute("Version", VERSION.ToString());
                xDoc.DocumentElement.SetAttribute("RowCount", RowCount.ToString());
                xDoc.DocumentElement.SetAttribute("ColCount", ColCount.ToString());
            }
            // Returns only the single empty element with its Version, RowCount and ColCount
            // attributes, as in <MELMEFEN_W_TABLE_AD Version=".." RowCount="3" ColCount="4"/>.
            return xDoc.OuterXml;
        }

        /// <summary>
        /// Holds a width and height as two public float fields, with no units or checks applied.
        /// </summary>
        public struct Dimensions
        {
            public float Width;
            public float Height;

            public Dimensions(float width, float height)
            {
                Width = width;
                Height = height;
            }
        }
    }
}
