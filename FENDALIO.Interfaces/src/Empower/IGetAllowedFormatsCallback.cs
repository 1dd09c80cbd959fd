/*
 * Receives the allowed-formats result as one string from the GetAllowedFormats overload at DispId
 * 16.
 */
namespace FENDALIO.Interfaces.Empower
{
    using System.Runtime.InteropServices;

    [Guid("DE8BAD78-0595-4CE2-AA94-F7A1039D3D9C")]
    [ComVisible(true)]
    public interface IGetAllowedFormatsCallback
    {
        [DispId(1)]
        void SendResult(string result);
    }
}
