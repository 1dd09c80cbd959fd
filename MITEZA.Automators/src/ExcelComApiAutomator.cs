using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

using FENDALIO.ExcelWrappers;
using FENDALIO.Exceptions;
using FENDALIO.Logging;
using FENDALIO.OfficeAutomation;
using FENDALIO.OfficeWrappers;
using FENDALIO.Settings;

using MITEZA.Localization;
using MITEZA.Utilities;
using AddIn = FENDALIO.ExcelWrappers.AddIn;
using AddIns = FENDALIO.ExcelWrappers.AddIns;
using Application = FENDALIO.ExcelWrappers.Application;
using Workbook = FENDALIO.ExcelWrappers.Workbook;

namespace MITEZA.Automators
{
  /// <summary>
  ///   Provides file functionality for automating the retrival of <see cref="IOfficeFile" />s provided by an office application(Excel) through API. 
  ///   Such as Microsoft Excel.Application where it will allow for the manipulation of data in files.
  /// </summary>
  public abstract class ExcelComApiAutomator : ComApiOfficeAutomator<Application, Workbook>
  {
    private bool _disposed;
    private readonly bool _savedPromptForOverwriteSetting;

    /// <summary>
    ///   Creates a new Excel Application. Overriding classes may specify a special initialization.
    /// </summary>
    protected abstract Application CreateNewExcelApplication(string fullFileName = null);

    public static ExcelComApiAutomator GetFromContext()
    {
      return (ExcelComApiAutomator)AutomationContextProvider.Instance
        .GetActive().Automator;
    }

    protected ExcelComApiAutomator(bool promptForPasswordIfProtected)
      : base(promptForPasswordIfProtected)
    {
      // The user's overwrite prompt setting is saved and disabled for this automator's lifetime,
      // restored in Dispose.
      _savedPromptForOverwriteSetting = UserOfficeSettings.Default.PromptForOverwrite;
      UserOfficeSettings.Default.PromptForOverwrite = false;
    }

    protected override Application OpenApplicationImpl(string fullFileName)
    {
      Application applicationOpened = null;
      try
      {
        // A running Excel is preferred; a new one is created only if none can be bound.
        applicationOpened = Application.BindToRunningApplication();
        bool newApplicationWasCreated;

        if(applicationOpened == null)
        {
          if(TraceLogger.Instance.ShouldTrace(TraceEventType.Information))
            TraceLogger.Instance.Get(TraceCategory.Automation).TraceInformation(string.Format("Creating new Excel Application using {0}.", GetType().FullName));
          applicationOpened = CreateNewExcelApplication(fullFileName);
          newApplicationWasCreated = true;
        }
        else
        {
          // An Excel instance in cell edit mode cannot be automated, so it is rejected up front.
          if(applicationOpened.IsExcelEditMode)
          {
            throw new ApplicationInEditModeException(ResourceStrings.PleaseLeaveEditModeInExcel);
          }
          if(TraceLogger.Instance.ShouldTrace(TraceEventType.Information))
            TraceLogger.Instance.Get(TraceCategory.Automation).TraceInformation(string.Format("Attaching to the existing Excel Application using {0}.", GetType().FullName));

          newApplicationWasCreated = false;
        }
        OnOpenApplicationFinished(applicationOpened, newApplicationWasCreated);
        return applicationOpened;
      }
      catch(Exception)
      {
        // Any failure, including the edit-mode check, disposes the partly opened application
        // before rethrowing.
        if(applicationOpened != null)
        {
          applicationOpened.Dispose();
          applicationOpened = null;
        }
        throw;
      }
    }

