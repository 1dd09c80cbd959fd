/*
 * Holds an ordered list of ArrayMixedResult rows under the base result identifiers. The list is
 * exposed both as a settable list for DataContract serialization and as a read-only enumerable for
 * IArrayResult consumers. Both properties return the same list object, so changes made through one
 * are seen through the other. ToString flattens every row's items into one line per item after the
 * base header.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Xml.Serialization;
using ProtoBuf;


namespace WELRINIX.Clients.Office.Excel.Legacy.Results
{
    /// <summary>
    /// A matrix function result is a result that includes the 
    /// function it was derived from as well as the contained
    /// values. It is primarily used in resolution of join
    /// functions which include several functions with multiple
    /// results. The matrix result can be thought of as a function
    /// returning a collection of IEnumerables.
    /// </summary>
    [DataContract, Serializable]
    public class MatrixFunctionResult : BaseResult, IArrayResult<ArrayMixedResult>
    {
        /// <summary>
        /// Starts as an empty list, so a newly built result can be enumerated and printed without a
        /// null check; only an explicit null assignment through ResultItemsList removes that.
        /// </summary>
        private List<ArrayMixedResult> _items = new List<ArrayMixedResult>();

        public MatrixFunctionResult()
        {
        }

        /// <summary>
        /// The copy receives the same list reference, not a new list, so adding or removing rows on
        /// either result changes both.
        /// </summary>
        public override BaseResult Clone()
        {
            return new MatrixFunctionResult {
                               CorrelationId = CorrelationId,
                               ObjectId = ObjectId,
                               IsAuditable = IsAuditable,
                               _items = _items
                           };
        }

        #region IArrayResult Members

        [DataMember(Order = 1)]
        public List<ArrayMixedResult> ResultItemsList
        {
            get { return _items; }
            set { _items = value; }
        }
        
        public IEnumerable<ArrayMixedResult> ResultItems
        {
            get { return _items; }
        }

        #endregion

        #region ToString
        public override String ToString()
        {
            var sb = new StringBuilder();
            sb.Append(base.ToString());

            // Items are tested as Value, then BaseFunction, then FunctionResultPair. Each match
            // adds a new line, labelled "Value: " or "Function: " for the first two and unlabelled
            // for a pair; an item of any other type adds nothing. For example, one row holding a
            // Value "42" gives the base text followed by a newline and "Value: 42".
            ResultItemsList.ForEach(
                (ArrayMixedResult a) => a.ResultItemsList.ForEach(
                                                                   (BaseArrayResultItem b) =>
                                                                   {
                                                                       if (b is Value)
                                                                       {
                                                                           sb.Append(Environment.NewLine);
                                                                           sb.Append("Value: ");
                                                                           sb.Append(((Value)b).ToString());
                                                                           return;
                                                                       }
                                                                       if (b is BaseFunction)
                                                                       {
                                                                           sb.Append(Environment.NewLine);
                                                                           sb.Append("Function: ");
                                                                           sb.Append(((BaseFunction)b).ToString());
                                                                           return;
                                                                       }
                                                                       if (b is FunctionResultPair)
                                                                       {
                                                                           sb.Append(Environment.NewLine);
                                                                           sb.Append(((FunctionResultPair)b).ToString());
                                                                       }
                                                                   })
                );
            return sb.ToString();
        }
        #endregion
    }
}
