using System;
using System.Collections.Generic;
using System.Linq;
using FENDALIO.Interfaces;
using FENDALIO.Settings;
using MITEZA.ExcelOfficeToolsManagerApi;
using MITEZA.StylesAndCyclesApi;

namespace MITEZA.LegacyMelmefenMigration
{
    /// <summary>
    /// This class initialize import of Legacy custom cycles to mi39
    /// It Redirects the flow to coorsponding private method for converting Legacy Cycles to MI compatible cycles.
    /// </summary>
    public class LegacyCustomCycleImport : LegacyImportBase
    {
        /// <summary>
        /// This list is filled during ImportLegacyData and written out in UpdateLegacyData. Because
        /// the base constructor runs both, this initializer must have run before them, which field
        /// initializers guarantee.
        /// </summary>
        private List<CustomFormatCycle> cycles = new List<CustomFormatCycle>();

        public LegacyCustomCycleImport(List<LegacyKeyBindingData> LegacyCustomCycles) : base(LegacyCustomCycles)
        {
        }

        protected override void ImportLegacyData()
        {
            if (LegacyData != null)
            {
                foreach (var melmefenData in LegacyData)
                {
                    try
                    {
                        var cycle = CustomCycleImport(melmefenData);
                        // A null result means the cycle had no resolvable styles. It has already
                        // been recorded as failed, so it is skipped here.
                        if (cycle != null) cycles.Add(cycle);
                    }
                    catch (Exception)
                    {
                        // A failure on one cycle is only logged, so the remaining cycles still
                        // import.
                        FENDALIO.Logging.Logger.Default.Error($"Failed To Import \"{melmefenData.Name}\" Custom Cycle");
                    }
                }
            }
        }

        /// <summary>
        /// updates value updated in ImportLegacyData to local data cache
        /// </summary>
        protected override void UpdateLegacyData()
        {
            using (IOfficeToolsManagerAdapter tools = ExcelOfficeToolsManagerAdapterFactory.Instance.CreateAdapter())
            using (IStylesAndCyclesAdapter stylesAndCycles = StylesAndCyclesAdapterFactory.Instance.CreateAdapter(tools))
            {
                foreach (var cycle in cycles)
                {
                    if (cycle != null)
                    {
                        // A name clash with another cycle is resolved by renaming this cycle, not
                        // by overwriting the existing one.
                        if (stylesAndCycles.IsCycleNameInUse(cycle.Name, cycle.Id))
                        {
                            cycle.Name = stylesAndCycles.GetNameForDuplicateCycle(cycle.Name);
                        }
                        CustomCycleLookup.Instance.SetCycle(cycle);
                    }
                }
            }
        }
        
        /// <summary>
        /// Reads legacy styles and calls CreateMICustomCycleObject to create cycles.
        /// </summary>
        /// <param name="cycleData">Legacy(mi37) formatcycle, to be migrated to new version(mi39)</param>
        /// <returns> Custom cycle object</returns>
        private CustomFormatCycle CustomCycleImport(LegacyKeyBindingData cycleData)
        {
            // The converted ids replace the originals on the data object, so the StyleIds of the
            // created cycle are in the new format.
            cycleData.styleIds = ConvertStyleIdFromMelmefenToMi(cycleData.styleIds);
            var styles = new List<FormatCycleStep>();
            foreach (var styleId in cycleData.styleIds)
                if (StylesMap.TryGetValue(styleId, out var style))
                    styles.Add(style);
            return CreateMiCustomCycleObject(styles, cycleData);
        }

        /// <summary>
        /// converts melmefen styleIds to mi style ids and returns them as a new list
        /// </summary>
        /// <param name="styleIds">List of style.</param>
        /// <returns>List of mi style Id</returns>
        private List<string> ConvertStyleIdFromMelmefenToMi(List<string> styleIds)
        {
            var miStyleIds = new List<string>();
            foreach (var styleIdentifier in styleIds)
            {
                string miStyleId = styleIdentifier;
                // User-defined style ids are kept unchanged. Built-in ids go through the legacy
                // map, and an unmapped id comes back null and is dropped below.
                if (!styleIdentifier.Contains("User-Style"))
                {
                    LegacyConstants.StylesMelmefenToMiId.TryGetValue(styleIdentifier, out miStyleId);
                }

                if (!String.IsNullOrEmpty(miStyleId)) { miStyleIds.Add(miStyleId); }
            }
            return miStyleIds;
        }

        /// <summary>
        /// prepares MI encoded cycle from melmefen cycle 
        /// </summary>
        /// <param name="styles">List of Steps String- here string is styleId string to be converted to CustomFormat Step when the key is pressed by user.</param>
        /// <param name="cycleData">Legacy(mi37) formatcycle, to be migrated to new version(mi39)</param>
        /// <returns>CustomFormatCycle</returns>
        private CustomFormatCycle CreateMiCustomCycleObject(
            List<FormatCycleStep> styles, LegacyKeyBindingData cycleData)
        {
            // A cycle with no steps is not created. Instead it is added to the failed list, and
            // null is returned.
            if (styles.Any())
                return new CustomFormatCycle()
                {
                    Name = cycleData.Name,
                    Id = cycleData.CommandID,
                    KeyMask = cycleData.keyMask,
                    StyleIds = cycleData.styleIds,
                    FormatCycleSteps = styles
                };

            _failedDataUi.Add(new LegacyKeyBindingUiModel(cycleData.Name, cycleData.TypeUi, cycleData.keyMask));
            return null;

        }
    }
}
