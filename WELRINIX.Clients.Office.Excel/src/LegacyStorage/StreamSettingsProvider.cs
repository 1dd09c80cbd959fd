/*
 * Answers settings lookups by XPath against an XML document that is loaded from a stream provider
 * on first access. With no stream there is no document, and every lookup returns null. Once a load
 * attempt completes, the stream is not opened again.
 */
using System.Xml.Linq;
using System.Xml.XPath;
using Microsoft.Practices.Unity.Utility;

namespace WELRINIX.Clients.Office.Excel.LegacyStorage
{
    public class StreamSettingsProvider : ISettingsProvider
    {
        private bool isLoaded = false;

        private IStreamProvider streamProvider;

        private XDocument settingsDocument;

        public StreamSettingsProvider(IStreamProvider streamProvider)
        {
            Guard.ArgumentNotNull(streamProvider, "streamProvider");

            this.streamProvider = streamProvider;
        }

        public string SavedQueryDirectoryPath
        {
            get
            {
                this.EnsureLoaded();

                // The path is relative to the document: a root element Settings with a
                // SavedQueryLocation child. That child's text, possibly empty, is returned.
                return this.GetString("Settings/SavedQueryLocation");
            }
        }

        private void EnsureLoaded()
        {
            if (this.isLoaded)
            {
                return;
            }

            // using accepts a null stream, so the absent-file case needs no extra guard. If
            // parsing throws, isLoaded stays false and the next read tries again.
            using (var inputStream = this.streamProvider.OpenStream())
            {
                if (inputStream != null)
                {
                    this.settingsDocument = XDocument.Load(inputStream);
                }
            }

            this.isLoaded = true;
        }

        private string GetString(string xPath)
        {
            if (this.settingsDocument == null)
            {
                return null;
            }

            var element = this.settingsDocument.XPathSelectElement(xPath);

            if (element == null)
            {
                return null;
            }

            return element.Value;
        }
    }
}
