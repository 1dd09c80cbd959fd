namespace FENDALIO.ExcelWrappers
{
    using System;
    using System.Runtime.InteropServices;
    using MITEZA.Localization;

    /// <summary><para>
    ///     Wraps excel cvErr values contained in the passed object and returns the wrapped object back to the call.
    ///     Also returns an ErrorWrapper instance from the given instance of Excel.CvError type.
    /// </para>
    /// </summary>
    public static class ExcelCvErrWrapper
    {
        #region Public Enums

        /// <summary>
        /// Enumeration of error codes corresponding to Microsoft.Office.Interop.Excel. CvErrors imported enumeration.
        /// </summary>
        public enum CvErrorType
        {
            /// <summary>
            /// Division by zero
            /// </summary>
            ErrDiv0 = unchecked((int)-2146826281),

            /// <summary>
            /// N/A
            /// </summary>
            ErrNA = unchecked((int)-2146826246),

            /// <summary>
            /// Unrecognized formula name
            /// </summary>
            ErrName = unchecked((int)-2146826259),

            /// <summary>
            /// Intersection of two ranges is empty
            /// </summary>
            ErrNull = unchecked((int)-2146826288),

            /// <summary>
            /// Number too large or too small
            /// </summary>
            ErrNum = unchecked((int)-2146826252),

            /// <summary>
            /// Invalid range address
            /// </summary>
            ErrRef = unchecked((int)-2146826265),

            /// <summary>
            /// Wrong argument value or type
            /// </summary>
            ErrValue = unchecked((int)-2146826273)
        }

        #endregion Public Enums

        #region Public Methods

        /// <summary>
        /// Returns cvError (empty, missing, error type) based on a given enumeration value.
        /// </summary>
        /// <param name="cvErrorType">Excel cvErr pseudo type</param>
        /// <returns>An ErrorWrapper instance corresponding to the enumeration constant</returns>
        /// <example>
        ///     ErrorWrapper wrappedNull = ExcelCvErrWrapper.GetCvError(ExcelCvErrWrapper.CvErrorType.ErrNull);
        /// </example>
        public static ErrorWrapper GetCvError(ExcelCvErrWrapper.CvErrorType cvErrorType)
        {
            // ErrorWrapper marshals to COM as an error variant carrying this code, which Excel
            // shows as the matching error cell.
            return new ErrorWrapper((int)cvErrorType);
        }

        /// <summary>
        /// Wraps the Excel cvErr values in the passed array with ErrorWrapper instances.
        /// </summary>
        /// <param name="obj">The object to handle.</param>
        /// <returns>The passed object with its cvErr values wrapped; a single cvErr value comes back as its ErrorWrapper.</returns>
        /// <example>
        ///     values = ExcelCvErrWrapper.WrapExcelCvErrors(values);
        /// </example>
        public static object WrapExcelCvErrors(object obj)
        {
            // Is string, object ot type double 
            if (obj is object[,])
            {
                object[,] range = (object[,])obj;

                // Bounds are read from the array because arrays from Excel ranges are often not
                // zero-based.
                for (int index = range.GetLowerBound(0); index <= range.GetUpperBound(0); index++)
                {
                    for (int innerIndex = range.GetLowerBound(1); innerIndex <= range.GetUpperBound(1); innerIndex++)
                    {
                        if (IsExcelCvError(range[index, innerIndex]))
                        {
                            // Replaced in place, so the caller's array holds the wrapped values
                            // after the call.
                            range[index, innerIndex] = new ErrorWrapper(range[index, innerIndex]);
                        }
                    }
                }
            }
            else if (obj is object[])
            {
                object[] range = (object[])obj;
                for (int index = range.GetLowerBound(0); index <= range.GetUpperBound(0); index++)
                {
                    if (IsExcelCvError(range[index]))
                    {
                        // Replaced in place, as in the two-dimensional case.
                        range[index] = new ErrorWrapper(range[index]);
                    }
                }
            }
            else
            {
                // Throws for unsupported types, the same as for array elements.
                if (IsExcelCvError(obj))
                {
                    obj = new ErrorWrapper(obj);
                }
            }
            return obj;
        }

        /// <summary>
        /// Determines whether the passed object is an Excel cvErr value.
        /// </summary>
        /// <param name="obj">An object to be evaluated for cvError content.</param>
        /// <returns>True if the object is an Excel cvErr value.</returns>
        public static bool IsExcelCvError(object obj)
        {
            bool retVal = false;

            // int types are overloaded based on their expected Excel cvErr errors
            if (obj is int)
            {
                // Any int that is not one of these error codes throws, so ints are accepted only
                // as Excel error values.
                switch ((CvErrorType)obj)
                {
                    case CvErrorType.ErrNull:
                    case CvErrorType.ErrDiv0:
                    case CvErrorType.ErrValue:
                    case CvErrorType.ErrRef:
                    case CvErrorType.ErrName:
                    case CvErrorType.ErrNum:
                    case CvErrorType.ErrNA:
                        {
                            retVal = true;
                            break;
                        }

                    default:
                        {
                            throw new ArgumentException(ResourceStrings.ObjectPassedisInt32FromNonExcelCOMSource);
                        }
                }
            }
            else if (!(obj is double) && !(obj is string) && !(obj is decimal) && !(obj is DateTime) && !(obj is bool) && obj != null)
            {
                // Any other non-null type throws; arrays are rejected because only single cell
                // values are evaluated.
                if (obj is Array)
                {
                    throw new ArgumentException(ResourceStrings.InvalidObjectArrayFunctionOnlyValidForSingleCellValues);
                }
                else
                {
                    throw new ArgumentException(string.Format(ResourceStrings.UnknownArgumentTypeCannotBeEvaluated, obj.GetType().Name.ToString()));
                }
            }

            // False for null, double, string, decimal, DateTime and bool.
            return retVal;
        }
        #endregion Public Methods
    }
}
