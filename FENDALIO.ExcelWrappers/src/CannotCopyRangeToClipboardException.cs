using System;

namespace FENDALIO.ExcelWrappers
{
    /// <summary>
    /// +++Repository|Exceptions+++
    /// 
    /// Exception that is thrown if an Excel sheet cannot be copied to the clipboard 
    /// </summary>
    public class CannotCopyRangeToClipboardException : Exception
    {
        /// <summary>
        /// Parameterless form, used when the clipboard copy fails with no further detail to give.
        /// </summary>
        public CannotCopyRangeToClipboardException()
            : base()
        {
        }

        /// <summary>
        /// Carries a message describing why the range could not be placed on the clipboard.
        /// </summary>
        public CannotCopyRangeToClipboardException(string message)
            : base(message)
        {
        }
    }
}
