/*
 * Carries an error outcome for one correlated request as a single Value, on top of the identifiers
 * kept by BaseResult. Clone copies those identifiers and shares the same Value instance. ToString
 * appends the value text to the base summary.
 */
using System;
using System.Text;


using System.Xml.Serialization;
namespace LanbeLio.OfficeFormulas.Results
{
	[Serializable]
    [System.Runtime.Serialization.DataContract]
	public class ErrorResult : BaseResult, IErrorResult
	{

		private Value _value;

		public override BaseResult Clone()
		{
			ErrorResult er = new ErrorResult();
			er.CorrelationId = CorrelationId;
			er.ObjectId = ObjectId;
			er.IsAuditable = IsAuditable;
			er._value = this._value;

			return er;
		}

		#region Constructor

		public ErrorResult() {}

		#endregion

		#region Properties

		/// <summary>
		/// The Value of the Error
		/// </summary>
		[System.Runtime.Serialization.DataMember(Order=1)]
		public Value Value
		{
			get { return this._value; }
			set { this._value = value; }
		}

		#endregion
        public override string ToString()
        {
            StringBuilder s = new StringBuilder();

            s.Append(base.ToString());

            s.Append(", Value: ");
            // Convert.ToString turns a null Value into an empty string, so the summary still
            // prints when no error value was set.
            s.Append(Convert.ToString(this.Value));

            return s.ToString();
        }

	} // end class ErrorResult
} // end Results

// vim: ts=4
