namespace WELRINIX.Clients.Office.Excel
{
    using System.CodeDom.Compiler;
    using System.Configuration;

    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
    internal sealed class ExcelSettingsOverrides : ApplicationSettingsBase
    {
        private static ExcelSettingsOverrides defaultInstance = (ExcelSettingsOverrides)SettingsBase.Synchronized(new ExcelSettingsOverrides());

        public static ExcelSettingsOverrides Default
        {
            get
            {
                return defaultInstance;
            }
        }
    }
}
