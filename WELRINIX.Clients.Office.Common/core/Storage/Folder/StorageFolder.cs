/*
 * Presents one folder of a storage folder provider as an object, forwarding every call with the
 * folder name and persistent flag fixed at construction. Item-change events from the provider are
 * filtered to this folder and raised again to this folder's own subscribers. The provider
 * subscription exists only while at least one handler is attached. The indexer getter is exposed
 * as a static MethodInfo so interception behaviors can recognise item reads.
 */
namespace WELRINIX.Clients.Office.Common.Storage.Folder
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;

    public class StorageFolder
    {
        /// <summary>
        /// "get_Item" is the compiled name of the indexer getter; the fallback and override
        /// behaviors compare intercepted calls against this value so they act only on item reads.
        /// </summary>
        public static readonly MethodInfo GetItemMethodInfo = typeof(StorageFolder).GetMethod("get_Item");

        private static readonly object ItemChangeEventKey = new object();
        private readonly EventHandlerList eventHandlerList = new EventHandlerList();
        private bool wiredUpProviderEvent;

        public event EventHandler<StorageFolderItemChangedEventArgs> ItemChanged
        {
            add
            {
                eventHandlerList.AddHandler(ItemChangeEventKey, value);
                // The provider event is hooked only on the first handler added, so the provider
                // holds a single subscription to this folder however many handlers are attached.
                if (!wiredUpProviderEvent)
                {
                    storageFolderProviderEvents.ItemChanged += StorageFolderProviderItemChanged;
                    wiredUpProviderEvent = true;
                }
            }

            remove
            {
                eventHandlerList.RemoveHandler(ItemChangeEventKey, value);
                // Once the last handler is removed the list holds null, so the provider
                // subscription is dropped and the flag is cleared, letting a later add hook it
                // again.
                if (GetItemChangeEventDelegate() == null)
                {
                    storageFolderProviderEvents.ItemChanged -= StorageFolderProviderItemChanged;
                    wiredUpProviderEvent = false;
                }
            }
        }

        private readonly string folderName;
        private readonly bool persistent;

        private readonly IStorageFolderProvider storageFolderProvider;
        private readonly IStorageFolderProviderEvents storageFolderProviderEvents;

        public StorageFolder(string folderName, bool persistent, IStorageFolderProvider storageFolderProvider)
        {
            this.folderName = folderName;
            this.persistent = persistent;
            this.storageFolderProvider = storageFolderProvider;
            // The explicit cast throws InvalidCastException when the provider does not also
            // implement the events interface, so such a provider cannot back a folder.
            storageFolderProviderEvents = (IStorageFolderProviderEvents)storageFolderProvider;
        }

        public virtual object this[string item]
        {
            get => storageFolderProvider.GetItem(folderName, item, persistent);
            // The bool returned by SetItem is discarded here.
            set => storageFolderProvider.SetItem(folderName, item, persistent, value);
        }

        public string[] ItemNames
        {
            // ToArray always yields a new array, so callers can change the result freely.
            get { return storageFolderProvider.GetItemNames(folderName, persistent).ToArray(); }
        }

        public void Clear()
        {
            // Names are read once up front, then each item is removed with its own provider call.
            foreach (var item in storageFolderProvider.GetItemNames(folderName, persistent))
            {
                storageFolderProvider.RemoveItem(folderName, item, persistent);
            }
        }

        public IDisposable Lock()
        {
            return storageFolderProvider.Lock(folderName, persistent);
        }

        private EventHandler<StorageFolderItemChangedEventArgs> GetItemChangeEventDelegate()
        {
            return (EventHandler<StorageFolderItemChangedEventArgs>)eventHandlerList[ItemChangeEventKey];
        }

        private void StorageFolderProviderItemChanged(object sender, StorageFolderItemChangedEventArgs args)
        {
            // object.Equals compares the folder strings by value, so events for other folders on
            // the same provider are ignored.
            if (object.Equals(args.Folder, folderName))
            {
                GetItemChangeEventDelegate()(this, args);
            }
        }

        public bool HasItem(string itemName)
        {
            return storageFolderProvider.HasItem(folderName, itemName, persistent);
        }

        public bool RemoveItem(string itemName)
        {
            return storageFolderProvider.RemoveItem(folderName, itemName, persistent);
        }
    }
}
