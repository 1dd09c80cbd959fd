using System;
using System.Linq;
using System.Text;



using System.Runtime.Serialization;
using System.Xml.Serialization;


namespace LanbeLio.OfficeFormulas.Results
{
	/// <summary>
	/// ProtoInclude tags 10 to 17 identify each subtype on the wire, so an existing tag must never
	/// be renumbered or reused. New result types also need an XmlInclude entry or XmlSerializer
	/// cannot handle them.
	/// </summary>
	[Serializable]
	[DataContract]
    [ProtoBuf.ProtoInclude(10, typeof(ScalarResult))]
    [ProtoBuf.ProtoInclude(11, typeof(RealTimeResult))]
    [ProtoBuf.ProtoInclude(12, typeof(ErrorResult))]
    [ProtoBuf.ProtoInclude(13, typeof(ArrayFunctionResult))]
    [ProtoBuf.ProtoInclude(14, typeof(ArrayValueResult))]
    [ProtoBuf.ProtoInclude(15, typeof(UploadResult))]
    [ProtoBuf.ProtoInclude(16, typeof(MatrixFunctionResult))]
    [ProtoBuf.ProtoInclude(17, typeof(ArrayMixedResult))]
	[XmlInclude(typeof(BaseResult))]
	[XmlInclude(typeof(ScalarResult))]
	[XmlInclude(typeof(UploadResult))]
	[XmlInclude(typeof(ArrayValueResult))]
	[XmlInclude(typeof(ArrayFunctionResult))]
	[XmlInclude(typeof(ArrayMixedResult))]
	[XmlInclude(typeof(RealTimeResult))]
	[XmlInclude(typeof(ErrorResult))]
	[XmlInclude(typeof(MatrixFunctionResult))]
	[XmlInclude(typeof(Value))]
	[XmlInclude(typeof(ClickThroughParameters))]
	[XmlInclude(typeof(Functions.LanbeLioFunction))]
	[XmlInclude(typeof(Functions.ScalarFunction))]
	[XmlInclude(typeof(Parameters.Parameter))]
	[XmlInclude(typeof(Parameters.ParameterSet))]
    public abstract class BaseResult : IBaseResult
    {
        #region Constructors

		/// <summary>
		/// Protected and parameterless so that the serializers can build any derived type.
		/// </summary>
		protected BaseResult() {}

		#endregion
	
		#region Properties


		private int _correlationId;
		/// <summary>
		/// The correlation ID associated with the item that the result is for (ex. CorrelationId of formula in Excel).
		/// </summary>
		[DataMember(Order = 1)]
		[XmlAttribute("correlationId")]
		public int CorrelationId
		{
			get { return _correlationId; }
			set { _correlationId = value; }
		}


		private int _objectId;
		/// <summary>
		/// The object ID of the result returned by the web service.  This correlates the original request with this result item during
		/// logging.
		/// </summary>
		[DataMember(Order = 2)]
		[XmlAttribute("objectId")]
		public int ObjectId
		{
			get { return _objectId; }
			set { _objectId = value; }
		}

		/// <summary>
		/// Indicates whether or not this result should be stored in an Audit Trail.
		/// </summary>
		[XmlAttribute("isAuditable")]
		public virtual bool IsAuditable
		{
			get
			{
				// GetType() returns a System.Type, which never implements IAuditableResult, so
				// this cast is always null and the base getter always returns false. Subtypes that
				// support auditing override this property.
				var item = this.GetType() as IAuditableResult;
				if (item != null && item.IsAuditable)
					return true;
				return false;
			}
			// The setter exists only so XmlSerializer treats the attribute as read/write; assigned
			// values are discarded.
			set
			{
				//do nothing
			}
		}

		
		#endregion

		#region Methods

		public override string ToString()
		{
			var output = new StringBuilder();

			output.Append("CorrelationID: ");
			output.Append(Convert.ToString(CorrelationId));
			output.Append(", ObjectID: ");
			output.Append(Convert.ToString(ObjectId));
			output.Append(", IsAuditable: ");
			output.Append(Convert.ToString(IsAuditable));

			return Convert.ToString(output);
		}

		/// <summary>
		/// Each subtype copies the base ids itself. Reference members are shared with the original,
		/// not duplicated.
		/// </summary>
		public abstract BaseResult Clone();

		#endregion


	} // end BaseResult
} // end Results


// vim: ts=4
