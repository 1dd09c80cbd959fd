/*
 * A value and description pair stored as data-contract members; a shallow MemberwiseClone suffices
 * for copying because both members are immutable strings.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;


namespace LanbeLio.OfficeFormulas.Metrics
{
    [Serializable, DataContract]
    public class MetricQualifier : ICloneable
    {
        [DataMember(Order = 1)]
        public string Value { get; set; }

        [DataMember(Order = 2)]
        public string Description { get; set; }

        object ICloneable.Clone()
        {
            return Clone();
        }
        public MetricQualifier Clone()
        {
            return MemberwiseClone() as MetricQualifier;
        }
    }
}
