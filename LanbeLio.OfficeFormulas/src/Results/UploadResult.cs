using System.Collections.Generic;


using System.Runtime.Serialization;

namespace LanbeLio.OfficeFormulas.Results
{
	/// <summary>
	/// Result from a successful WWW Upload in Office RefDataPlus.
	/// </summary>
	[System.Serializable]
	[DataContract]
	public class UploadResult : BaseResult, IUploadResult
	{
		/// <summary>
		/// Error messages receieved from the server
		/// </summary>
		[System.Serializable]
		[DataContract]
		public class ErrorMessage
		{
			/// <summary>
			/// Name of the Parameter Name that the server doesn't like
			/// </summary>
			[DataMember(Order=2)]
			public string parameterName { get; set; }
			/// <summary>
			/// Value of the Parameter Name that the server doesn't like
			/// </summary>
			[DataMember(Order=3)]
			public string parameterValue { get; set; }
			/// <summary>
			/// A user friendly error message
			/// </summary>
			[DataMember(Order=1)]
			public string Message { get; set; }
			/// <summary>
			/// Constructor
			/// </summary>
			/// <param name="m">User friendly Error message we can show to the end user</param>
			/// <param name="pn">Parameter Name from the Webservice</param>
			/// <param name="pv">Parameter Value from the Webservice</param>
			public ErrorMessage(string m, string pn, string pv)
			{
				Message = m;
				this.parameterName = pn;
				this.parameterValue = pv;
			}

			/// <summary>
			/// Parameterless constructor required by the serializers.
			/// </summary>
			public ErrorMessage() { }

		} // end class ErrorMessage

		/// <summary>
		/// Indicates whether or not the upload was sucessful (Note: not really even used, you simply end up catching an exception inside of the webservice call Upload)
		/// </summary>
		[DataMember(Order=1)]
		public bool IsSuccess
		{
			get { return this._isSuccess; }
			set { this._isSuccess = value; }
		}

		/// <summary>
		/// Individual Error messages from each field that the server rejected
		/// </summary>
		[DataMember(Order=2)]
		public List<ErrorMessage> ErrorMessages
		{
			get { return this._errorMessages; }
			set { this._errorMessages = value; }
		}

		#region Constructors

		public UploadResult()
		{
			// The list starts empty so callers can add to it without a null check. A deserializer
			// or a caller may still assign null.
			this._errorMessages = new List<ErrorMessage>();
		}

		public override BaseResult Clone()
		{
			UploadResult usr = new UploadResult();
			usr.CorrelationId = CorrelationId;
			usr.ObjectId = ObjectId;
			usr.IsAuditable = IsAuditable;
			usr._isSuccess = this._isSuccess;
			// The error list is shared with the original, so appending to one shows up in the
			// other.
			usr._errorMessages = this._errorMessages;
			return usr;
		}


		#endregion

		#region Members

		private bool _isSuccess;
		private List<ErrorMessage> _errorMessages;

		#endregion

	}
}

// vim: ts=4
