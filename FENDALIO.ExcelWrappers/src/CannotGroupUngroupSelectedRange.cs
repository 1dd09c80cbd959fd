using System;

namespace FENDALIO.ExcelWrappers
{
    /// <summary>
    /// +++Repository|Exceptions+++
    /// 
    /// The exception that is thrown in case the user tries to Group/Ungroup range in Excel as well, usually this is because the range is in array formula
    /// </summary>
    public class CannotGroupUngroupSelectedRange:Exception
    {
        /// <summary>
        /// Parameterless form for a group or ungroup that the range does not allow.
        /// </summary>
        public CannotGroupUngroupSelectedRange()
            : base()
        {

        }
        /// <summary>
        /// Carries a message about the range that could not be grouped or ungrouped.
        /// </summary>
        public CannotGroupUngroupSelectedRange(string message):base(message)
        {

        }
    }
}
