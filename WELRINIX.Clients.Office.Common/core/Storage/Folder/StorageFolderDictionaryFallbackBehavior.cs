/*
 * Supplies fallback values from a dictionary given at construction: when an item read yields null,
 * the value stored under the same item name is returned, or null when that key is absent.
 */
namespace WELRINIX.Clients.Office.Common.Storage.Folder
{
    using System.Collections.Generic;

    public class StorageFolderDictionaryFallbackBehavior : StorageFolderFallbackBehavior
    {
        private readonly IDictionary<string, object> fallback;

        public StorageFolderDictionaryFallbackBehavior(IDictionary<string, object> fallback)
        {
            this.fallback = fallback;
        }

        protected override object GetFallbackValue(string item)
        {
            object value;
            return fallback.TryGetValue(item, out value) ? value : null;
        }
    }
}
