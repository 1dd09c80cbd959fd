using FENDALIO.Interfaces.Empower;

namespace MITEZA.Empower
{
    /// <summary>
    /// <inheritdoc cref="IGetIsCurrentUserCdAdminCallback"/>
    /// </summary>
    public class EmpowerCdAdminCallback : IGetIsCurrentUserCdAdminCallback
    {
        /// <summary>
        /// Returns if the user is a Content Library admin.
        /// </summary>
        /// <param name="currentUserIsCdAdmin"><b>true</b> if user is Content Library admin</param>
        public void SendResult(bool currentUserIsCdAdmin)
        {
            // The flag is stored first, because the ribbon invalidation that follows causes the
            // ribbon to read it.
            EmpowerInitializedCallback.Instance.IsCdAdmin = currentUserIsCdAdmin;
            EmpowerInitializedCallback.Instance.InvalidateRibbon();
        }
    }
}
