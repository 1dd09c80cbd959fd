/*
 * Holds a two-level grid of results: a list of ArrayMixedResult rows, each with its own
 * ResultItemsList of items. ResultItemsList lets callers read or replace the whole list, and
 * ResultItems exposes the same list only as an enumeration. ToString walks every row and item to
 * build a multi-line summary after the base identifiers.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace LanbeLio.OfficeFormulas.Results
{
    [Serializable]
    [DataContract]
    public class MatrixFunctionResult : BaseResult, IArrayResult<ArrayMixedResult>, IBaseResult
    {
        /// <summary>
        /// Starts as an empty list, so ToString and ResultItems work on a new instance before any
        /// assignment.
        /// </summary>
        private List<ArrayMixedResult> _items = new List<ArrayMixedResult>();

        #region Constructor

        public MatrixFunctionResult()
        {
        }

        public override BaseResult Clone()
        {
            var fcr = new MatrixFunctionResult();
            fcr.CorrelationId = CorrelationId;
            fcr.ObjectId = ObjectId;
            fcr.IsAuditable = IsAuditable;
            // The clone gets the same list instance, not a copy, so rows added or removed through
            // either object show up in both.
            fcr._items = this._items;

            return fcr;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Sets or gets the items in the ArrayResult.
        /// </summary>
        /// <value>
        /// An IList of array items.
        /// </value>
        [DataMember(Order = 1)]
        public List<ArrayMixedResult> ResultItemsList
        {
            get { return _items; }
            set { _items = value; }
        }

        public IEnumerable<ArrayMixedResult> ResultItems { get { return this._items; } }


        #region ToString
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(base.ToString());
            // Each item becomes its own line, chosen by its runtime type, and items of any other
            // type are skipped. For example, a row holding a Value whose text is 5 adds the line
            // Value: 5.
            ResultItemsList.ForEach(a => a.ResultItemsList.ForEach(b =>
            {
                if (b is Value)
                {
                    sb.Append(Environment.NewLine);
                    sb.Append("Value: ");
                    sb.Append(((Value)b).ToString());
                }
                else if (b is Functions.BaseFunction)
                {
                    sb.Append(Environment.NewLine);
                    sb.Append("Function: ");
                    sb.Append(((Functions.BaseFunction)b).ToString());
                }
                else if (b is FunctionResultPair)
                {
                    sb.Append(Environment.NewLine);
                    sb.Append(((FunctionResultPair)b).ToString());
                }
            })
        );

            return sb.ToString();
        }
        #endregion

        #endregion

    } // end class MatrixFunctionResult
} // end Results

// vim: ts=4
