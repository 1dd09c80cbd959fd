/*
 * Session, add-in and action details, plus the outcome in ResultData, nested in each
 * ActivityRecord; AdditionalMetrics serializes as a JSON object of string pairs.
 */
using System;
using System.Collections.Generic;

namespace FENDALIO.UsageTracking.KafkaDataStructure
{
    internal class OfficeData
    {
        public string PluginVersion;
        public Guid SessionId;
        public string HostApp;

        public string Action;
        public string Trigger;
        public string Category;
        public string SubCategory;

        public Dictionary<string, string> AdditionalMetrics;

        public OfficeData() { }
    }

    internal class ResultData
    {
        public string Status;
        public int Duration;
        public int NumberOfOperations;
    }
}
