/*
 * Parses two legacy settings XML strings, the Excel one first and then the PowerPoint one, and
 * runs every import step over each resulting document. Items that fail in any step are collected
 * in FailedQuickKey across both documents.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using FENDALIO.Logging;

namespace MITEZA.LegacyMelmefenMigration
{
    public class LegacyQuickKeySettingsImportManager
    {
        public List<LegacyKeyBindingUiModel> FailedQuickKey = new List<LegacyKeyBindingUiModel>();
        private const string USER_OFFICE_SETTINGS = "UserOfficeSettings";
        private readonly string KEYBINDING_DATA = "KeyBindingData";
        private readonly string STYLE_DATA = "CellStyleData";
        /// <summary>
        /// An exception in the first document is caught inside LegacySettingsLoadXml, so the second
        /// document is still imported.
        /// </summary>
        public LegacyQuickKeySettingsImportManager(string excelSettingsXml, string powerpointSettingsXml)
        {
            LegacySettingsLoadXml(excelSettingsXml);
            LegacySettingsLoadXml(powerpointSettingsXml);
        }
        private void LegacySettingsLoadXml(string settingsXml)
        {
            // Malformed XML, or an exception thrown by any import step, ends this document's
            // import at that point. Steps that already ran keep their changes, and the error is
            // only logged.
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(settingsXml);
                LegacyQuickKeySettingsImport(doc);
            } catch(Exception e)
            {
                Logger.Default.Error("Failed Load Legacy Quick key XML" + e.Message);
            }
        }

        private void LegacyQuickKeySettingsImport(XmlDocument doc)
        {
            // This constructor does its import and logs its own errors, so a failure there does
            // not stop the steps below.
            LegacyAdvancedQuickKeySettingsImport legacyAdvancedQuickKeySettingsImport = new LegacyAdvancedQuickKeySettingsImport(doc);
            // Import Quick keys
            LegacyQuickKeyStyleImport styleImport = new LegacyQuickKeyStyleImport(doc.GetElementsByTagName(STYLE_DATA));
            FailedQuickKey.AddRange(styleImport.FailedStylesUi);
            //Set what should be Imported.
            LegacyBindingDataParser legacyBindingDataParser = new LegacyBindingDataParser(doc.GetElementsByTagName(KEYBINDING_DATA));
            // Formats
            LegacyCustomCycleImport formatsImport = new LegacyCustomCycleImport(legacyBindingDataParser.LegacyCustomCycles);
            FailedQuickKey.AddRange(formatsImport.FailedDataUi);
            // Key bindings get the custom cycles from the parser along with the bindings, which
            // links the two imports through the parser's output.
            LegacyKeyBindingsImport legacyKeyBindingsImport = new LegacyKeyBindingsImport(legacyBindingDataParser.LegacykeyBindings, legacyBindingDataParser.LegacyCustomCycles);
            FailedQuickKey.AddRange(legacyKeyBindingsImport.FailedDataUi);
            LegacyImportCustomMacro legacyMacroImport = new LegacyImportCustomMacro(legacyBindingDataParser.LegacyCustomMacro);
            FailedQuickKey.AddRange(legacyMacroImport.FailedDataUi);
        }
    }
}
