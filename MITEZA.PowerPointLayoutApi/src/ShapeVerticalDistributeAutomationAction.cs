using FENDALIO.Interfaces;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using FENDALIO.PowerPointWrappers;

namespace MITEZA.PowerPointLayoutApi
{
    /// <summary>
    /// Shape vertical distribute automation action class
    /// </summary>
    public class ShapeVerticalDistributeAutomationAction : ShapeDistributeAutomationAction
    {
        /// <summary>
        /// Constructor for ShapeVerticalDistributeAutomationAction
        /// </summary>
        public ShapeVerticalDistributeAutomationAction(ApplicationWrapper application)
            : base(application, PowerPointidMso.NativePowerPointAlignDistributeVertically, PPTDistributeCmd.ppDistributeVertMiddleCmd, "NativeDistributeVertically")
        {
        }
    }
}
