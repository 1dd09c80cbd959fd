/*
 * Carries the outcome of an API call as a WCF data contract that is also exposed to COM, where
 * ClassInterfaceType.None leaves IApiResponse as its only default interface; the result travels
 * either as an object or as JSON text.
 */
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace FENDALIO.IPC.ServiceModel
{
    [DataContract]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IApiResponse))]
    [Guid("A2B71711-901D-4FF1-B152-785BDC78CA79")]
    [ComVisible(true)]
    public class ApiResponse : IApiResponse
    {
        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public bool Success { get; set; }

        [DataMember]
        public ResultType ResultType { get; set; }

        [DataMember]
        public object ResultCom { get; set; }

        [DataMember]
        public string ResultJson { get; set; }
    }
}
