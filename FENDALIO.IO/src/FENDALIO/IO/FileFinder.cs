/*
 * Locates files on disk: one method resolves a file under the configured install folder, another
 * searches a directory tree by name fragment, and a third treats any path missing locally as
 * remote.
 */
using System;
using System.IO;
using MITEZA.Localization;

namespace FENDALIO.IO
{
    public static class FileFinder
    {
        public static FileInfo Find(string fileName)
        {
            // A null install path becomes empty, so the lookup is then relative to the current
            // directory.
            var customFolderLocation = Utilities.Helper.RegistryOfficeSettings.Default.InstallPath ?? string.Empty;
            var customFilePath = Path.Combine(customFolderLocation, fileName);

            // Fallback for files kept per bitness: with file a.dll in a 64-bit process,
            // install\a.dll is tried first, then install\x64\a.dll.
            if (!File.Exists(customFilePath))
            {
                var cpuArchitecture = GetProcessArchitecture();
                var architectureFolder = cpuArchitecture == SystemConfiguration.CpuArchitecture.X64 ? "x64" : "x86";
                customFolderLocation = Path.Combine(customFolderLocation, architectureFolder);
                customFilePath = Path.Combine(customFolderLocation, fileName);
            }

            if (File.Exists(customFilePath))
            {
                return new FileInfo(customFilePath);
            }

            // The message names the last folder tried, which is the architecture subfolder
            // whenever the first check failed.
            throw new FileNotFoundException(string.Format(ResourceStrings.IO_FileFinderUnableTofind, fileName, customFolderLocation));
        }

        private static SystemConfiguration.CpuArchitecture GetProcessArchitecture()
        {
            if (!Environment.Is64BitProcess)
            {
                return SystemConfiguration.CpuArchitecture.X86;
            }

            return SystemConfiguration.CpuArchitecture.X64;
        }

        public static String GetFullCloudPathFromDirectories(string filename, String directoryToLookIn)
        {
            var fullPath = "";
            try
            {
                var pathList = Directory.GetFiles(directoryToLookIn, "*", SearchOption.AllDirectories);

                foreach (var path in pathList)
                {
                    // Case-sensitive substring match: the first enumerated path containing the
                    // name wins, even if it appears only in a folder name.
                    if (path.Contains(filename))
                    {
                        fullPath = path;
                        break;
                    }
                }
            }
            catch (Exception)
            { 
            }
            return fullPath;
        }

        public static bool IsFilePathFromAnExternalMachine(string filepath)
        {
            return !File.Exists(filepath);
        }
    }
}
