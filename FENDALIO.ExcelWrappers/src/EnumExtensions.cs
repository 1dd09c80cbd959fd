/*
 * Converts wrapper enums to a boolean and to the shared ExcelConstants values, throwing
 * InvalidCastException for any value without a mapping. Most checks compare the input's integer
 * with the matching Excel interop member, so they hold only while the wrapper enums keep Excel's
 * numbers. A few compare named members of the wrapper enum directly.
 */
using System;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.ExcelWrappers
{
    using Excel = Microsoft.Office.Interop.Excel;
    public static class EnumExtensions
    {
        #region CASTS
        /// <summary>
        /// xlYes gives true and xlNo gives false; any other value throws.
        /// </summary>
        public static bool ToBool(this ExcelYesNoGuess value)
        {
            if (value == ExcelYesNoGuess.xlYes)
            {
                return true;
            }
            else if (value == ExcelYesNoGuess.xlNo)
            {
                return false;
            }
            else
            {
                throw new InvalidCastException();
            }
        }

    /// <summary>
    /// General, Fill and CenterAcrossSelection are matched by wrapper member and the rest by
    /// comparing integers with Excel.XlHAlign; a value matching no branch, such as one cast from an
    /// unused number, throws.
    /// </summary>
    public static OfficeWrappers.OfficeWrapperEnums.ExcelConstants ToXlConstants(this OfficeWrappers.OfficeWrapperEnums.ExcelHAlign value)
        {
            if (value == OfficeWrappers.OfficeWrapperEnums.ExcelHAlign.xlHAlignGeneral)
                return OfficeWrappers.OfficeWrapperEnums.ExcelConstants.xlHAlignGeneral;
            // A wrapper value whose number equals Excel.XlHAlign.xlHAlignLeft returns
            // ExcelConstants.xlHAlignLeft whatever its own member name is.
            if ((int)value == (int)Excel.XlHAlign.xlHAlignLeft)
                return OfficeWrappers.OfficeWrapperEnums.ExcelConstants.xlHAlignLeft;
            if ((int)value == (int)Excel.XlHAlign.xlHAlignCenter)
                return OfficeWrappers.OfficeWrapperEnums.ExcelConstants.xlHAlignCenter;
            if ((int)value == (int)Excel.XlHAlign.xlHAlignRight)
                return OfficeWrappers.OfficeWrapperEnums.ExcelConstants.xlHAlignRight;
            if (value == OfficeWrappers.OfficeWrapperEnums.ExcelHAlign.xlHAlignFill)
                return OfficeWrappers.OfficeWrapperEnums.ExcelConstants.xlHAlignFill;
            if ((int)value == (int)Excel.XlHAlign.xlHAlignJustify)
                return OfficeWrappers.OfficeWrapperEnums.ExcelConstants.xlHAlignJustify;
            if (value == OfficeWrappers.OfficeWrapperEnums.ExcelHAlign.xlHAlignCenterAcrossSelection)
                return OfficeWrappers.OfficeWrapperEnums.ExcelConstants.xlHAlignCenterAcrossSelection;
            if ((int)value == (int)Excel.XlHAlign.xlHAlignDistributed)
                return OfficeWrappers.OfficeWrapperEnums.ExcelConstants.xlHAlignDistributed;
            else
            {
                throw new InvalidCastException();
            }
        }

    /// <summary>
    /// The input's number is compared with ExcelConstants itself, so a TextDirection value maps
    /// only if it shares its number with xlUpward, xlDownward or xlVertical.
    /// </summary>
    public static OfficeWrappers.OfficeWrapperEnums.ExcelConstants ToXlConstants(this OfficeWrappers.OfficeWrapperEnums.TextDirection value)
        {
            if((int)value == (int)OfficeWrappers.OfficeWrapperEnums.ExcelConstants.xlUpward)
                return OfficeWrappers.OfficeWrapperEnums.ExcelConstants.xlUpward;
            if ((int)value == (int)OfficeWrappers.OfficeWrapperEnums.ExcelConstants.xlDownward)
                return OfficeWrappers.OfficeWrapperEnums.ExcelConstants.xlDownward;
            if ((int)value == (int)OfficeWrappers.OfficeWrapperEnums.ExcelConstants.xlVertical)
                return OfficeWrappers.OfficeWrapperEnums.ExcelConstants.xlVertical;
            else
            {
                throw new InvalidCastException();
            }
        }
        
        /// <summary>
        /// All five branches compare numbers with Excel.XlVAlign and return the ExcelConstants
        /// member of the same name.
        /// </summary>
        public static OfficeWrappers.OfficeWrapperEnums.ExcelConstants ToXlConstants(this OfficeWrappers.OfficeWrapperEnums.ExcelVAlign value)
        {
            if ((int)value == (int)Excel.XlVAlign.xlVAlignTop)
                return OfficeWrappers.OfficeWrapperEnums.ExcelConstants.xlVAlignTop;
            if ((int)value == (int)Excel.XlVAlign.xlVAlignCenter)
                return OfficeWrappers.OfficeWrapperEnums.ExcelConstants.xlVAlignCenter;
            if ((int)value == (int)Excel.XlVAlign.xlVAlignBottom)
                return OfficeWrappers.OfficeWrapperEnums.ExcelConstants.xlVAlignBottom;
            if ((int)value == (int)Excel.XlVAlign.xlVAlignJustify)
                return OfficeWrappers.OfficeWrapperEnums.ExcelConstants.xlVAlignJustify;
            if ((int)value == (int)Excel.XlVAlign.xlVAlignDistributed)
                return OfficeWrappers.OfficeWrapperEnums.ExcelConstants.xlVAlignDistributed;
            else
            {
                throw new InvalidCastException();
            }
        }

        #endregion

    }
}
