/*
 * Opens the auto-color cycle settings window. It gets an adapter from the shared factory, parses
 * the adapter's quick-key JSON into view models, picks the entry for the auto-color selection
 * command, and shows the window with that entry and the adapter.
 */
using System.Collections.Generic;

using FENDALIO.Interfaces;
using FENDALIO.OfficeAutomation;
using FENDALIO.Utilities;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.OfficeToolsManagerQKSettingsUi.Excel.AutoColor;


namespace MITEZA.ExcelOfficeToolsManagerApi
{
    public class LaunchAutocolorCycleSettingsAutomationAction : OfficeAutomationAction
    {
        public LaunchAutocolorCycleSettingsAutomationAction()
            : base("LaunchAutoColorCycleSettings", "PRODUCTIVITY", true, true, true, true, true, OfficeAutomationActionType.AddinUi)
        {
        }

        protected override void AutomationTask()
        {
            var adapter = ExcelOfficeToolsManagerAdapterFactory.Instance.CreateAdapter();

            // List.Find returns null when no entry matches, and that null is passed on to the
            // view.
            var icon = JsonUtilities.ParseJson<List<QuickKeyViewModel>>(adapter.QuickKeys).Find(x => x.CommandId == ExcelCommandIds.AutoColorSelection);

            // The using block disposes the view once ShowOfficeForm returns.
            using (var view = new AutoColorCycleView(icon, adapter))
            {
                view.ShowOfficeForm(null, false);
            }
        }
    }
}
