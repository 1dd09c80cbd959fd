/*
 * Holds one legacy entry read from the old settings, which can be a key binding, a cycle or a
 * custom macro. The legacy key string is converted to the MI key mask form as soon as the object
 * is built, and the raw Type string is mapped to a migration category for failure reporting.
 */
using FENDALIO.Interfaces;
using System;
using System.Collections.Generic;

namespace MITEZA.LegacyMelmefenMigration
{
    /// <summary>
    /// Class to serialize all legacy key bindings and cycles in the model.
    /// </summary>
    public class LegacyKeyBindingData
    {
        internal string Type { get; }

        internal string CommandID { get; }

        private string _name;

        internal string ApplicationName { get; }

        internal string keyMask { get; }

        internal List<string> styleIds { get; set; }

        internal string MacroName { get; }

        internal string MacroPath { get; }

        internal string Name
        {
            get
            {
                // An explicit name wins. Only a null or empty name falls back to the name mapped
                // from CommandID, and if that lookup misses, the empty name is returned.
                if (String.IsNullOrEmpty(_name) && LegacyConstants.LegacyMelmefenIdToNameMap.TryGetValue(CommandID, out string name)) return name;
                else return _name;
            }
        }

        internal MigrationType TypeUi
        {
            get
            {
                if (Type == "ProprietaryKeyBindingData" || Type == "ProprietaryRibbonControlKeyBindingData")
                    return MigrationType.QCLKeyMask;
                if (Type == "ProprietaryCycleData" || Type == "CustomCycleData")
                    return MigrationType.QCLCycle;
                if (Type == "CustomMacroKeyBindingData")
                    return MigrationType.QCLCustomMacro;
                return MigrationType.Unknown;
            }
        }

        /// <summary>
        /// Used for bindings and cycles. Because keyMask is converted here, a key string the helper
        /// cannot parse raises LegacyQuickKeyParseException and no object is created; for example
        /// "Control, Shift, F5" becomes "CS-F5".
        /// </summary>
        public LegacyKeyBindingData(string type, string commandId, string name, string keysString, string applicationName, List<string> styles = null)
        {
            Type = type;
            CommandID = commandId;
            _name = name;
            keyMask = LegacyQuickKeySettingsHelper.ConvertMELMEFENKeyMaskToMI(keysString, name);
            ApplicationName = applicationName;
            styleIds = styles;
        }

        /// <summary>
        /// Used for custom macros, so CommandID, ApplicationName and styleIds stay null.
        /// </summary>
        public LegacyKeyBindingData(string type, string name, string keysString, string macroName, string macroPath)
        {
            Type = type;
            _name = name;
            keyMask = LegacyQuickKeySettingsHelper.ConvertMELMEFENKeyMaskToMI(keysString, name);
            MacroName = macroName;
            MacroPath = macroPath;
        }
    }
}
