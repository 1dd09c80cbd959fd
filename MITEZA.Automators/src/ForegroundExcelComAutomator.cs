using System;
using System.Diagnostics;
using System.Threading;

using FENDALIO.ExcelWrappers;
using FENDALIO.Notification.ProgressDialogue;
using FENDALIO.Settings;
using FENDALIO.SystemConfiguration;

using MITEZA.Localization;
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
  ///   NOTE: Provides functionality for interacting with <see cref="Application"/>s in the foreground.
  /// </remarks>
  public class ForegroundExcelComAutomator : ExcelComApiAutomator
  {
    /// <summary>
    ///   Initializes a new instance of the <see cref="ForegroundExcelComAutomator" /> class.
    /// </summary>
    /// <param name="promptForPasswordIfProtected">if set to <c>true</c> will prompt for password if protected.</param>
    public ForegroundExcelComAutomator(bool promptForPasswordIfProtected)
      : base(promptForPasswordIfProtected)
    {
    }

    public ForegroundExcelComAutomator()
      : base(promptForPasswordIfProtected: false)
    {
    }

    protected override void OnOpenApplicationFinished(Application applicationOpened, bool newApplicationWasCreated)
    {
      // Foreground applications are never closed on dispose, whether created or attached.
      applicationOpened.CloseOnDispose = false;
    }

    protected override Application CreateNewExcelApplication(string fullFileName = null)
    {
      // With a file name, Excel is started by opening the file and then bound to; without one, a
      // new instance is created directly.
      if(fullFileName != null)
      {
        ProgressDialogueManager.Instance.SetStatus(ResourceStrings.Automators_StartingExcelCaption, ResourceStrings.Automators_OpeningSourceFile);
        ProgressDialogueManager.Instance.Start();
        ProcessStartInfo startInfo;

        Process processToAttachTo = new Process();
        if(CloudFileHelper.IsCloudPath(fullFileName))
        {
          //Cloud paths can only use the UseShellExecute method so invoke them through that.
          string quotedCloudPath = "\"" + fullFileName + "\"";
          // Quoting keeps a path with spaces as a single argument.
          startInfo = new ProcessStartInfo("Excel", quotedCloudPath);
          startInfo.UseShellExecute = true;
        }
        else
        {
          // Without UseShellExecute set, the file's associated application starts it.
          startInfo = new ProcessStartInfo(fullFileName);
        }
        processToAttachTo.StartInfo = startInfo;
        processToAttachTo.Start();

        // The first 6 waits are 1000 ms, then each grows by 1.5x (1500, 2250, ... about 25600 ms),
        // about 70 s of sleep in all.
        const int MAX_ATTEMPTS = 13;
        int millisecondsTimeout = 1000;

        try
        {
          ProgressDialogueManager.Instance.SetStatus(ResourceStrings.Automators_StartingExcelCaption, ResourceStrings.Automators_AttachingSourceFile);
          // Only used to read the process id; an exited process also throws here and is mapped to
          // the same error.
          Int32 timeStartedProcessId = processToAttachTo.Id;

          Application exceApp = null;
          // Try repeatedly because someone could open excel with an unrelated file.
          for(int i = 0; i < MAX_ATTEMPTS; ++i)
          {
            // if process has exited then again it wont be the right process
            if(processToAttachTo != null && processToAttachTo.HasExited)
              throw new AppCannotPerformActionException(ResourceStrings.Automators_CouldNotStartExcel);

            try
            {
              // Binds to any running Excel, not necessarily the started process; bind failures are
              // swallowed and retried.
              exceApp = FENDALIO.ExcelWrappers.Application.BindToRunningApplication();
              if(exceApp != null)
                return exceApp;
            }
            catch(Exception)
            { }

            millisecondsTimeout = i < 5 ? millisecondsTimeout : (Int32)(millisecondsTimeout * 1.5);
            Thread.Sleep(millisecondsTimeout);
          }
          throw new AppCannotPerformActionException(ResourceStrings.Automators_CouldNotStartExcel);
        }
        catch(Exception)
        {
          // error occurred
          throw new AppCannotPerformActionException(ResourceStrings.Automators_CouldNotStartExcel);
        }
        finally
        {
          // The progress dialogue is stopped on success and failure.
          ProgressDialogueManager.Instance.Stop();
        }
      }
      GlobalSettings.Instance.EnablePluginStartupFor2013Automation();
      GlobalSettings.Instance.EnableInExcelStartupCode();
      Application app = Application.CreateNewApplication(false);
      app.Visible = true;
      EnableAddinsAndWait(app);
      return app;
    }

    protected override void OnOpenFileFinished(Workbook workbookOpened, bool workbookAlreadyOpen)
    {
      // Workbooks are never closed on dispose in foreground mode.
      workbookOpened.CloseOnDispose = false;
    }

    /// <summary>
    ///   Creates a new <see cref="AutomationContext" /> that utilizes a new instance of a <see cref="ForegroundExcelComAutomator" />.
    /// </summary>
    /// <param name="promptForPasswordIfProtected">if set to <c>true</c> prompts user for password if protected.</param>
    /// <returns>Returns the newly created automation context.</returns>
    public static IAutomationContext CreateContext(bool promptForPasswordIfProtected)
    {
      return new AutomationContext(new ForegroundExcelComAutomator(promptForPasswordIfProtected));
    }

    /// <summary>
    ///   Gets the <see cref="ForegroundExcelComAutomator" /> from the <see cref="AutomationContext" />.
    /// </summary>
    /// <returns> <see cref="AutomationContext" /> asscociated <see cref="ForegroundExcelComAutomator" />.</returns>
    public static ForegroundExcelComAutomator GetFromContext()
    {
      return (ForegroundExcelComAutomator)AutomationContextProvider.Instance
        .GetActive().Automator;
    }
  }
}
