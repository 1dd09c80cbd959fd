/*
 * Provides the Excel-specific source checks that the chart and range validators inherit: file
 * extension, shared-workbook mode, application and window state, and whether the linked sheet is
 * protected or hidden. Each check fetches the workbook for _effectiveFullPath again through the
 * automator from the current context, so the checks share no state beyond _linkInfo, _errorMsg and
 * Result. The bool checks report failure by setting _errorMsg or Result and returning false, while
 * ValidateAppState reports failure by throwing. Every sheet lookup tries the stored name first and
 * then the name with doubled apostrophes collapsed.
 */
using System;
using System.Runtime.InteropServices;
using MITEZA.Localization;
using FENDALIO.Exceptions;
using FENDALIO.Logging;
using FENDALIO.OfficeWrappers;
using FENDALIO.Utilities.Helper;

namespace FENDALIO.Linking.Validators
{
    public class ExcelSourceValidator : SourceValidator
    {
        public ExcelSourceValidator(LinkInfo li) : base(li){}

        protected override bool ValidateFileType()
        {
            // Only the extension of _linkInfo.FileName is tested, not _effectiveFullPath, and the
            // workbook is not opened by this check.
            var result = ExcelWrappers.Workbook.IsExcelWorkbookFile(_linkInfo.FileName);
            if (!result)
            {
                _errorMsg = String.Format("The file \"{0}\" does not have a valid Excel extension.", _linkInfo.FileName);
            }
            return result;
        }

        /// <summary>
        /// A shared workbook fails with its own result. Any other error is logged and reported as a
        /// failure.
        /// </summary>
        protected override bool ValidateScenario()
        {
            try
            {
                // GetOrOpenFile can open the workbook here, so a failure to open also lands in the
                // catch and yields NotValidated instead of an exception.
                if (MITEZA.Automators.ExcelComApiAutomator.GetFromContext().GetOrOpenFile(_effectiveFullPath).MultiUserEditing)
                {
                    // Shared mode is reported only through Result, and _errorMsg is left as it
                    // was.
                    this.Result = ValidationResult.FileInSharedMode;
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex);
                this.Result = ValidationResult.NotValidated;
                return false;
            }
        }
        protected override void ValidateAppState()
        {
            try
            {
                // Throws when updating links through the plugin is enabled but the Excel add-in
                // itself is disabled.
                if ((RegistryOfficeSettings.Default.PluginEnabledForUpdateLinks && (!(RegistryOfficeSettings.Default.ExcelAddinEnabled))))
                {
                    // This throws before the workbook is touched, so a disabled add-in is reported
                    // even when the file could not be opened.
                    throw new ExcelPluginDisabledException();
                }

                // Only the first window is checked, and a hidden workbook stops validation with an
                // exception.
                using (var windows = MITEZA.Automators.ExcelComApiAutomator.GetFromContext().GetOrOpenFile(_effectiveFullPath).Windows)
                using (var window = windows[0])
                {
                    if (!window.Visible)
                    {
                        throw new WorkbookHiddenException(ResourceStrings.General_Validation_HiddenWorkbook);
                    }
                }
            }
            catch (COMException exception)
            {
                // This error is raised while Excel is blocked by a modal dialog, and it is turned
                // into a dedicated exception. Every other COM error is rethrown.
                if (exception.ErrorCode == (unchecked((int)0x800AC472))) //Excel dialog to "Wait for Another Application To Finish"
                {
                    // The COM exception is replaced rather than wrapped, so callers see only
                    // ExcelDialogOpenException for this code.
                    throw new ExcelDialogOpenException();
                }
                throw;
            }
        }

        protected override bool ValidateSheetIsNotProtected()
        {
            var result = true;
            // Links with no sheet name, such as chart sheets, pass this check.
            if (!String.IsNullOrEmpty(_linkInfo.Sheet))
            {
                // The workbook is fetched only when a sheet name exists, so links without a sheet
                // never open the file in this check.
                var workbook = MITEZA.Automators.ExcelComApiAutomator.GetFromContext().GetOrOpenFile(_effectiveFullPath);
                using (var worksheets = workbook.Worksheets)
                {
                    ExcelWrappers.Worksheet worksheet;
                    // The retry turns a stored name such as Q''1 into Q'1, matching how quoted
                    // sheet names escape apostrophes.
                    if (worksheets.TryGetSheetByName(_linkInfo.Sheet, out worksheet) || worksheets.TryGetSheetByName(_linkInfo.Sheet.Replace("''","'"), out worksheet))
                    {
                        // The sheet is disposed after the test, and workbook structure or window
                        // protection fails the check even when the sheet itself is unprotected.
                        using (worksheet)
                        if (worksheet.IsProtected || workbook.IsStructureProtected
                                || workbook.AreWindowsProtected)
                        {
                            _errorMsg = ResourceStrings.Linking_Update_SourceSheetProtected;
                            result = false;
                        }
                    }
                    else
                    {
                        // This message is a literal English string, unlike the resource strings
                        // used for the other failures.
                        _errorMsg = String.Format("The Sheet \"{0}\" was not found in Book \"{1}\".", _linkInfo.Sheet, _linkInfo.FileName);
                        result = false;
                    }
                }
            }
            return result;
        }

        protected override bool ValidateSheetIsNotHidden()
        {
            var result = true;
            if (!String.IsNullOrEmpty(_linkInfo.Sheet))
            {
                using (var sheets = MITEZA.Automators.ExcelComApiAutomator.GetFromContext().GetOrOpenFile(_effectiveFullPath).Worksheets)
                {
                    ExcelWrappers.Worksheet sheet;
                    if (sheets.TryGetSheetByName(_linkInfo.Sheet, out sheet) || sheets.TryGetSheetByName(_linkInfo.Sheet.Replace("''","'"), out sheet))
                    {
                        // Both hidden and very hidden sheets fail, and any other visibility value
                        // passes.
                        using (sheet)
                        if (sheet.Visible == OfficeWrapperEnums.ExcelSheetVisibility.xlSheetHidden || sheet.Visible == OfficeWrapperEnums.ExcelSheetVisibility.xlSheetVeryHidden)
                        {
                            _errorMsg = ResourceStrings.Linking_Source_Sheet_Hidden;
                            result = false;
                        }
                    }
                    else
                    {
                        // A missing sheet fails this check even if the protection check already
                        // reported it, so _errorMsg ends up holding whichever check ran last.
                        _errorMsg = String.Format("The Sheet \"{0}\" was not found in Book \"{1}\".", _linkInfo.Sheet, _linkInfo.FileName);
                        result = false;
                    }
                }
            }
            return result;
        }
    }
}
