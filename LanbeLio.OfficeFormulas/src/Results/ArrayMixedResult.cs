/*
 * Holds a list of mixed array result items, and because it also implements IArrayResultItem it can
 * itself be an item inside another array result. ResultItemsList is the serialized, settable list;
 * ResultItems exposes the same list as an enumerable. Clone copies the base identifiers and shares
 * the same list instance, so changes to the list show in both objects.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LanbeLio.OfficeFormulas.Results
{
    [DataContract]
    [Serializable]
    public class ArrayMixedResult : BaseResult, IArrayResult<BaseArrayResultItem>, IArrayResultItem
    {
        /// <summary>
        /// No constructor fills this, so it stays null until ResultItemsList is set.
        /// </summary>
        private List<BaseArrayResultItem> _items;

        /// <summary>
        /// IBaseResult impl -- does a shallow copy of child result pairs
        /// </summary>
        /// <returns></returns>
        public override BaseResult Clone()
        {
            return new ArrayMixedResult
            {
                CorrelationId = CorrelationId,
                ObjectId = ObjectId,
                IsAuditable = IsAuditable,
                _items = _items
            };
        }

        #region IArrayResult<BaseArrayResultItem> impl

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
