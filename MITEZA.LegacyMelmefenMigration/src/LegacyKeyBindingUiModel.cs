/*
 * Describes one entry that could not be migrated, holding its name, migration type and an optional
 * key mask. It renders the entry as text for display, turning the type into a localized label and
 * the key mask into an upper-case key combination.
 */
using FENDALIO.Interfaces;
using MITEZA.Settings.QuickKeySettings;
using System;
using System.Text;
using MITEZA.Localization;

namespace MITEZA.LegacyMelmefenMigration
{
    public class LegacyKeyBindingUiModel
    {
        public string Name { get; set; }
        public MigrationType Type { get; set; }
        public string KeyMask  {get; set; }

        public LegacyKeyBindingUiModel(string name, MigrationType type, string keyMask = null)
        {
            Name = name;
            Type = type;
            KeyMask = keyMask;
        }

        /// <summary>
        /// Produces Name, KeyMask and Type lines followed by a blank line, so several entries
        /// joined together read as separate paragraphs.
        /// </summary>
        public override string ToString()
        {
            var resultBuilder = new StringBuilder();
            resultBuilder.Append("Name: " + Name );
            resultBuilder.Append(Environment.NewLine);
            string keyMask = FormattedKeyMask(); 
            resultBuilder.Append("KeyMask: " + keyMask);
            resultBuilder.Append(Environment.NewLine);
            string type = MigrationTypeString();
            resultBuilder.Append("Type: " + type);
            resultBuilder.Append(Environment.NewLine);
            resultBuilder.Append(Environment.NewLine);
            return resultBuilder.ToString();
        }

       /// <summary>
       /// Method to get migration type string based on the migration type stored in the MigrationType enum
       /// </summary>
       /// <returns>Migration Type exapnded string</returns>
        public string MigrationTypeString()
        {
            // Types without a case here, such as Unknown, yield an empty string.
            string type = "";
            switch (Type)
            {
                case MigrationType.QCLKeyMask:
                    type = ResourceStrings.MelmefenToMIMigration_FailedMigration_MigrationType_QuickKey;
                    break;
                case MigrationType.QCLCycle:
                    type = ResourceStrings.MelmefenToMIMigration_FailedMigration_MigrationType_Cycle;
                    break;
                case MigrationType.QCLStyle:
                    type = ResourceStrings.MelmefenToMIMigration_FailedMigration_MigrationType_Style;
                    break;
                case MigrationType.QCLCustomMacro:
                    type = ResourceStrings.MelmefenToMIMigration_FailedMigration_MigrationType_Macro;
                    break;
            }
            return type;
        }

        /// <summary>
        /// Method to format Failed Migration keymask
        /// </summary>
        /// <returns>Formatted Key Mask</returns>
        public string FormattedKeyMask()
        {
            string keyMask = "";

            // Style failures are built without a key mask, so KeyMask is null for them and the
            // KeyMask line stays empty.
            if (KeyMask != null)
            {
                string keyCombination = this.KeyMask;
                string separator = " ";

                // Joins the keys with a single space and upper-cases the whole result before
                // returning it.
                keyMask = QuickKeyManager.GetParsedAndFormattedKeyCombination(keyCombination, separator, true, false).ToUpper();
            }
            return keyMask;
        }
    }
}
