/*
 * Exception type with no state of its own beyond the base Exception.
 */
using System;

namespace FENDALIO.ExcelWrappers
{
    public class CannotDeleteNumberFormatException : Exception
    {
        public CannotDeleteNumberFormatException()
        { }

        public CannotDeleteNumberFormatException(string message)
            : base(message)
        { }
    }

}
