/*
 * Serializable, COM-visible sort instruction: a column key in the "k"-prefixed form Sort looks up,
 * and a direction that defaults to ascending.
 */
using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Common.Models.ProductQuery.Results
{
    [Serializable]
    [ComVisible(true)]
    [Guid("357F8F96-D663-44F4-BC3E-415A97A94DE2")]
    public struct SortComponent
    {
        public string Key;
        public bool Ascending;

        public SortComponent(string key, bool ascending = true)
        {
            Key = key;
            Ascending = ascending;
        }
    }
}
