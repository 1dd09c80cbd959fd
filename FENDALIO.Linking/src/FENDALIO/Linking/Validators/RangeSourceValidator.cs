/*
 * Checks range links in two steps: ValidateSheet accepts a workbook-level name that resolves to a
 * range, and otherwise requires the named sheet to exist with unprotected contents. ValidateObject
 * resolves the range through ExcelUtils.GetRange and rejects whole-sheet and multi-area
 * references. Failures set Result or _errorMsg and return false, and exceptions are caught and
 * turned into LinkedObjectNotFound instead of propagating.
 */
using System;
using System.Linq;
using MITEZA.Localization;
using FENDALIO.Logging;

namespace FENDALIO.Linking.Validators
{
    public class RangeSourceValidator : ExcelSourceValidator
    {
        public RangeSourceValidator(LinkInfo li) : base(li)
        {}

        protected override bool ValidateObject()
        {
            try
            {
                bool normalizedStartPlus1;
                // Entire-sheet and non-contiguous ranges are rejected, and any failure returns
                // false instead of throwing.
                using (var range = ExcelUtils.GetRange(MITEZA.Automators.ExcelComApiAutomator.GetFromContext().GetOrOpenFile(_effectiveFullPath), _linkInfo, false, out normalizedStartPlus1))
                {
                    // The range is disposed by the using block on every return path, including the
                    // early rejections.
                    if (range.IsEntireWorksheet)
                    {
                        Result = ValidationResult.LinkedObjectRefersToEntireWorksheet;
                        return false;
                    }

                    // A multi-area range is detected from the last word of its string form being
                    // "areas".
                    string[] split = range.ToString().Split(' ');
                    // Equals is an ordinal, case-sensitive comparison, so only a lowercase "areas"
                    // as the final word counts as multi-area.
                    if (split[split.Length - 1].Equals("areas"))
                    {
                        Result = ValidationResult.LinkedObjectRefersToNonContiguousRange;
                        return false;
                    }

                    return true;
                }
            }
            catch (System.Runtime.InteropServices.COMException cex)
            {
                // Only this COM error code is checked for an "Out of present range" message, which
                // gets a localized error. Other COM errors just fail.
                if (-2147352566 == cex.ErrorCode)
                {
                    // If the message lacks this text, _errorMsg keeps its earlier value and only
                    // Result records the failure.
                    if (!String.IsNullOrEmpty(cex.Message) && cex.Message.Contains("Out of present range"))
                    {
                        _errorMsg = ResourceStrings.Excel_Validation_OutOfPresentRange;
                    }
                }
                // Both catch paths set the same Result, and only this COM branch can set a
                // specific message.
                Result = ValidationResult.LinkedObjectNotFound;
                return false;
            }
            catch (Exception ex)
            {
                // Only non-COM exceptions are logged, and COM exceptions are handled without
                // logging.
                Logger.Default.Error(ex);
                Result = ValidationResult.LinkedObjectNotFound;
                return false;
            }

        }

        protected override bool ValidateSheet()
        {
            //named ranges are ok now
            using (var names = MITEZA.Automators.ExcelComApiAutomator.GetFromContext().GetOrOpenFile(_effectiveFullPath).Names)
            {
                ExcelWrappers.Name name;
                // A workbook name that resolves to a range passes without any sheet checks.
                if (names.TryGetName(_linkInfo.Name, out name))
                {
                    using (name)
                    {
                        // A name that exists but has no range value falls through to the sheet
                        // checks below, as does a name that is not found.
                        if (name.HasRangeValue)
                        {
                            return true;
                        }
                    }
                }
                // When this runs, the link is checked by its sheet name, so a range on an unknown
                // sheet fails even if the name lookup ran first.
                return ValidateSheetImpl();
            }
        }

        /// <summary>
        /// Unlike the base class protection check, only ProtectContents is tested here, and
        /// workbook structure or window protection does not fail it.
        /// </summary>
        protected bool ValidateSheetImpl()
        {
            using (var worksheets = MITEZA.Automators.ExcelComApiAutomator.GetFromContext().GetOrOpenFile(_effectiveFullPath).Worksheets)
            {
                ExcelWrappers.Worksheet worksheet;
                if (worksheets.TryGetSheetByName(_linkInfo.Sheet, out worksheet) || worksheets.TryGetSheetByName(_linkInfo.Sheet.Replace("''","'"), out worksheet))
                {
                    using (worksheet)
                    if (worksheet.ProtectContents)
                    {
                        _errorMsg = ResourceStrings.General_Validation_ExcelProtectedWorksheet;
                        return false;
                    }
                }
                else
                {
                    // The sheet and file names fill the localized format string, so a missing
                    // sheet gets a translated message here.
                    _errorMsg = String.Format(ResourceStrings.Excel_Validation_SheetNotFoundInBook, _linkInfo.Sheet, _linkInfo.FileName);
                    return false;
                }

                return true;
            }
        }

    }
}
