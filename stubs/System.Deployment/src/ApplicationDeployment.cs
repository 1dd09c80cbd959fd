// Stand-in for System.Deployment (ClickOnce), which Mono ships without types: the members that
// the add-ins call to find their ClickOnce version. ClickOnce does not run here, so no program is
// ever network deployed.
using System;

namespace System.Deployment.Application
{
    public sealed class ApplicationDeployment
    {
        /// <summary>
        /// True only for a program started through ClickOnce.
        /// </summary>
        public static bool IsNetworkDeployed
        {
            get { return false; }
        }

        /// <summary>
        /// The deployment of a network-deployed program; there is none otherwise.
        /// </summary>
        public static ApplicationDeployment CurrentDeployment
        {
            get { throw new InvalidOperationException("The application is not network deployed."); }
        }

        public Version CurrentVersion { get; private set; }

        public bool IsFirstRun { get; private set; }
    }
}
