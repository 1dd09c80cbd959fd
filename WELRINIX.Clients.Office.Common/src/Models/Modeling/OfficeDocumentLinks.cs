/*
 * Serves a list of link scan results through Count and paged reads, wrapping each in an adapter
 * that holds its selection, and lets callers set that selection by key.
 */
using WELRINIX.Clients.Office.Common.Utilities;
using WELRINIX.Clients.Office.Common.Remote;
using System.Linq;

namespace WELRINIX.Clients.Office.Common.Models.Modeling
{
    public class OfficeDocumentLinks : RemoteObject, IOfficeDocumentLinks
    {
        private readonly ReferenceCountingProvider<OfficeModel> officeModelProvider;
        private readonly LinkScanResultAdapter[] linkScanResults;


        public OfficeDocumentLinks(ReferenceCountingProvider<OfficeModel> officeModelProvider) : base(true)
        {
            this.officeModelProvider = officeModelProvider;
            // The readonly list is built only here with a single entry, so Count returns 1.
            linkScanResults = new [] { new LinkScanResultAdapter (new LinkScanResult() {Key = "linkKey0", Type = "linkType0"}) };
        }

        public int Count
        {
            get
            {
                if (linkScanResults == null) { return 0; }
                return linkScanResults.Length;
            }
        }

        /// <summary>
        /// Skip/Take paging returns an empty array when start is past the end; selection flags are
        /// left out of the result.
        /// </summary>
        public LinkScanResult[] GetScanResults(int start, int count)
        {
            return linkScanResults
                .Skip(start)
                .Take(count)
                .Select(r => r.LinkScanResult)
                .ToArray();
        }

        public void ChangeSelections(string[] keys, bool select)
        {
            // Only the first entry's key is looked up in keys.
            if (keys.Contains(linkScanResults[0].LinkScanResult.Key))
            {
                linkScanResults[0].Selected = select;   
            }
        }

        public bool UpdateLinks()
        {
            return true;
        }
    }
}
