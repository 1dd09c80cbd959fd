using System.Diagnostics.CodeAnalysis;

namespace FENDALIO.IO
{
    /// <summary>
    /// The implementation repeats these optional defaults, and the suppression silences the warning
    /// about them.
    /// </summary>
    [SuppressMessage("ReSharper", "OptionalParameterHierarchyMismatch")]
    public interface IFileDialogService
    {
        /// <summary>
        ///     Opens the file dialog.
        /// </summary>
        /// <param name="title">Title of the file dialog.</param>
        /// <param name="filter">
        ///     Filter used for the dialog.
        ///     Eg. Excel Files|*.xls|Word Files|*.doc|Text Files|*.txt|All Files|*.*
        /// </param>
        /// <param name="filterIndex">Index of the default filter.</param>
        /// <param name="defaultExtension">Default extension to filter on, when all files are specified.</param>
        /// <param name="initialDirectory">Initial directory to use.</param>
        /// <param name="addExtension">
        ///     If a file does not have an extension, should the extension of the selected be set as the
        ///     file's extension.
        /// </param>
        /// <param name="checkFileExists">If the check for existence should be done.</param>
        /// <param name="checkPathExists">If the validity of the path should be done.</param>
        /// <returns>Null if there was no selection, else it returns the selected file.</returns>
        /// <example>OpenFileDialog();</example>
        /// <example>OpenFileDialog("", "Excel Files|*.xls|All Files|*.*", 1, ".xls");</example>
        /// <example>OpenFileDialog("Custom Title", "Excel Files|*.xls|All Files|*.*", 2, ".xls", @"c:\Temp", true, false);</example>
        string OpenFileDialog(string title = "", string filter = "", int filterIndex = 1, string defaultExtension = "",
            string initialDirectory = "", bool addExtension = true, bool checkFileExists = true,
            bool checkPathExists = true);

        /// <summary>
        ///     Opens the file dialog.
        /// </summary>
        /// <param name="title">Title of the file dialog.</param>
        /// <param name="filter">
        ///     Filter used for the dialog.
        ///     Eg. Excel Files|*.xls|Word Files|*.doc|Text Flies|*.txt|All Files|*.*
        /// </param>
        /// <param name="filterIndex">Index of the default filter.</param>
        /// <param name="defaultExtension">Default extension to filter on, when all files are specified.</param>
        /// <param name="initialDirectory">Initial directory to use.</param>
        /// <param name="addExtension">
        ///     If a file does not have an extension, should the extension of the selected be set as the
        ///     file's extension.
        /// </param>
        /// <param name="checkFileExists">If the check for existence should be done.</param>
        /// <param name="checkPathExists">If the validity of the path should be done.</param>
        /// <param name="fileName">The intial filename to populate on the save dialog.</param>
        /// <returns>Null if there was no selection, else it returns the name of the file to search as.</returns>
        /// <example>SaveFileDialog();</example>
        /// <example>SaveFileDialog("", "Excel Files|*.xls|All Files|*.*", 1, ".xls");</example>
        /// <example>SaveFileDialog("Custom Title", "Excel Files|*.xls|All Files|*.*", 2, ".xls", @"c:\Temp", true, false);</example>
        string SaveFileDialog(string title = "", string filter = "", int filterIndex = 1, string defaultExtension = "",
            string initialDirectory = "", bool addExtension = true, bool checkFileExists = true,
            bool checkPathExists = true, string fileName = "");
    }
}
