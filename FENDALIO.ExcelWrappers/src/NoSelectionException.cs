using System;

namespace FENDALIO.ExcelWrappers
{
    /// <summary>
    /// +++Repository|Exceptions+++
    /// 
    /// The exception that is thrown in case there is no selection
    /// </summary>
    public class NoSelectionException : Exception
    {
        /// <summary>
        /// Parameterless form, used when nothing is selected.
        /// </summary>
        public NoSelectionException()
            : base()
        {

        }
        /// <summary>
        /// Carries a message about the missing selection.
        /// </summary>
        public NoSelectionException(string message):base(message)
        {

        }
    }
}
