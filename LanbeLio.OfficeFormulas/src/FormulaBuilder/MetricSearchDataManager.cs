/*
 * Builds, stores and hands out one shared on-disk metric search cache, reached through a lazily
 * created singleton. AsyncEnsureMetricSearchData decides what to do. If the stored file and the
 * three cached reference-data sets are all valid, it opens the existing file. Otherwise it deletes
 * the file, fetches tabs, metric trees and metrics, and walks them into search items.
 * BuildNewSearchCache writes those items to a temporary file and moves it over the live one under
 * a global writer lock, which Invalidate and InvalidateAll also take. The started task is kept in
 * _searchDataTask, so later calls reuse it until an invalidation clears it.
 */
using LanbeLio.Client;
using LanbeLio.OfficeFormulas.Builder.Models.MetricTree;
using LanbeLio.OfficeFormulas.ContentCache;
using LanbeLio.OfficeFormulas.FormulaBuilder.Services;
using LanbeLio.OfficeFormulas.Metrics;
using LanbeLio.OfficeFormulas.MetricLookup;
using FENDALIO.UsageTracking;
using FENDALIO.Logging;
using FENDALIO.Utilities.Helper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

namespace LanbeLio.OfficeFormulas.FormulaBuilder
{
    public class MetricSearchDataManager
    {
        /// <summary>
        /// Lock object and single instance behind Default; EnsureDefault checks _default again
        /// after taking the lock, so two racing first callers still create only one manager.
        /// </summary>
        private static object _sync = new object();
        private static MetricSearchDataManager _default = null;

        private static void EnsureDefault()
        {
            if (_default == null)
            {
                lock (_sync)
                {
                    if (_default == null)
                    {
                        var newDefault = new MetricSearchDataManager();
                        Thread.MemoryBarrier(); // ensures creation is fully executed before assigning to _default.
                        _default = newDefault;
                    }
                }
            }
        }

        public static MetricSearchDataManager Default
        {
            get
            {
                EnsureDefault();
                return _default;
            }
        }

        /// <summary>
        /// Live cache file inside the formula builder metadata directory; InvalidateAll removes
        /// this whole directory, so the file goes with it.
        /// </summary>
        private static string MetricSearchDataFilePath = Path.Combine(RegistryOfficeSettings.Default.FormulaBuilderMetadata, "metricSearchStorage.sdf");

        /// <summary>
        /// Temporary search data file location (to ensure we do not overwrite the live one with an invalid file).
        /// </summary>
        private static string MetricSearchDataFileTmpPath = Path.Combine(RegistryOfficeSettings.Default.FormulaBuilderMetadata, "metricSearchStorageInitializing.sdf");

        private static bool MetricSearchDataExists => File.Exists(MetricSearchDataFilePath);

        /// <summary>
        /// For unit testing.
        /// </summary>
        /// <returns></returns>
        protected virtual ModelsService GetModelsService()
        {
            return new ModelsService();
        }

        /// <summary>
        /// When the underlying search data has been initialized (through a call to AsyncEnsureMetricSearchData), this is set.
        /// </summary>
        private Task<ContentCache.ContentCache> _searchDataTask;

        /// <summary>
        /// Running counter for MetricSearchItem.SortOrder. BuildNewSearchCache resets it to 0, and
        /// CreateMetricSearchItem pre-increments it, so the first metric created in a build gets 1.
        /// </summary>
        private int _currentSortOrder;

        /// <summary>
        /// Forces all reading and writing of the metric search storage to be done from a single placek
        /// </summary>
        private object _cacheLock = new object();

        /// <summary>
        /// Named lock shared by every writer of the cache file: the rebuild's swap of the temporary
        /// file, Invalidate and InvalidateAll.
        /// </summary>
        private FENDALIO.IO.GlobalReaderWriterLock _readerWriter = new FENDALIO.IO.GlobalReaderWriterLock("metricsearchstorage.sdf", 1); // not 0

