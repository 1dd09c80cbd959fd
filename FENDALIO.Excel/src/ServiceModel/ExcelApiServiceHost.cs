/*
 * Hosts ExcelApiService at a URI whose name comes from ApiServiceFactory, using the binding from
 * CreateBinding. It passes the repository given to its constructor to each service instance
 * through ServiceRepository, and clears that reference once the host has closed. The client
 * endpoint's contract is set to protection level None.
 */
using System;
using System.Net.Security;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;

using FENDALIO.IPC.ServiceModel;

namespace FENDALIO.Excel.ServiceModel
{
    public class ExcelApiServiceHost : ApiServiceHost
    {
        /// <summary>
        /// Service repository that is automatically assigned to each service instance on Service instance creation.
        /// </summary>
        internal ExcelApiServiceRepository ServiceRepository { get; private set; }

        internal ExcelApiServiceHost(ExcelApiServiceRepository serviceRepository)
            : base(typeof(ExcelApiService))
        {
            ServiceRepository = serviceRepository;

            string serviceName = ApiServiceFactory.GetServiceName();

            // With this setting, faults sent to clients include the service's exception details.
            this.Description.ApplyServiceBehavior(
                () => new ServiceDebugBehavior(),
                p => { p.IncludeExceptionDetailInFaults = true; }
                );

            CustomBinding netNamedPipesBinding = CreateBinding();

            ServiceEndpoint endpointForClients = AddServiceEndpoint(
                typeof(IApiService),
                netNamedPipesBinding, 
                new Uri(serviceName));

            endpointForClients.Contract.ProtectionLevel = ProtectionLevel.None;
        }

        protected override void OnClosed()
        {
            base.OnClosed();

            ServiceRepository = null;
        }
    }
}
