/*
 * Receives batches of Excel worksheet function requests over COM, splits them into service
 * batches, sends each batch to a backend, and hands the results back to Excel in their original
 * order. SubmitRequests picks one of two submission variants. Both read the per-call flags from
 * varContext, refresh the Genix dispatch-id set from a feature flag, and group requests with
 * GroupFunctionRequestQueues. They then run the batches with bounded concurrency, map every
 * batch's responses back by request Id, and finish in RenderResponses. That last step checks a
 * memory estimate and calls the COM callback through the captured dispatcher. The Genix set must
 * be rebuilt before grouping, because the grouping reads it to route requests.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.Unity;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.FeatureFlags;
using WELRINIX.Clients.Office.Common.Genix;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Models.Metadata;
using WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions.PersistedFormulas;
using WELRINIX.Clients.Office.Common.ServiceProxies;
using WELRINIX.Clients.Office.Common.Utilities;
using WELRINIX.Clients.Office.Excel.Legacy;
using WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions.Descriptors;
using WELRINIX.Services.Common.Client.DataContract;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions {

    /// <summary>
    /// Represent an interop channel for the Excel function query engine.
    /// </summary>
    [ComVisible(true), Guid("503231B6-6C57-45AE-A0BB-842BA01EA1AB"), ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(IFunctionChannel))]
    public partial class FunctionChannel : ObservableBase, IFunctionChannel {
        #region Fields

        private readonly IUnityContainer container;
        private readonly FunctionModel model;
        private readonly ReferenceCountingProvider<OfficeModel> officeModelProvider;
        private readonly ProductQueryServiceClientManagedProxy serviceManagedProxy;
        private readonly CancellationToken cancellationToken;
        private readonly IFunctionResponseHelper responseConverter;
        private readonly IFunctionRequestHelper requestConverter;
        /// <summary>
        /// Maps each descriptor DispId to its Cost. GetDispIdCost reads it while filling batches,
        /// and unknown ids cost 1.
        /// </summary>
        private readonly Dictionary<int, int> functionDescriptorCosts;
        /// <summary>
        /// DispIds of descriptors flagged LegacyFunction. Their requests always go to legacy
        /// batches, whatever the Genix set holds.
        /// </summary>
        private readonly HashSet<int> legacyDispIds;
        /// <summary>
        /// Not readonly because each submission rebuilds it from the feature flag before grouping.
        /// IsGenixSupportedFunction reads it, so it is null until the first submission.
        /// </summary>
        private HashSet<int> genixDispIds;
        /// <summary>
        /// The subset of legacy DispIds that are collected into their own legacy batch list rather
        /// than the general legacy list.
        /// </summary>
        private readonly HashSet<int> legacySOAPFunctions;
        /// <summary>
        /// Accumulated-cost threshold at which a standard or Genix batch is closed. A single
        /// request whose cost reaches it forms a batch of its own.
        /// </summary>
        private readonly int maxRequestCost;
        /// <summary>
        /// Upper bound on batches in flight. It is the Parallel.For degree in the Invoke3 path and
        /// the semaphore count in the Invoke2 path.
        /// </summary>
        private readonly int maxConcurrentFunctionRequests;
        /// <summary>
        /// Zero in 64-bit processes, which turns off the memory estimate check in RenderResponses.
        /// </summary>
        private readonly long maxPrivateBytesLimit;
        /// <summary>
        /// Maximum number of requests placed into one legacy batch.
        /// </summary>
        private readonly int maxLegacyRequests;
        /// <summary>
        /// Fallback pipe-separated function-name list used when the Genix feature flag supplies no
        /// value of its own.
        /// </summary>
        private readonly string genixDelegatedFunctions;
        private readonly IFeatureFlagService featureFlagService;
        private readonly IPersistedFormulaProvider formulaProvider;
        private readonly MetadataManager metadataManager;
        private readonly ExcelLegacyRequestManager legacyRequestManager;
        private readonly OfficeGenixRequestManager officeGenixRequestMgr;
        /// <summary>
        /// Kept so that the Genix DispId set can be rebuilt from names on every submission.
        /// </summary>
        private readonly IList<FunctionDescriptor> functionDescriptors;

        #endregion

        #region Constructor

        /// <summary>
        /// Stores the collaborators and creates the service proxy, which DisposeManaged later
        /// disposes. It precomputes the cost map and legacy sets from the descriptors and reads its
        /// limits from configuration metadata once. Later configuration changes are therefore not
        /// seen by this instance, except the Genix list, which the feature flag can override per
        /// call.
        /// </summary>
        public FunctionChannel(IUnityContainer container, FunctionModel model, ProductQueryServiceClientFactory clientFactory, CancellationToken cancellationToken, IFunctionResponseHelper responseConverter, IFunctionRequestHelper requestConverter, MetadataManager metadataManager, List<FunctionDescriptor> functionDescriptors, ReferenceCountingProvider<OfficeModel> officeModelProvider, IPersistedFormulaProvider formulaProvider, ExcelLegacyRequestManager legacyRequestManager, OfficeGenixRequestManager officeGenixRequestMgr, IFeatureFlagService featureFlagService) {
            this.container = container;
            this.model = model;
            this.serviceManagedProxy = new ProductQueryServiceClientManagedProxy(clientFactory);
            this.cancellationToken = cancellationToken;
            this.responseConverter = responseConverter;
            this.requestConverter = requestConverter;
            this.officeModelProvider = officeModelProvider;
            this.formulaProvider = formulaProvider;
            this.metadataManager = metadataManager;
            this.legacyRequestManager = legacyRequestManager;
            this.officeGenixRequestMgr = officeGenixRequestMgr;
            this.functionDescriptors = functionDescriptors;
            this.featureFlagService = featureFlagService;

            // ToDictionary throws ArgumentException if two descriptors share a DispId, so
            // construction fails on duplicate ids.
            this.functionDescriptorCosts = BuildFunctionCostMap(functionDescriptors);
            this.legacyDispIds = BuildLegacyDispIdSet(functionDescriptors);
            this.legacySOAPFunctions = BuildLegacySOAPFunctionSet(functionDescriptors);
            this.maxRequestCost = metadataManager.GetObject<int>(Common.Models.Metadata.MetadataType.Configuration, "MaxFunctionRequestCost");
            this.maxConcurrentFunctionRequests = metadataManager.GetObject<int>(Common.Models.Metadata.MetadataType.Configuration, "MaxConcurrentFunctionRequests");
            this.genixDelegatedFunctions = metadataManager.GetObject<string>(Common.Models.Metadata.MetadataType.Configuration, "GenixDelegatedFunctions");
            // IntPtr.Size is 8 only in a 64-bit process. There the limit stays 0 and the memory
            // check is skipped, while 32-bit processes read a configured byte limit.
            this.maxPrivateBytesLimit = (IntPtr.Size == 8) ? (long)0 : metadataManager.GetObject<long>(Common.Models.Metadata.MetadataType.Configuration, "DataChannelMaxPrivateBytesLimit32");
            this.maxLegacyRequests = metadataManager.GetObject<int>(MetadataType.Configuration, "MaxLegacyFunctionRequests");
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Projects descriptors into a DispId-to-Cost lookup. Duplicate DispIds throw rather than
        /// overwrite.
        /// </summary>
        private Dictionary<int, int> BuildFunctionCostMap(IEnumerable<FunctionDescriptor> functionDescriptors) {
            return functionDescriptors.ToDictionary(functionDescriptor => functionDescriptor.DispId, functionDescriptor => functionDescriptor.Cost);
        }

        #endregion

        #region Submitting Functions

        /// <summary>
        /// COM entry point. varContext must be an object[] whose elements 0, 1 and 3 are booleans,
        /// and the submission variants cast them directly. Results are not returned here but
        /// delivered through callback.Render.
        /// </summary>
        public void SubmitRequests(object[] requests, int requestCount, string[] payloadKeys, int payloadKeyCount,
     object varContext, IFunctionRequestCollection callback)
        {
            try
            {
                //We should be able to remove this hack after isssues are resolved: https://support.microsoft.com/en-us/kb/306882
                Application.DoEvents();

                // The model flag chooses between the Parallel.For implementation with a concurrent
                // dictionary and the semaphore with child tasks. Both produce identical grouping
                // and rendering.
                if (model.UseInvoke3ForRefresh)
                {
                    SubmitRequestsInternalInvoke3(
                        requests, requestCount,
                        payloadKeys, payloadKeyCount,
                        varContext, callback
                    );
                }
                else
                {
                    SubmitRequestsInternalInvoke2(requests, requestCount, payloadKeys, payloadKeyCount, varContext, callback);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged through the shared handler and then rethrown, so that
                // the COM caller still sees the failure.
                ex.HandleException();
                throw;
            }
        }

        /// <summary>
        /// Parallel.For variant. It groups the requests, runs every batch on a background task
        /// while the calling thread pumps messages, gathers per-batch responses keyed by batch
        /// index, and scatters them into a flat array indexed by request Id.
        /// </summary>
        private void SubmitRequestsInternalInvoke3(
    object[] requests, int requestCount,
    string[] payloadKeys, int payloadKeyCount,
    object varContext, IFunctionRequestCollection callback)
        {
            var currentProcess = Process.GetCurrentProcess();
            // Baseline private bytes, which RenderResponses uses to estimate how much more memory
            // rendering will need.
            long beginRequestMemorySize = currentProcess.PrivateMemorySize64;
            // Takes a reference on the office model that the finally block after the wait
            // releases. GroupFunctionRequestQueues takes and releases its own reference
            // separately.
            officeModelProvider.Get();

            Logger.Writer.WriteInfoMessage("FunctionChannel processing {0} request(s) {1:#,##0} managed bytes {2:#,##0} private bytes", requestCount, GC.GetTotalMemory(false), beginRequestMemorySize);

            var genixDispIdString = featureFlagService.GetFeatureFlag<string>("fflag_mios_genix_delegated_functions", genixDelegatedFunctions);
            // The flag value falls back to the configured list. For example, "NameA|NameB" yields
            // two names, which are matched to descriptors case-insensitively.
            string[] genixDispIdFlags = string.IsNullOrEmpty(genixDispIdString) ? Array.Empty<string>() : genixDispIdString.Split(new char[] { '|' });
            // Names that match no descriptor are dropped. If none match, the set is empty and the
            // Genix route is disabled for this call.
            genixDispIds = BuildGenixDispIdSet(functionDescriptors, genixDispIdFlags);
            var dataGenixEndpointEnabled = genixDispIds.Any();

            object[] opts = (object[])varContext;
            var automaticRefresh = (bool)opts[0];
            var allowDataRequests = (bool)opts[1];
            // Element 2 of the context is not read here. The casts throw InvalidCastException if
            // an element is not a boxed bool.
            var committedRefresh = (bool)opts[3];
            var appDispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;

            var formulaPayload = ResolveUserDefinedFormulas(payloadKeys);
            // The grouping's automaticRefresh parameter receives allowDataRequests, so that value
            // is what each standard and Genix batch carries as AutomaticRefresh.
            FunctionsRequest[] groupedRequests = GroupFunctionRequestQueues(requests, allowDataRequests, formulaPayload, committedRefresh).ToArray();
            object[] renderableResponses;

            // Data is fetched only for automatic refreshes or when the model allows data requests.
            // Otherwise every cell gets a pending response without any service call.
            if (automaticRefresh || model.AllowDataRequests) {
                // Keyed by batch index because batches complete on different threads. Later
                // reordering relies on the index to find each batch's Requests.
                ConcurrentDictionary<int, object[]> groupedRenderableResponses = new ConcurrentDictionary<int, object[]>();

                //request concurrency limits should not be necessary in Excel 2013 proceses, but ay help reduce memory and overall resource pressure
                var submitRequestsStartTime = DateTime.Now;
                // Parallel.For runs inside Task.Run so that the calling thread is free to pump
                // messages in WaitWithMessagePump rather than block.
                using (Task task = ExceptionExtensions.HandleExceptions(Task.Run(() => {
                    // MaxDegreeOfParallelism is the only concurrency limit in this variant, which
                    // is why the begin and complete actions passed below are empty.
                    Parallel.For(0, groupedRequests.Length, new ParallelOptions() { MaxDegreeOfParallelism = maxConcurrentFunctionRequests }, groupIndex => {
                        var functionsRequest = groupedRequests[groupIndex];
                        Logger.Writer.WriteInfoMessage("FunctionChannel transmitting requests (batch {0}) {1:#,##0} managed bytes {2:#,##0} private bytes", groupIndex, GC.GetTotalMemory(false), currentProcess.PrivateMemorySize64);
                        // Routing precedence: legacy batches first, then Genix batches only if at
                        // least one Genix DispId resolved, and everything else goes to the service
                        // proxy.
                        if (functionsRequest.IsLegacy)
                        {
                            SubmitLegacyRequests(
                                functionsRequest,
                                () => { },
                                () => { },
                                ex => { groupedRenderableResponses.AddOrUpdate(groupIndex, CreateErrorResponses(functionsRequest, ex), (key, oldValue) => CreateErrorResponses(functionsRequest, ex)); return true; },
                                resultsFunc =>
                                {
                                    // The add and update factories build the same value, so a
                                    // repeated callback for a batch simply replaces its responses.
                                    groupedRenderableResponses.AddOrUpdate(groupIndex, CreateRenderableResponses(functionsRequest, resultsFunc), (key, oldValue) => CreateRenderableResponses(functionsRequest, resultsFunc));
                                    if (model.RefreshPerformanceEntryOnDeck != null)
                                    {
                                        // Each batch adds its full elapsed time since submission
                                        // began, so durations accumulate across parallel batches.
                                        // For example, batches finishing at 300 ms and 500 ms add
                                        // 800 ms.
                                        model.RefreshPerformanceEntryOnDeck.MelmefenDataRetrieverDuration += DateTime.Now.Subtract(submitRequestsStartTime).TotalMilliseconds;
                                        model.RefreshPerformanceEntryOnDeck.MelmefenRequestsCount += functionsRequest.Requests.Length;
                                    }
                                });
                        }
                        else if (functionsRequest.IsGenixSupported && dataGenixEndpointEnabled)
                        {
                            SubmitGenixRequests(
                                functionsRequest,
                                () => { },
                                () => { },
                                ex => { groupedRenderableResponses.AddOrUpdate(groupIndex, CreateErrorResponses(functionsRequest, ex), (key, oldValue) => CreateErrorResponses(functionsRequest, ex)); return true; },
                                resultsFunc =>
                                {
                                    groupedRenderableResponses.AddOrUpdate(groupIndex, CreateRenderableResponses(functionsRequest, resultsFunc), (key, oldValue) => CreateRenderableResponses(functionsRequest, resultsFunc));
                                    if (model.RefreshPerformanceEntryOnDeck != null)
                                    {
                                        model.RefreshPerformanceEntryOnDeck.MelmefenProGenixRetrieverDuration += DateTime.Now.Subtract(submitRequestsStartTime).TotalMilliseconds;
                                        model.RefreshPerformanceEntryOnDeck.MelmefenProGenixRequestsCount += functionsRequest.Requests.Length;
                                    }
                                });
                        }
                        else
                        {
                            serviceManagedProxy.BeginExecuteFunctionsRequestTask(cancellationToken,
                                functionsRequest,
                                () => { },
                                () => { },
                                ex => { groupedRenderableResponses.AddOrUpdate(groupIndex, CreateErrorResponses(functionsRequest, ex), (key, oldValue) => CreateErrorResponses(functionsRequest, ex)); return true; },
                                resultsFunc =>
                                {
                                    groupedRenderableResponses.AddOrUpdate(groupIndex, CreateRenderableResponses(functionsRequest, resultsFunc), (key, oldValue) => CreateRenderableResponses(functionsRequest, resultsFunc));
                                    if (model.RefreshPerformanceEntryOnDeck != null)
                                    {
                                        model.RefreshPerformanceEntryOnDeck.MelmefenProDataRetrieverDuration += DateTime.Now.Subtract(submitRequestsStartTime).TotalMilliseconds;
                                        model.RefreshPerformanceEntryOnDeck.MelmefenProDataRequestsCount += functionsRequest.Requests.Length;
                                    }
                                }
                            );
                        }
                    });
                }, cancellationToken), false)) {
                    try {
                        // Blocks until the task ends while pumping messages. A failure or
                        // cancellation surfaces as an exception that the catch below absorbs.
                        CommonUtilities.WaitWithMessagePump(task, cancellationToken);
                    }
                    catch {
                        // One shared exception gives every batch that has no result the same error
                        // text in its cells.
                        Exception exception = new Exception("An error occurred while processing the request.");

                        //Ensure that for every request group, a response exists - no request - no response - no cell area length change
                        for (int i = 0; i < groupedRequests.Length; i++) {
                            FunctionsRequest functionsRequest = groupedRequests[i];
                            // Fills only batches with no stored or null result, and keeps the real
                            // responses and errors that already arrived.
                            if (!groupedRenderableResponses.TryGetValue(i, out object[] existingResponses) || existingResponses == null) {
                                groupedRenderableResponses[i] = CreateErrorResponses(functionsRequest, exception);
                            }
                        }
                    }
                    finally
                    {
                        // Runs on success and failure alike, so that the reference taken at method
                        // start is always returned once data was requested.
                        officeModelProvider.Release();
                        var timeSpan = DateTime.Now.Subtract(submitRequestsStartTime);
                        if (model.RefreshPerformanceEntryOnDeck != null)
                        {
                            // Records total wall time from submission to the end of the wait,
                            // including time spent pumping messages.
                            model.RefreshPerformanceEntryOnDeck.WaitingForDataDuration += timeSpan.TotalMilliseconds;
                        }
                    }
                }

                //convert back to ordered array
                var indexedGroupRequests = groupedRequests.Select((groupRequest, index) => new { GroupRequest = groupRequest, Index = index }).ToList();
                // Sized to the original request count. Each request's Id was set to its index
                // during grouping, so writing at Id restores the order Excel sent.
                renderableResponses = new object[requests.Length];
                // Each Id belongs to exactly one batch, so the parallel writes land in distinct
                // slots.
                Parallel.ForEach(indexedGroupRequests, indexedGroupRequest =>
                {
                    var groupIndex = indexedGroupRequest.Index;
                    var functionsRequest = indexedGroupRequest.GroupRequest;
                    // A batch with no stored responses leaves its requests' slots null in the
                    // rendered array.
                    if (!groupedRenderableResponses.TryGetValue(groupIndex, out object[] groupRenderableResponses))
                    {
                        // Handle the case where the group response is missing
                        return;
                    }

                    // Position x in a batch's responses matches Requests[x], because the response
                    // builders preserve request order.
                    for (int x = 0; x < functionsRequest.Requests.Length; x++)
                    {
                        var functionRequest = functionsRequest.Requests[x];
                        renderableResponses[functionRequest.Id] = groupRenderableResponses[x];
                    }
                });
            } else {//demo mode
                //Query demo data
                var indexedGroupRequests = groupedRequests.Select((groupRequest, index) => new { GroupRequest = groupRequest, Index = index }).ToList();
                renderableResponses = new object[requests.Length];
                Parallel.ForEach(indexedGroupRequests, indexedGroupRequest =>
                {
                    var groupIndex = indexedGroupRequest.Index;
                    var functionsRequest = indexedGroupRequest.GroupRequest;
                    // Demo path: pending placeholders are generated locally for each request and
                    // scattered by Id in the same way.
                    object[] groupRenderableResponses = CreatePendingResponses(functionsRequest);
                    for (int x = 0; x < functionsRequest.Requests.Length; x++)
                    {
                        var functionRequest = functionsRequest.Requests[x];
                        renderableResponses[functionRequest.Id] = groupRenderableResponses[x];
                    }
                });
            }

            // Rendering happens after all batches resolve, in both data and demo modes.
            RenderResponses(appDispatcher, callback, renderableResponses, varContext, beginRequestMemorySize);
        }

        /// <summary>
        /// Semaphore variant. An outer task starts one attached child task per batch, and each
        /// child blocks on the semaphore before submitting. Waiting on the outer task therefore
        /// covers every child and its attached continuation.
        /// </summary>
        private void SubmitRequestsInternalInvoke2(
            object[] requests, int requestCount,
            string[] payloadKeys, int payloadKeyCount,
            object varContext, IFunctionRequestCollection callback) {

            var currentProcess = Process.GetCurrentProcess();
            long beginRequestMemorySize = currentProcess.PrivateMemorySize64;

            officeModelProvider.Get();
            Logger.Writer.WriteInfoMessage("FunctionChannel processing {0} request(s) {1:#,##0} managed bytes {2:#,##0} private bytes", requestCount, GC.GetTotalMemory(false), beginRequestMemorySize);
            var genixDispIdString = featureFlagService.GetFeatureFlag<string>("fflag_mios_genix_delegated_functions", genixDelegatedFunctions);
            string[] genixDispIdFlags = string.IsNullOrEmpty(genixDispIdString) ? Array.Empty<string>() : genixDispIdString.Split(new char[] { '|' });
            genixDispIds = BuildGenixDispIdSet(functionDescriptors, genixDispIdFlags);
            var dataGenixEndpointEnabled = genixDispIds.Any();

            object[] opts = (object[])varContext;
            var automaticRefresh = (bool)opts[0];
            var allowDataRequests = (bool)opts[1];
            var committedRefresh = (bool)opts[3];
            System.Windows.Threading.Dispatcher appDispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;

            var formulaPayload = ResolveUserDefinedFormulas(payloadKeys);
            FunctionsRequest[] groupedRequests = GroupFunctionRequestQueues(requests, allowDataRequests, formulaPayload, committedRefresh).ToArray();
            object[] renderableResponses;

            if (automaticRefresh || model.AllowDataRequests) {
                // A plain array indexed by batch, written under a lock because completions arrive
                // on several threads.
                var groupedRenderableResponses = new object[groupedRequests.Length][];


                // Initial and maximum counts are both the concurrency limit. Each submission calls
                // WaitOne before starting and Release when its continuation runs, whether it
                // succeeded or failed.
                using (var semaphore = new Semaphore(maxConcurrentFunctionRequests, maxConcurrentFunctionRequests)) {
                    // Created with TaskCreationOptions.None, so the AttachedToParent children
                    // below can attach to it and extend its completion.
                    using (Task task = ExceptionExtensions.HandleExceptions(Task.Factory.StartNew(() => {
                        for (int groupIndex = 0; groupIndex < groupedRequests.Length; groupIndex++) {
                            FunctionsRequest functionsRequest = groupedRequests[groupIndex];
                            // A per-iteration copy is needed because the for-loop variable is
                            // shared by all iterations. Without it, closures would see its final
                            // value.
                            int groupIndexFinal = groupIndex;

                            Task.Factory.StartNew(() => {
                                Logger.Writer.WriteInfoMessage("FunctionChannel transmitting requests (batch {0}) {1:#,##0} managed bytes {2:#,##0} private bytes", groupIndexFinal, GC.GetTotalMemory(false), currentProcess.PrivateMemorySize64);

                                // Same routing precedence as the Parallel.For variant: legacy,
                                // then Genix if enabled, then the service proxy.
                                if (functionsRequest.IsLegacy)//User request has legacy functions.  Submit as Excel SOAP
                                {
                                    //Submit as legacy request
                                    SubmitLegacyRequests(
                                       functionsRequest,
                                       () => semaphore.WaitOne(),
                                       () => semaphore.Release(),
                                       ex => { lock (groupedRenderableResponses) { groupedRenderableResponses[groupIndexFinal] = CreateErrorResponses(functionsRequest, ex); } return true; },
                                       resultsFunc => {
                                           //populate callable DLL responses
                                           lock (groupedRenderableResponses) {
                                               Logger.Writer.WriteInfoMessage("FunctionChannel processing legacy results (batch {0}) {1:#,##0} managed bytes {2:#,##0} private bytes", groupIndexFinal, GC.GetTotalMemory(false), currentProcess.PrivateMemorySize64);
                                               // Built under the lock, so response conversion for
                                               // different batches is serialized in this variant.
                                               groupedRenderableResponses[groupIndexFinal] = CreateRenderableResponses(functionsRequest, resultsFunc);
                                               Logger.Writer.WriteInfoMessage("FunctionChannel processed legacy results (batch {0}) {1:#,##0} managed bytes {2:#,##0} private bytes", groupIndexFinal, GC.GetTotalMemory(false), currentProcess.PrivateMemorySize64);
                                           }
                                       });
                                } else if (functionsRequest.IsGenixSupported && dataGenixEndpointEnabled) {//User request has Genix function
                                    //Submit as Genix request
                                    SubmitGenixRequests(
                                        functionsRequest,
                                        () => semaphore.WaitOne(),
                                        () => semaphore.Release(),
                                        ex => { lock (groupedRenderableResponses) { groupedRenderableResponses[groupIndexFinal] = CreateErrorResponses(functionsRequest, ex); } return true; },
                                        resultsFunc => {
                                            //populate callable DLL responses
                                            lock (groupedRenderableResponses) {
                                                Logger.Writer.WriteInfoMessage("FunctionChannel processing Genix results (batch {0}) {1:#,##0} managed bytes {2:#,##0} private bytes", groupIndexFinal, GC.GetTotalMemory(false), currentProcess.PrivateMemorySize64);
                                                groupedRenderableResponses[groupIndexFinal] = CreateRenderableResponses(functionsRequest, resultsFunc);
                                                Logger.Writer.WriteInfoMessage("FunctionChannel processed Genix results (batch {0}) {1:#,##0} managed bytes {2:#,##0} private bytes", groupIndexFinal, GC.GetTotalMemory(false), currentProcess.PrivateMemorySize64);
                                            }
                                        });
                                } else {
                                    //Submit as non-legacy request
                                    serviceManagedProxy.BeginExecuteFunctionsRequestTask(cancellationToken,
                                        functionsRequest,
                                        () => semaphore.WaitOne(),
                                        () => semaphore.Release(),
                                        ex => { lock (groupedRenderableResponses) { groupedRenderableResponses[groupIndexFinal] = CreateErrorResponses(functionsRequest, ex); } return true; },
                                        resultsFunc => {
                                            //populate callable DLL responses
                                            lock (groupedRenderableResponses) {
                                                Logger.Writer.WriteInfoMessage("FunctionChannel processing results (batch {0}) {1:#,##0} managed bytes {2:#,##0} private bytes", groupIndexFinal, GC.GetTotalMemory(false), currentProcess.PrivateMemorySize64);
                                                groupedRenderableResponses[groupIndexFinal] = CreateRenderableResponses(functionsRequest, resultsFunc);
                                                Logger.Writer.WriteInfoMessage("FunctionChannel processed results (batch {0}) {1:#,##0} managed bytes {2:#,##0} private bytes", groupIndexFinal, GC.GetTotalMemory(false), currentProcess.PrivateMemorySize64);
                                            }
                                        }
                                    );
                                }

                            }, cancellationToken, TaskCreationOptions.AttachedToParent, TaskScheduler.Default);
                        }
                    }, cancellationToken, TaskCreationOptions.None, TaskScheduler.Default), false)) {
                        try {
                            Logger.Writer.WriteInfoMessage("FunctionChannel waiting for requests to finish. {0:#,##0} managed bytes {1:#,##0} private bytes", GC.GetTotalMemory(false), currentProcess.PrivateMemorySize64);
                            // Waits for the outer task, and through attachment for all children
                            // and their continuations, while keeping the message loop alive.
                            CommonUtilities.WaitWithMessagePump(task, cancellationToken);
                            Logger.Writer.WriteInfoMessage("FunctionChannel finished waiting for requests {0:#,##0} managed bytes {1:#,##0} private bytes", GC.GetTotalMemory(false), currentProcess.PrivateMemorySize64);
                        }
                        catch {
                            Exception exception = new Exception("An error occurred while processing the request.");

                            //Ensure that for every request group, a response exists - no request - no response - no cell area length change
                            for(int i = 0; i < groupedRequests.Length; i++) {
                                FunctionsRequest functionsRequest = groupedRequests[i];
                                // Any batch still unfilled after a failed wait receives error
                                // responses, which keeps the cell count equal to the request
                                // count.
                                if(groupedRenderableResponses[i] == null) {
                                    groupedRenderableResponses[i] = CreateErrorResponses(functionsRequest, exception);
                                }
                            }
                        }
                        finally {
                            // Returns the office model reference taken at the start of this
                            // method.
                            officeModelProvider.Release();
                        }

                        // Same Id-based scatter as the other variant, done sequentially here.
                        renderableResponses = new object[requests.Length];
                        for(int i = 0; i < groupedRequests.Length; i++) {
                            FunctionsRequest functionsRequest = groupedRequests[i];
                            object[] groupingRenderableResponses = groupedRenderableResponses[i];
                            for(int x = 0; x < functionsRequest.Requests.Length; x++) {
                                var functionRequest = functionsRequest.Requests[x];
                                renderableResponses[functionRequest.Id] = groupingRenderableResponses[x];
                            }
                        }
                    }
                }
            }
            else {//demo mode
                //Query demo data
                renderableResponses = new object[requests.Length];
                // Demo mode: no service traffic, only locally created pending responses in
                // original request order.
                for(int i = 0; i < groupedRequests.Length; i++) {
                    FunctionsRequest functionsRequest = groupedRequests[i];
                    object[] groupingRenderableResponses = CreatePendingResponses(functionsRequest);
                    for(int x = 0; x < functionsRequest.Requests.Length; x++) {
                        var functionRequest = functionsRequest.Requests[x];
                        renderableResponses[functionRequest.Id] = groupingRenderableResponses[x];
                    }
                }
            }

            RenderResponses(appDispatcher, callback, renderableResponses, varContext, beginRequestMemorySize);
        }

        /// <summary>
        /// Calls beginRequestAction synchronously, which may block on the caller's semaphore,
        /// before the legacy manager starts. The continuation calls completeRequestAction first so
        /// that the slot is freed before any handler can throw. It runs as an attached child of the
        /// current task.
        /// </summary>
        private Task SubmitLegacyRequests(FunctionsRequest functionsRequest, Action beginRequestAction, Action completeRequestAction, 
            Func<Exception, bool> exceptionHandler, Action<Func<FunctionsResponse>> successAction)
        {
            beginRequestAction();
            return legacyRequestManager.ExecuteFunctionsAsync(cancellationToken, functionsRequest).ContinueWith(t => {
                if (completeRequestAction != null) {
                    completeRequestAction();
                }
          

                // t.Exception is an AggregateException wrapping the task's failures.
                if (t.Exception != null)
                {
                    if (exceptionHandler != null)
                    {
                        // A handler returning true records its result and then escalates with an
                        // ApplicationException. Returning false swallows the failure.
                        if (exceptionHandler(t.Exception))
                        {
                            throw new ApplicationException("Unable to communicate with LanbeLio.  Please check your proxy settings.", t.Exception);
                        }
                    }
                    else
                    {
                        // With no handler, the aggregate itself is rethrown from the continuation.
                        throw t.Exception;
                    }
                } else if (successAction != null) {
                    // Passes an accessor rather than the result, so t.Result is read inside the
                    // success callback, under the caller's lock where there is one.
                    successAction(() => t.Result);
                }
            }, cancellationToken, TaskContinuationOptions.AttachedToParent, TaskScheduler.Default);
        }

        /// <summary>
        /// Mirrors SubmitLegacyRequests step for step, but sends the batch through the Genix
        /// request manager and uses its own communication error message.
        /// </summary>
        private Task SubmitGenixRequests(FunctionsRequest functionsRequest, Action beginRequestAction, Action completeRequestAction,
            Func<Exception, bool> exceptionHandler, Action<Func<FunctionsResponse>> successAction) {
            beginRequestAction();
            return officeGenixRequestMgr.ExecuteFunctionsAsync(cancellationToken, functionsRequest).ContinueWith(t => {
                if (completeRequestAction != null) {
                    completeRequestAction();
                }


                if (t.Exception != null) {
                    if (exceptionHandler != null) {
                        // Same handler contract as the legacy path: true escalates, false
                        // swallows, and a missing handler rethrows the aggregate.
                        if (exceptionHandler(t.Exception)) {
                            throw new ApplicationException("Unable to communicate with LanbeLio Pro.  Please check your proxy settings.", t.Exception);
                        }
                    }
                    else {
                        throw t.Exception;
                    }
                }
                else if (successAction != null) {
                    successAction(() => t.Result);
                }
            }, cancellationToken, TaskContinuationOptions.AttachedToParent, TaskScheduler.Default);
        }

        /// <summary>
        /// Converts one batch's service responses into cell values position by position. For
        /// example, a batch of 5 requests answered with 4 responses throws
        /// InvalidOperationException instead of shifting results between cells.
        /// </summary>
        private object[] CreateRenderableResponses(FunctionsRequest functionsRequest, Func<FunctionsResponse> functionsResponseAccessor)
        {
            int length = functionsRequest.Requests.Length;
            object[] renderableResponses = new object[length];
            var responses = functionsResponseAccessor().Responses;
            if (length != responses.Length)
            {
                throw new InvalidOperationException("Length of responses array doesn't match length of requests array");
            }
            for (int x = 0; x < length; x++)
            {
                // Each response is paired with the request at the same index, so the converter
                // sees the request context for its own cell.
                renderableResponses[x] = responseConverter.MakeRenderableResponse(functionsRequest.Requests[x], responses[x]);
            }
           
            return renderableResponses;
        }

        /// <summary>
        /// Produces one error cell per request in the batch. The batch length is preserved, so the
        /// later Id scatter still covers every request.
        /// </summary>
        private object[] CreateErrorResponses(FunctionsRequest functionsRequest, Exception ex)
        {
            object[] renderableResponses = new object[functionsRequest.Requests.Length];
            for (int x = 0; x < renderableResponses.Length; x++)
            {
                renderableResponses[x] = responseConverter.CreateErrorResponse(functionsRequest.Requests[x], ex);
            }
            return renderableResponses;
        }

        /// <summary>
        /// Placeholder cells for demo mode, one per request, built without any service response.
        /// </summary>
        private object[] CreatePendingResponses(FunctionsRequest functionsRequest)
        {
            object[] renderableResponses = new object[functionsRequest.Requests.Length];
            for (int x = 0; x < renderableResponses.Length; x++)
            {
                renderableResponses[x] = responseConverter.CreatePendingResponse(functionsRequest.Requests[x]);
            }
            return renderableResponses;
        }

        /// <summary>
        /// Checks the memory estimate on the calling thread, then performs the render on the
        /// dispatcher that was current when the submission began. The callback is released
        /// afterwards whatever the outcome.
        /// </summary>
        private void RenderResponses(System.Windows.Threading.Dispatcher dispatcher, IFunctionRequestCollection callback, object[] renderableResponses, object varContext, long beginRequestMemorySize)
        {
            var startTime = DateTime.Now;

            //Stop rendering the response as an estimated memory usage indicates the process will run out of memory.
            if (maxPrivateBytesLimit > 0) {
                var currentProcess = Process.GetCurrentProcess();
                // Growth since the request began is used as the estimate of what rendering will
                // add. For example, with a baseline of 800 MB and 1,000 MB now, the estimate is
                // 1,200 MB, which exceeds a 1,100 MB limit and throws.
                long deltaPrivateSize = currentProcess.PrivateMemorySize64 - beginRequestMemorySize;
                long estimatedMemoryUsage = currentProcess.PrivateMemorySize64 + deltaPrivateSize;
                if (estimatedMemoryUsage > maxPrivateBytesLimit) {
                    throw new OutOfMemoryException($"Data channel estimated private byte limit exceeded:\r\n" +
                        $"limit: {maxPrivateBytesLimit:#,##0} bytes\r\n" +
                        $"estimate: {estimatedMemoryUsage:#,##0} bytes\r\n" +
                        $"current: {currentProcess.PrivateMemorySize64:#,##0} bytes");
                }
            }

            dispatcher.InvokeOnThread(() => {
                try {
                    // AutoSizeColumns is read at render time. Resetting it in the finally block
                    // means only the first render after it is set will autosize.
                    callback.Render(renderableResponses, varContext, model.AutoSizeColumns);
                    //Record Render Duration
                    if (model.RefreshPerformanceEntryOnDeck != null) {
                        // Counts one refresh cycle per successful render and adds the time from
                        // method start, including the memory check.
                        model.RefreshPerformanceEntryOnDeck.RefreshCycles++;
                        model.RefreshPerformanceEntryOnDeck.DataRenderDuration += (DateTime.Now - startTime).TotalMilliseconds;
                    }
                } catch(Exception ex) {
                    ex.HandleException();
                    throw;
                }
                finally {
                    // Releases the COM wrapper of the callback fully after every render attempt,
                    // so the callback cannot be used again afterwards.
                    if (Marshal.IsComObject(callback)) Marshal.FinalReleaseComObject(callback);
                    model.AutoSizeColumns = false;
                }
            });
        }

        private HashSet<int> BuildLegacyDispIdSet(List<FunctionDescriptor> functionDescriptors)
        {
            // Collects DispIds of all descriptors marked LegacyFunction, with duplicates collapsed
            // by the set.
            return new HashSet<int>(functionDescriptors.Where(d => d.LegacyFunction).Select(d => d.DispId));
        }

        /// <summary>
        /// Resolves configured function names to DispIds. Each name maps to the first descriptor
        /// whose Name matches case-insensitively, and names with no match yield null, which OfType
        /// removes. For example, "NameA|Unknown" gives just NameA's DispId.
        /// </summary>
        private HashSet<int> BuildGenixDispIdSet(IList<FunctionDescriptor> functionDescriptors, string[] functionNames) {
            
            Func<string, FunctionDescriptor> mapFd = (fn) => functionDescriptors.FirstOrDefault(fd => fd.Name.Equals(fn, StringComparison.OrdinalIgnoreCase));
            
            return new HashSet<int>(functionNames.Select(fn => mapFd(fn)).OfType<FunctionDescriptor>().Select(fd => fd.DispId));
        }

        /// <summary>
        /// Membership test against the legacy set built in the constructor.
        /// </summary>
        private bool IsLegacyFunction(int dispid)
        {
            return legacyDispIds.Contains(dispid);
        }

        /// <summary>
        /// Reads the set rebuilt by the current submission, so it must run after
        /// BuildGenixDispIdSet in that call.
        /// </summary>
        private bool IsGenixSupportedFunction(int dispId) {
            return genixDispIds.Contains(dispId);
        }

        /// <summary>
        /// Ignores its argument and always returns a one-element set holding a fixed DispId.
        /// </summary>
        private HashSet<int> BuildLegacySOAPFunctionSet(List<FunctionDescriptor> functionDescriptors)
        {
            return new HashSet<int>
            {
                129
            };
        }

        /// <summary>
        /// Only consulted for DispIds already known to be legacy, to pick which legacy list a group
        /// joins.
        /// </summary>
        private bool IsLegacySOAPFunction(int dispid)
        {
            return legacySOAPFunctions.Contains(dispid);
        }

        /// <summary>
        /// Dictionary key that groups requests by DispId plus an optional parameter tuple. Two keys
        /// are equal only when both agree element-wise under object.Equals.
        /// </summary>
        public class FunctionRequestGroupKey
        {
            private readonly int dispId;
            private readonly object[] groupParameters;

            /// <summary>
            /// With no extra arguments, params supplies an empty array, so keys for non-zero
            /// DispIds compare equal whenever their DispIds match.
            /// </summary>
            public FunctionRequestGroupKey(int dispId, params object[] groupParameters)
            {
                this.dispId = dispId;
                this.groupParameters = groupParameters;
            }

            public int DispId => dispId;

            public override bool Equals(object obj)
            {
                if (!(obj is FunctionRequestGroupKey key))
                    return false;

                if (key.dispId != dispId)
                    return false;

                // Both arrays null counts as equal. Otherwise lengths, then elements, are compared
                // in order.
                if (key.groupParameters is null && groupParameters is null)
                    return true;

                if (key.groupParameters.Length != groupParameters.Length)
                    return false;

                for (int x = 0; x < groupParameters.Length; x++)
                {
                    // object.Equals treats two nulls as equal and delegates to the element's own
                    // Equals otherwise.
                    if (!object.Equals(groupParameters[x], key.groupParameters[x])) return false;
                }

                return true;
            }

            /// <summary>
            /// XOR of the DispId with 31 times each parameter's hash, so equal keys always share a
            /// hash. Reordered parameters also collide, but Equals still tells them apart.
            /// </summary>
            public override int GetHashCode()
            {
                var hashCode = dispId;
                if (groupParameters is not null) {
                    foreach (var parameter in groupParameters)
                    {
                        if (parameter is not null)
                        {
                            hashCode = hashCode ^ (31 * parameter.GetHashCode());
                        }
                        else
                        {
                            // A null parameter contributes the constant 31 so that it still
                            // changes the hash.
                            hashCode = hashCode ^ 31;
                        }
                    }
                }
                return hashCode;
            }
        }
        /// <summary>
        /// Converts raw COM requests to FunctionRequest objects and assigns each its original index
        /// as Id. It buckets them by group key and sorts the buckets into legacy, Genix and
        /// standard streams. Standard requests are packed into cost-bounded batches, legacy ones
        /// into count-bounded batches and Genix ones into their own cost-bounded batches. Every
        /// request ends up in exactly one batch.
        /// </summary>
        private IEnumerable<FunctionsRequest> GroupFunctionRequestQueues(object[] requests, bool automaticRefresh,
            IDictionary<string, UserDefinedFormulaData> formulas, bool committedRefresh)
        {
            var functionGroups = new List<FunctionsRequest>();
            UserDefinedFormulaData[] userDefinedFormulas = formulas.Values.ToArray();

            int currentRequestCost = 0;
            // Holds an office model reference for the duration of grouping, and returns it before
            // the method exits normally.
            var officeModel = officeModelProvider.Get();
            List<FunctionRequest> currentFunctionList = null;
            FunctionsRequest currentFunctionsRequest = null;
            FunctionRequest[] consolidatedRequests = new FunctionRequest[requests.Length];
            //Group requests with _api, _end, and other template specific parameters
            Dictionary<FunctionRequestGroupKey, List<FunctionRequest>> groupedRequests = new Dictionary<FunctionRequestGroupKey, List<FunctionRequest>>(requests.Length);
            for (int x = 0; x < requests.Length; x++)
            {
                FunctionRequest functionRequest = requestConverter.MakeRequest((object[])requests[x]);
                // The Id is the index in the incoming array, which the submission variants use to
                // put responses back into Excel's order.
                functionRequest.Id = x;
                consolidatedRequests[x] = functionRequest;

                FunctionRequestGroupKey key;
                // Requests with DispId 0 are further split by their first two parameters. Fewer
                // than two parameters give a shorter key, and requests that differ in either
                // parameter land in different groups.
                if (functionRequest.DispId == 0) { //for misc function group requests by dispid and the first params - this included the Api, End, and other query specific parameters
                    key = new FunctionRequestGroupKey(functionRequest.DispId, functionRequest.Parameters.Take(2).ToArray());
                }
                else { //group other requests by dispid only
                    key = new FunctionRequestGroupKey(functionRequest.DispId);
                }
                

                // Requests with an equal key share one list, so like requests stay adjacent in the
                // batches that follow.
                if (groupedRequests.TryGetValue(key, out var functionRequests))
                {
                    functionRequests.Add(functionRequest);
                }
                else
                {
                    functionRequests = new List<FunctionRequest>() { functionRequest };
                    groupedRequests.Add(key, functionRequests);
                }
            }
            List<FunctionRequest> nonLegacyFunctionList = new List<FunctionRequest>();
            List<FunctionRequest> legacySoapFunctionList = new List<FunctionRequest>();
            List<FunctionRequest> genixFunctionList = new List<FunctionRequest>();
            foreach (var group in groupedRequests)
            {
                // Legacy groups never reach the cost-based batching. The SOAP subset and the
                // remaining legacy requests are collected into separate lists, and each list
                // becomes its own legacy batches.
                if (IsLegacyFunction(group.Key.DispId))//Legacy YellowKey functions will be grouped to be submitted as a Soap SeWS request
                {
                    if (IsLegacySOAPFunction(group.Key.DispId))//Legacy YellowKey functions that will use Soap transmission
                    {
                        legacySoapFunctionList.AddRange(group.Value);
                    }
                    else {
                        nonLegacyFunctionList.AddRange(group.Value);
                    }
                }
                else if (IsGenixSupportedFunction(group.Key.DispId))
                {//Group Genix / MELMEFENProCore functions - submit thes as a MELMEFENProCore JSon request (add to grouping of functions to MELMEFENProGenix)
                    genixFunctionList.AddRange(group.Value);
                }
                else {
                    foreach (var functionRequest in group.Value) {

                        // Zero cost marks that no batch is open. Cost carries across groups, so
                        // one batch can mix several DispIds.
                        if (currentRequestCost == 0) {
                            currentFunctionsRequest = CreateFunctionsRequest(automaticRefresh, committedRefresh, userDefinedFormulas, officeModel);
                            currentFunctionList = new List<FunctionRequest>();
                        }
                        var dispIdCost = GetDispIdCost(functionRequest.DispId);
                        // The request is added and its cost counted before the threshold test.
                        // With a limit of 10 and costs 4, 4, 4, the third request brings the total
                        // to 12 and closes a batch of three.
                        if ((currentRequestCost += dispIdCost) >= maxRequestCost)//entry exceeds maximum cost, create a new section
                        {
                            currentFunctionList.Add(functionRequest);
                            // ToArray copies the list before Clear, so the closed batch keeps its
                            // requests while the list is reused.
                            currentFunctionsRequest.Requests = currentFunctionList.ToArray();
                            functionGroups.Add(currentFunctionsRequest);
                            currentRequestCost = 0;
                            currentFunctionList.Clear();
                        }
                        else//continue filling the queue
                        {
                            currentFunctionList.Add(functionRequest);
                        }
                    }//end functionRequest loop
                }
            }//end request group loop

            //Add any remaining Queued Requests.  
            if (currentFunctionList != null && currentFunctionList.Count > 0)
            {
                // Flushes the last partial standard batch, which never reached the cost threshold.
                currentFunctionsRequest.Requests = currentFunctionList.ToArray();
                functionGroups.Add(currentFunctionsRequest);
            }

            //Separate legacy requests in batches.  Each one currently submitted as a separate Excel Legacy request.
            AddLegacyRequestBatch(functionGroups, nonLegacyFunctionList);

            //Separate Soap legacy requests in batches.  Each one currently submitted as a single SeWs request.
            AddLegacyRequestBatch(functionGroups, legacySoapFunctionList);

            //Separate Genix Requests in groups by cost
            AddGenixRequestBatch(functionGroups, genixFunctionList, officeModel, userDefinedFormulas, automaticRefresh, committedRefresh);

            // Returns the office model reference taken at the start of grouping.
            officeModelProvider.Release();
            return functionGroups;
        }

        /// <summary>
        /// Builds an empty batch carrying the model's conversion settings and the office client
        /// context. Requests are assigned later by the callers, and each call creates fresh
        /// ConversionInformation, so later per-batch edits do not leak between batches.
        /// </summary>
        private FunctionsRequest CreateFunctionsRequest(bool automaticRefresh, bool committedRefresh, UserDefinedFormulaData[] customFormulas, OfficeModel officeModel) {
            string machineId = officeModel.MachineId;
            string exceltemplateId = officeModel.OfficeTemplateId;

            // An unparsable or null machine id does not throw. TryParse leaves the default Guid in
            // machineIdGuid.
            Guid.TryParse(machineId, out Guid machineIdGuid);

            return new FunctionsRequest {
                FormatType = DataFormatType.NativeType,
                ConversionInformation = new ConversionInformation {
                    KeyCurrency = model.Currency,
                    MagnitudeOverride = model.Magnitude,
                    ConversionMode = model.ConversionMethod,
                    MeasurementStandard = model.MeasurementUnit,
                    DataLanguage = model.DataLanguage,
                    NullValue = model.NullValue,
                    RequestCulture = CultureInfo.CurrentCulture.Name,
                    ReportingBasis = model.ReportingBasis,
                    DateComparison = model.DateComparison
                },
                AutomaticRefresh = automaticRefresh,
                CommittedRefresh = committedRefresh,
                ClientContext = new ClientContext {
                    ClientVersion = officeModel.ClientVersion,
                    ExcelCulture = officeModel.OfficeLocaleName,
                    IncludeDiagnostics = false,
                    IgnoreCache = false,
                    Is64Bit = (officeModel.Bitness == 64),
                    IsGroup = false,
                    KeyClientCodes = null,
                    MachineId = machineIdGuid,
                    RandomClientCodes = null,
                    TemplateId = exceltemplateId,
                    ForceLocalQueries = officeModel.ForceLocalQueries
                },
                UserDefinedFormulas = customFormulas,
                ExtensionPropertiesJson = model.FunctionExtensionProperties,
            };
        }

        /// <summary>
        /// Cuts a legacy list into consecutive chunks of at most maxLegacyRequests, preserving
        /// order. For example, 25 requests with a limit of 10 give batches of 10, 10 and 5. These
        /// batches carry only IsLegacy and Requests, with no conversion or client context.
        /// </summary>
        private void AddLegacyRequestBatch(List<FunctionsRequest> requestGroups, List<FunctionRequest> legacyFunctionList) {
            //legacy Request batches	
            if (legacyFunctionList != null && legacyFunctionList.Count > 0) {
                int legacyListOffset = 0;

                var legacyRequestArray = legacyFunctionList.ToArray();
                while (legacyListOffset < legacyRequestArray.Length) {
                    // The remaining count is taken from the list itself, which has the same length
                    // as the array copy.
                    var browserBatchSize = Math.Min(maxLegacyRequests, legacyFunctionList.Count - legacyListOffset);
                    var batchArray = new FunctionRequest[browserBatchSize];
                    Array.Copy(legacyRequestArray, legacyListOffset, batchArray, 0, batchArray.Length);

                    requestGroups.Add(new FunctionsRequest {
                        IsLegacy = true,
                        Requests = batchArray
                    });
                    legacyListOffset += batchArray.Length;
                }
            }
        }

        /// <summary>
        /// Same cost-bounded packing as the standard stream, except that every batch is marked
        /// IsGenixSupported, has DataSource set empty and has HeaderCurrency set from the model
        /// currency.
        /// </summary>
        private void AddGenixRequestBatch(List<FunctionsRequest> requestGroups, List<FunctionRequest> genixFunctionList, OfficeModel officeModel, UserDefinedFormulaData[] formulaPayload, bool automaticRefresh, bool committedRefresh) {
            //Separate Genix Requests in groups by cost.  Each one currently submitted as a single Genix request.
            if (genixFunctionList == null || genixFunctionList.Count == 0) {
                return;
            }
            int currentRequestCost = 0;

            List<FunctionRequest> runningFunctionList = null;
            FunctionsRequest currentFunctionsRequest = null;

            foreach (var genixFunctionRequest in genixFunctionList) {
                if (currentRequestCost.Equals(0)) {
                    currentFunctionsRequest = CreateFunctionsRequest(automaticRefresh, committedRefresh, formulaPayload, officeModel);
                    currentFunctionsRequest.IsGenixSupported = true;
                    currentFunctionsRequest.ConversionInformation.DataSource = "";
                    currentFunctionsRequest.ConversionInformation.HeaderCurrency = model.Currency;
                    runningFunctionList = new List<FunctionRequest>();
                }
                // Added before the cost check, with the same result as the standard loop: the
                // request that reaches the threshold closes the batch it joined.
                runningFunctionList.Add(genixFunctionRequest);
                var dispIdCost = GetDispIdCost(genixFunctionRequest.DispId);
                if ((currentRequestCost += dispIdCost) >= maxRequestCost)//entry exceeds maximum cost, create a new section
                {
                    currentFunctionsRequest.Requests = runningFunctionList.ToArray();
                    requestGroups.Add(currentFunctionsRequest);
                    currentRequestCost = 0;
                    runningFunctionList.Clear();
                }
            }//end genixFunctionRequest loop
             //Add any remaining Genix Queued Requests.  

            if (runningFunctionList != null && runningFunctionList.Count > 0)
            {
                // Flushes the trailing Genix batch, which stayed below the cost threshold.
                currentFunctionsRequest.Requests = runningFunctionList.ToArray();
                requestGroups.Add(currentFunctionsRequest);
            }
        }

        /// <summary>
        /// Falls back to cost 1 for DispIds with no descriptor, so unknown functions still count
        /// toward the batch limit.
        /// </summary>
        private int GetDispIdCost(int dispId)
        {
            if (functionDescriptorCosts.TryGetValue(dispId, out int dispIdCost))
            {
                return dispIdCost;
            }
            else
            {
                return 1;
            }
        }

#endregion

        #region IDisposable Members
        /// <summary>
        /// Disposes the service proxy created in the constructor. Other collaborators were supplied
        /// from outside and are left alone.
        /// </summary>
        public override void DisposeManaged()
        {
            if(serviceManagedProxy == null) {
                return;
            }
            serviceManagedProxy.Dispose();
        }
        #endregion

        #region User Defined Formulas

        /// <summary>
        /// Collects user-defined formulas referenced by payload keys that start with "CUS:" under
        /// ordinal comparison. Each name after the prefix is loaded from the formula provider and
        /// stored under the full prefixed key. For example, "CUS:Margin" loads "Margin". Null
        /// payload keys give an empty dictionary, formulas the provider returns as null are
        /// skipped, and a repeated key keeps its first entry.
        /// </summary>
        IDictionary<string, UserDefinedFormulaData> ResolveUserDefinedFormulas(Array payloadKeys)
        {
            var formulas = new Dictionary<string, UserDefinedFormulaData>();
            var customPrefixOffset = "CUS:".Length;

            if (payloadKeys != null)
            {
                // Cast<string> throws InvalidCastException if the array holds a non-string
                // element, and a null element would fail in StartsWith.
                foreach (string key in payloadKeys.Cast<string>().Where(k => k.StartsWith("CUS:", StringComparison.Ordinal)))
                {
                    var functionName = key.Substring(customPrefixOffset);
                    var formulaData = formulaProvider.LoadFormula(functionName);

                    if (formulaData is not null && !formulas.ContainsKey(key))
                    {
                        formulas.Add(key, formulaData);
                    }
                }
            }

            return formulas;
        }

        #endregion
    }
}
