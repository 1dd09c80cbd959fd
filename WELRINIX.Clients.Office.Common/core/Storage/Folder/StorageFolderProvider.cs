/*
 * Stores named items in folders of one of two storage providers: LocalStorageProvider when
 * persistent is true, and SessionStorageProvider when it is false. Each item lives in a
 * BinaryFormatter-serialized dictionary whose stream name is the folder plus a stable hash of the
 * item name, so items whose hashes collide share one stream. Each item operation takes the
 * provider's folder lock, loads the dictionary, and for writes saves it back or deletes the stream
 * once it is empty. ItemChanged is raised on a background task after the lock is released. Read
 * failures go through HandleException, which rethrows unless the cause is a
 * CryptographicException; in that case it discards the unreadable data.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Practices.Unity.InterceptionExtension;
using WELRINIX.Clients.Office.Common.Exceptions;
using WELRINIX.Clients.Office.Common.Remote;

namespace WELRINIX.Clients.Office.Common.Storage.Folder
{
    [ComVisible(true)]
    [Guid("5110C49A-082D-4466-954F-D46DB2383FAF")]
    [ClassInterface(ClassInterfaceType.None)]
    public class StorageFolderProvider : RemoteObject, IStorageFolderProvider, IStorageFolderProviderEvents
    {
        /// <summary>
        /// Shared by all instances and guarded by locking the dictionary itself. It gains one entry
        /// per distinct item name, and the code here never removes entries.
        /// </summary>
        private static Dictionary<string, string> hashCodes = new Dictionary<string, string>();

        public event EventHandler<StorageFolderItemChangedEventArgs> ItemChanged;

        public IStorageProvider LocalStorageProvider { get; set; }

        public IStorageProvider SessionStorageProvider { get; set; }

        public StorageFolderProvider()
            : base(true)
        {
        }

        private IStorageProvider GetStorageProvider(bool persistent)
        {
            if (!persistent)
            {
                return this.SessionStorageProvider;
            }
            return this.LocalStorageProvider;
        }

        /// <summary>
        /// The hash is computed once per name and cached. It is formatted with the invariant
        /// culture so the stream name does not vary with the current culture.
        /// </summary>
        private static string GetHashCode(string item)
        {
            string hashCode;
            lock (StorageFolderProvider.hashCodes)
            {
                if (!StorageFolderProvider.hashCodes.TryGetValue(item, out hashCode))
                {
                    StorageFolderProvider.hashCodes[item] = hashCode = StorageUtilities.GetStableHashCode(item).ToString(CultureInfo.InvariantCulture);
                }
            }
            return hashCode;
        }

        /// <summary>
        /// For example, folder "Settings" and an item whose hash string is "42" give the stream
        /// name "Settings\42" on Windows.
        /// </summary>
        private static string GetDictionaryName(string folder, string item)
        {
            return Path.Combine(folder, StorageFolderProvider.GetHashCode(item));
        }

        /// <summary>
        /// A missing or invalid stream gives an empty dictionary. On failure it logs the provider
        /// type, location, stream name and message, then rethrows the original exception. Errors
        /// from logging or from reading StorageLocation are swallowed so they cannot replace it,
        /// and "Memory" is logged when the location cannot be read.
        /// </summary>
        private static Dictionary<string, object> GetDictionary(
            IStorageProvider storageProvider,
            string name)
        {
            using (StorageStreamWrapper readStream = storageProvider.GetReadStream(name))
            {
                try
                {
                    if (readStream.IsValid)
                        return (Dictionary<string, object>)new BinaryFormatter().Deserialize(readStream.Stream);
                    return new Dictionary<string, object>();
                }
                catch (Exception ex)
                {
                    try
                    {
                        string storageLocation = "Memory";
                        try
                        {
                            storageLocation = storageProvider.StorageLocation;
                        }
                        catch
                        {
                        }
                        Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Writer.WriteErrorMessage(string.Format("StorageFolderProvider::GetDictionary - Type: {0} - Location: {1} - Name - {2} Message - {3}", storageProvider.GetType().FullName, storageLocation, name, ex.Message));
                    }
                    catch
                    {
                    }
                    throw;
                }
            }
        }

        /// <summary>
        /// An empty dictionary deletes its stream instead of writing an empty one, so a folder
        /// keeps streams only for hashes that still hold items. Commit runs only after Serialize
        /// returns without throwing.
        /// </summary>
        private void SetDictionary(
          IStorageProvider storageProvider,
          string name,
          Dictionary<string, object> dictionary)
        {
            if (dictionary.Count > 0)
            {
                using (StorageStreamWrapper writeStream = storageProvider.GetWriteStream(name))
                {
                    new BinaryFormatter().Serialize(writeStream.Stream, dictionary);
                    writeStream.Commit();
                }
            }
            else
                storageProvider.DeleteStream(name);
        }

        private void NotifyItemChanged(
          string folder,
          string item,
          StorageFolderItemOperation operation)
        {
            if (this.ItemChanged == null)
                return;
            // Handlers run on a thread-pool task, so SetItem and RemoveItem return without waiting
            // for them, and exceptions thrown by handlers do not reach the caller.
            CancellationTokenSource source = new CancellationTokenSource();
            Task.Factory.StartNew((Action)(() => this.ItemChanged(this, new StorageFolderItemChangedEventArgs(folder, item, operation))), source.Token, TaskCreationOptions.None, TaskScheduler.Default);
        }

        /// <summary>
        /// Reads every stream in the folder under one lock, and accumulateAction copies keys or
        /// values into the shared list. The folder is created first so that an unused folder can be
        /// enumerated.
        /// </summary>
        private T[] GetItemsInternal<T>(
          string folder,
          bool persistent,
          Action<Dictionary<string, object>, List<T>> accumulateAction)
        {
            IStorageProvider storageProvider = this.GetStorageProvider(persistent);
            storageProvider.CreateFolder(folder);
            List<T> results = new List<T>();
            using (storageProvider.Lock(folder))
            {
                foreach (string name in storageProvider.GetFolderItems(folder))
                {
                    Dictionary<string, object> dictionary = StorageFolderProvider.GetDictionary(storageProvider, name);
                    accumulateAction(dictionary, results);
                }
                return results.ToArray();
            }
        }

        /// <summary>
        /// Returns null when the item is absent, and also when a CryptographicException was handled
        /// by discarding the item.
        /// </summary>
        public object GetItem(string folder, string item, bool persistent)
        {
            try
            {
                IStorageProvider storageProvider = this.GetStorageProvider(persistent);
                string dictionaryName = StorageFolderProvider.GetDictionaryName(folder, item);
                using (storageProvider.Lock(folder))
                {
                    Dictionary<string, object> dictionary = StorageFolderProvider.GetDictionary(storageProvider, dictionaryName);
                    object value;
                    dictionary.TryGetValue(item, out value);
                    return value;
                }
            }
            catch (Exception ex)
            {
                if (!this.HandleException(ex, "GetItem({0}, {1}) failed.", folder, persistent, item))
                    throw;
                else
                    return null;
            }
        }

        /// <summary>
        /// Returns true when the item already existed and was overwritten, or false when it was
        /// added. The notification type follows the same flag.
        /// </summary>
        public bool SetItem(string folder, string item, bool persistent, object value)
        {
            IStorageProvider storageProvider = this.GetStorageProvider(persistent);
            storageProvider.CreateFolder(folder);
            string dictionaryName = StorageFolderProvider.GetDictionaryName(folder, item);
            bool existed;
            using (storageProvider.Lock(folder))
            {
                Dictionary<string, object> dictionary = StorageFolderProvider.GetDictionary(storageProvider, dictionaryName);
                existed = dictionary.ContainsKey(item);
                dictionary[item] = value;
                this.SetDictionary(storageProvider, dictionaryName, dictionary);
            }
            this.NotifyItemChanged(folder, item, existed ? StorageFolderItemOperation.Update : StorageFolderItemOperation.Add);
            return existed;
        }

        public bool HasItem(string folder, string item, bool persistent)
        {
            // The lookup is kept as a lambda so it can run a second time after HandleException has
            // removed the unreadable item or folder.
            Func<bool> check = () =>
            {
                IStorageProvider storageProvider = this.GetStorageProvider(persistent);
                string dictionaryName = StorageFolderProvider.GetDictionaryName(folder, item);
                using (storageProvider.Lock(folder))
                    return StorageFolderProvider.GetDictionary(storageProvider, dictionaryName).ContainsKey(item);
            };
            try
            {
                return check();
            }
            catch (Exception ex)
            {
                if (!this.HandleException(ex, "HasItem({0}, {1}) failed.", folder, persistent, item))
                    throw;
                else
                    return check();
            }
        }

        /// <summary>
        /// The dictionary is written back even when nothing was removed, and removing the last
        /// entry deletes its stream. Listeners are notified only when an entry was actually
        /// removed.
        /// </summary>
        public bool RemoveItem(string folder, string item, bool persistent)
        {
            IStorageProvider storageProvider = this.GetStorageProvider(persistent);
            storageProvider.CreateFolder(folder);
            string dictionaryName = StorageFolderProvider.GetDictionaryName(folder, item);
            bool removed;
            using (storageProvider.Lock(folder))
            {
                Dictionary<string, object> dictionary = StorageFolderProvider.GetDictionary(storageProvider, dictionaryName);
                removed = dictionary.Remove(item);
                this.SetDictionary(storageProvider, dictionaryName, dictionary);
            }
            if (removed)
                this.NotifyItemChanged(folder, item, StorageFolderItemOperation.Remove);
            return removed;
        }

        public void DeleteFolder(string folder, bool persistent)
        {
            IStorageProvider storageProvider = this.GetStorageProvider(persistent);
            using (storageProvider.Lock(folder))
                storageProvider.DeleteFolder(folder);
        }

        /// <summary>
        /// No item name reaches HandleException here, so a CryptographicException deletes the whole
        /// folder, and the retry then reads whatever remains.
        /// </summary>
        public string[] GetItemNames(string folder, bool persistent)
        {
            try
            {
                return this.GetItemsInternal<string>(folder, persistent, (Action<Dictionary<string, object>, List<string>>)((dictionary, results) => results.AddRange(dictionary.Keys)));
            }
            catch (Exception ex)
            {
                if (!this.HandleException(ex, "GetItemNames({0}) failed.", folder, persistent))
                    throw;
                else
                    return this.GetItemsInternal<string>(folder, persistent, (Action<Dictionary<string, object>, List<string>>)((dictionary, results) => results.AddRange(dictionary.Keys)));
            }
        }

        public object[] GetItems(string folder, bool persistent)
        {
            try
            {
                return this.GetItemsInternal<object>(folder, persistent, (Action<Dictionary<string, object>, List<object>>)((dictionary, results) => results.AddRange(dictionary.Values)));
            }
            catch (Exception ex)
            {
                if (!this.HandleException(ex, "GetItems({0}) failed.", folder, persistent))
                    throw;
                else
                    return this.GetItemsInternal<object>(folder, persistent, (Action<Dictionary<string, object>, List<object>>)((dictionary, results) => results.AddRange(dictionary.Values)));
            }
        }

        public IDisposable Lock(string folder, bool persistent)
        {
            return this.GetStorageProvider(persistent).Lock(folder);
        }

        /// <summary>
        /// Any exception other than CryptographicException is thrown wrapped in
        /// StorageFolderException, so this method returns only true. The format's {0} is the folder
        /// and {1} is the item, which becomes empty when null.
        /// </summary>
        private bool HandleException(
          Exception ex,
          string messageFormat,
          string folder,
          bool persistent,
          string item = null)
        {
            StorageFolderException wrappingException = new StorageFolderException(string.Format(CultureInfo.InvariantCulture, messageFormat, folder, item), ex);
            if (!(ex is CryptographicException))
                throw wrappingException;
            wrappingException.HandleException(false, false);
            if (!string.IsNullOrEmpty(item))
            {
                try
                {
                    // If removing the item hits another CryptographicException, the whole folder
                    // is deleted. Other exceptions from RemoveItem propagate out of this method.
                    this.RemoveItem(folder, item, persistent);
                }
                catch (CryptographicException)
                {
                    try
                    {
                        this.DeleteFolder(folder, persistent);
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                try
                {
                    this.DeleteFolder(folder, persistent);
                }
                catch
                {
                }
            }
            return true;
        }
    }
}
