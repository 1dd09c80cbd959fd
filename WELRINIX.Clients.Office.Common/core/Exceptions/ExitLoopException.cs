using System;

namespace WELRINIX.Clients.Office.Common.Exceptions
{
    /// <summary>
    /// Indicates that there was a problem and means that we have to exit current loop
    /// </summary>
    public class ExitLoopException : Exception
    {
        /// <summary>
        /// Carries a message only, with no inner exception.
        /// </summary>
        public ExitLoopException(string message)
            : base(message)
        { }
    }
}
