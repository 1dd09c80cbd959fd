/*
 * Receives the UpdateNotificationMode asked for by GetUpdateNotificationMode through a single
 * SendResult call.
 */
namespace FENDALIO.Interfaces.Empower
{
    using System.Runtime.InteropServices;

    [Guid("E38E79EB-5279-42BF-A098-63C545008664")]
    [ComVisible(true)]
    public interface IGetUpdateNotificationModeCallback
    {
        [DispId(1)]
        void SendResult(UpdateNotificationMode result);
    }
}
