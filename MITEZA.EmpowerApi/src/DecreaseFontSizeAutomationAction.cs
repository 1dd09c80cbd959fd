/*
 * Action whose task passes a font-size decrease on to the inherited bridge.
 */
namespace MITEZA.EmpowerApi
{
    using MITEZA.PowerPointAutomation;


    public class DecreaseFontSizeAutomationAction : EmpowerAutomationAction
    {
        /// <summary>
        /// Gives the base class the context and a fixed action name.
        /// </summary>
        public DecreaseFontSizeAutomationAction(PowerPointAutomationContext context) : base(context, "EmpowerDecreaseFontSize")
        {
        }

        protected override void AutomationTask()
        {
            this.Bridge.DecreaseFontSize();
        }
    }
}
