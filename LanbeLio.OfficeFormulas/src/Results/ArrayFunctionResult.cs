namespace LanbeLio.OfficeFormulas.Results
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.Text;

    /// <summary>
    /// Serializable list of function/result pairs. ResultItemsList is the serialized member.
    /// </summary>
    [Serializable]
    [DataContract]
    public class ArrayFunctionResult : BaseResult, IArrayResult<FunctionResultPair>
    {
        private List<FunctionResultPair> _functions;

        /// <summary>
        /// Default ctor, creates new <see cref="List{T}"/> of <see cref="FunctionResultPair"/>
        /// </summary>
        public ArrayFunctionResult()
        {
            this._functions = new List<FunctionResultPair>();
        }

        /// <summary>
        /// Clones the ArrayFunctionResult Object
        /// </summary>
        /// <returns>BaseResult</returns>
        public override BaseResult Clone()
        {
            // Shallow clone: the new instance shares the same list object, so adding or removing
            // items affects both.
            return new ArrayFunctionResult
                       {
                           CorrelationId = this.CorrelationId,
                           ObjectId = this.ObjectId,
                           IsAuditable = this.IsAuditable,
                           _functions = this._functions
                       };
        }

        /// <summary>
        /// Get or Set the underlying list.  The enumerable ResultItems
        /// provides a generalized read-only interface to this data.  Hiding this
        /// property allows decoupling the serialization concerns of legacy behavior
        /// from the new, more general array interface.
        /// </summary>
        [DataMember(Order = 1)]
        public List<FunctionResultPair> ResultItemsList
        {
            get { return this._functions; }
            // A null can be assigned. ToString would then throw.
            set { this._functions = value; }
        }

        /// <summary>
        /// IArrayResult&lt;FunctionResultPair>  implementation.
        /// </summary>
        public IEnumerable<FunctionResultPair> ResultItems
        {
            // Returns the live list, so a caller can cast it back and modify it.
            get { return this._functions; }
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(base.ToString());
            // One line per pair, after the base description.
            this.ResultItemsList.ForEach(
                delegate(FunctionResultPair a) 
                {
                    sb.Append(Environment.NewLine);
                    sb.Append(@"Function Result Pair value: ");
                    sb.Append(a.ToString());
                });
            return sb.ToString();
      }
    }
}
