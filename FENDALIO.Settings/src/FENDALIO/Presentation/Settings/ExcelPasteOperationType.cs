namespace FENDALIO.Presentation.Settings
{
    /// <summary>
    /// Types of operations perfomed when multiple cells are pasted to Office
    /// </summary>
    public enum ExcelPasteOperationType
    {
        /// <summary>
        /// Undefined - setting for detection
        /// </summary>
        Undefined,
        /// <summary>
        /// Transposing the pasted data
        /// </summary>
        Transpose,
        /// <summary>
        /// Skipping unlinked cells
        /// </summary>
        Skip
    }
}
