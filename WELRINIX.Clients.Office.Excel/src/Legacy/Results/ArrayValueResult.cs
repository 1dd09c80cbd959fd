/*
 * Holds the plain values of one legacy array reply, which LegacyResultVisitor maps to a one-column
 * grid through GetParsedValue. The constructor starts with an empty list. Clone shares the list
 * with the original rather than copying it. ToString adds one "Value:" line per item after the
 * base text.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;

namespace WELRINIX.Clients.Office.Excel.Legacy.Results
{
    /// <summary>
    /// Container for a list of <see cref="Value"/> instances
    /// </summary>
    [DataContract]
    [System.Serializable]
    public class ArrayValueResult : BaseResult, IArrayResult<Value>
    {
        private List<Value> _items = null;

        #region Constructors

        public ArrayValueResult()
        {
            _items = new List<Value>();
        }

        #endregion

        #region Public Methods

        public override BaseResult Clone()
        {
            return new ArrayValueResult()
            {
                CorrelationId = this.CorrelationId,
                ObjectId = this.ObjectId,
                IsAuditable = this.IsAuditable,
                _items = this._items
            };
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// List of <see cref="Value"/> items
        /// </summary>
        [DataMember(Order = 1)]
        public List<Value> ResultItemsList
        {
            get { return _items; }
            set { _items = value; }
        }

        public IEnumerable<Value> ResultItems
        {
            get { return _items; }
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(base.ToString());
            ResultItemsList.ForEach(value =>
            {
                sb.Append(System.Environment.NewLine);
                sb.Append("Value: ");
                sb.Append(value.ToString());
            });

            return sb.ToString();
        }

        #endregion
    }
}
