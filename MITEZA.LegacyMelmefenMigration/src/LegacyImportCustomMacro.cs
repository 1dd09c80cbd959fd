using System.Collections.Generic;
using FENDALIO.Logging;

namespace MITEZA.LegacyMelmefenMigration
{
    /// <summary>
    /// This class initializes import of legacy mi37 custom macro object and call to ImportLegacyData methods.
    /// Currently this custom macro costum object can't be migrated to MI version 39. So all custom macro object will be added
    /// to the FailedDataUi objects
    /// </summary>
    public class LegacyImportCustomMacro : LegacyImportBase
    {
        public LegacyImportCustomMacro(List<LegacyKeyBindingData> LegacyCustomMacro) : base(LegacyCustomMacro)
        {
        }

        protected override void ImportLegacyData()
        {
            // No macro can be migrated, so every entry is reported as failed with its name, type
            // and converted key mask.
            foreach (var failedData in LegacyData)
                FailedDataUi.Add(new LegacyKeyBindingUiModel(failedData.Name, failedData.TypeUi, failedData.keyMask));
        }
    }
}
