using System;

namespace FENDALIO.ExcelWrappers
{
    /// <summary>
    /// +++Repository|Exceptions+++
    /// 
    /// Exception that is thrown if the part of an Excel cell array is tried to be changed. 
    /// The whole array should first be changed and then the UI should be refreshed by calling SendKeysHelper.TellExcellen() to change the whole cell array
    /// </summary>
    public class CannotChangePartOfArrayException : Exception
    {
        /// <summary>
        /// Parameterless form; raised when only part of a cell array is targeted for change.
        /// </summary>
        public CannotChangePartOfArrayException()
            : base()
        {
        }

        /// <summary>
        /// The message should tell the caller that the whole array must be changed first.
        /// </summary>
        public CannotChangePartOfArrayException(string message)
            : base(message)
        {
        }
    }
}
