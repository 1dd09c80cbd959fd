/*
 * Declares an exception type that callers can throw or catch when no worksheet is active.
 */
using System;

namespace FENDALIO.ExcelWrappers
{
    public class NoActiveWorksheetException : Exception
    {
        public NoActiveWorksheetException()
        {
        }

        public NoActiveWorksheetException(string message)
            : base(message)
        {
        }
    }
}
