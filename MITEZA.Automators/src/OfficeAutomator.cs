using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices.ComTypes;

using FENDALIO.Logging;
using FENDALIO.OfficeAutomation;
using FENDALIO.PlatformInvoke;

using MITEZA.Localization;

namespace MITEZA.Automators
{
  public abstract class OfficeAutomator
  {
    public static readonly List<string> _excelFileExtensions = new List<string> { ".xls", ".xlsx", ".xlsm" };
    private static readonly List<string> _powerPointFileExtensions = new List<string> { ".ppt", ".pptx", ".potx", ".pot" };

    public abstract bool IsAutomatorInitialized();

    public abstract void Dispose();

    /// <summary>
    ///   Determines whether a file(based off of its full Path) is currently open by an Office application.
    /// </summary>
    /// <param name="fullFileName">The full Path of the file.</param>
    /// <returns>
    ///   <c>true</c> if the file is open; otherwise, <c>false</c>.
    /// </returns>
    public static bool IsFileOpen(string fullFileName)
    {
      // Extension comparison is lower-case to match the lists; a null fullFileName throws.
      string extension = Path.GetExtension(fullFileName).ToLower();
      if(_excelFileExtensions.Contains(extension))
      {
        if(OpenExcelApplicationCache.Instance.Initialized)
        {
          // For spreadsheet files the cache answer is final once it is initialized.
          return OpenExcelApplicationCache.Instance.IsFileOpen(fullFileName);
        }
      }

      IRunningObjectTable rot;
      int result = Ole32.GetRunningObjectTable(out rot);
      if(result == 0)
      {
        IMoniker moniker;
        Ole32.CreateFileMoniker(fullFileName, out moniker);
        // A zero HRESULT means the file moniker is registered as running.
        int hresult = rot.IsRunning(moniker);

        return hresult == 0;
      }
      else
      {
        Logger.Default.Error(string.Format(ResourceStrings.Automators_FailedToGetIRunnableObjectTable, result));
      }

      return false;
    }

    public static bool IsFileLocked(string fullFileName)
    {
      Stream stream = null;
      try
      {
        /* Given the file share mode of none, if any process is using the file then it will fail. */
        stream = File.Open(fullFileName, FileMode.Open, FileAccess.Read, FileShare.None);
        return false;
      }
      catch(IOException)
      {
        return true;
      }
      finally
      {
        if(stream != null)
        {
          stream.Close();
          stream.Dispose();
        }
      }
    }
  }
}
