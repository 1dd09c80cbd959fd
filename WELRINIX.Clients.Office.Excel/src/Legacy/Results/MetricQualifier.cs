/*
 * Holds a qualifier value string and its description; Clone returns a memberwise copy, which is
 * independent because both members are immutable strings.
 */
using System;
using System.Runtime.Serialization;

namespace WELRINIX.Clients.Office.Excel.Legacy.Results
{
    [DataContract, Serializable]
    public class MetricQualifier : ICloneable
    {
        #region ICloneable Members

        object ICloneable.Clone()
        {
            return Clone();
        }

        public MetricQualifier Clone()
        {
            return MemberwiseClone() as MetricQualifier;
        }

        #endregion

        [DataMember(Order = 1)]
        public string Value { get; set; }

        [DataMember(Order = 2)]
        public string Description { get; set; }
    }
}
