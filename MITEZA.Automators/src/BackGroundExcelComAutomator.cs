using System;
using System.Collections.Generic;
using System.Management;
using System.Threading;

using FENDALIO.ExcelWrappers;
using FENDALIO.Logging;
using FENDALIO.OfficeWrappers;
using FENDALIO.Settings;
using FENDALIO.SystemConfiguration;
using FENDALIO.Utilities.Helper;

using MITEZA.Utilities;
using AddIn = FENDALIO.ExcelWrappers.AddIn;
using AddIns = FENDALIO.ExcelWrappers.AddIns;
using Application = FENDALIO.ExcelWrappers.Application;
using Workbook = FENDALIO.ExcelWrappers.Workbook;

namespace MITEZA.Automators
{
  /// <summary>
  ///   Provides file functionality for automating the retrival of <see cref="IOfficeFile" />s provided by an office application(Excel) through COM.
  /// </summary>
  /// <remarks>
  ///   NOTE: Provides functionality for interacting with <see cref="Application"/>s in the background, which may be visible.
  /// </remarks>
  public class BackGroundExcelComAutomator : ExcelComApiAutomator
  {
    /// <summary>
    /// One saved state per application opened, restored in reverse order on dispose.
    /// </summary>
    private readonly Stack<ExcelState> _applicationStates = new Stack<ExcelState>();
    private readonly bool _enablePlugins;
    private bool _disposed;

    /// <summary>
    ///   Initializes a new instance of the <see cref="BackGroundExcelComAutomator" /> class.
    /// </summary>
    public BackGroundExcelComAutomator()
      : base(promptForPasswordIfProtected: false)
    {
      _enablePlugins = false;
    }
    protected BackGroundExcelComAutomator(bool enablePlugins)
      : base(promptForPasswordIfProtected: false)
    {
      _enablePlugins = enablePlugins;
    }

    protected override void OnOpenApplicationFinished(Application applicationOpened, bool newApplicationWasCreated)
    {
      // Only an application this automator started is closed on dispose; an attached one belongs
      // to the user.
      applicationOpened.CloseOnDispose = newApplicationWasCreated;
      var state = new ExcelState(applicationOpened);
      if(!newApplicationWasCreated)
      {
        // The page-break view is set only when attaching to an existing application.
        state.ActiveWindowView = ExcelState.ExcelWindowView.xlPageBreakPreview;
      }

      state.ScreenUpdating = ExcelState.ExcelStatus.xlOff;
      state.DisplayAlerts = ExcelState.ExcelStatus.xlOff;
      state.BackgroundErrorChecking = ExcelState.ExcelStatus.xlTrue;
      state.DisplayCommentIndicator = ExcelState.ExcelCommentDisplayMode.xlNoCommentIndicator;

      //Leave dirty on save. The plug-in doesn't save the file, so no need to restore the selection. Also would cause dirty bit to be false.
      state.MaintainSavedState = false;
      state.MaintainSelection = false;


      // Push applies these settings now and saves the previous values for the matching Pop in
      // Dispose.
      state.Push();
      _applicationStates.Push(state);
    }

    protected override Application CreateNewExcelApplication(string fullFileName = null)
    {
      if(_enablePlugins)
      {
        // Plugin startup settings are written before the application is created so its startup
        // sees them.
        GlobalSettings.Instance.EnablePluginStartupFor2013Automation();
        GlobalSettings.Instance.EnableInExcelStartupCode();
        RegistryOfficeSettings.Default.DisableExcelPrompts = true;
      }
      else
      {
        // Plugin startup is disabled globally here and re-enabled unconditionally in Dispose.
        GlobalSettings.Instance.DisablePluginStartup();
      }
      Application app = Application.CreateNewApplication(true);
      if(_enablePlugins)
      {
        EnableAddinsAndWait(app);
      }
      return app;
    }

    public void DisablePluginForUpdate()
    {
      // Clears the update-links flag only when plugins are disabled; Dispose always sets it back
      // to true.
      if(!_enablePlugins && RegistryOfficeSettings.Default.PluginEnabledForUpdateLinks)
      {
        RegistryOfficeSettings.Default.PluginEnabledForUpdateLinks = false;
      }
    }

