using System.Xml;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ProtoBuf;


namespace LanbeLio.OfficeFormulas.Results
{
	/// <summary>
	/// The Value of a scalar or array cell.
	/// </summary>
	[System.Serializable]
	[DataContract]
	public class Value : BaseArrayResultItem, IValue
	{
		#region Private Members
		/// <summary>
		/// Holds the text form of the cell; DataType says how it should be read.
		/// </summary>
		private string _value;
		private DataTypeId _dataType;
		#endregion

		#region Constructor
		public Value() {}
		#endregion

		#region Properties

		/// <summary>
		/// The <see cref="DataTypeId"/> of the Value.
		/// </summary>
		[DataMember(Order = 1)]
		[XmlAttribute("dataType")]
		public DataTypeId DataType
		{
			get { return this._dataType; }
			set { this._dataType = value; }
		}

		/// <summary>
		/// The string representation of the Value.
		/// </summary>
		[DataMember(Order = 2)]
		[XmlAttribute("value")]
		public string StringValue
		{
			get { return this._value; }
			set { this._value = value; }
		}

		#endregion

		#region Methods

		#region ToString

		public override string ToString()
		{
			// May return null when StringValue was never set.
			return this.StringValue;
		}

		#endregion

		#endregion

	} // end class Value
} // end Results
