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
             category,
            refreshActions: true,
            undoActions: true,
            redoActions: true,
            saveBookmarkActions: true,
            countStats: true)
        {
        }

        #endregion Constructors

        #region Helpers

        /// <summary>
        /// Intentionally does nothing; closing relies on the base action's refresh, undo, redo,
        /// bookmark and stats handling set in the constructor.
        /// </summary>
        protected override void AutomationTask()
        { 
        }

        #endregion Helpers
    }
}
