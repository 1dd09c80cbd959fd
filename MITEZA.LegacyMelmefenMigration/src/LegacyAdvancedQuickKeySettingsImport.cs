using System;
using System.Collections.Generic;
using System.Xml;
using Newtonsoft.Json;
using FENDALIO.Interfaces;
using FENDALIO.Logging;
using FENDALIO.Utilities;
using FENDALIO.Settings;
using MITEZA.StylesAndCyclesApi;
using MITEZA.ExcelOfficeToolsManagerApi;

namespace MITEZA.LegacyMelmefenMigration
{
    /// <summary>
    /// This class imports Excel/PPT's AdvancedQuickkeySettings from the old settings
    /// </summary>
    public class LegacyAdvancedQuickKeySettingsImport
    {
        /// <summary>
        /// Legacy tag names looked up anywhere in the document; only the first match of each is
        /// read.
        /// </summary>
        private const string DISABLE_F1_KEY = "DisableF1Key";
        private const string AUTO_TRACE_PRECEDENTS = "AutoTracePrecedents";
        private const string AUTO_TRACE_DEPENDENTS = "AutoTraceDependents";
        private const string ZOOM_DECREASE_PERCENTAGE = "ZoomDecreasePercentage";
        private const string ZOOM_INCREASE_PERCENTAGE = "ZoomIncreasePercentage";
        private const string SETTINGS = "Settings";

        /// <summary>
        /// Set once by the constructor and may be null, in which case nothing is imported.
        /// </summary>
        private XmlDocument _settingsDoc;
        /// <summary>
        /// Only the Excel settings document has a "Settings" element, so finding one is taken to
        /// mean Excel rather than PowerPoint.
        /// </summary>
        private bool IsExcelSettings // if it is excel settings this will return true, otherwise it will return false
        {
            get
            {
                XmlNode settingsNode;
                return GetFirstNodeByTagName(_settingsDoc, SETTINGS, out settingsNode); // we reuse this method to find out which settings we have
            }
        }

        /// <summary>
        /// Class List of AutoColors 
        /// Note that the list should be in the same order (1:1 pairing) with the predefined "AutoColorSettingsData" class from schema
        /// </summary>
        private readonly List<string> AUTOCOLOR_IMPORT_IDS = new List<string>
        {
            "Inputs",
            "PartialInputs",
            "Formulas",
            "Functions",
            "SameWorksheetLinks",
            "OtherWorksheetLinks",
            "ExternalWorkbookLinks",
            "Hyperlinks",
        };

