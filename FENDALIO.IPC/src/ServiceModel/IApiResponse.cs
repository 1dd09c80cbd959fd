/*
 * A COM-visible dual-interface result: Success and Message give the outcome, and ResultType marks
 * whether ResultCom or ResultJson holds the payload.
 */
using System.Runtime.InteropServices;

namespace FENDALIO.IPC.ServiceModel
{
    [ComVisible(true)]
    [Guid("AC3943D6-ABDB-4100-864B-9739DED25215")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IApiResponse
    {
        string Message { get; set; }

        bool Success { get; set; }

        ResultType ResultType { get; set; }

        object ResultCom { get; set; }

        string ResultJson { get; set; }

    }

    public enum ResultType
    {
        /// <summary>
        /// Unset is zero, so an unassigned ResultType reads as Unset.
        /// </summary>
        Unset,
        Com,
        Json,

        // Other spellings callers use
        COM = Com,
        JSON = Json
    }
}
