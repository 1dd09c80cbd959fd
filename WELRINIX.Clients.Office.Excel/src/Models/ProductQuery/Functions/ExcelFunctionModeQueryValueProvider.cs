/*
 * Supplies the persisted query for a worksheet function as a COM-visible value provider.
 * Initialize turns the descriptor's arguments into a flat list. Each nested descriptor becomes a
 * child provider built through the class factory, and every other argument is kept as a literal.
 * Run then resolves the first argument into a query name, running a child provider when there is
 * one. It remembers that name per site in a process-wide cache and loads the query through the
 * injected IPersistedQueryProvider. Initialize must run before Run, because Run reads only the
 * list that Initialize builds.
 */
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.Utility;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Interop;
using WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions;
using WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions.PersistedQueries;
using WELRINIX.Clients.Office.Common.Utilities;
using WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions.Descriptors;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions
{
    [ComVisible(true)]
    [Guid("FCBFA6D4-CE1B-463C-A00F-0559FFE36F7A")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IFunctionModeValueProvider))]
    public class ExcelFunctionModeQueryValueProvider : IFunctionModeValueProvider
    {
        /// <summary>
        /// Error id queued on the context when Run finds no arguments at all.
        /// </summary>
        private const string ID_MetadataError = "ID_MetadataError";

        /// <summary>
        /// Static and keyed by site key, so a site's last non-empty query name is shared by every
        /// instance in the process. It is separate from the cache of the same name in the payload
        /// key resolver.
        /// </summary>
        private static readonly IDictionary<string, string> QueryNameCache = new Dictionary<String, String>();

        private readonly IPersistedQueryProvider queryProvider;

        /// <summary>
        /// Literal arguments and initialized child providers, in descriptor order; filled by
        /// Initialize and read by Run.
        /// </summary>
        private readonly List<object> argumentList = new List<object>();

        public ExcelFunctionModeQueryValueProvider(IPersistedQueryProvider queryProvider)
        {
            Guard.ArgumentNotNull(queryProvider, "queryProvider");

            this.queryProvider = queryProvider;
        }

        #region IFunctionModeValueProvider Members

        public void Initialize(IComClassFactory classFactory, ref FunctionModeValueProviderDescriptor descriptor)
        {
            try
            {
                if (classFactory == null)
                {
                    throw new ArgumentNullException("classFactory");
                }

                // Clearing first lets Initialize be called again without appending to the
                // arguments of an earlier descriptor.
                this.argumentList.Clear();

                foreach (var argument in descriptor.Arguments)
                {
                    if (argument is FunctionModeValueProviderDescriptor)
                    {
                        var childDescriptor = (FunctionModeValueProviderDescriptor)argument;
                        if (String.IsNullOrEmpty(childDescriptor.Clsid))
                        {
                            throw new ArgumentException("No CLSID specified for FunctionModeValueProvider");
                        }

                        // The child gets the same factory and is initialized recursively before it
                        // is stored, so a nested chain of descriptors becomes a tree of ready
                        // providers.
                        var childProvider = classFactory.CreateInstance(childDescriptor.Clsid) as IFunctionModeValueProvider;
                        if (childProvider == null)
                        {
                            throw new InvalidMetadataException(
                                StringUtilities.Format("CLSID '{0}' does not implement IFunctionModeValueProvider", childDescriptor.Clsid));
                        }

                        childProvider.Initialize(classFactory, ref childDescriptor);
                        this.argumentList.Add(childProvider);
                    }
                    else
                    {
                        this.argumentList.Add(argument);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions go through the shared handler and are then rethrown with their
                // original stack.
                ex.HandleException();
                throw;
            }
        }

        public object Run(IFunctionModeContext context)
        {
            try
            {
                if (this.argumentList.Count < 1)
                {
                    context.QueueError(ExcelFunctionModeQueryValueProvider.ID_MetadataError, (int)OfficeLogSeverity.Critical);
                    throw new FunctionArgumentException("Insufficient arguments specified.");
                }

                // Convert.ToString returns an empty string for a null argument, so a missing or empty
                // name falls through to the cache branch below.
                var queryName = Convert.ToString(this.ResolveArgument(context, this.argumentList[0]));
                var siteKey = context.Strategy.GetSiteKey(context.Site);
                // Cache the query name if provided. When the same worksheet doesn't have the arg for the query name, reuse the cached query name.
                if (String.IsNullOrEmpty(queryName))
                {
                    if (!ExcelFunctionModeQueryValueProvider.QueryNameCache.ContainsKey(siteKey))
                    {
                        context.QueueError(Resources.Functions.InvalidArg_NoQueryProvided, (int)OfficeLogSeverity.Critical);
                        throw new FunctionArgumentException("Query name was not provided.");
                    }
                    // Example: a first call at site S with "Sales" caches S → "Sales", and a later
                    // call at S with an empty name reuses "Sales". An empty name at a site never
                    // seen before queues the no-query error and throws.
                    queryName = ExcelFunctionModeQueryValueProvider.QueryNameCache[siteKey];
                }
                else
                {
                    if (ExcelFunctionModeQueryValueProvider.QueryNameCache.ContainsKey(siteKey))
                    {
                        ExcelFunctionModeQueryValueProvider.QueryNameCache[siteKey] = queryName;
                    }
                    else
                    {
                        ExcelFunctionModeQueryValueProvider.QueryNameCache.Add(siteKey, queryName);
                    }
                }

                var query = this.queryProvider.LoadQuery(context.Site, queryName);

                // When the provider finds no query, the caller still gets a four-element result
                // with the requested name at index 2 and 0, null and false in the other slots.
                return query != null ?
                    query.ToFunctionParameter() :
                    new object[] { 0, null, queryName, false };
            }
            catch (Exception ex)
            {
                ex.HandleException();
                throw;
            }
            finally
            {
                // close excel com object
                Marshal.ReleaseComObject(context);
            }
        }

        #endregion

        /// <summary>
        /// Turns a stored argument into a value: a child provider is run against the same context,
        /// and anything else is returned unchanged.
        /// </summary>
        private object ResolveArgument(IFunctionModeContext context,
                                       object argument)
        {
            var provider = argument as IFunctionModeValueProvider;

            return provider != null ? provider.Run(context) : argument;
        }
    }
}
