/*
 * Result that carries a single company identifier on top of the correlation and object identifiers
 * from BaseResult. Clone copies all of these into a new instance, and ToString appends the
 * identifier to the base summary.
 */
using System;
using System.Text;


using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace LanbeLio.OfficeFormulas.Results
{
	[Serializable]
	[DataContract]
	public class RealTimeResult : BaseResult, IRealTimeResult
	{
		private int _realTimeCompanyId;

		#region Constructor
		public RealTimeResult() {}

		public override BaseResult Clone()
		{
			RealTimeResult rtr = new RealTimeResult();
			rtr.CorrelationId = CorrelationId;
			rtr.ObjectId = ObjectId;
			rtr.IsAuditable = IsAuditable;
			rtr._realTimeCompanyId = this._realTimeCompanyId;
			return rtr;
		}

		#endregion

		#region Properties
		
		/// <summary>
		/// DataMember Order ranks members only within this class, so the data contract serializer
		/// writes this after the members of BaseResult.
		/// </summary>
		[DataMember(Order=1)]
		public int RealTimeCompanyID
		{
			get { return this._realTimeCompanyId; }
			set { this._realTimeCompanyId = value; }
		}

		#endregion

		#region Methods

		#region ToString
		public override string ToString()
		{
			StringBuilder s = new StringBuilder();
			s.Append(base.ToString());
			s.Append(", CompanyID: ");
			s.Append(Convert.ToString(RealTimeCompanyID));
			return s.ToString();
		}
		#endregion

		#endregion
	} // end class RealTimeResult
} // end Results


// vim: ts=4
