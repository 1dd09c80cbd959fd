/*
 * Defines the shared root of the legacy result types. Every result carries a correlation id and an
 * object id, reports whether it is auditable, and must supply its own Clone. The ProtoInclude and
 * XmlInclude attributes register the concrete subclasses, so protobuf-net and XmlSerializer can
 * write and read them through a BaseResult reference. ToString gives the common prefix that
 * subclasses extend with their own fields.
 */
using System;
using System.Runtime.Serialization;
using System.Text;
using System.Xml.Serialization;
using ProtoBuf;


namespace WELRINIX.Clients.Office.Excel.Legacy.Results
{
    /// <summary>
    /// Each ProtoInclude number is the protobuf field tag that identifies a subclass on the wire.
    /// An existing tag must not be renumbered or reused, or data serialized earlier will
    /// deserialize as the wrong type.
    /// </summary>
    [DataContract, Serializable]
    [ProtoInclude(10, typeof(ScalarResult))]
    [ProtoInclude(12, typeof(ErrorResult))]
    [ProtoInclude(13, typeof(ArrayFunctionResult))]
    [ProtoInclude(14, typeof(ArrayValueResult))]
    [ProtoInclude(16, typeof(MatrixFunctionResult))]
    [ProtoInclude(17, typeof(ArrayMixedResult))]

    [XmlInclude(typeof(BaseResult))]
    [XmlInclude(typeof(ScalarResult))]
    [XmlInclude(typeof(ErrorResult))]

    // Not covered by ProtoBufs but used in the XML document
    [XmlInclude(typeof(Value))]
    public abstract class BaseResult : IBaseResult
    {
        private int _correlationId;
        private int _objectId;

        protected BaseResult()
        {
        }
        
        [DataMember(Order = 1)]
        [XmlAttribute("correlationId")]
        public int CorrelationId
        {
            get { return _correlationId; }
            set { _correlationId = value; }
        }

        [DataMember(Order = 2)]
        [XmlAttribute("objectId")]
        public int ObjectId
        {
            get { return _objectId; }
            set { _objectId = value; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is auditable.
        /// xml serializable in inheriting classes.
        /// </summary>
        /// <value><c>true</c> if this instance is auditable - ClickThroughParameters is already present; otherwise, <c>false</c>.</value>
        [XmlAttribute("isAuditable")]
        public virtual bool IsAuditable
        {
            get
            {
                var auditable = GetType() as IAuditableResult;
                if (auditable != null && auditable.IsAuditable)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            // The empty setter makes the property read/write for XmlSerializer but drops any value
            // assigned here; ScalarResult overrides both accessors with its own field.
            set{}
        }

        #region ToString
        /// <summary>
        /// Example: CorrelationId 7, ObjectId 3 and a false IsAuditable give "CorrelationID: 7,
        /// ObjectID: 3, IsAuditable: False".
        /// </summary>
        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("CorrelationID: ");
            sb.Append(Convert.ToString(CorrelationId));

            sb.Append(", ObjectID: ");
            sb.Append(Convert.ToString(ObjectId));

            sb.Append(", IsAuditable: ");
            sb.Append(Convert.ToString(IsAuditable));

            return Convert.ToString(sb);
        }
        #endregion

        #region ICloneable Members

        public abstract BaseResult Clone();

        #endregion
    }
}