        /// <summary>
        /// Import the advanced settings from the settings
        /// </summary>
        /// <param name="doc"></param>
        public LegacyAdvancedQuickKeySettingsImport(XmlDocument doc)
        {
            // Any exception from the import is logged and swallowed, so the constructor never
            // throws and settings applied before the failure stay applied.
            _settingsDoc = doc;
            try
            {
                if (_settingsDoc != null)
                {
                    ImportSettingsData();
                }
            }
            catch (Exception ex)
            {
                Logger.Default.Error("Failed to Migrate Advanced Settings" + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Retrieves the first node that is associated with a tag name
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="tagName"></param>
        /// <param name="node"></param>
        /// <returns></returns>
        private static bool GetFirstNodeByTagName(XmlDocument doc, string tagName, out XmlNode node)
        {
            // Node stays null when the tag is missing, so callers must check the return value
            // before using it.
            node = null;
            XmlNodeList nodeList = doc.GetElementsByTagName(tagName);
            if (nodeList.Count > 0)
            {
                node = nodeList.Item(0);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Finds a node by its tag name (assumes there is at most 1 such node) in the given document and extracts the node's innertext as an integer
        /// </summary>
        /// <param name="doc">the XmlDocument to search in</param>
        /// <param name="tagName">the name of the tag to look for</param>
        /// <param name="value">the integer  value to populate with the node's innertext</param>
        /// <returns>true on success, false on failure to append or parse the node's innertext</returns>
        private static bool TryGetIntValueByTagName(XmlDocument doc, string tagName, out int value)
        {
            // On a missing tag or unparsable text the caller gets false and must ignore the -1;
            // for example "150" yields 150, "15%" yields false.
            value = -1;
            XmlNode node;
            if (!GetFirstNodeByTagName(doc, tagName, out node))
                return false;
            return Int32.TryParse(node.InnerText, out value);
        }

        /// <summary>
        /// Finds a node by its tag name (assumes there is at most 1 such node) in the given document and extracts the node's innertext as a bool
        /// </summary>
        /// <param name="doc">the XmlDocument to search in</param>
        /// <param name="tagName">the name of the tag to look for</param>
        /// <param name="value">the bool value to populate with the node's innertext</param>
        /// <returns>true on success, false o failure to append or parse the node's innertext</returns>
        private static bool TryGetBoolValueByTagName(XmlDocument doc, string tagName, out bool value)
        {
            // Boolean.TryParse accepts only "True"/"False" in any case with surrounding
            // whitespace, so "1" or "yes" is treated as not found.
            value = false;
            XmlNode node;
            if (!GetFirstNodeByTagName(doc, tagName, out node))
                return false;
            return Boolean.TryParse(node.InnerText, out value);
        }

        /// <summary>
        /// Main method that imports the settings
        /// </summary>
        private void ImportSettingsData()
        {
            // Each zoom value is applied independently; a missing or bad one leaves the current
            // setting untouched.
            int intValue;
            if (TryGetIntValueByTagName(_settingsDoc, ZOOM_INCREASE_PERCENTAGE, out intValue))
            {
                CoreSettings.Instance.IncreaseZoomPercentage = intValue;
            }

            if (TryGetIntValueByTagName(_settingsDoc, ZOOM_DECREASE_PERCENTAGE, out intValue))
            {
                CoreSettings.Instance.DecreaseZoomPercentage = intValue;
            }

            bool boolValue;
            // the F1 key setting is only applied when these are excel settings
            if (TryGetBoolValueByTagName(_settingsDoc, DISABLE_F1_KEY, out boolValue) && IsExcelSettings)
            {
                // The legacy flag disables the key while the new one enables it, so the value is
                // inverted: DisableF1Key true gives EnableF1Key false.
                CoreSettings.Instance.EnableF1Key = !boolValue;
            }

            // Runs after the zoom and F1 settings, so a failure in these later imports still keeps
            // those earlier values.
            ImportAutoTraceSetting(); // auto trace
            ImportAutoColorSettings(); // autocolor crap
        }

        /// <summary>
        /// Import autoColor related settings and styles
        /// In addition to updating the user setting codes; this function also updates the commands as follows (based on the updated settings!)
        ///        1. "AutoColorCycle" -- the cycle for the 8 AutoColor instances.
        ///        2. "AutoColor"      -- the actual AutoColor key command.
        /// </summary>
        private void ImportAutoColorSettings()
        {
            // convert the AutoColorData from the old setting xml to the new setting format
            XmlNode autoColorNode = _settingsDoc.GetElementsByTagName("AutoColorSettingsData").Item(0);
            // A missing node or one that fails to deserialize skips all auto colour work, leaving
            // cycles and general options unchanged.
            AutoColorSettingsData autoColorSetting;
            if (autoColorNode == null ||
                !XMLHelper.TryAddHeaderAndDeserializeXml(autoColorNode.OuterXml, out autoColorSetting))
            {
                return;
            }
            // Built only after the auto colour data is known to be present.
            IOfficeToolsManagerAdapter adapter = ExcelOfficeToolsManagerAdapterFactory.Instance.CreateAdapter();
            // set the corresponding general AutoColor settings 
            CoreSettings.Instance.DontAutoColorText = autoColorSetting.ExceptAutoColorText;
            CoreSettings.Instance.DontAutoColorDates = autoColorSetting.ExceptAutoColorDates;
            CoreSettings.Instance.AutoColorOnEntryEnabled = autoColorSetting.AutoColorCellsOnEntry;

            // we have 8 styles to import from the defined autoColorSetting data
            List<string> formatColors = new List<string> {
                autoColorSetting.InputsColor.ColorString,
                autoColorSetting.PartialInputsColor.ColorString,
                autoColorSetting.FormulasColor.ColorString,
                autoColorSetting.MELMEFENFunctionsColor.ColorString,
                autoColorSetting.SameWorksheetLinksColor.ColorString,
                autoColorSetting.OtherWorksheetLinksColor.ColorString,
                autoColorSetting.ExternalWorkbookLinksColor.ColorString,
                autoColorSetting.HyperlinksColor.ColorString,
            };
            // Command names looked up in the tools manager; they must match existing commands.
            string autoColorCycleCmdName = "AutoColorCycle";
            string autoColorCmdName = "AutoColor";
            // The existing cycle supplies the template steps; it must have at least 8 steps or
            // indexing below throws and the whole import is abandoned by the constructor's catch.
            FormatCycle autoColorCycle = JsonConvert.DeserializeObject<FormatCycle>(adapter.GetFormatCycleByCommandName(autoColorCycleCmdName));

            // update the autocolor cycle's individual cycle (i.e., AutoColor instances)
            List<FormatCycleStep> cycleSteps = new List<FormatCycleStep>();
            List<FormatChange> changes = new List<FormatChange>();
            // Index i pairs formatColors, the existing cycle steps and AUTOCOLOR_IMPORT_IDS, so
            // all three lists must keep the same order of 8 entries.
            for (int i = 0; i < 8; ++i)
            {
                string color = formatColors[i];
                // Cloned so the template step taken from the existing cycle is not modified; only
                // its format changes are replaced below.
                var cycleStep = JsonUtilities.JsonClone(autoColorCycle.FormatCycleSteps[i]);
                cycleStep.FormatChanges =
                    new FormatChangesList
                    {
                        FormatChanges = new List<FormatChange>
                        {
                            new FormatChange("FontColor", color)
                        }
                    };
                cycleSteps.Add(cycleStep);
                // also update the list of FormatChanges to update the actual AutoColor key's format 
                FormatChange change = new FormatChange(AUTOCOLOR_IMPORT_IDS[i], color);
                changes.Add(change);
            }
            // update the AutoColorCycle collection item in UIManager, i.e. the users' setting
            adapter.UpdateFormatCycleByCommandName(autoColorCycleCmdName, JsonUtilities.ToJson(cycleSteps, true, false));
            // update the whole AutoColor FormatCycles
            FormatCycle newAutoColorCycle =
                new FormatCycle(autoColorCmdName, true)
                {
                    FormatCycleSteps = new List<FormatCycleStep>
                    {
                        new FormatCycleStep(autoColorCmdName, new FormatChangesList { FormatChanges = changes }, true, false)
                    }
                };
            // update the AutoColor cycle collection item in UIManager, i.e. the users' setting
            adapter.UpdateAutoColorSettings(JsonUtilities.ToJson(newAutoColorCycle, true, false));
        }

        /// <summary>
        /// Checks to see ifthe preferences to auto trace precendets and dependents was set
        /// If it is set, this will set the TraceOptionAutoTrace to false
        /// </summary>
        private void ImportAutoTraceSetting()
        {
            bool isTracePrecedents;
            bool isTraceDependents; 
            if ((TryGetBoolValueByTagName(_settingsDoc, AUTO_TRACE_PRECEDENTS, out isTracePrecedents) && isTracePrecedents) || (TryGetBoolValueByTagName(_settingsDoc, AUTO_TRACE_DEPENDENTS, out isTraceDependents) && isTraceDependents))
            {
                // Either legacy option set to true turns the new auto trace option off; when both
                // are false or missing the current value is kept.
                CoreSettings.Instance.TraceOptionAutoTrace = false;
            }
        }
    }
}
