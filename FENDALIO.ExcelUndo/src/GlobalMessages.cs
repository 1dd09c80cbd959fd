/*
 * Holds the error message texts for this project, each read once from the localized resource
 * strings when the class is first used.
 */
using MITEZA.Localization;
namespace FENDALIO.ExcelUndo
{
    /// <summary>
    /// Internal messages
    /// </summary>
    static class GlobalMessages
    {
        #region Resource strings
        /// <summary>
        /// These are static readonly fields, so a resource value changed later is not picked up by
        /// the running process.
        /// </summary>
        public static readonly string PARAMETER_CANNOT_BE_NULL = ResourceStrings.NullParameterError;
        public static readonly string PARAMETER_CANNOT_BE_NULL_OR_EMPTY = ResourceStrings.NullOrEmptyParameterError;
        public static readonly string PARAMETER_MUST_BE_GREATER_0 = ResourceStrings.ParameterGreaterThanZeroError;
        public static readonly string OFFSET_IS_NOT_CORRECT = ResourceStrings.OffsetIncorrectError;
        public static readonly string GENERIC_UNDO_ERROR = ResourceStrings.GenericUndoError;
        #endregion
    }
}
