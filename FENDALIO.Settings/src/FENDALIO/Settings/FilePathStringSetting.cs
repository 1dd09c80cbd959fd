/*
 * Stores a file or folder path as a registry token: the folder part goes into a registry value
 * named after the setting, and the setting keeps "[[name]]" plus any file name, which
 * StringSetting.GetValue expands back to a full path.
 */
using FENDALIO.Logging;
using FENDALIO.Utilities.Helper;
using Microsoft.Win32;
using System;
using System.IO;
using System.Linq;

namespace FENDALIO.Settings
{
    [Serializable]
    public class FilePathStringSetting : StringSetting
    {
        public override bool SetValue(object newValue)
        {
            var stringValue = newValue as string;
            var keyName = REGISTRY_KEY_PREFIX + this.SettingId.ToString();
            // For "C:\Reports\out.xlsx" with setting X, "C:\Reports" is saved under
            // "ZALLAREN_TOKEN_X" and Value becomes "[[ZALLAREN_TOKEN_X]]\out.xlsx"; a path with no
            // extension is taken as a folder and keeps only the token.
            if (!string.IsNullOrEmpty(stringValue) && !HasToken((string)newValue))
            {
                if (Path.GetExtension(stringValue) == "")
                    stringValue += Path.DirectorySeparatorChar;
                var filename = Path.GetFileName(stringValue);
                var directoryPath = Path.IsPathRooted( stringValue ) && !stringValue.Any(char.IsLetterOrDigit) ? Path.GetPathRoot(stringValue) : Path.GetDirectoryName(stringValue);
                // The registry value is written here at once, before the setting itself is saved.
                RegistryOfficeSettings.Default.Save(keyName, directoryPath);
                Value = START_TOKEN + keyName + END_TOKEN;
                if (Path.GetExtension(stringValue) != "")
                    Value = Value + Path.DirectorySeparatorChar + filename;
            }
            else
            {
                Value = newValue.ToString();
            }
            this.DatabaseValue = this.Value;

            if (this.OriginalValue != null && this.Value != null)
            {
                IsDirty = this.Value.ToUpper() != this.OriginalValue.ToUpper();
            }
            else
            {
                this.IsDirty = this.Value != this.OriginalValue;
            }
            return this.IsDirty;
        }
    }
}
