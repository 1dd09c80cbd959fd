/*
 * Links a parent item to a child through a named property. The links are built by
 * CacheItemBase.GetParentChildRels, stored as a record of parent id, child id, property name and
 * collection flag, and applied back through CacheItemBase.SetSubItem.
 */
using System.Data;
using System.Runtime.CompilerServices;

namespace LanbeLio.OfficeFormulas.ContentCache
{
    public class ParentChildRel
    {
        public ParentChildRel()
        {
        }

        /// <summary>
        /// Need a ref to the parent so we can deserialize our child objects with their database-local 
        /// typeIds.
        /// </summary>
        public ContentCache CacheParent { get; set; }

        /// <summary>
        /// ItemId of the parent.
        /// </summary>
        public int ParentItemId { get; set; }

        public CacheItemBase Child { get; set; }

        public string PropertyName { get; set; }

        public bool IsFromCollection { get; set; }

        /// <summary>
        /// CacheParent must be set first, since the child's type comes from its TypeCache by the
        /// 16-bit typeId. The same row must also carry the columns that CacheItemBase.Populate
        /// reads.
        /// </summary>
        public void Populate(IDataReader dr)
        {
            ParentItemId = dr.GetInt32(dr.GetOrdinal("parentItemId"));
            PropertyName = dr.GetString(dr.GetOrdinal("propertyName"));
            IsFromCollection = dr.GetBoolean(dr.GetOrdinal("isFromCollection"));
            Child = ReflectionCache.GetNewObject(CacheParent.TypeCache[dr.GetInt16(dr.GetOrdinal("typeId"))]) as CacheItemBase;
            Child.Populate(dr);
        }

        public void SetRecord(DataRow record)
        {
            record.SetField("parentItemId", ParentItemId);
            record.SetField("childItemId", Child.ItemId);
            record.SetField("propertyName", PropertyName);
            record.SetField("isFromCollection", IsFromCollection);
        }

        /// <summary>
        /// Deep comparison: Child.Equals parses both children's fields again and compares their
        /// subtrees, while ShallowEquals compares only child ItemIds.
        /// </summary>
        public override bool Equals(object obj)
        {
            ParentChildRel other = obj as ParentChildRel;
            if (other == null) return false;
            return ParentItemId.Equals(other.ParentItemId) && PropertyName.Equals(other.PropertyName) &&
                   IsFromCollection.Equals(other.IsFromCollection) && Child.Equals(other.Child);
        }

        public bool ShallowEquals(object obj)
        {
            ParentChildRel other = obj as ParentChildRel;
            if (other == null) return false;
            return ParentItemId.Equals(other.ParentItemId) && PropertyName.Equals(other.PropertyName) &&
                   IsFromCollection.Equals(other.IsFromCollection) && Child.ItemId.Equals(other.Child.ItemId);
        }

        public override int GetHashCode()
        {
            // Uses only ids, and Child.GetHashCode is its ItemId, so the hash agrees with both
            // Equals and ShallowEquals. Example: parent 5 and child 7 give 5 ^ 7 = 2.
            return ParentItemId.GetHashCode() ^ Child.GetHashCode();
        }
    }
}
