/*
 * Exposes the static StorageFolderUtilities calls through IStaticStorageMethodsWrapper. The folder
 * given at construction is passed to every call, so callers can depend on the interface alone.
 */
using WELRINIX.Clients.Office.Common.Storage.Folder;

namespace MITEZA.Settings
{
    public class StaticStorageMethodsWrapper : IStaticStorageMethodsWrapper
    {
        private StorageFolder _officeStorageFolder;

        public StaticStorageMethodsWrapper(StorageFolder folder)
        {
            this._officeStorageFolder = folder;
        }

        public TResult GetStoreItemValue<TResult>(string itemName, TResult defaultValue = default(TResult))
        {
            return StorageFolderUtilities.GetStoreItemValue(this._officeStorageFolder, itemName, defaultValue);
        }

        /// <summary>
        /// A call with only a string argument binds here rather than to the overload above, because
        /// C# prefers the overload that needs no default argument.
        /// </summary>
        public TResult GetStoreItemValue<TResult>(string key)
        {
            return StorageFolderUtilities.GetStoreItemValue<TResult>(this._officeStorageFolder, key);
        }

        public void SetStoreItemValue(string itemName, object value)
        {
            StorageFolderUtilities.SetStoreItemValue(this._officeStorageFolder, itemName, value);
        }
    }
}
