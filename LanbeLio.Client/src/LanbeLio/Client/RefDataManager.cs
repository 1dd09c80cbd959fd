/*
 * Registry of reference-data providers keyed by RefDataType, filled once through Initialize and
 * reached through Default. Callers either block on GetRefData or start a background load with
 * AsyncEnsureRefData. BaseRefData, the shared base of the providers, keeps one load task per
 * provider and lets the refresh mode decide when to reload. On a failed load it falls back to
 * installed data when the provider offers it. It also performs the HTTP download with the user's
 * access token.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using System.Xml;
using FENDALIO.IO;
using FENDALIO.Logging;
using FENDALIO.Settings;
using LanbeLio.Client.Net;
using LanbeLio.Client.Permissions;
using ProtoBuf;

namespace LanbeLio.Client
{
    /// <summary>
    /// Hands out reference data by RefDataType. Each type has a provider that keeps the data in a
    /// local cache and downloads it from the server when the cache is no longer valid.
    /// </summary>
    public class RefDataManager
    {
        public enum DataRefreshMode
        {
            /// <summary>What was loaded before, else what the provider has.</summary>
            None,
            /// <summary>Loaded again when the provider's cache is no longer valid.</summary>
            IfNeeded,
            /// <summary>Downloaded again.</summary>
            Force
        }

        /// <summary>
        /// A provider that can fall back to data installed with the add-in when the download fails.
        /// </summary>
        public interface IHasDefaultRefData<T>
        {
            Task<T> GetDefaultRefData();
        }

        /// <summary>
        /// Null until Initialize runs; Default throws until then.
        /// </summary>
        private static RefDataManager s_default;

        private readonly Dictionary<RefDataType, IRefData> _providers;

        private RefDataManager(Dictionary<RefDataType, IRefData> providers)
        {
            _providers = providers;
        }

        public static RefDataManager Default
        {
            get
            {
                if (s_default == null)
                    throw new InvalidOperationException("The RefDataManager has not been initialized.");
                return s_default;
            }
        }

        public static void Initialize(Dictionary<RefDataType, IRefData> providers)
        {
            // The dictionary is copied, so later changes to the caller's dictionary have no effect
            // here. Calling again replaces the whole manager, providers included.
            s_default = new RefDataManager(new Dictionary<RefDataType, IRefData>(providers));
        }

        /// <summary>
        /// Starts loading the data in the background; a type that no provider serves is logged and
        /// skipped.
        /// </summary>
        public Task AsyncEnsureRefData(RefDataType refDataType, DataRefreshMode mode)
        {
            IRefData provider;
            if (!_providers.TryGetValue(refDataType, out provider))
            {
                Logger.Default.Warn("No reference data provider is registered for " + refDataType);
                // An already completed task, so callers can wait on the result either way.
                return Task.FromResult<object>(null);
            }
            // A failed load is only logged: the returned task does not carry the load's exception.
            return provider.GetRefDataAsync(mode).ContinueWith(t =>
            {
                if (t.IsFaulted)
                    Logger.Default.Error(t.Exception);
            });
        }

        public T GetRefData<T>(RefDataType refDataType)
        {
            // With None, any earlier successful load is reused as it is.
            return GetRefData<T>(refDataType, DataRefreshMode.None);
        }

        public T GetRefData<T>(RefDataType refDataType, DataRefreshMode mode)
        {
            // Blocks until the load completes. GetResult rethrows the load's own exception rather
            // than an AggregateException. The cast throws when T is not the provider's data type.
            return (T)GetProvider(refDataType).GetRefDataAsync(mode).GetAwaiter().GetResult();
        }

        public bool IsCachedDataValid(RefDataType refDataType)
        {
            return GetProvider(refDataType).IsCachedDataValid;
        }

        /// <summary>
        /// Unlike AsyncEnsureRefData, an unregistered type is an error here.
        /// </summary>
        private IRefData GetProvider(RefDataType refDataType)
        {
            IRefData provider;
            if (!_providers.TryGetValue(refDataType, out provider))
                throw new ArgumentException("No reference data provider is registered for " + refDataType, "refDataType");
            return provider;
        }

        /// <summary>
        /// A provider of one set of reference data: keeps what it loaded, and downloads from the
        /// server through the link ids of the Excel deep links.
        /// </summary>
        public abstract class BaseRefData<T> : IRefData
        {
            private readonly object _sync = new object();
            /// <summary>
            /// The one task all callers share; guarded by _sync.
            /// </summary>
            private Task<T> _loaded;

            protected abstract Task<T> GetRefDataImpl(bool force);

            protected abstract bool CachedDataInvalid { get; }

            protected abstract RefDataType RefDataType { get; }

            protected abstract GlobalReaderWriterLock ReaderWriterLock { get; }

            public abstract DateTime GetRefDataModifiedDate();

            public bool IsCachedDataValid
            {
                get { return !CachedDataInvalid; }
            }

            public Task<object> GetRefDataAsync(DataRefreshMode mode)
            {
                Task<T> task;
                lock (_sync)
                {
                    // None with a finished task reuses it, and IfNeeded reuses it while the cache
                    // is valid. A faulted task is retried in any mode. A load still running is
                    // shared by concurrent callers unless Force starts another.
                    bool reload = _loaded == null
                                  || _loaded.IsFaulted
                                  || mode == DataRefreshMode.Force
                                  || (mode == DataRefreshMode.IfNeeded && CachedDataInvalid);
                    if (reload)
                        _loaded = LoadWithDefault(mode == DataRefreshMode.Force);
                    task = _loaded;
                }
                // GetResult inside the continuation makes the returned task fault with the load's
                // exception.
                return task.ContinueWith(t => (object)t.GetAwaiter().GetResult());
            }

            private Task<T> LoadWithDefault(bool force)
            {
                return GetRefDataImpl(force).ContinueWith(t =>
                {
                    if (!t.IsFaulted)
                        return t.Result;

                    Logger.Default.Error(t.Exception, "Loading reference data " + RefDataType + " failed");
                    // A fallback result is not faulted, so it stays in _loaded until Force, or
                    // until IfNeeded finds the cache invalid.
                    var withDefault = this as IHasDefaultRefData<T>;
                    if (withDefault == null)
                        return t.GetAwaiter().GetResult();
                    // If the default also fails, the task faults with that exception.
                    return withDefault.GetDefaultRefData().GetAwaiter().GetResult();
                });
            }

            protected XmlDocument DownloadRefData(ExcelLinkId linkId)
            {
                return Download<XmlDocument>(HttpWebRequestUtilities.XmlLink(linkId));
            }

            protected XmlDocument DownloadRefData(string fileName)
            {
                return DownloadRefData<XmlDocument>(fileName);
            }

            protected TData DownloadRefData<TData>(string fileName)
            {
                // The file name is escaped: "a b.xml" becomes "?file=a%20b.xml".
                return Download<TData>(new Uri(HttpWebRequestUtilities.XmlLink(ExcelLinkId.SvcEx) + "?file=" + Uri.EscapeDataString(fileName)));
            }

            /// <summary>
            /// Returns the provider's own type T rather than an XmlDocument.
            /// </summary>
            protected T DownloadRefData(ExcelLinkId linkId, string requestType)
            {
                return Download<T>(new Uri(HttpWebRequestUtilities.XmlLink(linkId) + "?requestType=" + Uri.EscapeDataString(requestType)));
            }

            protected T DownloadRefData(string fileName, string requestType)
            {
                return Download<T>(new Uri(HttpWebRequestUtilities.XmlLink(ExcelLinkId.SvcEx) + "?file=" + Uri.EscapeDataString(fileName)
                                           + "&requestType=" + Uri.EscapeDataString(requestType)));
            }

            /// <summary>
            /// Gets the address with the user's access token, through the proxy the user's settings
            /// choose; XML answers load as an XmlDocument,
            /// anything else is read as protocol buffers. A refused token marks the permissions
            /// as failed.
            /// </summary>
            private static TData Download<TData>(Uri address)
            {
                var request = (HttpWebRequest)WebRequest.Create(address);
                request.Timeout = HttpWebRequestUtilities.DATA_GET_TIMEOUT;
                request.Proxy = HttpWebRequestUtilities.GetCurrentWebProxy(address);
                string token = CoreSettings.Instance.MelmefenAccessToken;
                // With an empty token the request carries no Authorization header.
                if (!string.IsNullOrEmpty(token))
                    request.Headers[HttpRequestHeader.Authorization] = "Bearer " + token;
                try
                {
                    using (var response = (HttpWebResponse)request.GetResponse())
                    using (var stream = response.GetResponseStream())
                    {
                        // The parse is chosen by the type argument alone, not by what the server
                        // sends.
                        if (typeof(TData) == typeof(XmlDocument))
                        {
                            var doc = new XmlDocument();
                            doc.Load(stream);
                            // The cast goes through object because XmlDocument cannot be cast to
                            // the type parameter directly.
                            return (TData)(object)doc;
                        }
                        // The answer is copied into memory first, and the deserializer then reads
                        // from the start of that copy.
                        var buffer = new MemoryStream();
                        stream.CopyTo(buffer);
                        buffer.Position = 0;
                        return Serializer.Deserialize<TData>(buffer);
                    }
                }
                catch (WebException we)
                {
                    var response = we.Response as HttpWebResponse;
                    // Only 401 and 403 set the flag; any other failure leaves it as it was. throw
                    // keeps the original stack trace.
                    if (response != null && (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden))
                        OfficeItemPermissionManager.Default.AuthorizationFailureDetected = true;
                    throw;
                }
            }
        }
    }
}
