namespace FENDALIO.ExcelLinking
{
    /// <summary>
    /// The user action a link operation is performed for.
    /// </summary>
    public enum LinkOperation
    {
        /// <summary>
        /// On Update button press.
        /// </summary>
        Update,

        /// <summary>
        /// On Validate button press and at load.
        /// </summary>
        Validate,

        /// <summary>
        /// On Copy button press.
        /// </summary>
        Copy,

        /// <summary>
        /// On Paste button press.
        /// </summary>
        Paste,

        /// <summary>
        /// On generic go to source link press.
        /// </summary>
        GoToSource,

        /// <summary>
        /// On Change Source button press.
        /// </summary>
        ChangeSource,

        /// <summary>
        /// On Unlink button press.
        /// </summary>
        Unlink,
        Relink = ChangeSource
    }
}
