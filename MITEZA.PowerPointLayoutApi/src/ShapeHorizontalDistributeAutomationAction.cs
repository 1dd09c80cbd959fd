using FENDALIO.Interfaces;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using FENDALIO.PowerPointWrappers;

namespace MITEZA.PowerPointLayoutApi
{
    /// <summary>
    /// Shape horizontal distribute automation action class
    /// </summary>
    public class ShapeHorizontalDistributeAutomationAction : ShapeDistributeAutomationAction
    {
        /// <summary>
        /// Constructor for ShapeHorizontalDistributeAutomationAction
        /// </summary>
        public ShapeHorizontalDistributeAutomationAction(ApplicationWrapper application)
            : base(application, PowerPointidMso.NativePowerPointAlignDistributeHorizontally, PPTDistributeCmd.ppDistributeHorizCenterCmd, "NativeDistributeHorizontally")
        {
        }
    }
}
