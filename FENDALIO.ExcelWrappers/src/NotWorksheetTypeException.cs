/*
 * Exception type adding no fields; its message, when given, is passed to Exception.
 */
using System;

namespace FENDALIO.ExcelWrappers
{
    public class NotWorksheetTypeException : Exception
    {
        public NotWorksheetTypeException()
        { }

        public NotWorksheetTypeException(string message)
            : base(message)
        { }
    }

}
