/*
 * Serializable data classes for scenarios. A ScenarioList holds scenarios both in a dictionary and
 * in a list; each ScenarioData holds its inputs, and each ScenarioInputData pairs a
 * "[Sheet]B2"-style address with the value to write. ScenarioData.Apply writes each input whose
 * sheet exists and whose address parses, and returns the undo steps it collected. ApplyValidation
 * throws when a target sheet is protected or hidden.
 */
using FENDALIO.ExcelUndo;
using FENDALIO.ExcelWrappers;
using FENDALIO.Exceptions;
using System;
using System.Collections.Generic;
using FENDALIO.Utilities;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace MITEZA.Scenarios
{
    [Serializable]
    public class ScenarioList
    {
        public Dictionary<string, ScenarioData> ScenarioDataList;
        public List<ScenarioData> Scenarios;  //Because dictionaries aren't serializable
        public bool isModified;
    }

    [Serializable]
    public class ScenarioData
    {
        public string Id { get; set; }
        public string ScenarioName { get; set; }
        public string Description { get; set; }
        public Dictionary<string, ScenarioInputData> ScenarioInputs { get; set; }
        public List<ScenarioInputData> ScenarioInputsList { get; set; }
        /// <summary>
        /// Getter-only, so it always returns "1.0" whatever data was loaded.
        /// </summary>
        public string Version => new Version("1.0").ToString();
        /// <summary>
        /// Reads only the ScenarioInputs dictionary, so it must be filled; ScenarioInputsList is
        /// not used here. Inputs whose sheet is missing or whose cell part fails to parse are
        /// skipped without error.
        /// </summary>
        public UndoStepAggregate Apply(Application app, Workbook wbk)
        {
            wbk.Activate();
            UndoStepAggregate undoSteps = new UndoStepAggregate();
            foreach (ScenarioInputData input in ScenarioInputs.Values)
            {
                Address address;
                using (Worksheets worksheets = wbk.Worksheets)
                {
                    if (worksheets.TryGetSheetByName(CellAddressValidationHelper.GetSheetName(input.Address), out Worksheet sheet))
                    {
                        using (sheet)
                        {
                            // app.GetRange is given only the cell part, such as "B2", so the
                            // target sheet is activated first.
                            sheet.Activate();
                            string addressString = CellAddressValidationHelper.GetAddress(input.Address);
                            if (Address.TryParse(app, addressString, out address, false))
                            {

                                using (Range range = app.GetRange(addressString))
                                {
                                    // The undo step is created before Value2 changes, and every
                                    // step goes into the aggregate returned to the caller.
                                    UndoStep step = RangeUndoStep.Create(range);
                                    undoSteps.Add(step);
                                    range.Value2 = input.Value;
                                }
                            }
                        }
                    }
                }
            }
            return undoSteps;
        }

        /// <summary>
        /// Unlike Apply, this looks sheets up in app.Worksheets rather than in a given workbook.
        /// Missing sheets are ignored, and the first protected or hidden target sheet throws.
        /// </summary>
        public void ApplyValidation(Application app)
        {
            foreach (ScenarioInputData input in ScenarioInputs.Values)
            {
                using (Worksheets worksheets = app.Worksheets)
                {
                    if (worksheets.TryGetSheetByName(CellAddressValidationHelper.GetSheetName(input.Address), out Worksheet sheet))
                    {
                        using (sheet)
                        {
                            if (sheet.IsProtected)
                                throw new ProtectedWorksheetException();
                            // Only the xlSheetHidden state is tested here.
                            if (sheet.Visible == ExcelSheetVisibility.xlSheetHidden)
                                throw new WorksheetHiddenForScenarios();
                        }
                    }
                }
            }
        }
    }

    [Serializable]
    public class ScenarioInputData
    {
        public string Id { get; set; }
        public string Address { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }

        public string WorksheetID { get; set; }
        public string WorksheetName { get; set; }
    }

    [Serializable]
    public class ScenarioAddressValidaterData
    {
        public string Address { get; set; }
        public bool IsValid { get; set; }
        public string CellName { get; set; }
        public string CurrentCellValue { get; set; }
    }
}
