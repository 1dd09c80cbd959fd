/*
 * Carries one user-defined formula: name, stored-object key, perspective key, formula text,
 * null-value and number-format overrides, magnitude, meaningful range, validation results and
 * caption. FunctionsRequest sends an array of these.
 */
using System.Runtime.Serialization;

namespace WELRINIX.Services.Common.Client.DataContract
{
    [DataContract]
    public class UserDefinedFormulaData
    {
        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "storedObjectKey")]
        public string StoredObjectKey { get; set; }

        [DataMember(Name = "keyPerspective")]
        public string KeyPerspective { get; set; }

        [DataMember(Name = "formulaText")]
        public string FormulaText { get; set; }

        [DataMember(Name = "nullValueOverride")]
        public string NullValueOverride { get; set; }

        [DataMember(Name = "fieldNullValueOverride")]
        public string FieldNullValueOverride { get; set; }

        [DataMember(Name = "numberFormatValue")]
        public string NumberFormatValue { get; set; }

        [DataMember(Name = "magnitude")]
        public string Magnitude { get; set; }

        /// <summary>
        /// The flag and the two nullable bounds are separate members, and nothing in this class
        /// ties them together, so each side sets and reads them on its own.
        /// </summary>
        [DataMember(Name = "meaningfulRangeSpecified")]
        public bool MeaningfulRangeSpecified { get; set; }

        [DataMember(Name = "meaningfulRangeMin")]
        public double? MeaningfulRangeMinimum { get; set; }

        [DataMember(Name = "meaningfulRangeMax")]
        public double? MeaningfulRangeMaximum { get; set; }

        [DataMember(Name = "validationResults")]
        public UserDefinedFormulaValidationResponse ValidationResults { get; set; }

        [DataMember(Name = "formulaCaptionText")]
        public string FormulaCaptionText { get; set; }
    }
}
