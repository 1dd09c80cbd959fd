/*
 * Action whose task passes a font-size increase on to the inherited bridge.
 */
namespace MITEZA.EmpowerApi
{
    using MITEZA.PowerPointAutomation;


    public class IncreaseFontSizeAutomationAction : EmpowerAutomationAction
    {
        /// <summary>
        /// Gives the base class the context and a fixed action name.
        /// </summary>
        public IncreaseFontSizeAutomationAction(PowerPointAutomationContext context) : base(context, "EmpowerIncreaseFontSize")
        {
        }

        protected override void AutomationTask()
        {
            this.Bridge.IncreaseFontSize();
        }
    }
}
