/*
 * Cached folder node that groups metric search items as children. Its identity for equality and
 * hashing is the combination of depth, tab title, folder name and tree name, none of which is
 * marked searchable in the cache.
 */
using LanbeLio.OfficeFormulas.ContentCache;
using System;
using System.Collections.Generic;

namespace LanbeLio.OfficeFormulas.MetricLookup
{
    public class FolderSearchItem : CacheItemBase, IEquatable<FolderSearchItem>
    {
        [CacheField(Searchable = false)]
        public string TabTitle { get; set; }

        [CacheField(Searchable = false)]
        public string FolderName { get; set; }

        [CacheField(Searchable = false)]
        public string MetricTreeName { get; set; }

        [CacheField(Searchable = false)]
        public int Depth { get; set; }

        [CacheChildItemsCollection]
        public List<MetricSearchItem> Children { get; set; }

        public bool Equals(FolderSearchItem other)
        {
            if (other == null)
                return false;

            // Children are left out, so two folders with the same depth and names compare equal
            // even when their child lists differ.
            return Depth == other.Depth 
                && TabTitle == other.TabTitle 
                && FolderName == other.FolderName 
                && MetricTreeName == other.MetricTreeName;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as FolderSearchItem);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Depth seeds the hash and each non-null string is XORed in. For example, depth 2
                // with only FolderName set hashes to 2 ^ FolderName.GetHashCode(). Null strings
                // contribute nothing, which stays consistent with Equals treating two nulls as
                // equal.
                var hash = Depth;
                if (TabTitle != null)
                    hash ^= TabTitle.GetHashCode();
                if (FolderName != null)
                    hash ^= FolderName.GetHashCode();
                if (MetricTreeName != null)
                    hash ^= MetricTreeName.GetHashCode();
                return hash;
            }
        }
    }
}
