/*
 * Collects the undo data for one run of a style cycle on a range and holds it in static state
 * until it is handed to the undo service. RegisterCycleUndoStep builds and stores the step, and
 * DisposeCycleUndoStep later registers whatever step is stored, so the two are called in that
 * order around a cycle command. The static constructor also hooks the undo service's cycle event,
 * so undoing a cycle moves the recorded cycle position back by one.
 */
using System;

using FENDALIO.ExcelWrappers;
using FENDALIO.ExcelWrappers.Utils;
using FENDALIO.ExcelUndo;
using MITEZA.Localization;


namespace MITEZA.StylesAndCyclesApi
{
    public class UndoCycleAutomationActionHelper
    {
        /// <summary>
        /// The pending step and its label are shared across the process; a newer
        /// RegisterCycleUndoStep replaces them.
        /// </summary>
        protected static UndoStep CommandUndoStep { get; set; }
        protected static string CommandUndoText { get; set; }

        static UndoCycleAutomationActionHelper()
        {
            // Runs once before the class is first used, so the handler is attached once per
            // application domain.
            UndoService.UndoCurrentStyleInCycle += AdjustCurrentStyleIdDuringUndoProcess;
        }

        protected static void AdjustCurrentStyleIdDuringUndoProcess(object sender, UndoService.UndoCurrentStyleInCycleArgs data)
        {
            // Subtracts one from the current style index, for example 3 becomes 2, and records
            // that as the last used step for this cycle and address.
            int adjustedStyleId = Convert.ToInt32(data.CurrStyleId) - 1;
            RangeFormatCycleAutomationAction.SaveLastUsedCycleInfo(data.CycleId, adjustedStyleId.ToString(), data.RangeAddress);
        }

        public static void RegisterCycleUndoStep(Range range, RangeType rangeType, string cycleName, string address, string index)
        {
            // The aggregate always starts with the current-style step, then adds only what the
            // range type can change. Rows get a range step. Columns get widths plus column
            // grouping and visibility. Lines get heights plus row grouping and visibility. Any
            // other type gets range, widths, heights and column grouping.
            UndoStepAggregate undoSteps = new UndoStepAggregate();
            UndoStep curentStyleInCycleUndo = CurrentStyleInCycleUndoStep.Create(cycleName, address, index);
            undoSteps.Add(curentStyleInCycleUndo);

            switch (rangeType)
            {
                case RangeType.Row:
                    {
                        undoSteps.Add(RangeUndoStep.Create(range));
                        break;
                    }
                case RangeType.Column:
                    {
                        UndoStep columnWidthsUndoStep = ColumnWidthsUndoStep.Create(range, true);
                        undoSteps.Add(columnWidthsUndoStep);
                        UndoStep groupsAndVisibilityUndoStep = GroupsAndVisibilityUndoStep.Create(range, RowsColumnsMode.Column);
                        undoSteps.Add(groupsAndVisibilityUndoStep);
                        break;
                    }
                case RangeType.Line:
                    {
                        {
                            UndoStep rowHeightUndoStep = RowHeightsUndoStep.Create(range, true);
                            undoSteps.Add(rowHeightUndoStep);
                            UndoStep groupsAndVisibilityUndoStep = GroupsAndVisibilityUndoStep.Create(range, RowsColumnsMode.Row);
                            undoSteps.Add(groupsAndVisibilityUndoStep);
                            break;
                        }
                    }
                default:
                    {
                        undoSteps.Add(RangeUndoStep.Create(range));

                        UndoStep columnWidthsUndoStep = ColumnWidthsUndoStep.Create(range, true);
                        undoSteps.Add(columnWidthsUndoStep);

                        UndoStep rowHeightUndoStep = RowHeightsUndoStep.Create(range, true);
                        undoSteps.Add(rowHeightUndoStep);

                        UndoStep groupsAndVisibilityUndoStep = GroupsAndVisibilityUndoStep.Create(range, RowsColumnsMode.Column);
                        undoSteps.Add(groupsAndVisibilityUndoStep);
                        break;
                    }
            }

            RegisterCommandUndoOnSuccess(range, undoSteps, ResourceStrings.Excel_Undo_StyleCycle);
        }

        private static void RegisterCommandUndoOnSuccess(Range range, UndoStep undoStep, string undoText)
        {
            using (Worksheet ws = range.Worksheet)
            {
                // Expands the step to every sheet currently grouped with the range's sheet, then
                // keeps it without registering; the worksheet wrapper is disposed afterwards.
                undoStep = UndoStep.ExpandAcrossCurrentGroupedSheets(undoStep, ws);
                CommandUndoStep = undoStep;
                CommandUndoText = undoText;
            }
        }

        public static void DisposeCycleUndoStep(Application app)
        {
            if (CommandUndoStep != null)
            {
                // Registers the pending step as undoable under the stored label; nothing happens
                // when no step is pending.
                UndoService.RegisterUndoStep(app, CommandUndoStep, CommandUndoText, true);
            }
            else
            {
                if (CommandUndoStep != null)
                {
                    CommandUndoStep.Dispose();
                }
            }
        }

    }
}
