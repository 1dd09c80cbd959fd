/*
 * Gives the web view file system operations. It shows open, save and folder dialogs owned by the
 * browser window, and it reads and writes files and folders. Each dialog method first creates its
 * starting folder if it is missing and runs through ViewUtilities.SafeInvoke with the browser's
 * control. A cancelled dialog gives an empty array, or null for the folder dialog. OpenFile turns
 * saved query files of several formats into JSON, and reads any other file as plain text.
 */
using WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions.PersistedQueries;
using WELRINIX.Clients.Office.Common.Proxies;
using WELRINIX.Clients.Office.Common.Views;
using WELRINIX.Services.Common.Client.Json;
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace WELRINIX.Clients.Office.Common.Models.Files
{
    public class FileProvider
    {
        /// <summary>
        /// The browser must implement both IBrowserControl and IWin32Window; both casts throw
        /// otherwise. Multiselect decides whether FileNames can hold more than one path.
        /// </summary>
        public string[] ShowOpenFileDialog(string folder, string filter, bool multiSelect, IBrowser browser)
        {
            var browserControl = (IBrowserControl)browser;
            return ViewUtilities.SafeInvoke(browserControl.Control, 
                () =>
                {
                    // Creating the folder lets the dialog open in it even on first use, but it
                    // also leaves an empty folder behind if the user cancels.
                    if (!Directory.Exists(folder))
                    {
                        Directory.CreateDirectory(folder);
                    }

                    using (var dialog = new OpenFileDialog
                    {
                        InitialDirectory = folder,
                        Multiselect = multiSelect,
                        Filter = filter
                    })
                    {
                        var result = dialog.ShowDialog((IWin32Window)browser);
                        return result == DialogResult.OK ? dialog.FileNames : new string[0];
                    }
                });
        }

        /// <summary>
        /// rootFolder is cast straight to Environment.SpecialFolder, so it must be a value of that
        /// enum. It limits how far up the user can browse.
        /// </summary>
        public string ShowFolderBrowserDialog(string selectedPath, int rootFolder, IBrowser browser)
        {
            var browserControl = (IBrowserControl)browser;
            return ViewUtilities.SafeInvoke(browserControl.Control, () =>
                {
                    if (!Directory.Exists(selectedPath))
                    {
                        Directory.CreateDirectory(selectedPath);
                    }

                    using (var dialog = new FolderBrowserDialog
                    {
                        SelectedPath = selectedPath,
                        RootFolder = (Environment.SpecialFolder)rootFolder
                    })
                    {
                        var result = dialog.ShowDialog((IWin32Window)browser);
                        return result == DialogResult.OK ? dialog.SelectedPath : null;
                    }
                });
        }

        public bool FileExists(string file)
        {
            return File.Exists(file);
        }

        public bool DirectoryExists(string path)
        {
            return Directory.Exists(path);
        }

        /// <summary>
        /// Picks a reader from the extension using exact string comparison, so ".QRX" is read as
        /// plain text. The ".qrx", ".qry" and ".qro"/".snlscr" formats are all converted into one
        /// JSON shape by PersistedQueryUtilities.GetQueryData.
        /// </summary>
        public string OpenFile(string file)
        {
            string json;
            if (Path.GetExtension(file) == ".qrx")
            {
                using (var stream = File.Open(file, FileMode.Open, FileAccess.Read))
                {
                    json = JsonUtilities.ToJson(PersistedQueryUtilities.GetQueryData(PersistedQueryFormat.Xml, stream));
                }
            }
            else if (Path.GetExtension(file) == ".qry")
            {
                using (var stream = File.Open(file, FileMode.Open, FileAccess.Read))
                {
                    // A .qry file is a binary-serialized DataSourcePersistedQuery. The binder
                    // controls type resolution while it is read, and the query is then passed on
                    // as XML with the Qry format.
                    var bf = new BinaryFormatter {Binder = new DataSourcePersistedQuerySerializationBinder()};
                    var query = (DataSourcePersistedQuery) bf.Deserialize(stream);
                    json = JsonUtilities.ToJson(PersistedQueryUtilities.GetQueryData(PersistedQueryFormat.Qry, query.ToXml()));
                }
            }
            else if (Path.GetExtension(file) == ".qro" || Path.GetExtension(file) == ".snlscr")
            {
                using (var stream = File.Open(file, FileMode.Open, FileAccess.Read))
                {
                    json = JsonUtilities.ToJson(PersistedQueryUtilities.GetQueryData(PersistedQueryFormat.Json, stream));
                }
            }
            else
            {
                // Any other file is returned as its raw text, and it is assumed to be JSON
                // already.
                using (var reader = new StreamReader(file))
                {
                    json = reader.ReadToEnd();
                }
            }

            return json;
        }

        public string[] ShowSaveFileDialog(string folder, string file, string filter, IBrowser browser)
        {
            var browserControl = (IBrowserControl)browser;
            return ViewUtilities.SafeInvoke(browserControl.Control, 
                () =>
                {
                    if (!Directory.Exists(folder))
                    {
                        Directory.CreateDirectory(folder);
                    }

                    using (var dialog = new SaveFileDialog())
                    {
                        // A path in file overrides folder. For example, folder "C:\a" with file
                        // "C:\b\x.csv" opens the dialog in "C:\b" with "x.csv" filled in. A bare
                        // file name keeps folder.
                        if (!string.IsNullOrEmpty(file))
                        {
                            var fileFolder = Path.GetDirectoryName(file);
                            if (!string.IsNullOrEmpty(fileFolder))
                            {
                                file = Path.GetFileName(file);
                                folder = fileFolder;
                            }
                        }

                        dialog.InitialDirectory = folder;
                        dialog.FileName = file;
                        dialog.Filter = filter;

                        var result = dialog.ShowDialog((IWin32Window)browser);
                        // A save dialog returns a single name, so the array holds one path on OK.
                        return result == DialogResult.OK ? dialog.FileNames : new string[0];
                    }
                });
        }

        /// <summary>
        /// Creates the parent folder if needed, then overwrites the file. StreamWriter writes UTF-8
        /// without a byte-order mark by default.
        /// </summary>
        public void SaveFile(string file, string content)
        {
            var folder = Path.GetDirectoryName(file);
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }

            using (var writer = new StreamWriter(file))
            {
                writer.Write(content);
            }
        }

        /// <summary>
        /// Returns an empty string when the special folder has no path on this machine, so the
        /// sub-folder is never joined to an empty root. The folder is not created.
        /// </summary>
        public string GetSpecialFolderPath(int rootFolder, string subFolder)
        {
            var rootFolderPath = Environment.GetFolderPath((Environment.SpecialFolder)rootFolder);
            if (string.IsNullOrEmpty(rootFolderPath))
            {
                return string.Empty;
            }

            return !string.IsNullOrEmpty(subFolder)
                ? Path.Combine(rootFolderPath, subFolder)
                : rootFolderPath;
        }

        /// <summary>
        /// Gives local time formatted with the current culture, or an empty string when the file
        /// does not exist.
        /// </summary>
        public string GetLastModifiedDate(string filePath)
        {
            string lastModifiedDate = "";
            if (File.Exists(filePath))
            {
                lastModifiedDate = File.GetLastWriteTime(filePath).ToString();
            }

            return lastModifiedDate;
        }

        /// <summary>
        /// Any error, such as a missing path, access being denied or a bad pattern, yields an empty
        /// array. Callers therefore cannot tell a failure apart from no matches. Only immediate
        /// subfolders are listed.
        /// </summary>
        public string[] GetTopDirectories(string path, string searchPattern)
        {
            try
            {
                return Directory.GetDirectories(path, searchPattern, SearchOption.TopDirectoryOnly);
            }
            catch (Exception)
            {
                return new string[0];
            }
            
        }
    }
}
