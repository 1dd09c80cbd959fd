/*
 * Machine and environment details carried in each ActivityRecord's Client field of the JSON
 * upload.
 */
namespace FENDALIO.UsageTracking.KafkaDataStructure
{
    internal class ClientData
    {
        public string IPAddress;
        public string WindowsVersion;
        public int CPU;
        public int RAM;
        public string MAC;
        public string MachineName;
        public string OfficeVersion;
    }

}
