/*
 * Describes one metric: a text value held in a StringWrapper that can be read or written unquoted
 * or double-quoted, the ids of its function signatures with a default among them, qualifiers and a
 * release date. All of these are data-contract members in a fixed order. Only the unquoted form is
 * serialized, so deserialization rebuilds the value through that setter. ToString emits the
 * double-quoted form, and Clone gives the copy its own lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using LanbeLio.OfficeFormula.UI.Metrics;

namespace LanbeLio.OfficeFormulas.Metrics
{
    [Serializable, DataContract]
    public class Metric : ICloneable, IMetric
    {
        /// <summary>
        /// Leaves the value, the qualifiers and the signature ids null. The getters below
        /// rely on them being assigned by deserialization or the setters.
        /// </summary>
        public Metric()
        {
        }

        public Metric(string value)
        {
            // Unlike the parameterless constructor, this one starts both lists empty so callers
            // can add to them at once.
            _value = new StringWrapper(value);
            _qualifiers = new List<MetricQualifier>();
            _functionSignatureIds = new List<int>();
        }

        [DataMember(Order = 1)]
        public int Id
        { get; set; }

        /// <summary>
        /// This is the only serialized form of the value; DoubleQuotedValue reads the same wrapper,
        /// so either property reflects the last assignment.
        /// </summary>
        [DataMember(Order = 2)]
        public string UnquotedValue
        {
            get { return _value.ToString(StringDisplayFormat.Unquoted); }
            set { _value = new StringWrapper(value, StringDisplayFormat.Unquoted); }
        }

        public string DoubleQuotedValue
        {
            get { return _value.ToString(StringDisplayFormat.DoubleQuoted); }
            set { _value = new StringWrapper(value, StringDisplayFormat.DoubleQuoted); }
        }

        StringWrapper _value;


        List<int> _functionSignatureIds;

        [DataMember(Order = 3)]
        public List<int> FunctionSignatureIds
        {
            get
            {
                return _functionSignatureIds;
            }
            set
            {
                _functionSignatureIds = value;
            }
        }

        [DataMember(Order = 4)]
        
        public int DefaultFunctionSignatureId { get; set; }


        List<MetricQualifier> _qualifiers = null;

        [DataMember(Order = 5)]
        public List<MetricQualifier> Qualifiers
        {
            get
            {
                return _qualifiers;
            }
            set
            {
                _qualifiers = value;
            }
        }


        [DataMember(Order = 6)]
        public DateTime ReleaseDate
        {
            get;
            set;
        }

        ///<summary>
        /// Override ToString because we will be writing this metric straight into the spreadsheet.
        /// </summary>
        public override string ToString()
        {
            return DoubleQuotedValue;
        }

        object ICloneable.Clone()
        {
            return Clone();
        }

        public Metric Clone()
        {
            // MemberwiseClone already copies Id, DefaultFunctionSignatureId, ReleaseDate and the
            // wrapper reference. Only the lists are replaced, and each qualifier is cloned, so
            // adding to the copy's lists leaves the original's untouched.
            Metric other = MemberwiseClone() as Metric;
            // FunctionSignatureIds and Qualifiers are copied only when they are set.
            other.FunctionSignatureIds = FunctionSignatureIds == null ? null : new List<int>(FunctionSignatureIds);
            if (Qualifiers != null)
            {
                other.Qualifiers = Qualifiers.Select(mq => mq.Clone()).ToList();
            }
            return other;
        }
    }
}
