/*
 * Wraps one LinkScanResult with a Selected flag that starts true; the wrapped result is fixed at
 * construction and only the flag can change.
 */
namespace WELRINIX.Clients.Office.Common.Models.Modeling
{
    public class LinkScanResultAdapter
    {
        public LinkScanResultAdapter(LinkScanResult result)
        {
            LinkScanResult = result;
            Selected = true;
        }

        public LinkScanResult LinkScanResult { get; private set; }

        public bool Selected { get; set; }
    }
}
