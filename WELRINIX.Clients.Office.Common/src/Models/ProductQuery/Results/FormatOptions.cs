/*
 * A serializable struct pairing a set of format predicates with an alignment string.
 */
#pragma warning disable 1591
namespace WELRINIX.Clients.Office.Common.Models.ProductQuery.Results {
    using System;

    [Serializable]
    public struct FormatOptions {
        public FormatPredicate[] Formats;
        public string Alignment;
    }
}
