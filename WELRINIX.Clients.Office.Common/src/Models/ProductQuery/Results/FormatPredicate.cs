#pragma warning disable 1591
namespace WELRINIX.Clients.Office.Common.Models.ProductQuery.Results {
    using System;

    [Serializable]
    public struct FormatPredicate {
        /// <summary>
        /// The number format applied when this predicate matches.
        /// </summary>
        public string Format;
        /// <summary>
        /// If matched, this value is compared against the columns TestValue.
        /// If the lookup occurs via column name (the column value is an array), this value applies to all entries in the array unless the entry has its own TestValue.
        /// </summary>
        public string TestValue;
        /// <summary>
        /// A pattern the value can be tested against, apart from TestValue.
        /// </summary>
        public string Regex;
    }
}
