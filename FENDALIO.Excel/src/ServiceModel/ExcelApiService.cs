/*
 * WCF creates one service object per client session and lets that object's calls run concurrently.
 * Each object takes the repository from the host that created it and forwards every Invoke to it
 * unchanged, so all sessions share one repository.
 */
using System.ServiceModel;

using FENDALIO.IPC.ServiceModel;
using FENDALIO.Utilities;

namespace FENDALIO.Excel.ServiceModel
{
    /// <summary>
    /// Each instance maps to a client session
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, ConcurrencyMode = ConcurrencyMode.Multiple)]
    internal class ExcelApiService : IApiService
    {
        private readonly ExcelApiServiceRepository serviceRepository;
        private readonly ExcelApiServiceHost host;

        public ExcelApiService()
        {
            var context = OperationContext.Current;
            // The cast requires hosting by ExcelApiServiceHost inside an operation context; any
            // other host causes an InvalidCastException during construction.
            this.host = (ExcelApiServiceHost)context.Host;
            this.serviceRepository = this.host.ServiceRepository;
        }
        
        public ApiResponse Invoke(string serviceName, string action, object[] parameters)
        {
            return this.serviceRepository.Invoke(serviceName, action, parameters);
        }
    }
}
