/*
 * Provides typed OData client helpers for a storage service whose objects are queried as
 * IStoredObject or as specific entity types. ByKey turns a collection query into a single-entity
 * query by formatting key values into a key segment and adding it to the collection's path. The
 * string overloads put the value in a one-entry dictionary under the property name Key. The CastTo
 * methods narrow a single IStoredObject query to a specific type by adding a type segment.
 * GetContent and SetContent extend a single-entity path with the bound StorageService.GetContent
 * function or StorageService.SetContent action, so a typical chain is ByKey, an optional cast,
 * then one of these two.
 */
namespace WELRINIX.Clients.Office.Common.OnlineStorage.StorageService
{
    using System.Collections.Generic;

    /// <summary>
    /// Provides extension methods for working with objects.
    /// </summary>
    public static class ExtensionMethods
    {
        /// <summary>
        /// Builds a single-entity query for the IStoredObject set from a key dictionary built by
        /// the caller; its names must be the entity's key property names, since they are written
        /// into the URI as given.
        /// </summary>
        public static IStoredObjectSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<IStoredObject> source, System.Collections.Generic.Dictionary<string, object> keys)
        {
            // GetKeyString formats the dictionary into a key segment and GetKeyPath adds it to the
            // collection's request path; no request is sent here, only a new path is composed.
            return new IStoredObjectSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// Shortcut for entities keyed by a single property named Key; a composite key or a key
        /// under another name needs the dictionary overload.
        /// </summary>
        public static IStoredObjectSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<IStoredObject> source, string key)
        {
            // For key "abc" this dictionary holds the one pair Key = "abc", which then goes
            // through the same formatting as in the dictionary overload.
            var keys = new System.Collections.Generic.Dictionary<string, object> { { "Key", key } };
            return new IStoredObjectSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// Works like the IStoredObject overload, but the result is typed, so
        /// MineEconomicsAssumptionsSingle members are reachable without a cast.
        /// </summary>
        public static MineEconomicsAssumptionsSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<MineEconomicsAssumptions> source, System.Collections.Generic.Dictionary<string, object> keys)
        {
            // Passing source.Context means the returned object sends its requests through the same
            // DataServiceContext as the collection query it came from.
            return new MineEconomicsAssumptionsSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// String-key form for MineEconomicsAssumptions; the key value is used as given.
        /// </summary>
        public static MineEconomicsAssumptionsSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<MineEconomicsAssumptions> source, string key)
        {
            // Same one-entry dictionary as the other string overloads, so the key property must be
            // named Key on this entity as well.
            var keys = new System.Collections.Generic.Dictionary<string, object> { { "Key", key } };
            return new MineEconomicsAssumptionsSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// Narrows a single IStoredObject query to MineEconomicsAssumptions; the source should
        /// already point at one entity, for example the result of ByKey on the IStoredObject set.
        /// </summary>
        public static MineEconomicsAssumptionsSingle CastToMineEconomicsAssumptions(this global::Microsoft.OData.Client.DataServiceQuerySingle<IStoredObject> source)
        {
            // CastTo adds a type segment for MineEconomicsAssumptions and GetPath(null) reads the
            // resulting path back without adding another segment, so the new wrapper starts from
            // the cast path.
            return new MineEconomicsAssumptionsSingle(source.Context, source.CastTo<MineEconomicsAssumptions>().GetPath(null));
        }
        
        /// <summary>
        /// Dictionary-key lookup for Portfolio; a dictionary with more than one entry suits an
        /// entity whose key has several properties.
        /// </summary>
        public static PortfolioSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<Portfolio> source, System.Collections.Generic.Dictionary<string, object> keys)
        {
            // Only the path changes here; the source's context is reused unchanged.
            return new PortfolioSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// Portfolio lookup by a string value stored under the name Key.
        /// </summary>
        public static PortfolioSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<Portfolio> source, string key)
        {
            var keys = new System.Collections.Generic.Dictionary<string, object> { { "Key", key } };
            // Formats and adds the key just as the dictionary overload does, so both overloads
            // give the same path for the same Key value.
            return new PortfolioSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// Lets a query that was reached through the IStoredObject set be treated as a Portfolio,
        /// which gives the typed PortfolioSingle members.
        /// </summary>
        public static PortfolioSingle CastToPortfolio(this global::Microsoft.OData.Client.DataServiceQuerySingle<IStoredObject> source)
        {
            // The type segment comes before any later function or action segment, so a cast must
            // be applied before GetContent or SetContent, not after.
            return new PortfolioSingle(source.Context, source.CastTo<Portfolio>().GetPath(null));
        }
        
        /// <summary>
        /// Dictionary-key lookup for ScreenerProject, built the same way as the other entity types.
        /// </summary>
        public static ScreenerProjectSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<ScreenerProject> source, System.Collections.Generic.Dictionary<string, object> keys)
        {
            // GetKeyString turns the dictionary values into a key segment; the path it produces is
            // only checked by the service once the query is run.
            return new ScreenerProjectSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// String-key lookup for ScreenerProject.
        /// </summary>
        public static ScreenerProjectSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<ScreenerProject> source, string key)
        {
            var keys = new System.Collections.Generic.Dictionary<string, object> { { "Key", key } };
            // The composed path is the collection path followed by the key segment for the given
            // value.
            return new ScreenerProjectSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// Narrows a single IStoredObject query to ScreenerProject.
        /// </summary>
        public static ScreenerProjectSingle CastToScreenerProject(this global::Microsoft.OData.Client.DataServiceQuerySingle<IStoredObject> source)
        {
            // Adds the ScreenerProject type segment to the single-entity path and wraps the result
            // in a ScreenerProjectSingle.
            return new ScreenerProjectSingle(source.Context, source.CastTo<ScreenerProject>().GetPath(null));
        }
        
        /// <summary>
        /// Dictionary-key lookup for ScreenerReport.
        /// </summary>
        public static ScreenerReportSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<ScreenerReport> source, System.Collections.Generic.Dictionary<string, object> keys)
        {
            // A new ScreenerReportSingle is created on each call; the source query is not changed.
            return new ScreenerReportSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// String-key lookup for ScreenerReport.
        /// </summary>
        public static ScreenerReportSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<ScreenerReport> source, string key)
        {
            var keys = new System.Collections.Generic.Dictionary<string, object> { { "Key", key } };
            // Passes the one-entry Key dictionary through the shared key formatting.
            return new ScreenerReportSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// Narrows a single IStoredObject query to ScreenerReport.
        /// </summary>
        public static ScreenerReportSingle CastToScreenerReport(this global::Microsoft.OData.Client.DataServiceQuerySingle<IStoredObject> source)
        {
            // If the object at that key is of another type, the cast path only fails when the
            // service runs the query, not here.
            return new ScreenerReportSingle(source.Context, source.CastTo<ScreenerReport>().GetPath(null));
        }
        
        /// <summary>
        /// Dictionary-key lookup for ScreenerScreen.
        /// </summary>
        public static ScreenerScreenSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<ScreenerScreen> source, System.Collections.Generic.Dictionary<string, object> keys)
        {
            // Adds the formatted key to the ScreenerScreen collection path under the same context.
            return new ScreenerScreenSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// String-key lookup for ScreenerScreen.
        /// </summary>
        public static ScreenerScreenSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<ScreenerScreen> source, string key)
        {
            var keys = new System.Collections.Generic.Dictionary<string, object> { { "Key", key } };
            // Same formatting as the dictionary overload, with Key as the only property name.
            return new ScreenerScreenSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// Narrows a single IStoredObject query to ScreenerScreen.
        /// </summary>
        public static ScreenerScreenSingle CastToScreenerScreen(this global::Microsoft.OData.Client.DataServiceQuerySingle<IStoredObject> source)
        {
            // Adds the ScreenerScreen type segment and rebuilds the typed wrapper from the
            // resulting path.
            return new ScreenerScreenSingle(source.Context, source.CastTo<ScreenerScreen>().GetPath(null));
        }
        
        /// <summary>
        /// Dictionary-key lookup for ScreenerSet.
        /// </summary>
        public static ScreenerSetSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<ScreenerSet> source, System.Collections.Generic.Dictionary<string, object> keys)
        {
            // Adds the formatted key to the ScreenerSet collection path.
            return new ScreenerSetSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// String-key lookup for ScreenerSet.
        /// </summary>
        public static ScreenerSetSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<ScreenerSet> source, string key)
        {
            var keys = new System.Collections.Generic.Dictionary<string, object> { { "Key", key } };
            // Uses the one-entry Key dictionary built just above.
            return new ScreenerSetSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// Narrows a single IStoredObject query to ScreenerSet.
        /// </summary>
        public static ScreenerSetSingle CastToScreenerSet(this global::Microsoft.OData.Client.DataServiceQuerySingle<IStoredObject> source)
        {
            // The wrapper holds the cast path, so later GetContent or SetContent calls target the
            // ScreenerSet-typed segment.
            return new ScreenerSetSingle(source.Context, source.CastTo<ScreenerSet>().GetPath(null));
        }
        
        /// <summary>
        /// Dictionary-key lookup for UserDefinedFormula.
        /// </summary>
        public static UserDefinedFormulaSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<UserDefinedFormula> source, System.Collections.Generic.Dictionary<string, object> keys)
        {
            // Adds the formatted key to the UserDefinedFormula collection path.
            return new UserDefinedFormulaSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// String-key lookup for UserDefinedFormula.
        /// </summary>
        public static UserDefinedFormulaSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<UserDefinedFormula> source, string key)
        {
            var keys = new System.Collections.Generic.Dictionary<string, object> { { "Key", key } };
            // Same Key-named formatting as the other string overloads.
            return new UserDefinedFormulaSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// Narrows a single IStoredObject query to UserDefinedFormula.
        /// </summary>
        public static UserDefinedFormulaSingle CastToUserDefinedFormula(this global::Microsoft.OData.Client.DataServiceQuerySingle<IStoredObject> source)
        {
            // Adds the UserDefinedFormula type segment and wraps the new path.
            return new UserDefinedFormulaSingle(source.Context, source.CastTo<UserDefinedFormula>().GetPath(null));
        }
        
        /// <summary>
        /// Dictionary-key lookup for UserPreferences.
        /// </summary>
        public static UserPreferencesSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<UserPreferences> source, System.Collections.Generic.Dictionary<string, object> keys)
        {
            // Adds the formatted key to the UserPreferences collection path.
            return new UserPreferencesSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// String-key lookup for UserPreferences.
        /// </summary>
        public static UserPreferencesSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<UserPreferences> source, string key)
        {
            var keys = new System.Collections.Generic.Dictionary<string, object> { { "Key", key } };
            // Uses the one-entry Key dictionary and the same shared formatting.
            return new UserPreferencesSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// Narrows a single IStoredObject query to UserPreferences.
        /// </summary>
        public static UserPreferencesSingle CastToUserPreferences(this global::Microsoft.OData.Client.DataServiceQuerySingle<IStoredObject> source)
        {
            // Adds the UserPreferences type segment and wraps the result in a
            // UserPreferencesSingle.
            return new UserPreferencesSingle(source.Context, source.CastTo<UserPreferences>().GetPath(null));
        }
        
        /// <summary>
        /// Composes a call to the bound function StorageService.GetContent on one stored object;
        /// the query is only built here and runs when the caller executes it.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("GetContent")]
        public static global::Microsoft.OData.Client.DataServiceQuerySingle<global::WELRINIX.Clients.Office.Common.OnlineStorage.Microsoft.OData.Edm.IEdmBinaryTypeReference> GetContent(this global::Microsoft.OData.Client.DataServiceQuerySingle<IStoredObject> source)
        {
            // IsComposable is false when the source path already ends in a function that was
            // marked non-composable, and no further segment may follow such a function.
            if ((source.IsComposable == false))
            {
                // Throws before any URI is built, so a wrong chain shows up while the query is
                // being composed rather than as a service error.
                throw new System.NotSupportedException("The previous function is not composable.");
            }
            // The false argument marks the new function query as non-composable, so calling
            // GetContent or SetContent on its result fails the check above; the result is typed as
            // a binary type reference.
            return source.CreateFunctionQuerySingle<global::WELRINIX.Clients.Office.Common.OnlineStorage.Microsoft.OData.Edm.IEdmBinaryTypeReference>("StorageService.GetContent", false);
        }
        
        /// <summary>
        /// Same GetContent function, bound to a MineEconomicsAssumptions query, for example after
        /// CastToMineEconomicsAssumptions.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("GetContent")]
        public static global::Microsoft.OData.Client.DataServiceQuerySingle<global::WELRINIX.Clients.Office.Common.OnlineStorage.Microsoft.OData.Edm.IEdmBinaryTypeReference> GetContent(this global::Microsoft.OData.Client.DataServiceQuerySingle<MineEconomicsAssumptions> source)
        {
            // Guards against chaining after a non-composable function, as in the IStoredObject
            // overload.
            if ((source.IsComposable == false))
            {
                throw new System.NotSupportedException("The previous function is not composable.");
            }
            // Adds the namespace-qualified function name to this entity's path.
            return source.CreateFunctionQuerySingle<global::WELRINIX.Clients.Office.Common.OnlineStorage.Microsoft.OData.Edm.IEdmBinaryTypeReference>("StorageService.GetContent", false);
        }
        
        /// <summary>
        /// GetContent bound to a Portfolio query.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("GetContent")]
        public static global::Microsoft.OData.Client.DataServiceQuerySingle<global::WELRINIX.Clients.Office.Common.OnlineStorage.Microsoft.OData.Edm.IEdmBinaryTypeReference> GetContent(this global::Microsoft.OData.Client.DataServiceQuerySingle<Portfolio> source)
        {
            // A Portfolio query from ByKey or CastToPortfolio is composable and passes this check.
            if ((source.IsComposable == false))
            {
                throw new System.NotSupportedException("The previous function is not composable.");
            }
            // Builds the same non-composable GetContent call on the Portfolio path.
            return source.CreateFunctionQuerySingle<global::WELRINIX.Clients.Office.Common.OnlineStorage.Microsoft.OData.Edm.IEdmBinaryTypeReference>("StorageService.GetContent", false);
        }
        
        /// <summary>
        /// GetContent bound to a ScreenerProject query.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("GetContent")]
        public static global::Microsoft.OData.Client.DataServiceQuerySingle<global::WELRINIX.Clients.Office.Common.OnlineStorage.Microsoft.OData.Edm.IEdmBinaryTypeReference> GetContent(this global::Microsoft.OData.Client.DataServiceQuerySingle<ScreenerProject> source)
        {
            if ((source.IsComposable == false))
            {
                throw new System.NotSupportedException("The previous function is not composable.");
            }
            // The function name is fixed, so every overload calls the same service function; only
            // the binding path differs.
            return source.CreateFunctionQuerySingle<global::WELRINIX.Clients.Office.Common.OnlineStorage.Microsoft.OData.Edm.IEdmBinaryTypeReference>("StorageService.GetContent", false);
        }
        
        /// <summary>
        /// GetContent bound to a ScreenerReport query.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("GetContent")]
        public static global::Microsoft.OData.Client.DataServiceQuerySingle<global::WELRINIX.Clients.Office.Common.OnlineStorage.Microsoft.OData.Edm.IEdmBinaryTypeReference> GetContent(this global::Microsoft.OData.Client.DataServiceQuerySingle<ScreenerReport> source)
        {
            if ((source.IsComposable == false))
            {
                throw new System.NotSupportedException("The previous function is not composable.");
            }
            // The result is one value, not a collection.
            return source.CreateFunctionQuerySingle<global::WELRINIX.Clients.Office.Common.OnlineStorage.Microsoft.OData.Edm.IEdmBinaryTypeReference>("StorageService.GetContent", false);
        }
        
        /// <summary>
        /// GetContent bound to a ScreenerScreen query.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("GetContent")]
        public static global::Microsoft.OData.Client.DataServiceQuerySingle<global::WELRINIX.Clients.Office.Common.OnlineStorage.Microsoft.OData.Edm.IEdmBinaryTypeReference> GetContent(this global::Microsoft.OData.Client.DataServiceQuerySingle<ScreenerScreen> source)
        {
            if ((source.IsComposable == false))
            {
                throw new System.NotSupportedException("The previous function is not composable.");
            }
            // Builds the GetContent call on the ScreenerScreen path.
            return source.CreateFunctionQuerySingle<global::WELRINIX.Clients.Office.Common.OnlineStorage.Microsoft.OData.Edm.IEdmBinaryTypeReference>("StorageService.GetContent", false);
        }
        
        /// <summary>
        /// GetContent bound to a ScreenerSet query.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("GetContent")]
        public static global::Microsoft.OData.Client.DataServiceQuerySingle<global::WELRINIX.Clients.Office.Common.OnlineStorage.Microsoft.OData.Edm.IEdmBinaryTypeReference> GetContent(this global::Microsoft.OData.Client.DataServiceQuerySingle<ScreenerSet> source)
        {
            if ((source.IsComposable == false))
            {
                throw new System.NotSupportedException("The previous function is not composable.");
            }
            // Builds the GetContent call on the ScreenerSet path.
            return source.CreateFunctionQuerySingle<global::WELRINIX.Clients.Office.Common.OnlineStorage.Microsoft.OData.Edm.IEdmBinaryTypeReference>("StorageService.GetContent", false);
        }
        
        /// <summary>
        /// GetContent bound to a UserDefinedFormula query.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("GetContent")]
        public static global::Microsoft.OData.Client.DataServiceQuerySingle<global::WELRINIX.Clients.Office.Common.OnlineStorage.Microsoft.OData.Edm.IEdmBinaryTypeReference> GetContent(this global::Microsoft.OData.Client.DataServiceQuerySingle<UserDefinedFormula> source)
        {
            if ((source.IsComposable == false))
            {
                throw new System.NotSupportedException("The previous function is not composable.");
            }
            // Builds the GetContent call on the UserDefinedFormula path.
            return source.CreateFunctionQuerySingle<global::WELRINIX.Clients.Office.Common.OnlineStorage.Microsoft.OData.Edm.IEdmBinaryTypeReference>("StorageService.GetContent", false);
        }
        
        /// <summary>
        /// GetContent bound to a UserPreferences query.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("GetContent")]
        public static global::Microsoft.OData.Client.DataServiceQuerySingle<global::WELRINIX.Clients.Office.Common.OnlineStorage.Microsoft.OData.Edm.IEdmBinaryTypeReference> GetContent(this global::Microsoft.OData.Client.DataServiceQuerySingle<UserPreferences> source)
        {
            if ((source.IsComposable == false))
            {
                throw new System.NotSupportedException("The previous function is not composable.");
            }
            // Builds the GetContent call on the UserPreferences path.
            return source.CreateFunctionQuerySingle<global::WELRINIX.Clients.Office.Common.OnlineStorage.Microsoft.OData.Edm.IEdmBinaryTypeReference>("StorageService.GetContent", false);
        }
        
        /// <summary>
        /// Builds an action query for StorageService.SetContent on the selected stored object; no
        /// body parameters are passed to the constructor here.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("SetContent")]
        public static global::Microsoft.OData.Client.DataServiceActionQuery SetContent(this global::Microsoft.OData.Client.DataServiceQuerySingle<IStoredObject> source)
        {
            // Uses the same composability check as GetContent, so SetContent cannot follow a
            // GetContent result.
            if ((source.IsComposable == false))
            {
                // Throws before the action URI is composed.
                throw new System.NotSupportedException("The previous function is not composable.");
            }
           // AppendRequestUri adds the action name as a segment to the source's request URI; the
           // returned action query is not a DataServiceQuerySingle, so none of these helpers can
           // extend it.
           return new global::Microsoft.OData.Client.DataServiceActionQuery(source.Context, source.AppendRequestUri("StorageService.SetContent"));
        }
        
        /// <summary>
        /// SetContent bound to a MineEconomicsAssumptions query.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("SetContent")]
        public static global::Microsoft.OData.Client.DataServiceActionQuery SetContent(this global::Microsoft.OData.Client.DataServiceQuerySingle<MineEconomicsAssumptions> source)
        {
            if ((source.IsComposable == false))
            {
                throw new System.NotSupportedException("The previous function is not composable.");
            }
           // Builds the action URI from the MineEconomicsAssumptions path and the shared context.
           return new global::Microsoft.OData.Client.DataServiceActionQuery(source.Context, source.AppendRequestUri("StorageService.SetContent"));
        }
        
        /// <summary>
        /// SetContent bound to a Portfolio query.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("SetContent")]
        public static global::Microsoft.OData.Client.DataServiceActionQuery SetContent(this global::Microsoft.OData.Client.DataServiceQuerySingle<Portfolio> source)
        {
            if ((source.IsComposable == false))
            {
                throw new System.NotSupportedException("The previous function is not composable.");
            }
           // Builds the action URI from the Portfolio path.
           return new global::Microsoft.OData.Client.DataServiceActionQuery(source.Context, source.AppendRequestUri("StorageService.SetContent"));
        }
        
        /// <summary>
        /// SetContent bound to a ScreenerProject query.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("SetContent")]
        public static global::Microsoft.OData.Client.DataServiceActionQuery SetContent(this global::Microsoft.OData.Client.DataServiceQuerySingle<ScreenerProject> source)
        {
            if ((source.IsComposable == false))
            {
                throw new System.NotSupportedException("The previous function is not composable.");
            }
           // Builds the action URI from the ScreenerProject path.
           return new global::Microsoft.OData.Client.DataServiceActionQuery(source.Context, source.AppendRequestUri("StorageService.SetContent"));
        }
        
        /// <summary>
        /// SetContent bound to a ScreenerReport query.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("SetContent")]
        public static global::Microsoft.OData.Client.DataServiceActionQuery SetContent(this global::Microsoft.OData.Client.DataServiceQuerySingle<ScreenerReport> source)
        {
            if ((source.IsComposable == false))
            {
                throw new System.NotSupportedException("The previous function is not composable.");
            }
           // Builds the action URI from the ScreenerReport path.
           return new global::Microsoft.OData.Client.DataServiceActionQuery(source.Context, source.AppendRequestUri("StorageService.SetContent"));
        }
        
        /// <summary>
        /// SetContent bound to a ScreenerScreen query.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("SetContent")]
        public static global::Microsoft.OData.Client.DataServiceActionQuery SetContent(this global::Microsoft.OData.Client.DataServiceQuerySingle<ScreenerScreen> source)
        {
            if ((source.IsComposable == false))
            {
                throw new System.NotSupportedException("The previous function is not composable.");
            }
           // Builds the action URI from the ScreenerScreen path.
           return new global::Microsoft.OData.Client.DataServiceActionQuery(source.Context, source.AppendRequestUri("StorageService.SetContent"));
        }
        
        /// <summary>
        /// SetContent bound to a ScreenerSet query.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("SetContent")]
        public static global::Microsoft.OData.Client.DataServiceActionQuery SetContent(this global::Microsoft.OData.Client.DataServiceQuerySingle<ScreenerSet> source)
        {
            if ((source.IsComposable == false))
            {
                throw new System.NotSupportedException("The previous function is not composable.");
            }
           // Builds the action URI from the ScreenerSet path.
           return new global::Microsoft.OData.Client.DataServiceActionQuery(source.Context, source.AppendRequestUri("StorageService.SetContent"));
        }
        
        /// <summary>
        /// SetContent bound to a UserDefinedFormula query.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("SetContent")]
        public static global::Microsoft.OData.Client.DataServiceActionQuery SetContent(this global::Microsoft.OData.Client.DataServiceQuerySingle<UserDefinedFormula> source)
        {
            if ((source.IsComposable == false))
            {
                throw new System.NotSupportedException("The previous function is not composable.");
            }
           // Builds the action URI from the UserDefinedFormula path.
           return new global::Microsoft.OData.Client.DataServiceActionQuery(source.Context, source.AppendRequestUri("StorageService.SetContent"));
        }
        
        /// <summary>
        /// SetContent bound to a UserPreferences query.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("SetContent")]
        public static global::Microsoft.OData.Client.DataServiceActionQuery SetContent(this global::Microsoft.OData.Client.DataServiceQuerySingle<UserPreferences> source)
        {
            if ((source.IsComposable == false))
            {
                throw new System.NotSupportedException("The previous function is not composable.");
            }
           // Builds the action URI from the UserPreferences path under the source's context.
           return new global::Microsoft.OData.Client.DataServiceActionQuery(source.Context, source.AppendRequestUri("StorageService.SetContent"));
        }
   }
}