    protected override Workbook OpenFileImpl(string fullFileName)
    {

      if(TraceLogger.Instance.ShouldTrace(TraceEventType.Verbose))
        TraceLogger.Instance.Get(TraceCategory.Automation).TraceEvent
        (TraceEventType.Verbose, (Int32)TraceEventId.AutomatorInvoke, string.Format("{0}::OpenFileImpl(fullFileName = {1}) - Enter", GetType().FullName, fullFileName));

      // Decides between binding to an open workbook and opening it through an application.
      bool isFileOpen = IsFileOpen(fullFileName);

      Application applicationOpened = null;
      Workbook workbookOpened;
      try
      {
        if(isFileOpen)
        {
          if(TraceLogger.Instance.ShouldTrace(TraceEventType.Information))
            TraceLogger.Instance.Get(TraceCategory.Automation).TraceInformation(string.Format("Binding to a running workbook ({0}) from {1}.", fullFileName, GetType().FullName));
            // If the cache is not initialized or has no workbook for the path, the file is reported
            // as not found.
            workbookOpened = null;
            if(OpenExcelApplicationCache.Instance.Initialized)
            {
              workbookOpened = OpenExcelApplicationCache.Instance.GetWorkbook(fullFileName);
              if(workbookOpened != null && CloudFileHelper.IsCloudPath(fullFileName))
              {
                //On cloud files we have to match the full path to see if this is the workbook we're looking for because they all have the same name.
                if(!workbookOpened.FullName.Equals(fullFileName, StringComparison.OrdinalIgnoreCase))
                {
                  throw new FileNotFoundException(ResourceStrings.General_Validation_FileNotFound);
                }
              }
            }
            if(workbookOpened == null)
            {
              throw new FileNotFoundException(ResourceStrings.General_Validation_FileNotFound);
            }
        }
        else
        {
          if(TraceLogger.Instance.ShouldTrace(TraceEventType.Information))
            TraceLogger.Instance.Get(TraceCategory.Automation).TraceInformation(string.Format("Opening up a new workbook ({0}) from {1}.", fullFileName, GetType().FullName));

          // The null check in the catch below relies on this being the only assignment of
          // applicationOpened.
          applicationOpened = GetOrOpenApplication(fullFileName);
          using(Workbooks workbooks = applicationOpened.Workbooks)
          {
            string fileName = Path.GetFileName(fullFileName);
            //Open does not have the functionality to detect already open workbooks, so use TryGetWorkbook to detect one already opened.
            if(!workbooks.TryGetWorkbook(fileName, out workbookOpened))
            {
              workbookOpened = workbooks.Open(fullFileName, FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelUpdateLinks.None, readOnly: false, promptForPasswordIfProtected: PromptForPasswordIfProtected);
              //On cloud files we have to match the full path to see if this is the workbook we're looking for because they all have the same name.
              if(workbookOpened != null && CloudFileHelper.IsCloudPath(fullFileName))
              {
                if(!workbookOpened.FullName.Equals(fullFileName, StringComparison.OrdinalIgnoreCase))
                {
                  throw new FileNotFoundException(ResourceStrings.General_Validation_FileNotFound);
                }
              }
            }
            else
            {
              //On cloud files we have to match the full path to see if this is the workbook we're looking for because they all have the same name.
              if(workbookOpened != null && CloudFileHelper.IsCloudPath(fullFileName))
              {
                if(!workbookOpened.FullName.Equals(fullFileName, StringComparison.OrdinalIgnoreCase))
                {
                  throw new FileNotFoundException(ResourceStrings.General_Validation_FileNotFound);
                }
              }
            }
          }
        }
        OnOpenFileFinished(workbookOpened, isFileOpen);
      }
      catch(COMException opEx)
      {
        // Edit mode is checked before the error codes because it also surfaces as a COMException.
        if(applicationOpened != null && applicationOpened.IsExcelEditMode)
        {
          throw new ApplicationInEditModeException(ResourceStrings.PleaseLeaveEditModeInExcel);
        }
        if(opEx.ErrorCode == -2146777998)
        {
          throw new ExcelDialogOpenException();
        }
        // The application rejected the call because it is busy.
        if(opEx.ErrorCode == unchecked((Int32)0x8001010A))
        {
          throw new ApplicationBusyException(ResourceStrings.Automators_ExcelIsBusy);
        }
        //FILE_DOES_NOT_EXIST or PATH_DOES_NOT_EXIST
        if(opEx.ErrorCode == unchecked((int)0x800A03EC))
        {
          throw new System.IO.FileNotFoundException(ResourceStrings.General_Validation_FileNotFound);
        }

        // Unmapped COM errors are rethrown unchanged.
        throw;
      }

      if(TraceLogger.Instance.ShouldTrace(TraceEventType.Verbose))
        TraceLogger.Instance.Get(TraceCategory.Automation).TraceEvent
          (TraceEventType.Verbose, (Int32)TraceEventId.AutomatorReturn, string.Format("{0}::OpenFileImpl(fullFileName = {1}) - Exit", GetType().FullName, fullFileName));

      return workbookOpened;
    }

    protected override Workbook AddNewFileImpl()
    {
      // Opens or binds an application on demand, so adding a file works with no file opened first.
      using(Workbooks workbooks = GetOrOpenApplication(null).Workbooks)
      {
        return workbooks.AddNewBook(null);
      }
    }

    protected void EnableAddinsAndWait(Application applicationToEnableAddinsFor)
    {
      if(TraceLogger.Instance.ShouldTrace(TraceEventType.Information))
        TraceLogger.Instance.Get(TraceCategory.Automation).TraceInformation(string.Format("Enabling the Excel plugin from {0}.", this.GetType().FullName));

      using(AddIns addIns = applicationToEnableAddinsFor.AddIns)
      {
        foreach(AddIn addIn in addIns)
        {
          using(addIn)
          {
            if(addIn.Installed)
            {
              // Toggling Installed off and on reloads each add-in that was already installed;
              // uninstalled ones are untouched.
              addIn.Installed = false;
              addIn.Installed = true;
            }
          }
        }
      }
    }

    public override void Dispose()
    {
      if(_disposed)
        return;

      try
      {
        if(TraceLogger.Instance.ShouldTrace(TraceEventType.Information))
          TraceLogger.Instance.Get(TraceCategory.Automation)
            .TraceInformation(string.Format("Disposing {0}.", GetType().FullName));
        // Base disposal may throw, but the overwrite prompt setting is always restored.
        base.Dispose();
      }
      finally
      {
        UserOfficeSettings.Default.PromptForOverwrite = _savedPromptForOverwriteSetting;
        _disposed = true;
      }
    }
  }
}
