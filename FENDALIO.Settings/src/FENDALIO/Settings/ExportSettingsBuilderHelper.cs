/*
 * Builds the list of settings objects written out on export. Each category object is created,
 * filled from storage through SetExportValue, and then turned into a key plus item-value
 * dictionary through ExportObject. The full export always takes all five categories for Excel,
 * PowerPoint and Word. The shared-settings path keeps only the applications and categories whose
 * flags are set in the model.
 */
using System.Collections.Generic;

namespace FENDALIO.Settings
{
    public static class ExportSettingsBuilderHelper
    {
        public static List<SettingsJsonObject> CreateSettingsValues()
        {
            var valueList = new List<SettingsJsonObject>();
            // ExportObject only reads Value, so the categories must already be filled; both
            // builder methods call SetExportValues before returning for that reason.
            var categoryList = BuildSetttingsCategories();
            foreach (var category in categoryList)
            {
                valueList.Add(category.ExportObject);
            }
            return valueList;
        }


        public static List<SettingsJsonObject> CreateSettingsValuesForSharedSettings(SharedSettingsModel sharedSettingsModel)
        {
            var valueList = new List<SettingsJsonObject>();
            var categoryList = BuildSettingsCategoriesForSharedSettings(sharedSettingsModel);
            foreach (var category in categoryList)
            {
                valueList.Add(category.ExportObject);
            }
            return valueList;
        }

        private static List<OfficeSettingsBase> BuildSetttingsCategories()
        {
            List<OfficeSettingsBase> setttingsCategories = new List<OfficeSettingsBase>();
            // The order of the Add calls below sets the order of entries in the exported list.
            List<string> officeApps = new List<string> { "Excel", "PowerPoint", "Word" };

            setttingsCategories.Add(new QuickKeyBindingSettings(officeApps));
            setttingsCategories.Add(new ToolConfigurationSettings(officeApps));
            setttingsCategories.Add(new LinkingSettings());
            setttingsCategories.Add(new ColorPaletteSettings());
            setttingsCategories.Add(new FavoriteToolsSettings(officeApps));

            SetExportValues(setttingsCategories);
            return setttingsCategories;
        }

        private static List<OfficeSettingsBase> BuildSettingsCategoriesForSharedSettings(SharedSettingsModel sharedSettingsModel)
        {
            // With no application flag set this list stays empty, and the per-application
            // categories then export an empty dictionary. Example: Excel and QuickKeyAssignments
            // alone give one QuickKeyBindingSettings entry holding excelKeyBindings,
            // ExcelCustomFormatCycles and ExcelCustomFormatStyles.
            List<string> officeApps = new List<string>();

            if (sharedSettingsModel.Excel)
            {
                officeApps.Add("Excel");
            }
            if (sharedSettingsModel.PowerPoint)
            {
                officeApps.Add("PowerPoint");
            }
            if (sharedSettingsModel.Word)
            {
                officeApps.Add("Word");
            }

            List<OfficeSettingsBase> settings = new List<OfficeSettingsBase>();

            if (sharedSettingsModel.QuickKeyAssignments)
            {
                settings.Add(new QuickKeyBindingSettings(officeApps));
            }
            if (sharedSettingsModel.ToolConfiguration)
            {
                settings.Add(new ToolConfigurationSettings(officeApps));
            }
            if (sharedSettingsModel.LinkingSettings)
            {
                settings.Add(new LinkingSettings());
            }
            if (sharedSettingsModel.CorporateColorSettings)
            {
                settings.Add(new ColorPaletteSettings());
            }
            if (sharedSettingsModel.FavoriteTools)
            {
                settings.Add(new FavoriteToolsSettings(officeApps));
            }

            SetExportValues(settings);
            return settings;
        }

        private static void SetExportValues(List<OfficeSettingsBase> categories)
        {
            foreach (var category in categories)
            {
                // Items that cannot be read from storage are logged and left out of the
                // dictionary; they do not stop the export.
                category.SetExportValue();
            }
        }
    }
}
