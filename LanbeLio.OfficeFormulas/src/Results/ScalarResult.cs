using System.Text;

using System.Runtime.Serialization;

using System.Xml.Serialization;

namespace LanbeLio.OfficeFormulas.Results
{
	[System.Serializable]
	[DataContract]
	public class ScalarResult : BaseResult, IScalarResult, IAuditableResult
	{
		#region Private Members

		private Value _value;
		private bool _isAuditable;
		private ClickThroughParameters _clickthroughParameters;

		#endregion
		
		#region Constructor
		public ScalarResult() {}

		public override BaseResult Clone()
		{
			ScalarResult sr = new ScalarResult();
			sr.CorrelationId = CorrelationId;
			sr.ObjectId = ObjectId;
			sr.IsAuditable = IsAuditable;
			sr._value = this._value;
			// Click-through parameters are shared by reference with the original.
			sr._clickthroughParameters = this._clickthroughParameters;
			return sr;
		}
		#endregion

		#region Properties

		/// <summary>
		/// The scalar value of the Result.
		/// </summary>
		[DataMember(Order = 1)]
		public Value Value
		{
			get { return this._value; }
			set { this._value = value; }
		}

		/// <summary>
		/// Shows whether IQMatrix should store the necessary information to re-produce the Result
		/// in a Clickthrough in the Audit Trail.
		/// </summary>
		[DataMember(Order = 2)]
		[XmlAttribute(AttributeName = "isAuditable")]
		public override bool IsAuditable
		{
			get 
			{
				return this._isAuditable; 
			}
			set 
			{ 
				this._isAuditable = value; 
			}
		}

		/// <summary>
		/// ClickThrough URL parameters for building formula into this cell.
		/// </summary>
		[DataMember(Order = 3)]
		public ClickThroughParameters ClickThroughParameters
		{
			get { return this._clickthroughParameters; }
			set { this._clickthroughParameters = value; }
		}


		#endregion

		#region Methods

		#region ToString

		public override string ToString()
		{
			StringBuilder s = new StringBuilder();
			s.Append(base.ToString());

			s.Append(", Value: ");
			// Throws if Value is null. It also throws if IsAuditable is true while
			// ClickThroughParameters is null.
			s.Append(this.Value.ToString());

			if (this.IsAuditable)
			{
				s.Append(", ClickThroughParameters: ");
				s.Append(this.ClickThroughParameters.ToString());
			}

			return s.ToString();
		}

		#endregion
		#endregion

	} // end class Result
} // end Results

// vim: ts=4
