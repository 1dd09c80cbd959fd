/*
 * A serialisable record of an Office selection's size, addresses, formula and value, stored as a
 * folder entry named "selection".
 */
using WELRINIX.Clients.Office.Common.Storage.Folder;
using System;

namespace WELRINIX.Clients.Office.Common.Models
{
    [Serializable]
    public class OfficeSelection : StorageFolderObjectEntry
    {

        public long Count { get; set; }
        public int RowCount { get; set; }
        public int ColumnCount { get; set; }
        public string SiteAbsolute { get; set; }
        public string SiteRowAbsolute { get; set; }
        public string SiteColumnAbsolute { get; set; }
        public string Site { get; set; }
        public string Formula { get; set; }
        /// <summary>
        /// Value is typed object, so it holds whatever cell content the caller supplies.
        /// </summary>
        public object Value { get; set; }

        public OfficeSelection() : base("selection")
        {

        }
    }
}