        /// <summary>
        /// Builds the metric search data cache in the background, if not already built.
        /// </summary>
        /// <returns></returns>
        public Task<ContentCache.ContentCache> AsyncEnsureMetricSearchData()
        {
            // Fast path: once a task is stored, callers get it without locking; the check is
            // repeated inside the lock in case another caller stored one meanwhile.
            if (_searchDataTask == null)
            {
                lock (_cacheLock)
                {
                    if (_searchDataTask != null)
                    {
                        return _searchDataTask;
                    }
                    try
                    {
                        if (!IsSearchDataValid())
                        {
                            // The stale live file is removed first, so MetricSearchDataExists
                            // stays false until a rebuild succeeds, and a later call will not open
                            // a half-valid file.
                            if (File.Exists(MetricSearchDataFilePath))
                            {
                                File.Delete(MetricSearchDataFilePath);
                            }
                            _searchDataTask = Task.Factory.StartNew(() =>
                                {
                                    var models = GetModelsService();

                                    // fetch up to date model metadata and return builds to search from
                                    var tabsTask = models.DoGetTabs();
                                    var treesTask = models.DoGetMetricTreeProvider();
                                    var metricsTask = models.DoGetMetricProvider();

                                    var buildTask = Task.Factory.ContinueWhenAll(new Task[] { tabsTask, treesTask, metricsTask }, tasks =>
                                    {
                                        // Reading .Result here does not block because
                                        // ContinueWhenAll only fires once all three tasks are
                                        // complete; a faulted fetch rethrows here and faults the
                                        // build.
                                        return BuildNewSearchCache(tabsTask.Result, treesTask.Result, metricsTask.Result);
                                    });

                                    // Blocks this background thread until the build ends, so the
                                    // stored task completes with the built cache, or with null if
                                    // BuildNewSearchCache failed to write.
                                    return buildTask.LogErrors().Result;
                                }).LogErrors();
                        }
                        else
                        {
                            _searchDataTask = Task.Factory.StartNew(() =>
                            {
                                var cache = new ContentCache.ContentCache(MetricSearchDataFilePath);
                                // Verify failing on an existing file faults the stored task, and
                                // every later caller sees that fault until Invalidate clears it.
                                if (!cache.Verify())
                                {
                                    throw new InvalidOperationException($"The metric search cache is invalid after calling {nameof(AsyncEnsureMetricSearchData)}().");
                                }
                                return cache;
                            }).LogErrors();
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Default.Error(ex);
                        // Handed back as a faulted task but not kept, so the next call tries again.
                        return Task.FromException<ContentCache.ContentCache>(ex);
                    }
                }
            }

            // Either the task just stored or one stored earlier; after Invalidate or InvalidateAll
            // it is null again and the next call starts over.
            return _searchDataTask;
        }

        /// <summary>
        /// Invalidates the search data manager.
        /// </summary>
        public void Invalidate()
        {
            try
            {
                // Deleting the file and clearing the task under the writer lock keeps a rebuild
                // from moving a new file in between these two steps.
                _readerWriter.AcquireWriterLock();
                File.Delete(MetricSearchDataFilePath);
                _searchDataTask = null;
            }
            finally
            {
                _readerWriter.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Nukes the whole directory - used for a full refresh.
        /// </summary>
        public void InvalidateAll()
        {
            try
            {
                _readerWriter.AcquireWriterLock();
                // Removes the metadata directory recursively, so every cached item under it goes
                // along with the search file; the task is cleared only if the delete succeeded.
                var directory = RegistryOfficeSettings.Default.FormulaBuilderMetadata;
                Directory.Delete(directory, true);
                _searchDataTask = null;
            }
            catch(Exception ex)
            {
                // On failure the task is left in place and the exception is not rethrown; only
                // whether the directory survived is logged.
                Logger.Default.Error("An exception was raised while trying to delete MELMEFEN Formula Builder metadata.");
                if(Directory.Exists(RegistryOfficeSettings.Default.FormulaBuilderMetadata))
                {
                    Logger.Default.Error($"Directory '{RegistryOfficeSettings.Default.FormulaBuilderMetadata}' still exists...");
                }
            }
            finally
            {
                _readerWriter.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Synchronous wrapper: the first call can wait for a whole rebuild, and a faulted task
        /// surfaces here as an AggregateException from Result.
        /// </summary>
        public ContentCache.ContentCache GetMetricSearchData()
        {
            // blocks
            return AsyncEnsureMetricSearchData().Result;
        }

        protected virtual bool IsSearchDataValid()
        {
            // All four checks must hold; one stale reference-data type (tabs, trees or metrics) is
            // enough to force a full rebuild. Virtual so tests can override it.
            return MetricSearchDataExists
                    && RefDataManager.Default.IsCachedDataValid(Client.RefDataType.TabsBlob)
                    && RefDataManager.Default.IsCachedDataValid(Client.RefDataType.MetricTreeProvider)
                    && RefDataManager.Default.IsCachedDataValid(Client.RefDataType.MetricProvider);
               
        }

        private ContentCache.ContentCache BuildNewSearchCache(IEnumerable<Builder.Models.Tab> tabs, MetricTreeProvider trees, MetricProvider metrics)
        {
            var searchItems = new List<CacheItemBase>();
            var metricIdsAdded = new HashSet<int>();
            // Reset per build so sort orders follow the walk order of this build only: tabs in
            // order, then their trees, then tree items.
            _currentSortOrder = 0;

            foreach (var tab in tabs)
            {
                foreach (var treeId in tab.MetricTreeIds)
                {
                    // Each tab lists tree ids that must exist in trees.Items; a top-level
                    // MetricItem becomes a search item with no parent folder.
                    var tree = trees.Items[treeId];
                    foreach (var treeItem in tree.Items)
                    {
                        var metricItem = treeItem as MetricItem;
                        if (metricItem != null)
                        {
                            // Metrics are deduplicated across all tabs and trees. For example, if
                            // metric 42 appears in tab A and again in tab B, only the first item
                            // is kept, with A's position as its sort order.
                            if (!metricIdsAdded.Contains(metricItem.MetricId))
                            {
                                var searchItem = CreateMetricSearchItem(metricItem, metrics, null, trees.DisplayItems);
                                searchItems.Add(searchItem);
                                metricIdsAdded.Add(searchItem.Id);
                            }
                        }
                        else
                        {
                            // Any top-level item that is not a MetricItem is treated as a folder
                            // and expanded recursively.
                            AddMetricSearchDataRecursive(ref searchItems, ref metricIdsAdded, treeItem, tab.Title, tree.DisplayName, metrics, trees.DisplayItems);
                        }
                    }
                }
            }

            try
            {
                _readerWriter.AcquireWriterLock();
                // Items go to the temporary file first; the live file is replaced only after
                // Initialize and AddMany succeed, so a failed write leaves the old file in place.
                var tempStore = new ContentCache.ContentCache(MetricSearchDataFileTmpPath);
                tempStore.Initialize();
                tempStore.AddMany(searchItems);

                // The existing live file is removed before the move into its place.
                if (File.Exists(MetricSearchDataFilePath))
                {
                    File.Delete(MetricSearchDataFilePath);
                }
                File.Move(MetricSearchDataFileTmpPath, MetricSearchDataFilePath);
                return new ContentCache.ContentCache(MetricSearchDataFilePath);
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex.Message + ex.StackTrace);
                // Any write or move failure is logged and yields null rather than throwing, so the
                // build task completes with a null cache.
                return null;
            }
            finally
            {
                _readerWriter.ReleaseWriterLock();
            }

        }

        private void AddMetricSearchDataRecursive(ref List<CacheItemBase> searchItems, ref HashSet<int> metricIdsAdded,
            MetricTreeItem treeItem, string tabTitle, string treeName, MetricProvider metricProvider, Dictionary<int, ItemDisplay> treeItemDisplays)
        {
            // Every non-metric tree item must be a FolderItem; anything else throws an
            // InvalidCastException here.
            var folderItem = (FolderItem)treeItem;
            string folderName = treeItemDisplays[folderItem.ItemDisplayId].DisplayName;

            // One FolderSearchItem per folder, carrying its tab, tree and depth; only metric
            // children are collected in Children.
            var folderSearchItem = new FolderSearchItem
            {
                TabTitle = tabTitle,
                FolderName = folderName,
                MetricTreeName = treeName,
                Depth = folderItem.Depth,
                Children = new List<MetricSearchItem>()
            };

            // Direct metric children get this folder as parent and share the same dedup set, so a
            // metric already seen anywhere earlier is skipped.
            foreach (var child in folderItem.Children)
            {
                var childMetricItem = child as MetricItem;
                if (childMetricItem != null)
                {
                    if (!metricIdsAdded.Contains(childMetricItem.MetricId))
                    {
                        var childSearchItem = CreateMetricSearchItem(childMetricItem, metricProvider, folderSearchItem, treeItemDisplays);
                        folderSearchItem.Children.Add(childSearchItem);
                        metricIdsAdded.Add(childSearchItem.Id);
                    }
                }
                else
                {
                    // A nested folder becomes its own FolderSearchItem in searchItems rather than
                    // a child of this one.
                    AddMetricSearchDataRecursive(ref searchItems, ref metricIdsAdded, child, tabTitle, treeName, metricProvider, treeItemDisplays);
                }
            }

            // The folder is added after its subfolders, so nested folders precede their enclosing
            // folder in the list; metrics inside folders reach the list only through Children.
            searchItems.Add(folderSearchItem);
        }

        private MetricSearchItem CreateMetricSearchItem(MetricItem metricItem, MetricProvider metricProvider, FolderSearchItem parent, Dictionary<int, ItemDisplay> treeItemDisplays)
        {
            // Both lookups must find their keys: the metric by MetricId and the display text by
            // ItemDisplayId.
            var metric = metricProvider.Items[metricItem.MetricId];
            var itemDisplay = treeItemDisplays[metricItem.ItemDisplayId];

            // Id comes from the metric, while name and description come from the tree's display
            // entry, so the same metric may show a different label in another tree.
            var searchItem = new MetricSearchItem
            {
                Id = metric.Id,
                Name = itemDisplay.DisplayName,
                Value = metric.UnquotedValue,
                Description = itemDisplay.Description,
                SortOrder = ++_currentSortOrder,
                Parent = parent
            };

            return searchItem;
        }
    }
}
