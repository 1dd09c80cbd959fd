/*
 * Holds a list of mixed array items and can itself appear as an array item, since it also
 * implements IArrayResultItem. Unlike the other array results, its list stays null until
 * ResultItemsList is set, and Clone shares that list reference with the original.
 * LegacyResultVisitor.Visit(object) has no branch for this type and throws when given one.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace WELRINIX.Clients.Office.Excel.Legacy.Results
{
    /// <summary>
    /// Container for a list of <see cref="BaseArrayResultItem"/> instances
    /// </summary>
    [DataContract]
	[System.Serializable]
    public class ArrayMixedResult : BaseResult, IArrayResult<BaseArrayResultItem>, IArrayResultItem
    {
        private List<BaseArrayResultItem> _items = null;

        #region Constructors

        public ArrayMixedResult()
        {
        }

        #endregion

        #region Public Methods

        public override BaseResult Clone()
        {
            return new ArrayMixedResult()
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
        /// List of <see cref="BaseArrayResultItem"/> items
        /// </summary>
        [DataMember(Order = 1)]
        public List<BaseArrayResultItem> ResultItemsList
        {
            get { return _items; }
            set { _items = value; }
        }

        public IEnumerable<BaseArrayResultItem> ResultItems
        {
            get { return _items; }
        }

        #endregion
    }
}
