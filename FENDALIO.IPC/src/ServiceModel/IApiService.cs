/*
 * WCF contract with one session-requiring operation that takes a service name, an action and
 * untyped parameters, and returns an ApiResponse.
 */
using System.ServiceModel;

namespace FENDALIO.IPC.ServiceModel
{
    [ServiceContract(SessionMode = SessionMode.Required)]
    public interface IApiService
    {
        [OperationContract]
        ApiResponse Invoke(string serviceName, string action, object[] parameters);
    }
}
