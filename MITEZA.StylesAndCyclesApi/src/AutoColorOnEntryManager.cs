/*
 * Keeps one shared manager that listens to Excel sheet-change events and runs an auto-color action
 * on each changed range when the feature is on. Initialize builds the manager and subscribes its
 * handler. Instance stays null until Initialize has run. Dispose unsubscribes, so later edits are
 * no longer colored.
 */
using FENDALIO.Automation;
using FENDALIO.ExcelWrappers;
using FENDALIO.Logging;
using FENDALIO.Settings;
using MITEZA.ExcelAutomation;
using MITEZA.ExcelWrappers;
using MITEZA.Notification;
using MITEZA.OfficeToolsManagerApi;
using MITEZA.Settings;
using MITEZA.Utilities;
using System;

namespace MITEZA.StylesAndCyclesApi
{
  public class AutoColorOnEntryManager : IDisposable
  {
    private ExcelAutomationContext _automationContext;

    private static AutoColorOnEntryManager _instance;
    public static AutoColorOnEntryManager Instance
    {
      get
      {
        return _instance;
      }
    }

    public static void Initialize(Application application)
    {
      _instance = new AutoColorOnEntryManager(new ExcelAutomationContext(application, null));
    }

    private AutoColorOnEntryManager(ExcelAutomationContext automationContext)
    {
      _automationContext = automationContext;
      // Subscribing in the constructor means every manager created by Initialize starts reacting
      // to edits at once.
      _automationContext.ExcelApplication.OnSheetChangeEvent += AutoColorOnEntryHelper;
    }

    private void AutoColorOnEntryHelper(Worksheet worksheet, Range selection)
    {
      // Coloring runs only when the setting is on and Excel has both DisplayAlerts and
      // ScreenUpdating enabled. Changes made while either is off are left uncolored.
      if (CoreSettings.Instance.AutoColorOnEntryEnabled && _automationContext.ExcelApplication.DisplayAlerts && _automationContext.ExcelApplication.ScreenUpdating)
      {
        // The changed range is the target. The format cycle is read from ExcelMiCycleManager on
        // every change, so updated settings apply to the next edit.
        AutomationAction autoColorAction = new AutoColorRangeAutomationAction(_automationContext, selection, "AutoColorOnEntry", "FORMATTING", ExcelMiCycleManager.Instance.AutoColorSettings);
        autoColorAction.Execute();
      }
    }

    public void Dispose()
    {
      _automationContext.ExcelApplication.OnSheetChangeEvent -= AutoColorOnEntryHelper;
    }
  }
}
