/*
 * Lists the four outcomes a database-file check can report: missing, unreadable, readable, or
 * damaged; UsageTrackingUpload proceeds only on Accessible.
 */
using System.Data.Common;
using FENDALIO.UsageTracking.Helpers;
using FENDALIO.Logging;
using FENDALIO.UsageTracking.KafkaDataStructure;
using FENDALIO.UsageTracking.Resources;
using FENDALIO.SystemConfiguration;
using Microsoft.Data.Sqlite;

namespace FENDALIO.UsageTracking
{
    internal enum DatabaseAccessibility
    {
        DoesNotExist,
        Inaccessible,
        Accessible,
        Corrupt
    }
}
