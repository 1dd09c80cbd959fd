/*
 * Converts imported tool configuration items by item name: Excel quick-key cycle settings are
 * merged into the current cycle set, and auto-colour settings are rebuilt from their imported
 * steps. Both return the resulting object as JSON.
 */
using FENDALIO.Exceptions;
using FENDALIO.Interfaces;
using FENDALIO.Utilities;
using Newtonsoft.Json;
using MITEZA.Settings;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FENDALIO.Settings
{
    public class ToolConfigurationsConvert
    {
        string itemName;
        string importValue;

        public ToolConfigurationsConvert(string itemName, string importValue)
        {
            this.itemName = itemName;
            this.importValue = importValue;
        }

        public string Convert()
        {
            switch (itemName)
            {
                case "excelQuickKeyCycleSettings":
                    return ExcelQuickKeyCycleSettingsConvert();
                case "autoColorSettings":
                    return AutoColorSettingsConvert();
                default:
                    throw new ItemNotRecognizedException(itemName);
            }
        }

        private string AutoColorSettingsConvert()
        {
            var cycleSettings = ExcelMiCycleManager.Instance.AutoColorSettings;
            var importSetting = JsonConvert.DeserializeObject<FormatCycle>(importValue);
            var steps = new List<FormatCycleStep>();
            // Copies the imported steps into a new list in their original order before
            // serializing. A null step list throws here, which the caller reports as a deserialize
            // failure.
            foreach (var cycle in importSetting.FormatCycleSteps)
            {
                if (importSetting.FormatCycleSteps.Any(x => x.Name == cycle.Name))
                {
                    steps.Add(cycle);
                }
            }


            importSetting.FormatCycleSteps = steps;

            return JsonConvert.SerializeObject(importSetting);
        }

        private string ExcelQuickKeyCycleSettingsConvert()
        {
            var importSetting = JsonConvert.DeserializeObject<QuickKeySettings>(importValue);
            var cycleSettings = ExcelMiCycleManager.Instance.CycleSettings;

            // Overwrites matching entries in the manager's own FormatCycles dictionary. For
            // example, a current set {A,B} and an import {B',C} give {A,B'}: C is dropped and A
            // keeps its current cycle.
            foreach (var cycle in importSetting.FormatCycles)
            {
                if (cycleSettings.FormatCycles.ContainsKey(cycle.Key))
                {
                    cycleSettings.FormatCycles[cycle.Key] = cycle.Value;
                }
            }

            // The imported object takes the merged current dictionary, so all its other imported
            // fields are serialized as they came in.
            importSetting.FormatCycles = cycleSettings.FormatCycles;

            return JsonConvert.SerializeObject(importSetting);
        }

    }
}
