/*
 * Exception type with no extra state; the message constructor forwards to Exception.
 */
using System;

namespace FENDALIO.ExcelWrappers
{
    public class NoSheetByNameException : Exception
    {
        public NoSheetByNameException()
        { }

        public NoSheetByNameException(string message)
            : base(message)
        { }
    }

}
