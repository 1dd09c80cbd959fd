using FENDALIO.Interfaces.Empower;

namespace MITEZA.Empower
{
    /// <summary>
    /// <inheritdoc cref="IRibbonStateCallback"/>
    /// NOTE: Limit implementation of methods called from Interop, because it may affect Empower stability and performance.
    /// </summary>
    public class EmpowerRibbonStateCallback : IRibbonStateCallback
    {
        /// <summary>
        /// Called when Empower's allowed formats are changed.
        /// This set of formats may change when a user selects or deselects a document range or object in Empower slides.
        /// </summary>
        public void AllowedFormatsChanged()
        {
            //Reset Empower allowed formats instance
            EmpowerAllowedFormatsCallback.Instance.EmpowerAllowedFormats = null;
        }

        public void RibbonStateChanged()
        {
            // Leave empty - invalidating the the ribbon triggers a GetControlState call for every control
        }
    }
}
