using System.IO;
using System.Xml;

namespace FENDALIO.Utilities
{
    // https://stackoverflow.com/questions/11149673/change-namespace-of-incoming-xml
    // Workaround to remove the namespace from the given xml Document
    class NamespaceIgnorantXmlTextReader : XmlTextReader
    {
        public NamespaceIgnorantXmlTextReader(TextReader reader) : base(reader)
        {
            // With no resolver, external DTDs and entities are not fetched while reading.
            XmlResolver = null;
        }

        /// <summary>
        /// Reporting an empty namespace for every node lets elements be matched by local name
        /// alone.
        /// </summary>
        public override string NamespaceURI
        {
            get { return ""; }
        }
    }
}
