/*
 * Supplies fallback values for storage folder items by looking up the item name as an object in a
 * resource manager, which returns null when no such resource exists.
 */
using System.Resources;

namespace WELRINIX.Clients.Office.Common.Storage.Folder
{
    public class StorageFolderResourceFallbackBehavior : StorageFolderFallbackBehavior
    {
        private readonly ResourceManager resourceManager;

        public StorageFolderResourceFallbackBehavior(ResourceManager resourceManager)
        {
            this.resourceManager = resourceManager;
        }

        protected override object GetFallbackValue(string item)
        {
            return this.resourceManager.GetObject(item);
        }
    }
}
