/*
 * Cached metric entry with an id, a searchable name and value, a description and a sort order,
 * linked to its FolderSearchItem parent. The parent is fetched from the cache on first access and
 * kept afterwards. Equality and hashing use only Id, Name and Value.
 */
using LanbeLio.OfficeFormulas.ContentCache;
using System;

namespace LanbeLio.OfficeFormulas.MetricLookup
{
    public class MetricSearchItem : CacheItemBase, IEquatable<MetricSearchItem>
    {
        public enum Property : int
        {
            Name,
            Value,
            Description
        }

        [CacheField(Searchable = false)]
        public int Id { get; set; }

        [CacheField(Searchable = true)]
        public string Name { get; set; }

        [CacheField(Searchable = true)]
        public string Value { get; set; }

        [CacheField(Searchable = false)]
        public string Description { get; set; }

        [CacheField(Searchable = false)]
        public int SortOrder { get; set; }

        private FolderSearchItem _parent;
        public FolderSearchItem Parent
        {
            get
            {
                // A null result from the cache leaves _parent null, so each later read tries the
                // lookup again until a parent is found or assigned.
                if (_parent == null)
                    _parent = CacheParent.Get<FolderSearchItem>(ParentItemId, false, false);
                return _parent;
            }
            set
            {
                _parent = value;
            }
        }

        public bool IsParentPopulated
        {
            get
            {
                // Reads the field directly, so this reports whether a parent is loaded without
                // triggering the cache lookup that the Parent getter would run.
                return _parent != null;
            }
        }

        public bool Equals(MetricSearchItem other)
        {
            if (other == null)
                return false;
            return Id == other.Id
                && Name == other.Name
                && Value == other.Value;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as MetricSearchItem);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Id seeds the hash and non-null Name and Value are XORed in. For Id 7 with Name
                // null, the hash is 7 ^ Value.GetHashCode(). Description, SortOrder and Parent are
                // ignored, as in Equals.
                var hash = Id;
                if (Name != null)
                    hash ^= Name.GetHashCode();
                if (Value != null)
                    hash ^= Value.GetHashCode();
                return hash;
            }
        }
    }
}
