using FENDALIO.ExcelWrappers;
using FENDALIO.OfficeAutomation;
using MITEZA.OfficeUi;
using MITEZA.ScenariosUi;

namespace MITEZA.ScenariosApi
{
    /// <summary>
    /// The class for Closing MITEZA Scenario Manager
    /// </summary>
    public class CloseScenarioManagerAutomationAction : OfficeAutomationAction
    {
        #region Constructors

        /// <summary>
        /// Helps to Close Scenario Manager
        /// </summary>
        /// <param name="app">Represents FENDALIO Excel Application.</param>
        /// <param name="activityType">The Identifier for Scenario Manager Telemetry event.</param>
        /// <param name="category">Represents the category for Scenario Manager.</param>
        public CloseScenarioManagerAutomationAction(Application app,
             string activityType,
             string category)
            : base(activityType,
             category)
        {
        }

        #endregion Constructors

        #region Helpers

        /// <summary>
        /// Intentionally does nothing.
        /// </summary>
        protected override void AutomationTask()
        { 
        }

        #endregion Helpers
    }
}
