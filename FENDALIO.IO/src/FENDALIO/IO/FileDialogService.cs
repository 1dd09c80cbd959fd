/*
 * Shows WinForms open and save dialogs modally and returns the chosen path, or null when the user
 * does not confirm. Both public methods create a dialog inside a using block, copy their arguments
 * onto it through one shared helper, then read FileName only when ShowDialog returns OK; the
 * dialog is disposed before the result is returned.
 */
using System.Windows.Forms;

namespace FENDALIO.IO
{
    public class FileDialogService : IFileDialogService
    {
        public string OpenFileDialog(string title = "", string filter = "", int filterIndex = 1, string defaultExtension = "",
            string initialDirectory = "", bool addExtension = true, bool checkFileExists = true,
            bool checkPathExists = true)
        {
            string selectedFileName;

            using (var fileDialog = new OpenFileDialog())
            {
                // The open dialog always starts with an empty file name; only the save dialog
                // passes one in.
                PopulateFileDialog(fileDialog,
                             title,
                             initialDirectory,
                             defaultExtension,
                             filter,
                             filterIndex,
                             addExtension,
                             checkFileExists,
                             checkPathExists,
                             string.Empty);

                // Cancel or any result other than OK gives null, so callers must check for null
                // before using the path.
                selectedFileName = fileDialog.ShowDialog() == DialogResult.OK ? fileDialog.FileName : null;
            }

            return selectedFileName;
        }

        public string SaveFileDialog(string title = "", string filter = "", int filterIndex = 1, string defaultExtension = "",
            string initialDirectory = "", bool addExtension = true, bool checkFileExists = true,
            bool checkPathExists = true, string fileName = "")
        {
            string selectedFileName;

            using (var fileDialog = new SaveFileDialog())
            {
                PopulateFileDialog(fileDialog,
                             title,
                             initialDirectory,
                             defaultExtension,
                             filter,
                             filterIndex,
                             addExtension,
                             checkFileExists,
                             checkPathExists,
                             fileName);

                selectedFileName = fileDialog.ShowDialog() == DialogResult.OK ? fileDialog.FileName : null;
            }

            return selectedFileName;
        }

        /// <summary>
        /// Sets everything on the base FileDialog so open and save share it. FilterIndex is
        /// one-based in WinForms, and a filter string without matching label|pattern pairs makes
        /// the Filter setter throw ArgumentException.
        /// </summary>
        private void PopulateFileDialog(FileDialog dlg, string title, string initialDirectory, string defaultExtension,
                        string filter, int filterIndex, bool addExtension, bool checkFileExists,
                        bool checkPathExists, string fileName)
        {
            dlg.Title = title;
            dlg.InitialDirectory = initialDirectory;
            dlg.DefaultExt = defaultExtension;
            dlg.Filter = filter;
            dlg.FilterIndex = filterIndex;
            dlg.AddExtension = addExtension;
            dlg.CheckFileExists = checkFileExists;
            dlg.CheckPathExists = checkPathExists;
            dlg.FileName = fileName;
        }
    }
}
