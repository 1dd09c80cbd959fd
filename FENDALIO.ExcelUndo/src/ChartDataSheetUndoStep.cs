using FENDALIO.ExcelWrappers;
using FENDALIO.Localization;
using FENDALIO.Logging;
using System;

namespace FENDALIO.ExcelUndo
{
    /// <summary>
    /// Range undo step for chart data sheets that restores the range with application events
    /// switched off.
    /// </summary>
    public class ChartDataSheetUndoStep : RangeUndoStep
    {

        /// <summary>
        /// Undo Step for data on Chart data sheets. This should be wrapped with Enable == false
        /// </summary>
        /// <param name="range"></param>
        public ChartDataSheetUndoStep(Range range) :base(range)
        {
            LearnCurrentState(range);
        }

        /// <summary>
        /// Events are switched off so that restoring the cells does not fire sheet-change handlers
        /// while the undo runs.
        /// </summary>
        protected override void OnExecuteUndo(Application application, Workbook persistedWorkbook, Worksheet persistedWorksheet)
        {            
            // Wrap in a try-finally so we always return the events to their prior state.
            bool oldStatus = application.EnableEvents;
            try
            {
                application.EnableEvents = false;
                base.OnExecuteUndo(application, persistedWorkbook, persistedWorksheet);
            }
            finally
            {
                // Restores the earlier setting rather than forcing it back on, so a caller that
                // had already turned events off keeps them off.
                application.EnableEvents = oldStatus;
            }
        }

        /// <summary>
        /// Creates an undostep to return to the prior state of the range.
        /// </summary>
        /// <param name="range">Range of cell(s) to undo.  This will create undo instructions for the range.
        /// The range can be either a single cell or a range and can be contiguous or discontinous.</param>
        /// <returns>A FaultedUndoStep if there is an exception during the creation of this step.</returns>
        public static UndoStep Create(Range range)
        {
            try
            {
                // Unlike the other factories, the null check sits inside the try, so a null range
                // gives a FaultedUndoStep instead of an exception.
                if (range == null)
                {
                    throw new ArgumentNullException("range", GlobalMessages.PARAMETER_CANNOT_BE_NULL);
                }
                
                return new ChartDataSheetUndoStep(range);
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex, "Error during creation of ChartDataSheetUndoStep.");
                return new FaultedUndoStep(ex);
            }
        }


    }
}
