/*
 * Identifies a requested field by primary, secondary and tertiary keys, plus optional context
 * JSON, period overrides and statistical-formula settings. Its Equals and GetHashCode let it serve
 * as a dictionary key. Every constructor with arguments funnels into the six-argument one, which
 * also seeds ExportPrimary from primary. GetContextAs parses ContextJson on first use and caches
 * the object in a private field that is not serialized.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;

namespace WELRINIX.Services.Common.Client.DataContract
{
    [Serializable]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.ProductQuery")]
    public class FieldKey
    {
        /// <summary>
        /// Holds the first object that GetContextAs produced and is never reset, so later changes
        /// to ContextJson are not seen by GetContextAs.
        /// </summary>
        private object resolvedContext = null;

        public FieldKey()
        {
        }

        public FieldKey(string primary, string secondary, string tertiary)
            : this(primary, secondary, tertiary, null, null, null)
        {
        }

        /// <summary>
        /// Passes null for contextJson and keeps the period overrides in their places.
        /// </summary>
        public FieldKey(string primary, string secondary, string tertiary, string periodStartOverride, string periodEndOverride)
            : this(primary, secondary, tertiary, null, periodStartOverride, periodEndOverride)
        {
        }

        public FieldKey(string primary, string secondary, string tertiary, string contextJson, string periodStartOverride, string periodEndOverride)
        {
            this.Primary = primary;
            this.ExportPrimary = primary;
            this.Secondary = secondary;
            this.Tertiary = tertiary;
            this.ContextJson = contextJson;
            this.PeriodStartOverride = periodStartOverride;
            this.PeriodEndOverride = periodEndOverride;
        }

        [DataMember(Name = "primary")]
        public string Primary { get; set; }

        [DataMember(Name = "exportPrimary")]
        public string ExportPrimary { get; set; }

        [DataMember(Name = "secondary")]
        public string Secondary { get; set; }

        [DataMember(Name = "tertiary")]
        public string Tertiary { get; set; }

        [DataMember(Name = "originalSecondary")]
        public string OriginalSecondary { get; set; }

        [DataMember(Name = "originalFieldKey")]
        public FieldKey OriginalFieldKey { get; set; }

        [DataMember(Name = "contextJson")]
        public string ContextJson { get; set; }

        [DataMember(Name = "periodStartOverride")]
        public string PeriodStartOverride { get; set; }

        [DataMember(Name = "periodEndOverride")]
        public string PeriodEndOverride { get; set; }

        [DataMember(Name = "propDataKeyOnlineUser")]
        public int? PropDataKeyOnlineUser { get; set; }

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
        /// The cache is not keyed by T, so a call with a different T after the first one casts the
        /// cached object and throws InvalidCastException if it is not of that type.
        /// </summary>
        public T GetContextAs<T>()
        {
            if (this.resolvedContext != null)
            {
                return (T)this.resolvedContext;
            }
            else if (this.ContextJson != null)
            {
                T context;
                using (StringReader sr = new StringReader(this.ContextJson))
                {
                    // Do this instead of JsonConvert to cope with objects which are missing a DataContractAttribute
                    context = (T)new JsonSerializer { DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore }.Deserialize(sr, typeof(T));
                }

                // If the JSON is the literal null and T is a reference type, context is null, so
                // the cache check fails and the next call parses the text again.
                this.resolvedContext = context;
                return context;
            }
            else
            {
                return default(T);
            }
        }

        /// <summary>
        /// Primary must be non-null, since StringComparer.OrdinalIgnoreCase throws
        /// ArgumentNullException for null. It hashes without regard to case, matching Equals, so
        /// "Revenue" and "REVENUE" hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = StringComparer.OrdinalIgnoreCase.GetHashCode(this.Primary);

            // Each present part multiplies the hash by its own hash times 31, and a null part is
            // skipped, leaving the hash unchanged. The statistical-formula members are compared in
            // Equals but not hashed, which still keeps equal keys hashing alike.
            if (this.Secondary != null)
            {
                hash *= this.Secondary.GetHashCode() * 31;
            }

            if (this.Tertiary != null)
            {
                hash *= this.Tertiary.GetHashCode() * 31;
            }

            // An empty ContextJson is skipped like a null one, yet Equals treats "" and null as
            // different, so such keys only share a hash.
            if (this.ContextJson != null && this.ContextJson.Length > 0)
            {
                hash *= this.ContextJson.GetHashCode() * 31;
            }

            if (this.PeriodStartOverride != null)
            {
                hash *= this.PeriodStartOverride.GetHashCode() * 31;
            }

            if (this.PeriodEndOverride != null)
            {
                hash *= this.PeriodEndOverride.GetHashCode() * 31;
            }

            return hash;
        }

        /// <summary>
        /// Primary is matched case-insensitively and the other keys exactly. Formula parameters
        /// must be the same list instance. ContextJson and the period overrides are compared
        /// exactly, matching the fields that are hashed.
        /// </summary>
        public override bool Equals(object obj)
        {
            // Returns false for null or non-FieldKey arguments; this.Primary must be non-null, or
            // the comparison below throws.
            FieldKey key = obj as FieldKey;
            if (key == null)
            {
                return false;
            }

            return this.Primary.Equals(key.Primary, StringComparison.OrdinalIgnoreCase)
                && this.Secondary == key.Secondary
                && this.Tertiary == key.Tertiary
                && this.ContextJson == key.ContextJson
                && this.PeriodStartOverride == key.PeriodStartOverride
                && this.PeriodEndOverride == key.PeriodEndOverride
                && this.IsStatisticalFormula == key.IsStatisticalFormula
                && this.StatisticalFormulaType == key.StatisticalFormulaType
                && ReferenceEquals(this.StatisticalFormulaParameters, key.StatisticalFormulaParameters);
        }
    }
}
