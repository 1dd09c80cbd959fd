/*
 * Wraps a single Value as an error result beside the base identifiers, with a clone and a text
 * form that extend the base ones.
 */
using System;
using System.Runtime.Serialization;
using System.Text;
using System.Xml.Serialization;
using ProtoBuf;


namespace WELRINIX.Clients.Office.Excel.Legacy.Results
{
    [DataContract, Serializable]
    public class ErrorResult : BaseResult, IErrorResult
    {
        private Value _value;

        /// <summary>
        /// The copy shares the same Value instance. The base IsAuditable setter ignores the
        /// assignment, so the copy reports whatever the getter computes.
        /// </summary>
        public override BaseResult Clone()
        {
            return new ErrorResult {
                                CorrelationId = CorrelationId,
                                ObjectId = ObjectId,
                                IsAuditable = IsAuditable,
                                _value = _value
                            };
        }

        public ErrorResult()
        {
        }

        [DataMember(Order = 1)]
        public Value Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(base.ToString());
            sb.Append(", Value: ");
            sb.Append(Convert.ToString(Value));
            return sb.ToString();
        }
    }
}
