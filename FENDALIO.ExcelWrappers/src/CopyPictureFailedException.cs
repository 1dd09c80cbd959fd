using System;

namespace FENDALIO.ExcelWrappers
{
    /// <summary>
    /// +++Repository|Exceptions+++
    /// 
    /// Exception that is thrown if an Excel sheet could not be copied as a picture
    /// </summary>
    public class CopyPictureFailedException : Exception
    {
        /// <summary>
        /// Parameterless form, for callers that have no detail to report about the failed picture
        /// copy.
        /// </summary>
        public CopyPictureFailedException()
            : base()
        {
        }

        /// <summary>
        /// Carries a message describing why copying the sheet as a picture failed.
        /// </summary>
        public CopyPictureFailedException(string message)
            : base(message)
        {
        }
    }
}
