/*
 * Describes one result column: captions, keys, data type, masks, magnitude, not-meaningful bounds
 * and statistical-formula settings. Nested columns are held recursively in
 * NestedHeaderInformation. Because the class is marked [DataContract], the data contract
 * serializer writes only members that carry [DataMember]. Unmarked properties such as
 * AggregationType, ParentColumnKeys and SourceObjectMetadata stay local to the process.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WELRINIX.Services.Common.Client.DataContract
{
    [Serializable]
    [DataContract]
    public class FieldInformation
    {
        /// <summary>
        /// The column's Ordinal travels under the key "headerInformation", not "ordinal", so
        /// renaming either side changes what existing payloads bind to.
        /// </summary>
        [DataMember(Name = "headerInformation")]
        public int Ordinal { get; set; }

        /// <summary>
        /// Each nested entry is itself a FieldInformation, so the tree can nest to any depth.
        /// </summary>
        [DataMember(Name = "nestedHeaderInformation")]
        public FieldInformation[] NestedHeaderInformation { get; set; }

        [DataMember(Name = "foreignPerspective")]
        public string ForeignPerspective { get; set; }

        [DataMember(Name = "displayCaption")]
        public string DisplayCaption { get; set; }

        [DataMember(Name = "keyProductQueryItem")]
        public string KeyProductQueryItem { get; set; }

        /// <summary>
        /// if this item is a requested output, this identifies which include is requested for display in the products results
        /// </summary>
        [DataMember(Name = "secondary")]
        public string Secondary { get; set; }

        [DataMember(Name = "displaySecondaryCaption")]
        public string DisplaySecondaryCaption { get; set; }

        [DataMember(Name = "tertiary")]
        public string Tertiary { get; set; }

        [DataMember(Name = "displayTertiaryCaption")]
        public string DisplayTertiaryCaption { get; set; }

        [DataMember(Name = "dataType")]
        public string DataType { get; set; }

        [DataMember(Name = "displayMask")]
        public string DisplayMask { get; set; }

        /// <summary>
        /// Serialized alongside the single DisplayMask; the two are independent members, and
        /// nothing here keeps them in step.
        /// </summary>
        [DataMember(Name = "displayMasks")]
        public List<string> DisplayMasks { get; set; }

        [DataMember(Name = "magnitude")]
        public string Magnitude { get; set; }

        /// <summary>
        /// User changeable state (per server...)
        /// </summary>
        [DataMember(Name = "productMagnitude")]
        public string ProductMagnitude { get; set; }

        [DataMember(Name = "requestedColumn")]
        public bool RequestedColumn { get; set; }

        /// <summary>
        /// GLOBAL.ITEM.FORMULA
        /// </summary>
        [DataMember(Name = "definition")]
        public string Definition { get; set; }

        /// <summary>
        /// These two bounds are public fields rather than properties; [DataMember] still serializes
        /// them, and a null is written as a null value.
        /// </summary>
        [DataMember(Name = "nmHigh")]
        public double? NotMeaningfulValueHigh;

        [DataMember(Name = "nmLow")]
        public double? NotMeaningfulValueLow;

        [DataMember(Name = "numberFormat")]
        public string NumberFormat { get; set; }

        [DataMember(Name = "keyItem")]
        public string KeyItem { get; set; }

        /// <summary>
        /// From here down to RankingMappingGUID, only DisplayCaptionShort and SupportsPropData
        /// carry [DataMember], so the other values do not round-trip through the data contract
        /// serializer.
        /// </summary>
        public int AggregationType { get; set; }

        public int? ItemRankingSort { get; set; }

        public List<string> ParentColumnKeys { get; set; }

        public bool IsSourceTaggable { get; set; }

        public string SourceLocation { get; set; }

        /// <summary>
        /// Sent under the abbreviated key "dspCaptShrt".
        /// </summary>
        [DataMember(Name = "dspCaptShrt")]
        public string DisplayCaptionShort { get; set; }

        public SourceObjectMetadata SourceObjectMetadata { get; set; }

        [DataMember(Name = "supportsPropData")]
        public bool SupportsPropData { get; set; }

        public Guid? RankingMappingGUID { get; set; }

        /// <summary>
        /// Indicates that the field represents a formula evaluated by the platform,
        /// as opposed to an evaluation of a user-defined formula.
        /// </summary>
        [DataMember(Name = "isStatisticalFormula")]
        public bool IsStatisticalFormula { get; set; }

        /// <summary>
        /// Call this the "special formula identifier"... Bollinger, MovingAverage, ..
        /// </summary>
        [DataMember(Name = "statisticalFormulaType")]
        public string StatisticalFormulaType { get; set; }

        [DataMember(Name = "statisticalFormulaParameters")]
        public IList<string> StatisticalFormulaParameters { get; set; }

        /// <summary>
        /// Because EmitDefaultValue is false, a value of 0 is left out of the output; since
        /// IsRequired is false, it reads back as 0.
        /// </summary>
        [DataMember(Name = "maskProductQueryVersion", EmitDefaultValue = false, IsRequired = false)]
        public int MaskProductQueryVersion { get; set; }
    }
}
