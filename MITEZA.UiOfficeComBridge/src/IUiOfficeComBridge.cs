/*
 * Shared contract for pushing serialized session data through any host bridge.
 */
namespace MITEZA.UiOfficeComBridge
{
    public interface IUiOfficeComBridge
    {
        void SendSessionDataToOpenUiWindow(string dataId, object data);
    }
}
