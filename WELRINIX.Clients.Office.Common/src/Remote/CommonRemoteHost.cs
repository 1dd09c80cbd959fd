/*
 * Resolves a shared HostModel from the Unity container on construction. Teardown runs in a fixed
 * order: quiesce the CommonDomain, run the base teardown, then dispose the HostModel. Failures in
 * the first and last steps are swallowed so teardown can continue.
 */
using Microsoft.Practices.Unity;

using WELRINIX.Clients.Office.Common.Models;

namespace WELRINIX.Clients.Office.Common.Remote
{
    public class CommonRemoteHost
      : RemoteHost
    {
        public HostModel HostModel { get; private set; }

        #region Construction
        public CommonRemoteHost()
        {
            this.HostModel = UnityContainer.Resolve<HostModel>();
        }
        #endregion

        #region Termination
        protected override void InnerDispose()
        {
            try
            {
                CommonDomain commonDomain = UnityContainer.Resolve<CommonDomain>();
                commonDomain.Quiesce();
            }
            catch
            {
                // ignored
            }
            
            // Base teardown runs between the two guarded steps, and exceptions from it are not
            // caught here.
            base.InnerDispose();

            try
            {
                this.HostModel.Dispose();
            }
            catch
            {
                // ignored
            }
        }
        #endregion
    }
}
