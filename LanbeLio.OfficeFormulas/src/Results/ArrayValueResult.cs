namespace LanbeLio.OfficeFormulas.Results
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Runtime.Serialization;

    /// <summary>
    /// Serializable list of values. ResultItemsList is the serialized member.
    /// </summary>
    [Serializable]
    [DataContract]
    public class ArrayValueResult : BaseResult, IArrayResult<Value>
    {
        private List<Value> _items;

        /// <summary>
        /// Default ctor, creates new <see cref="List{T}"/> of <see cref="Value"/>
        /// </summary>
        public ArrayValueResult()
        {
            this._items = new List<Value>();
        }

        /// <summary>
        /// Clones the ArrayValueResult Object
        /// </summary>
        /// <returns>BaseResult</returns>
        public override BaseResult Clone()
        {
            // Shallow clone: the item list is shared, not copied.
            return new ArrayValueResult
                       {
                           CorrelationId = this.CorrelationId,
                           ObjectId = this.ObjectId,
                           IsAuditable = this.IsAuditable,
                           _items = this._items
                       };
        }

        /// <summary>
        /// Get or Set the underlying list.  The enumerable ResultItems
        /// provides a generalized read-only interface to this data.  Hiding this
        /// property allows decoupling the serialization concerns of legacy behavior
        /// from the new, more general array interface.
        /// </summary>
        [DataMember(Order = 1)]
        public List<Value> ResultItemsList
        {
            get { return this._items; }
            // A null can be assigned. ToString would then throw.
            set { this._items = value; }
        }

        /// <summary>
        /// IArrayResult&lt;Value>  implementation.
        /// </summary>
        public IEnumerable<Value> ResultItems
        {
            get { return this._items; }
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(base.ToString());
            // One line per value, after the base description.
            this.ResultItemsList.ForEach(
              delegate(Value a)
              {
                  sb.Append(Environment.NewLine);
                  sb.Append(@"Value: ");
                  sb.Append(a.ToString());
              });
            return sb.ToString();
        }
    }
}
