/*
 * Holds the auto-color settings for the migration and parses legacy key-binding XML elements. The
 * parser sorts each element into one of three lists by its i:type attribute: custom macros, custom
 * cycles with their style ids, and plain command bindings. Parsing runs once, from the
 * constructor, so the public lists are already filled when construction returns, and a null node
 * list leaves them empty. Each element is parsed inside its own try block, so an element that
 * fails is logged and skipped while the others still parse.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using FENDALIO.Exceptions;
using FENDALIO.ExcelWrappers;
using FENDALIO.Logging;
using FENDALIO.Utilities;

namespace MITEZA.LegacyMelmefenMigration
{
    /// <summary>
    /// Property bag with one color entry per kind of cell content, plus flags for content kept out
    /// of auto-coloring. The empty constructor leaves every color entry null and every flag false.
    /// </summary>
    public class AutoColorSettingsData
    {
        public ColorEntitySettingsData PartialInputsColor { get; set; }
        public ColorEntitySettingsData MELMEFENFunctionsColor { get; set; }
        public ColorEntitySettingsData InputsColor { get; set; }
        public ColorEntitySettingsData ExternalWorkbookLinksColor { get; set; }
        public ColorEntitySettingsData OtherWorksheetLinksColor { get; set; }
        public ColorEntitySettingsData SameWorksheetLinksColor { get; set; }
        public ColorEntitySettingsData HyperlinksColor { get; set; }
        public ColorEntitySettingsData FormulasColor { get; set; }
        public bool ExceptAutoColorText { get; set; }
        public bool ExceptAutoColorDates { get; set; }
        public bool ExceptAutoColorBulletsAndNumbering { get; set; }
        public bool AutoColorCellsOnEntry { get; set; }
        public AutoColorSettingsData() { }
    }

     public class LegacyBindingDataParser
    {
        
        /// <summary>
        /// Set only when the constructor gets a non-null list, and read only during
        /// deserialization.
        /// </summary>
        System.Xml.XmlNodeList bindingXml;
        readonly string KEYS_STRING = "KeysString";
        readonly string NAME = "Name";
        readonly string COMMANDID = "CommandID";
        /// <summary>
        /// GetNamedItem matches this qualified name literally, so the attribute must use the "i"
        /// prefix.
        /// </summary>
        readonly string TYPE = "i:type";
        readonly string STYLE_ID_STRING = "StyleIds";

        public List<LegacyKeyBindingData> LegacykeyBindings = new List<LegacyKeyBindingData>();
        public List<LegacyKeyBindingData> LegacyCustomCycles = new List<LegacyKeyBindingData>();
        readonly string MACRO_NAME = "MacroName";
        readonly string MACRO_PATH = "MacroPath";
        public List<LegacyKeyBindingData> LegacyCustomMacro = new List<LegacyKeyBindingData>();

        public LegacyBindingDataParser(System.Xml.XmlNodeList bindingXml)
        {
            if (bindingXml != null)
            {
                this.bindingXml = bindingXml;
                QuickKeyBindingDeserialize();
            }
        }

        void QuickKeyBindingDeserialize()
        {

            foreach (XmlElement element in bindingXml)
            {
                try
                {
                    if (element == null)
                    {
                        FENDALIO.Logging.Logger.Default.Info("No KeyBinding Elements found in CAPIQ");
                    }

                    // A missing type attribute or child element throws NullReferenceException
                    // here, and the catch below handles it. Because every Add comes last, a
                    // failing element adds nothing to any list.
                    string type = element.Attributes.GetNamedItem(TYPE).Value;
                    string commandId;

                    string keystring = element[KEYS_STRING].InnerText;
                    string name = element[NAME].InnerText;

                    // Macro bindings store the macro name and path instead of a command id and
                    // parent node name.
                    if (type == "CustomMacroKeyBindingData")
                    {
                        string macroName = element[MACRO_NAME].InnerText;
                        string macroPath = element[MACRO_PATH].InnerText;
                        LegacyCustomMacro.Add(new LegacyKeyBindingData(type, name,keystring ,macroName,macroPath));
                    }
                    else
                    {

                        commandId = element[COMMANDID].InnerText;
                        // The name of the enclosing node is stored with each command binding and
                        // each cycle.
                        string nodeName = element.ParentNode.Name;
                        
                        if (type == "CustomCycleData")
                        {
                            List<string> stylesInCycle = GetStylesForCustomCycle(type, element);

                            LegacyCustomCycles.Add(new LegacyKeyBindingData(type, commandId, name, keystring, nodeName, stylesInCycle));
                        }
                        else
                        {
                            LegacykeyBindings.Add(new LegacyKeyBindingData(type, commandId, name,keystring, nodeName, null));
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Parse exceptions are logged with their stack trace, and any other exception
                    // with a generic message.
                    if (ex is FENDALIO.Exceptions.LegacyQuickKeyParseException)
                    {
                        FENDALIO.Logging.Logger.Default.Error(ex.Message + ex.StackTrace);
                    }
                    else
                    {
                        FENDALIO.Logging.Logger.Default.Error("Unable to Deserialize KeyBinding Elements" + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Collects the inner text of each child of the StyleIds element, in document order. For
        /// example, three children give a three-item list. Any other type gives an empty list. A
        /// missing StyleIds element throws, and the caller's catch skips that cycle.
        /// </summary>
        private List<string> GetStylesForCustomCycle(string type, XmlElement cycle)
        {
            List<string> stylesInCycles = new List<string>();
            if (type == "CustomCycleData")
            {

                foreach (XmlElement b in cycle[STYLE_ID_STRING].ChildNodes)
                {
                    stylesInCycles.Add(b.InnerText);
                }

            }
            return stylesInCycles;

        }

    }

}
