using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ProtoBuf;


namespace WELRINIX.Clients.Office.Excel.Legacy.Results
{
    /// <summary>
    /// Encapsulates a discrete value from a result set in a wire format independent structure
    /// 
    /// A value is a container for a single value returned by a lookup that can be 
    /// inspected by the caller by retrieving the value property and converting
    /// it based on the DataType 
    /// </summary>
    [DataContract, Serializable]
    public class Value : BaseArrayResultItem, IValue
    {
        private string _value;
        private DataTypeId _dataType;

        public Value()
        {
        }

        [DataMember(Order = 1)]
        [XmlAttribute("dataType")]
        public DataTypeId DataType
        {
            get { return _dataType; }
            set { _dataType = value; }
        }

        [DataMember(Order = 2)]
        [XmlAttribute("value")]
        public string StringValue
        {
            // The value is kept as text; callers convert it according to DataType.
            get { return _value; }
            set { _value = value; }
        }
        public override string ToString()
        {
            return StringValue;
        }
    }
}
