/*
 * Serialized to JSON as the upload payload; Client, Office, Result and Keys become nested objects,
 * each record one array element.
 */
using System;

namespace FENDALIO.UsageTracking.KafkaDataStructure
{
    internal class ActivityRecord
    {
        public Guid KeyRecord;
        public DateTime Accessed;
        public int KeyLogSource;
        public ClientData Client;
        public OfficeData Office;
        public ResultData Result;
        public KeyData Keys;
    }

    internal class KeyData
    {
        public int KeyOnlineUser;
    }


}
