/*
 * Represents a single-value result: a Value, an auditable flag stored in this class rather than
 * computed by the base, and the click-through parameters that go with it. Clone and ToString
 * extend the base versions with these fields.
 */
using System;
using System.Runtime.Serialization;
using System.Text;
using System.Xml.Serialization;
using ProtoBuf;


namespace WELRINIX.Clients.Office.Excel.Legacy.Results
{
     /// <summary>
     /// Encapsulates a scalar function result contains a scalar LanbeLio data value 
     /// as well as the metadata describing the result set
     /// </summary>
     [DataContract, Serializable]
     public class ScalarResult : BaseResult, IScalarResult
     {
         private Value _value;
         private bool _isAuditable;
        
         //Serializable click through parameters description
         private ClickThroughParameters _clickthroughParameters;

         public ScalarResult()
         {
         }
         public override BaseResult Clone()
         {
            // The copy shares the Value and ClickThroughParameters instances with this result, so
            // mutating either object affects both.
            return new ScalarResult()
                    {
                          CorrelationId = CorrelationId,
                          ObjectId = ObjectId,
                          IsAuditable = IsAuditable,
                          _value = _value,
                          _clickthroughParameters = _clickthroughParameters
                };
         }

         [DataMember(Order = 1)]
         public Value Value
         {
             get { return _value; }
             set { _value = value; }
         }

         /// <summary>
         /// Overriding with a backing field makes the flag assignable here, unlike the base
         /// property, whose setter is empty.
         /// </summary>
         [DataMember(Order = 2)]
         [XmlAttribute(AttributeName = "isAuditable")]
         public override bool IsAuditable
         {
             get { return _isAuditable; }
             set { _isAuditable = value; }
         }

         [DataMember(Order = 3)]
         public ClickThroughParameters ClickThroughParameters
         {
             get { return _clickthroughParameters; }
             set { _clickthroughParameters = value; }
         }

        #region ToString
        /// <summary>
        /// Value must be non-null, and ClickThroughParameters must be non-null whenever IsAuditable
        /// is true, or this throws NullReferenceException.
        /// </summary>
        public override String ToString()
        {
            var sb = new StringBuilder();
            sb.Append(base.ToString());
            sb.Append(", Value: ");
            sb.Append(Value.ToString());
            if (IsAuditable)
            {
                sb.Append(", ClickThroughParameters: ");
                sb.Append(ClickThroughParameters.ToString());
            }

            return sb.ToString();
        }
        #endregion
    }
}
