/*
 * Builds the named-pipe address of the API service, which is unique to each process.
 */
using System.ServiceModel;

namespace FENDALIO.IPC.ServiceModel
{
    public class ApiServiceFactory
    {
        const string BaseAddress = "net.pipe://localhost";
        const string ServiceName = "MITEZAAddinProxy";
        const string AddinType = "API";

        public static string GetServiceName()
        {
            return string.Join("/", new object[] { BaseAddress, ServiceName, AddinType, System.Diagnostics.Process.GetCurrentProcess().Id });
        }
    }
}
