/*
 * Hands out process-wide integer command numbers for string keys, counting up from 10000 so that
 * IsStaticId can tell them apart from fixed numbers below that bound. A forward and a reverse
 * dictionary are always filled together, so a key maps to its number and the number maps back.
 * Numbers depend on the order in which keys are first seen and are not kept between runs.
 */
using System.Collections.Generic;

namespace FENDALIO.Interfaces
{
    public static class DynamicCommanIdHelper
    {
        private static Dictionary<string, int> dynamicIdMap { get; set; }

        private static Dictionary<int, string> dynamicIdReverseMap { get; set; }
        public const int DYNAMIC_ID_START = 10000;

        private static int DynamicIdGenerator { get; set; }

        static DynamicCommanIdHelper()
        {
            dynamicIdMap = new Dictionary<string, int>();
            dynamicIdReverseMap = new Dictionary<int, string>();
            DynamicIdGenerator = DYNAMIC_ID_START;
        }

        public static string GetDynamicGuidFromCommandId(int id)
        {
            // Returns null for any number never issued, which includes every number below 10000.
            if (dynamicIdReverseMap.TryGetValue(id, out var guid))
            {
                return guid;
            }

            return null;
        }

        /// <summary>
        /// The first call for a key takes the next counter value, and later calls return the same
        /// number. For example, keys a then b get 10000 and 10001, and asking for a again returns
        /// 10000. A null key makes the dictionary throw.
        /// </summary>
        public static int GetDynamicCommandId(string key)
        {
            if (!dynamicIdMap.ContainsKey(key))
            {
                dynamicIdMap[key] = DynamicIdGenerator;
                dynamicIdReverseMap[DynamicIdGenerator] = key;
                DynamicIdGenerator++;
            }

            return dynamicIdMap[key];
        }

        public static bool IsStaticId(int id)
        {
            return id < DYNAMIC_ID_START;
        }
    }
}
