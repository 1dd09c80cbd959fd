/*
 * Resolves a DisplayContext from a function signature id and a metric id in two hops. A nested map
 * turns the pair into a display context id, and Items turns that id into the object. TryGet
 * reports any missing link as false with dc set to null. Get throws an ArgumentException that
 * names the first link that was missing. The overloads that take a signature and a metric only
 * pass along their Id values.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using LanbeLio.OfficeFormulas.Metrics;

namespace LanbeLio.OfficeFormulas.Builder.Models
{
    [Serializable]
    [DataContract]
    public class DisplayContextProvider
    {
        [DataMember(Order = 1)]
        public Dictionary<Int32, DisplayContext> Items { get; set; }

        /// <summary>
        /// The outer key is a function signature id, the inner key is a metric id, and the inner
        /// value is a key into Items; for example, map[3][7] = 12 resolves through Items[12].
        /// </summary>
        [DataMember(Order = 2)]
        public Dictionary<Int32, Dictionary<Int32, Int32>> FunctionSignatureIdToMetricIdToDisplayContextIdMap { get; set; }

        public bool TryGet(IFunctionSignature functionSignature, Metric metric, out DisplayContext dc)
        {
            return TryGet(functionSignature.Id, metric.Id, out dc);
        }

        public bool TryGet(Int32 functionSignatureId, Int32 metricId, out DisplayContext dc)
        {
            // dc is set to null first so that it is null on every false return, including a map
            // hit whose display context id is absent from Items.
            dc = null;
            Dictionary<Int32, Int32> metricIdToDisplayContextIdMap = null;
            Int32 displayContextId;

            if (FunctionSignatureIdToMetricIdToDisplayContextIdMap.TryGetValue(functionSignatureId, out metricIdToDisplayContextIdMap) && metricIdToDisplayContextIdMap.TryGetValue(metricId, out displayContextId))
            {
                DisplayContext displayContext = null;
                if (Items.TryGetValue(displayContextId, out displayContext))
                {
                    dc = displayContext;
                    return true;
                }
            }
            return false;
        }

        public DisplayContext Get(IFunctionSignature functionSignature, Metric metric)
        {
            return Get(functionSignature.Id, metric.Id);
        }

        public DisplayContext Get(Int32 functionSignatureId, Int32 metricId)
        {
            Dictionary<Int32, Int32> metricIdToDisplayContextIdMap = null;

            if (FunctionSignatureIdToMetricIdToDisplayContextIdMap.TryGetValue(functionSignatureId, out metricIdToDisplayContextIdMap))
            {
                Int32 displayContextId;
                if (metricIdToDisplayContextIdMap.TryGetValue(metricId, out displayContextId))
                {
                    DisplayContext displayContext = null;
                    if (Items.TryGetValue(displayContextId, out displayContext))
                    {
                        return displayContext;
                    }
                    // Reached when the map names a display context id that Items lacks; each throw
                    // here reports the first missing link, in lookup order.
                    throw new ArgumentException("DisplayContext with Id = " + displayContextId + " not found.");
                }
                throw new ArgumentException("Metric with Id = " + metricId + " not found in map for FunctionSignature with Id = " + functionSignatureId);
            }
            throw new ArgumentException("FunctionSignature with Id = " + functionSignatureId + " not found in map.");
        }
    }
}
