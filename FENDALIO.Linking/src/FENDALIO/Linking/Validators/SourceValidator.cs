using System;
using System.IO;
using System.Linq;
using FENDALIO.ExcelWrappers;
using static FENDALIO.ExcelWrappers.Workbooks;
using WorkbookPasswordProtectedException = FENDALIO.ExcelWrappers.Workbooks.WorkbookPasswordProtectedException;
using FENDALIO.Exceptions;
using FENDALIO.Linking.Helper;
using FENDALIO.Logging;
using FENDALIO.OfficeWrappers;
using FENDALIO.PowerPointWrappers;
using MITEZA.Automators;
using MITEZA.Utilities;

namespace FENDALIO.Linking.Validators
{
	/// <summary>
	/// Template for link source checks: Validate runs the steps in a fixed order and stops at the
	/// first failure, and derived classes override the virtual steps. Every base step passes, so a
	/// bare instance ends with Success once the file is found.
	/// </summary>
	public class SourceValidator : Validator, IDisposable
	{
		private string _filePath;

		protected string _effectiveFullPath;

		/// <summary>
		/// These two statics are shared by all instances, so one file check is reused across
		/// validators. They are written without locking, so validators sharing them must run on one
		/// thread.
		/// </summary>
		protected static string _lastPathChecked;
		protected static bool _isLastFileExist;

		/// <summary>
		/// Initializes new instance of this class
		/// </summary>
		/// <param name="li">Link object</param>
		public SourceValidator(LinkInfo li)
			: base(li)
		{
			_filePath = li.Path;
		}

		/// <summary>
		/// Validates all the link information of given link and updates status in validationResult field
		/// </summary>
		public override void Validate()
		{
			// A message left by an earlier run would otherwise take priority over the new Result
			// in ErrorMessage.
			_errorMsg = null;

			try
			{
				if (!ValidateFileExistance())
				{
					Result = ValidationResult.FileNotFound;
					return;
				}

				if (!ValidateFileType())
				{
					Result = ValidationResult.InvalidFile;
					return;
				}

				// Called for its side effects only; a failing app state is reported by throwing
				// one of the exceptions caught below.
				ValidateAppState();

				if (!ValidateSheet())
				{
					// A missing sheet is not fatal if a derived class finds it moved; the run then
					// keeps going and ends with Success_SheetMoved.
					if (!ValidateSheetMoved())
					{
						Result = ValidationResult.SheetNotFound;
						return;
					}
					else
					{
						Result = ValidationResult.Success_SheetMoved;
					}
				}

				if (!ValidateSheetIsNotProtected())
				{
					Result = ValidationResult.SheetIsProtected;
					return;
				}

				if (!ValidateSheetIsNotHidden())
				{
					Result = ValidationResult.SheetIsHidden;
					return;
				}

				// ValidateObject and ValidateScenario set Result themselves on failure, so a false
				// return leaves Result as they set it.
				if (!ValidateObject())
				{
					return;
				}

				if (!ValidateScenario())
				{
					return;
				}
				// Keeps Success_SheetMoved, set earlier, from being replaced by plain Success.
				if (Result != ValidationResult.Success_SheetMoved)
				{
					Result = ValidationResult.Success;
				}
			}
			catch (UnauthorizedAccessException)
			{
				Result = ValidationResult.UnauthorizedAccess;
			}
			catch (WorkbookWithSameNameAlreadyOpenException)
			{
				Result = ValidationResult.SameNameAlreadyOpen;
			}
			catch (ApplicationInEditModeException)
			{
				Result = ValidationResult.FileInEditMode;
			}
			catch (PresentationWithSameNameAlreadyOpenException)
			{
				Result = ValidationResult.SameNameAlreadyOpen;
			}
			catch (WorkbookPasswordProtectedException)
			{
				Result = ValidationResult.WorkbookPasswordProtected;
			}
			catch (WorkbookFileFormatOrExtensionNotValidException)
			{
				Result = ValidationResult.UnableToOpenFile;
			}
			catch (PresentationPasswordProtectedException)
			{
				Result = ValidationResult.PresentationPasswordProtected;
			}
			catch (PresentationInUseException)
			{
				Result = ValidationResult.PresentationInUse;
			}
			catch (ExcelDialogOpenException)
			{
				Result = ValidationResult.ExcelDialogWindowOpen;
			}
			catch (ExcelPluginDisabledException)
			{
				Result = ValidationResult.ExcelPluginDisabled;
			}
			catch (PowerPointPluginDisabledException)
			{
				Result = ValidationResult.PowerPointPluginDisabled;
			}
			catch (NoPrinterInstalledException)
			{
				Result = ValidationResult.NoPrinterInstalled;
			}
			catch (DocumentPasswordProtectedException)
			{
				Result = ValidationResult.DocumentPasswordProtected;
			}
			catch (ApplicationBusyException)
			{
				Result = ValidationResult.ApplicationBusy;
			}
			catch (WorkbookHiddenException)
			{
				Result = ValidationResult.HiddenWorkbook;
			}
			catch (System.Runtime.InteropServices.COMException ex)
			{
				// Only this error code with this message prefix is reported as an access problem;
				// any other COM error is rethrown to the caller, not mapped to NotValidated.
				if (ex.ErrorCode == -2146827284 && ex.Message != null &&
					ex.Message.StartsWith("Excel cannot access "))
				{
					Result = ValidationResult.UnauthorizedAccess;
				}
				else
				{
					throw;
				}
			}
			catch (IOException)
			{
				Result = ValidationResult.FileNotFound;
			}
			catch (Exception)
			{
				Result = ValidationResult.NotValidated;
			}
		}

