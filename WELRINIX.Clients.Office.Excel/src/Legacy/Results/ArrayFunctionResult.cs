/*
 * Holds the function and result pairs of one legacy array reply as a serializable list, which
 * LegacyResultVisitor turns into a one-column grid with a formula per row. The constructor starts
 * with an empty list. Clone copies the base fields and the list reference, so the clone and the
 * original share one list. ToString appends one line per pair after the base text.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;

namespace WELRINIX.Clients.Office.Excel.Legacy.Results
{
    /// <summary>
    /// Container for a list of <see cref="FunctionResultPair"/> instances
    /// </summary>
    [DataContract]
    [System.Serializable]
    public class ArrayFunctionResult : BaseResult, IArrayResult<FunctionResultPair>
    {
        private List<FunctionResultPair> _functions = null;

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public ArrayFunctionResult()
        {
            _functions = new List<FunctionResultPair>();
        }

        #endregion

        #region Public Methods

        public override BaseResult Clone()
        {
            return new ArrayFunctionResult()
            {
                CorrelationId = this.CorrelationId,
                ObjectId = this.ObjectId,
                IsAuditable = this.IsAuditable,
                _functions = this._functions
            };
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// List of <see cref="FunctionResultPair"/> items
        /// </summary>
        [DataMember(Order = 1)]
        public List<FunctionResultPair> ResultItemsList
        {
            get { return _functions; }
            set { _functions = value; }
        }

        /// <summary>
        /// Read-only view of the same list object, so it reflects any later change made through
        /// ResultItemsList.
        /// </summary>
        public IEnumerable<FunctionResultPair> ResultItems
        {
            get { return _functions; }
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(base.ToString());
            ResultItemsList.ForEach(fPair =>
            {
                sb.Append(System.Environment.NewLine);
                sb.Append("Function Result Pair value: ");
                sb.Append(fPair.ToString());
            });

            return sb.ToString();
        }

        #endregion
    }
}