    private void FlashExcelVisibilityToInitializeExcelWindows(Application app)
    {
      //Note: This is needed when the Excel application doesn't re-paint the window cells when updating the link.
      // Excel usually recognizes that a workbook's named range references to a worksheet have been modified and repaints the worksheet that is being displayed to reflect the change.
      if(IsRunningOnVM() == true)
      {
        // On a matched machine it is shown first and then minimized; otherwise minimized first,
        // then shown.
        app.Visible = true;
        //Excel's WindowState property use an int32 enum to set the window state. Use Microsoft.Office.Interop.Excel.Constants.xlMinimized
        app.WindowState = FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelWindowState.xlMinimized;
      }
      else
      {
        //Excel's WindowState property use an int32 enum to set the window state. Use Microsoft.Office.Interop.Excel.Constants.xlMinimized
        app.WindowState = FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelWindowState.xlMinimized;

        app.Visible = true;
      }

      // Always ends hidden whichever branch ran.
      app.Visible = false; 
    }

    private bool IsRunningOnVM()
    {

      using(ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * from Win32_ComputerSystem"))
      {
        using(ManagementObjectCollection collection = searcher.Get())
        {
          foreach(ManagementObject obj in collection)
          {
            // Manufacturer is lowered once; a null Manufacturer or Model value throws here.
            string manufacturer = obj["Manufacturer"].ToString().ToLower();
            if(manufacturer == "microsoft corporation" || (manufacturer.ToLower().Contains("vmware") || manufacturer.ToLower().Contains("dell") || (obj["Model"].ToString() == "VirtualBox" )))
            {
              return true;
            }
          }
        }
      }
      return false;
    }

    protected override void OnOpenFileFinished(Workbook fileOpened, bool fileAlreadyOpen)
    {
      // Workbooks this automator opened are closed on dispose; ones the user already had open are
      // left.
      fileOpened.CloseOnDispose = !fileAlreadyOpen;
    }

    protected override Workbook AddNewFileImpl()
    {
      Workbook workbook = base.AddNewFileImpl();
      // A newly added workbook is always closed on dispose.
      workbook.CloseOnDispose = true;
      return workbook;
    }

    /// <summary>
    ///   Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
    /// </summary>
    public override void Dispose()
    {
      // The sleep runs even if already disposed.
      Thread.Sleep(RegistryOfficeSettings.Default.ExcelComAutomatorSleepBeforeDispose);
      if(_disposed)
        return;

      try
      {
        while(_applicationStates.Count > 0)
        {
          // The outer Pop removes the saved state and the inner Pop restores the application's
          // settings, newest first.
          _applicationStates.Pop().Pop();
        }
        base.Dispose();
      }
      finally
      {
        // Global and registry settings are restored even if restoring state or base disposal
        // throws.
        GlobalSettings.Instance.EnablePluginStartup();
        RegistryOfficeSettings.Default.DisableExcelPrompts = false;
        if(!RegistryOfficeSettings.Default.PluginEnabledForUpdateLinks)
        {
          RegistryOfficeSettings.Default.PluginEnabledForUpdateLinks = true;
        }
        _disposed = true;
      }
    }

    /// <summary>
    ///   Gets the <see cref="BackGroundExcelComAutomator" /> from the <see cref="AutomationContext" />.
    /// </summary>
    /// <returns> <see cref="AutomationContext" />associated <see cref="BackGroundExcelComAutomator" />.</returns>
    public static BackGroundExcelComAutomator GetFromContext()
    {
      return (BackGroundExcelComAutomator)AutomationContextProvider.Instance
        .GetActive().Automator;
    }

    /// <summary>
    ///   Creates a new <see cref="AutomationContext" /> that utilizes a new instance of a <see cref="BackGroundExcelComAutomator" />.
    /// </summary>
    /// <param name="enablePlugins">Whether the plugins should be enabled for this automator.</param>
    /// <returns>Returns the newly created automation context.</returns>
    public static IAutomationContext CreateContext(bool enablePlugins)
    {
      // Also becomes the active context; throws if another context is already active.
      return new AutomationContext(new BackGroundExcelComAutomator(enablePlugins));
    }
  }
}
