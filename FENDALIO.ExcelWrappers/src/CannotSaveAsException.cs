/*
 * Exception type that adds nothing to Exception; either constructor may be used.
 */
using System;

namespace FENDALIO.ExcelWrappers
{
    public class CannotSaveAsException : Exception
    {
        public CannotSaveAsException()
        { }

        public CannotSaveAsException(string message)
            : base(message)
        { }
    }

}
