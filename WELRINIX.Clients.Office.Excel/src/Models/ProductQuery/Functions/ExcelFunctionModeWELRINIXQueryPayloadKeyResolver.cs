/*
 * Works out which payload keys a query-based worksheet function needs. GetPayloadKeys takes the
 * query name from the first argument, or from a per-site cache when that argument is not a string.
 * It loads the query through the injected provider and collects its keys. It then adds every
 * string beginning with "CUS:" found in the optional second argument and returns the combined set
 * without duplicates.
 */
using Microsoft.Practices.Unity.Utility;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Models.Dependencies;
using WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions;
using WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions.PersistedQueries;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions
{
    [ComVisible(true)]
    [Guid("FCC708A3-7B45-45B7-9D8E-6015FD08A9C2")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IFunctionModePayloadKeyResolver))]
    public class ExcelFunctionModeWELRINIXQueryPayloadKeyResolver : IFunctionModePayloadKeyResolver
    {
        /// <summary>
        /// Static and keyed by site key, so the last query name given at a site is reused by every
        /// instance. It is separate from the value provider's cache.
        /// </summary>
        private static readonly IDictionary<string, string> QueryNameCache = new Dictionary<string, string>();

        private readonly IPersistedQueryProvider queryProvider;

        public ExcelFunctionModeWELRINIXQueryPayloadKeyResolver(IPersistedQueryProvider queryProvider)
        {
            Guard.ArgumentNotNull(queryProvider, "queryProvider");

            this.queryProvider = queryProvider;
        }

        #region IFunctionModePayloadKeyResolver Members

        public string[] GetPayloadKeys(string id,
                                       IFunctionModeContext context)
        {
            IFunctionModeArgumentGroup argumentGroup  = context.Mode.GetArgumentGroup(id);
            if (argumentGroup.Count < 1)
            {
                throw new InvalidMetadataException("Insufficient arguments specified.");
            }

            var siteKey = context.Strategy.GetSiteKey(context.Site);
            // Use query name cache when no query name provided.
            var name = argumentGroup.GetArgument(context, 0) as string;
            if (name == null)
            {
                if (!ExcelFunctionModeWELRINIXQueryPayloadKeyResolver.QueryNameCache.TryGetValue(siteKey, out name))
                {
                    context.QueueError(Resources.Functions.InvalidArg_NoQueryProvided, (int)OfficeLogSeverity.Critical);
                    throw new FunctionArgumentException("Query name was not provided.");
                }

            }
            else
            {
                if (ExcelFunctionModeWELRINIXQueryPayloadKeyResolver.QueryNameCache.ContainsKey(siteKey))
                {
                    ExcelFunctionModeWELRINIXQueryPayloadKeyResolver.QueryNameCache[siteKey] = name;
                }
                else
                {
                    ExcelFunctionModeWELRINIXQueryPayloadKeyResolver.QueryNameCache.Add(siteKey,name);
                }
                      
            }

            // A query the provider cannot find contributes no keys instead of failing, so only
            // "CUS:" entries from the second argument can then appear.
            var query = this.queryProvider.LoadQuery(context.Site, name);
            string[] queryPayloadKeys = null;

            if (query != null)
            {
                queryPayloadKeys = query.GetPayloadKeys();
            }
            else
            {
                queryPayloadKeys = new string[0];
            }



            // The set removes duplicates between the query's keys and the scanned cells; the order
            // of the returned keys is not tied to the input order.
            var payloadKeyHashSet = new HashSet<string>();

            if (queryPayloadKeys != null)
            {
                payloadKeyHashSet.UnionWith(queryPayloadKeys);
            }


            if (argumentGroup.Count > 1)
            {
                var secondArgument = argumentGroup.GetArgument(context, 1);
                var arr = secondArgument as System.Object[,];
                if (arr == null)
                {
                    // A single value or cell is scanned as a one-cell range.
                    arr = new System.Object[,] { { secondArgument } };
                }

                // Bounds are read from the array, so a range with 1-based indices is scanned the
                // same way as a 0-based one. Example: query keys A and B plus cells "CUS:x", 5 and
                // "CUS:x" return A, B and CUS:x.
                for (int outerMost = arr.GetLowerBound(0); outerMost <= arr.GetUpperBound(0); outerMost++)
                {
                    for (int inner = arr.GetLowerBound(1); inner <= arr.GetUpperBound(1); inner++)
                    {
                        var maybeStruct = arr.GetValue(outerMost, inner) as string;

                        if (maybeStruct != null && maybeStruct.StartsWith("CUS:"))
                        {
                            payloadKeyHashSet.Add(maybeStruct);
                        }
                    }
                }
            }

            var payloadKeys = new string[payloadKeyHashSet.Count];
            payloadKeyHashSet.CopyTo(payloadKeys);
            return payloadKeys;
        }

        #endregion
    }
}
