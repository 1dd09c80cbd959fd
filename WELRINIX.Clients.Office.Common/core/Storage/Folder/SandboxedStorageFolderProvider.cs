namespace WELRINIX.Clients.Office.Common.Storage.Folder
{
    using System;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Threading.Tasks;
    using Exceptions;
    using Remote;
    using System.Globalization;

    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true), Guid("ADB28301-AB94-4EE0-9E2D-F66CDBC7BEAF")]
    public class SandboxedStorageFolderProvider : RemoteObject, IStorageFolderProvider, IStorageFolderProviderEvents
    {
        public event EventHandler<StorageFolderItemChangedEventArgs> ItemChanged;

        private IStorageFolderProvider localStorageFolderProvider;

        public IStorageFolderProvider LocalStorageFolderProvider
        {
            get
            {
                return localStorageFolderProvider;
            }

            set
            {
                IStorageFolderProviderEvents events = localStorageFolderProvider as IStorageFolderProviderEvents;
                if (events != null)
                {
                    events.ItemChanged -= InnerOnItemChanged;
                }

                localStorageFolderProvider = value;

                events = localStorageFolderProvider as IStorageFolderProviderEvents;
                if (events != null)
                {
                    events.ItemChanged += InnerOnItemChanged;
                }
            }
        }

        public RemoteHostProvider RemoteHostProvider { get; set; }

        private IRemoteHost RemoteHost { get; set; }
        private IStorageFolderProvider RemoteStorageFolderProvider { get; set; }

        private readonly object syncLock = new object();
        private CancellationTokenSource cancellationTokenSource;

        public SandboxedStorageFolderProvider() : base(true)
        {
            cancellationTokenSource = new CancellationTokenSource();
        }

        private IStorageFolderProvider GetRemoteStorageProvider()
        {
            if (RemoteStorageFolderProvider != null)
            {
                return RemoteStorageFolderProvider;
            }

            lock (syncLock)
            {
                if (RemoteStorageFolderProvider != null)
                {
                    return RemoteStorageFolderProvider;
                }

                RemoteHost = RemoteHostProvider.Create(cancellationTokenSource.Token);
                RemoteStorageFolderProvider = RemoteHost.GetWellknownService<IStorageFolderProvider>();

                return RemoteStorageFolderProvider;
            }
        }

        private void DisposeRemoteStorageProvider()
        {
            if (RemoteStorageFolderProvider == null)
            {
                return;
            }

            lock (syncLock)
            {
                RemoteStorageFolderProvider = null;

                var remoteHost = RemoteHost;
                if (remoteHost != null)
                {
                    try
                    {
                        remoteHost.Dispose();
                    }
                    catch
                    {
                        // Just eat it and keep cleaning up
                    }
                    finally
                    {
                        RemoteHost = null;
                    }
                }
            }
        }

        private TResult InvokeSandbox<TResult>(Func<IStorageFolderProvider, TResult> func)
        {
            try
            {
                IStorageFolderProvider storageProvider = GetRemoteStorageProvider();

                // This call could hang due to the RemoteHost being in an unknown state, but there isn't much we can do about that
                return func(storageProvider);
            }
            catch
            {
                DisposeRemoteStorageProvider();

                IStorageFolderProvider storageProvider = GetRemoteStorageProvider();
                return func(storageProvider);
            }
        }

        private void InnerOnItemChanged(object sender, StorageFolderItemChangedEventArgs args)
        {
            ItemChanged?.Invoke(this, args);
        }

        private void NotifyItemChanged(string folder, string item, StorageFolderItemOperation operation)
        {
            if (ItemChanged != null)
            {
                Task.Factory.StartNew(
                    () => ItemChanged(this, new StorageFolderItemChangedEventArgs(folder, item, operation)),
                    cancellationTokenSource.Token,
                    TaskCreationOptions.None,
                    TaskScheduler.Default);
            }
        }

        public object GetItem(string folder, string item, bool persistent)
        {
            try
            {
                return LocalStorageFolderProvider.GetItem(folder, item, persistent);
            }
            catch (Exception ex)
            {
                if (HandleException(ex, "GetItem({0}, {1}) failed.",
                    folder,
                    persistent,
                    item))
                {
                    return LocalStorageFolderProvider.GetItem(folder, item, persistent);
                }

                throw;
            }
        }

        public bool HasItem(string folder, string item, bool persistent)
        {
            try
            {
                return LocalStorageFolderProvider.HasItem(folder, item, persistent);
            }
            catch (Exception ex)
            {
                if (HandleException(ex, "HasItem({0}, {1}) failed.",
                    folder,
                    persistent,
                    item))
                {
                    return LocalStorageFolderProvider.HasItem(folder, item, persistent);
                }

                throw;
            }
        }

        public string[] GetItemNames(string folder, bool persistent)
        {
            try
            {
                return LocalStorageFolderProvider.GetItemNames(folder, persistent);
            }
            catch (Exception ex)
            {
                if (HandleException(ex, "GetItemNames({0}) failed.",
                    folder,
                    persistent))
                {
                    return LocalStorageFolderProvider.GetItemNames(folder, persistent);
                }

                throw;
            }
        }

        public object[] GetItems(string folder, bool persistent)
        {
            try
            {
                return LocalStorageFolderProvider.GetItems(folder, persistent);
            }
            catch (Exception ex)
            {
                if (HandleException(ex, "GetItems({0}) failed.",
                    folder,
                    persistent))
                {
                    return LocalStorageFolderProvider.GetItems(folder, persistent);
                }

                throw;
            }
        }

        public void DeleteFolder(string folder, bool persistent)
        {
            LocalStorageFolderProvider.DeleteFolder(folder, persistent);
        }

        public IDisposable Lock(string folder, bool persistent)
        {
            return LocalStorageFolderProvider.Lock(folder, persistent);
        }

        public bool SetItem(string folder, string item, bool persistent, object value)
        {
            if (!persistent)
            {
                return LocalStorageFolderProvider.SetItem(folder, item, persistent, value);
            }

            bool result = InvokeSandbox(sfp => sfp.SetItem(folder, item, persistent, value));
            NotifyItemChanged(folder, item, result ? StorageFolderItemOperation.Update : StorageFolderItemOperation.Add);

            return result;
        }

        public bool RemoveItem(string folder, string item, bool persistent)
        {
            if (!persistent)
            {
                return LocalStorageFolderProvider.RemoveItem(folder, item, persistent);
            }

            bool result = InvokeSandbox(sfp => sfp.RemoveItem(folder, item, persistent));
            if (result)
            {
                NotifyItemChanged(folder, item, StorageFolderItemOperation.Remove);
            }

            return result;
        }

        #region Remote Links

        public override void DisposeManaged()
        {
            if (!cancellationTokenSource.IsCancellationRequested)
            {
                cancellationTokenSource.Cancel();
            }

            DisposeRemoteStorageProvider();

            base.DisposeManaged();
        }

        #endregion

        #region Exception Handling

        private bool HandleException(Exception ex, string messageFormat, string folder, bool persistent, string item = null)
        {
            // Turn the exception into a folder exception
            var folderException = new StorageFolderException(string.Format(CultureInfo.InvariantCulture, messageFormat,
                folder,
                item), ex);

#if !BACKGROUND_OPERATION
            if (ex is System.Security.Cryptography.CryptographicException)
            {
                folderException.HandleException();

                // Try to delete just the bad item first
                if (!string.IsNullOrEmpty(item))
                {
                    try
                    {
                        LocalStorageFolderProvider.RemoveItem(folder, item, persistent);
                    }
                    catch (System.Security.Cryptography.CryptographicException)
                    {
                        // Delete the entire folder then
                        LocalStorageFolderProvider.DeleteFolder(folder, persistent);
                    }
                }
                else
                {
                    // Delete the entire folder if an item wasn't specified
                    LocalStorageFolderProvider.DeleteFolder(folder, persistent);
                }

                return true;
            }
#endif

            throw folderException;
        }

        #endregion
    }
}
