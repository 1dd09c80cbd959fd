/*
 * Serializable settings for one tab: its title, its metric tree ids with a default, an identifier
 * lookup, and default function signature and display context ids. TitleWithHotKey inserts an
 * underscore before the character at HotKeyIndex; for example, Title "Metrics" with index 0 gives
 * "_Metrics".
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using LanbeLio.OfficeFormula.UI.Metrics.MetricLookup;

namespace LanbeLio.OfficeFormulas.Builder.Models
{
    [Serializable]
    [DataContract]
    public class Tab : ITab
    {
        string _titleWithHotKey;

        [DataMember(Order = 1)]
        public String Title { get; set; }

        /// <summary>
        /// The result is cached on first read, so later changes to Title or HotKeyIndex are not
        /// reflected in it.
        /// </summary>
        public String TitleWithHotKey { get { return _titleWithHotKey ?? (_titleWithHotKey = Title.Insert(HotKeyIndex, "_")); } }

        [DataMember(Order = 2)]
        public List<Int32> MetricTreeIds { get; set; }

        [DataMember(Order = 3)]
        public Int32 DefaultMetricTreeId { get; set; }

        [DataMember(Order = 4)]
        public IdentifierLookupId IdentifierLookup { get; set; }

        [DataMember(Order = 5)]
        public Int32 DefaultFunctionSignatureId { get; set; }

        [DataMember(Order = 6)]
        public Int32 DefaultDisplayContextId { get; set; }

        [DataMember(Order = 7)]
        public Int32 HotKeyIndex { get; set; }
    }
}
