/*
 * Holds a file path and a paste flag and converts them to and from one XML element named
 * FLAG_INFO, with FILE_PATH and FLAG attributes. Both conversions run under the en-US culture.
 */
using FENDALIO.SystemConfiguration;
using System;
using System.Xml;

namespace FENDALIO.Linking
{
    /// <summary>
    /// Attaches information to a ppt document on whether we should
    /// handle reinitializing its refresh in the presentation startup event.
    /// </summary>
    [Serializable]
    public class PasteFlag
    {
        private String _filePath;
        private Boolean _pasteFlag;

        public const string FLAG_INFO = "MELMEFEN_FLAG_INFO";
        private const string PASTE_FLAG_TRUE = "true";
        private const string PASTE_FLAG_FALSE = "false";

        private const string FILE_PATH = "FILE_PATH";
        private const string FLAG = "FLAG";

        public String FilePath
        {
            get { return _filePath; }
            set { _filePath = value; }
        }

        public Boolean Flag
        {
            get { return _pasteFlag; }
            set { _pasteFlag = value; }
        }

        public PasteFlag(String filePath, Boolean PasteFlag)
        {
            _filePath = filePath;
            _pasteFlag = PasteFlag;
        }


        public PasteFlag(String xmlString)
        {
            using (new CultureContext(Cultures.EnUsCulture))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xmlString);
                _filePath = doc.DocumentElement.GetAttribute(FILE_PATH);

                // Only the exact lowercase text "true" sets the flag; a missing attribute, "True"
                // or any other text gives false.
                if (doc.DocumentElement.GetAttribute(FLAG).Equals(PASTE_FLAG_TRUE))
                {
                    _pasteFlag = true;
                }
                else
                {
                    _pasteFlag = false;
                }
            }
        }

        public override String ToString()
        {
            XmlDocument doc = new XmlDocument();
            using (new CultureContext(Cultures.EnUsCulture))
            {
                doc.LoadXml("<" + FLAG_INFO  +"/>");
                doc.DocumentElement.SetAttribute(FILE_PATH, _filePath);

                // Writes the same lowercase literals the parser checks for, so a flag survives a
                // ToString and parse round trip.
                if (_pasteFlag)
                {
                    doc.DocumentElement.SetAttribute(FLAG, PASTE_FLAG_TRUE);
                }
                else
                {
                    doc.DocumentElement.SetAttribute(FLAG, PASTE_FLAG_FALSE);
                }
            }

            return doc.OuterXml;

        }
    }
}