		private void ClearWorkbookFromCache()
		{
		}

		/// <summary>
		/// Checks whether the link is valid or not by seaching the file on disk
		/// </summary>
		/// <returns>True if file exists else false</returns>
		private bool ValidateFileExistance()
		{
            // The path is worked out again on each run, so the file check always uses the current
            // effective location.
            _effectiveFullPath = LinkingPathHelper.GetEffectiveFullFilename(_linkInfo.FullFileName, _filePath, true);
            
			bool retVal = false;

			// The shortcut applies only when the last check passed for the same path; a failed
			// path is always checked again. The comparison is ordinal and case-sensitive.
			if (_isLastFileExist && _effectiveFullPath.Equals(_lastPathChecked))
			{
				retVal = true;
			}
			else if (CloudFileHelper.IsCloudPath(_effectiveFullPath))
			{
				// Cloud paths can't be checked with File.Exists, so the file is opened in Excel
				// and its reported full name is compared with the path.
				retVal = ValidateCloudFilePath(_effectiveFullPath);
			}
			else
			{
				retVal = File.Exists(_effectiveFullPath);
			}

			_lastPathChecked = _effectiveFullPath;
			_isLastFileExist = retVal;

			return retVal;
		}

		private bool ValidateCloudFilePath(string cloudPath)
		{
			try
			{
				var wb = ExcelComApiAutomator.GetFromContext().GetOrOpenFile(cloudPath, true);

				// A workbook that opens under a different full name, such as a redirected copy,
				// counts as not found.
				if (wb != null && wb.FullName.Equals(cloudPath, StringComparison.OrdinalIgnoreCase))
				{
					return true;
				}
			}
			catch (System.Runtime.InteropServices.COMException comEx)
			{
				// The "cannot access the file" error is the expected answer for a missing cloud
				// file, so it returns false without being logged.
				if (comEx.ErrorCode == -2146827284 && !string.IsNullOrEmpty(comEx.Message) &&
					comEx.Message.Contains("cannot access the file "))
					return false;

				Logger.Default.Error(comEx);
				return false;
			}

			return false;
		}

		/// <summary>
		/// Validates file type
		/// </summary>
		/// <returns>true if file is of expected type else false</returns>
		protected virtual bool ValidateFileType()
		{
			return true;
		}

		protected virtual void ValidateAppState()
		{
		}

		/// <summary>
		/// Checks whether the mentioned sheet in the link is a valid sheet of the file or not
		/// </summary>
		/// <returns>true if the sheet is valid else false</returns>
		protected virtual bool ValidateSheet()
		{
			return true;
		}

		protected virtual bool ValidateSheetMoved()
		{
			return false;
		}

		protected virtual bool ValidateSheetIsNotProtected()
		{
			return true;
		}

		protected virtual bool ValidateSheetIsNotHidden()
		{
			return true;
		}

		/// <summary>
		/// Checks whether the mentioned object in the link is a valid object of the file or not
		/// </summary>
		/// <returns>true if the object is valid else false</returns>
		protected virtual bool ValidateObject()
		{
			return true;
		}

		/// <summary>
		/// Check whether the scenario is valid or not
		/// </summary>
		/// <returns>true if scenario is valid else false</returns>
		protected virtual bool ValidateScenario()
		{
			return true;
		}

		/// <summary>
		/// Dispose the automator/factory objects contained in this instance
		/// </summary>
		public virtual void Dispose()
		{
		}
	}
}
