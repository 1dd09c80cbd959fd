/*
 * Carries the currency, measurement, magnitude, language, culture and reporting options sent with
 * a request. Both the data contract serializer and Json.NET can serialize it, under the same
 * camel-case names. Equals and GetHashCode work from the same eleven properties, so instances that
 * are equal always hash alike and can key a dictionary. Changing a property outside those eleven
 * never affects equality. ToString renders the options as one invariant-culture line.
 */
using Newtonsoft.Json;
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace WELRINIX.Services.Common.Client.DataContract
{
    [Serializable]
    [DataContract]
    [JsonObject]
    public class ConversionInformation
    {
        /// <summary>
        /// Currency key representing currency.
        /// </summary>
        [DataMember(Name = "keyCurrency")]
        [JsonProperty("keyCurrency")]
        public string KeyCurrency { get; set; }

        /// <summary>
        /// Integer representing a measure of measurement.
        /// </summary>
        [DataMember(Name = "measurementStandard")]
        [JsonProperty("measurementStandard")]
        public int MeasurementStandard { get; set; }

        [DataMember(Name = "conversionMode")]
        [JsonProperty("conversionMode")]
        public int? ConversionMode { get; set; }

        [DataMember(Name = "magnitudeOverride")]
        [JsonProperty("magnitudeOverride")]
        public int? MagnitudeOverride { get; set; }

        /// <summary>
        /// A language key for additional convert effects.
        /// </summary>
        [DataMember(Name = "keyForeignLanguage")]
        [JsonProperty("keyForeignLanguage")]
        public int? KeyForeignLanguage { get; set; }

        /// <summary>
        /// An additional key for representing term effects on a convert.
        /// Similar to a "secondary" perspective, where the user could request ROA on
        /// primary type "fiscalYear" with a term override of "FYE" and a secondary override of "MRQ"
        /// 
        /// Instead of providing "calendarYear" where the term base is "FYE", Primary is "fiscalYear" in this case.
        /// </summary>
        [DataMember(Name = "keyForeignLanguageSecondary")]
        [JsonProperty("keyForeignLanguageSecondary")]
        public int? KeyForeignLanguageSecondary { get; set; }

        [DataMember(Name = "dataLanguage")]
        [JsonProperty("dataLanguage")]
        public string DataLanguage { get; set; }

        /// <summary>
        /// The property is named ResponseCulture but travels as "culture", so serialized payloads
        /// and code use different names for it.
        /// </summary>
        [DataMember(Name = "culture")]
        [JsonProperty("culture")]
        public string ResponseCulture { get; set; }

        [DataMember(Name = "requestCulture")]
        [JsonProperty("requestCulture")]
        public string RequestCulture { get; set; }

        [DataMember(Name = "reportingBasis")]
        [JsonProperty("reportingBasis")]
        public string ReportingBasis { get; set; }

        [DataMember(Name = "nullValue")]
        [JsonProperty("nullValue")]
        public string NullValue { get; set; }

        [DataMember(Name = "headerCurrency")]
        [JsonProperty("headerCurrency")]
        public string HeaderCurrency { get; set; }

        [DataMember(Name = "dataSource")]
        [JsonProperty("dataSource")]
        public string DataSource { get; set; }

        [DataMember(Name = "dateComparison")]
        [JsonProperty("dateComparison")]
        public string DateComparison { get; set; }

        [DataMember(Name = "industryClassification")]
        [JsonProperty("industryClassification")]
        public int? IndustryClassification { get; set; }

        /// <summary>
        /// Returns false for null or for any object that is not a ConversionInformation.
        /// RequestCulture, ResponseCulture, HeaderCurrency and KeyForeignLanguageSecondary are not
        /// compared, so two instances that differ only in those are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            ConversionInformation theirs = obj as ConversionInformation;
            if (theirs == null)
            {
                return false;
            }

            // Nullable ints are equal when both are null or both hold the same value; strings
            // compare by ordinal value, case-sensitively.
            return
                KeyCurrency == theirs.KeyCurrency &&
                MeasurementStandard == theirs.MeasurementStandard &&
                ConversionMode == theirs.ConversionMode &&
                MagnitudeOverride == theirs.MagnitudeOverride &&
                KeyForeignLanguage == theirs.KeyForeignLanguage &&
                DataLanguage == theirs.DataLanguage &&
                NullValue == theirs.NullValue &&
                DataSource == theirs.DataSource &&
                ReportingBasis == theirs.ReportingBasis &&
                DateComparison == theirs.DateComparison &&
                IndustryClassification == theirs.IndustryClassification;
        }

        /// <summary>
        /// Starts from a fixed seed and XORs in 31 times each field's hash, using 1 in place of a
        /// null; XOR ignores order, so reordering the lines leaves the result unchanged.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = unchecked((int)0xdeadbeef);

            // Example: a null KeyCurrency contributes 31 * 1 = 31; a nullable int holding 1 also
            // hashes to 1 and contributes 31, though Equals still tells the two apart.
            hash ^= 31 * (KeyCurrency != null ? KeyCurrency.GetHashCode() : 1);
            hash ^= 31 * MeasurementStandard.GetHashCode();
            hash ^= 31 * (ConversionMode != null ? ConversionMode.GetHashCode() : 1);
            hash ^= 31 * (MagnitudeOverride != null ? MagnitudeOverride.GetHashCode() : 1);
            hash ^= 31 * (KeyForeignLanguage != null ? KeyForeignLanguage.GetHashCode() : 1);
            hash ^= 31 * (DataLanguage != null ? DataLanguage.GetHashCode() : 1);
            hash ^= 31 * (NullValue != null ? NullValue.GetHashCode() : 1);
            hash ^= 31 * (DataSource != null ? DataSource.GetHashCode() : 1);
            hash ^= 31 * (ReportingBasis != null ? ReportingBasis.GetHashCode() : 1);
            hash ^= 31 * (DateComparison != null ? DateComparison.GetHashCode() : 1);
            hash ^= 31 * (IndustryClassification != null ? IndustryClassification.GetHashCode() : 1);

            return hash;
        }

        /// <summary>
        /// Optional parts are built first, each with its own leading separator, so they drop into
        /// slots {8} and {9} and leave no stray comma when absent.
        /// </summary>
        public override string ToString()
        {
            // Example: HeaderCurrency "USD" gives ", HeaderCurr=USD", while null or empty gives
            // nothing.
            string headerCurrency =
                !string.IsNullOrEmpty(this.HeaderCurrency)
                    ? string.Format(CultureInfo.InvariantCulture, ", HeaderCurr={0}", this.HeaderCurrency)
                    : string.Empty;

            string secondaryForeignLang =
                this.KeyForeignLanguageSecondary.HasValue
                    ? string.Format(CultureInfo.InvariantCulture, ", TermSec={0}", this.KeyForeignLanguageSecondary.Value)
                    : string.Empty;

            // Labels differ from property names: ConvMethod is ConversionMode, Term is
            // DataLanguage, NA is NullValue and Uom is MeasurementStandard. Null values print as
            // empty text, e.g. "Mag=" for an unset MagnitudeOverride. KeyForeignLanguage and
            // ResponseCulture are not printed.
            return string.Format(
                CultureInfo.InvariantCulture,
                "OPTIONS: Curr={0}, ConvMethod={1}, Mag={2}, Term={3}, NA={4}, Uom={5}, DataSource={6}, RequestCulture={7}{8}{9}, ReportingBasis={10}, DateComparison={11}, IndustryClassification={12}",
                this.KeyCurrency,
                this.ConversionMode,
                this.MagnitudeOverride,
                this.DataLanguage,
                this.NullValue,
                this.MeasurementStandard,
                this.DataSource,
                this.RequestCulture,
                headerCurrency,
                secondaryForeignLang,
                this.ReportingBasis,
                this.DateComparison,
                this.IndustryClassification);
        }
    }
}
