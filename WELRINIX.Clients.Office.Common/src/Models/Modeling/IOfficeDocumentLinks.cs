/*
 * Pages through link scan results, changes their selection by key and updates the links. It is
 * disposable, so callers should dispose it.
 */
namespace WELRINIX.Clients.Office.Common.Models.Modeling
{
    using System;
    public interface IOfficeDocumentLinks : IDisposable {
        int Count { get; }
        LinkScanResult[] GetScanResults(int start, int count);
        void ChangeSelections(string[] keys, bool select);
        bool UpdateLinks();
    }
}
