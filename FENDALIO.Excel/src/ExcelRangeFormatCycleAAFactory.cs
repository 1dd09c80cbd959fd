using MITEZA.ExcelAutomation;
using MITEZA.StylesAndCyclesApi;
using System;
using FENDALIO.Interfaces;
using FENDALIO.Settings;

namespace FENDALIO.Excel
{
    /// <summary>
    /// Creates the different cycle automation actions for Excel, based off the name provided.
    /// This does the same as ExcelQuickKeyAutomationActionMap, but this creates it on demand.
    /// </summary>
    public class ExcelRangeFormatCycleAAFactory
    {
        private ExcelAutomationContext _automationContext;

        /// <summary>
        /// No factory delegate is given, so Lazy calls the public parameterless constructor;
        /// _automationContext stays null until Initialize.
        /// </summary>
        private static Lazy<ExcelRangeFormatCycleAAFactory> _instance = new Lazy<ExcelRangeFormatCycleAAFactory>();

        /// <summary>
        /// Gets the singleton instance of the this factory
        /// </summary>
        public static ExcelRangeFormatCycleAAFactory Instance
        {
            get { return _instance.Value; }
        }

        /// <summary>
        /// Sets the context used by the this factory, which is used to create the different automation actions.
        /// </summary>
        /// <param name="context"></param>
        public void Initialize(ExcelAutomationContext context)
        {
            this._automationContext = context;
        }

        /// <summary>
        /// Attemps to create a QuickKey automation action based off the provided commandName (may need to be refactored to take in a specific type).
        /// </summary>
        /// <param name="commandName">CommandName which maps to the QuickKey Cycle Name</param>
        /// <param name="autoAction">The QuickKey automation action related to the commandName</param>
        /// <returns>True if an automation action can be created, else false</returns>
        public bool TryGetAutomationAction(string commandName, out RangeFormatCycleAutomationAction autoAction)
        {
            FormatCycle specificCycle;
            // The name is looked up in ExcelMiCycleManager; when it is not found, the out value is
            // null and false is returned.
            if (!ExcelMiCycleManager.Instance.TryGetSingleCycleByName(commandName, out specificCycle))
            {
                autoAction = null;
                return false;
            }

            // The switch uses the name stored on the cycle, while the default case passes the
            // requested commandName to the action.
            switch (specificCycle.Name)
            {
                case "CharacterCaseCycle":
                    // Only CharacterCaseCycle passes the extra true argument to the base action
                    // type.
                    autoAction = new RangeFormatCycleAutomationAction(this._automationContext, "CharacterCaseCycle", "FORMATTING", specificCycle, true);
                    break;
                case "ColumnWidthCycle":
                    // Column width and row height use their own subclasses; every other cycle uses
                    // the base RangeFormatCycleAutomationAction.
                    autoAction = new ColumnWidthRangeFormatCycleAutomationAction(this._automationContext, "ColumnWidthCycle", "FORMATTING", specificCycle);
                    break;
                case "RowHeightCycle":
                    autoAction = new RowHeightRangeFormatCycleAutomationAction(this._automationContext, "RowHeightCycle", "FORMATTING", specificCycle);
                    break;
                default:
                    autoAction = new RangeFormatCycleAutomationAction(this._automationContext, commandName, "FORMATTING", specificCycle);
                    break;
            }
            return true;
        }
    }
}
