using System;
using System.Collections.Generic;
using System.Linq;


namespace FENDALIO.Formulas
{
    /// <summary>
    /// Defines a Metric element.
    /// </summary>
    public class Metric : ICloneable, IMetric
    {
        #region Member Variables

        private StringWrapper _value;
        private List<int> _functionSignatureIds;
        private List<MetricQualifier> _qualifiers;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public Metric() { }

        /// <summary>
        /// Constructor
        /// </summary>
        public Metric(string value)
        {
            _value = new StringWrapper(value);
            _qualifiers = new List<MetricQualifier>();
            _functionSignatureIds = new List<int>();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Represents the the Id.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Represents the Value.
        /// </summary>
        public string UnquotedValue
        {
            get { return _value.ToString(StringDisplayFormat.Unquoted); }  // note no quotes
            // The display format chosen here is also what ToString uses later.
            set { _value = new StringWrapper(value, StringDisplayFormat.Unquoted); }
        }

        /// <summary>
        /// Represents the Value (with surrounding double quotes).
        /// </summary>
        public string DoubleQuotedValue
        {
            get { return _value.ToString(StringDisplayFormat.DoubleQuoted); }
            set { _value = new StringWrapper(value, StringDisplayFormat.DoubleQuoted); }
        }

        /// <summary>
        /// The list of FunctionSignature Ids associated with the Metric
        /// </summary>
        public List<int> FunctionSignatureIds
        {
            get { return _functionSignatureIds; }
            set { _functionSignatureIds = value; }
        }

        /// <summary>
        /// The Id of the FunctionSignature associated with the Formula
        /// </summary>
        public int DefaultFunctionSignatureId { get; set; }

        /// <summary>
        /// The list of qualifiers associated with the Metric
        /// </summary>
        public List<MetricQualifier> Qualifiers
        {
            get { return _qualifiers; }
            set { _qualifiers = value; }
        }

        /// <summary>
        /// The ReleaseDate of the FunctionSignature
        /// </summary>
		public DateTime ReleaseDate { get; set; }
        #endregion

        #region ToString

        /// <summary>
        /// Always returns the quoted form, which is what Formula.ToString writes after =.
        /// </summary>
        public override string ToString()
        {
            return DoubleQuotedValue;
        }
        #endregion

        #region ICloneable Members

        object ICloneable.Clone()
        {
            return Clone();
        }

        public Metric Clone()
        {
            // MemberwiseClone shares _value and the lists. The lists are replaced below, and
            // StringWrapper is only ever swapped for a new one, never changed in place.
            Metric clone = this.MemberwiseClone() as Metric;

            // make deep copies of other fields
            if (this.FunctionSignatureIds != null)
                clone.FunctionSignatureIds = new List<int>(this.FunctionSignatureIds);
            if (this.Qualifiers != null)
                clone.Qualifiers = this.Qualifiers.Select(mq => mq.Clone()).ToList();

            return clone;
        }

        #endregion
    }

    public class MetricQualifier : ICloneable
    {
        public string Value { get; set; }

        public string Description { get; set; }

        #region ICloneable Members

        object ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// A shallow copy is enough because both properties are strings.
        /// </summary>
        public MetricQualifier Clone()
        {
            return this.MemberwiseClone() as MetricQualifier;
        }

        #endregion
    }
}
