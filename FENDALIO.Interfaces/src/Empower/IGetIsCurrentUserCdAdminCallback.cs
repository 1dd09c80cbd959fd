/*
 * Receives the GetIsCurrentUserCdAdmin answer as a single bool through SendResult.
 */
namespace FENDALIO.Interfaces.Empower
{
    using System.Runtime.InteropServices;

    [Guid("4EF4F876-640B-4E9B-9EB9-54B698C506DC")]
    [ComVisible(true)]
    public interface IGetIsCurrentUserCdAdminCallback
    {
        [DispId(1)]
        void SendResult(bool currentUserIsCdAdmin);
    }
}
