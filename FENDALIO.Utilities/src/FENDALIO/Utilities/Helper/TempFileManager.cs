/*
 * Saves, reads, checks and deletes temporary files in one folder through a single shared instance.
 * Most methods turn the caller's name into a file name with FilePathForName, which uses the MD5
 * hex hash of the whole name. The same name therefore always reaches the same file, so saving,
 * reading, checking and deleting must all be given the same name. GetFilePathForName and
 * GetBase64ImageForName use the plain name instead, and LoadText reads any path as given. Cleanup
 * removes files that are older than the previous day.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using FENDALIO.SystemConfiguration;
using FENDALIO.Utilities.Graphics;


namespace FENDALIO.Utilities.Helper
{
 public class TempFileManager
    {
        private static TempFileManager _instance = new TempFileManager();

        public static TempFileManager Instance
        {
            get { return _instance; }
        }



        private string _basePath = UserData.TempFileDir;

        private TempFileManager()
        {

        }

        /// <summary>
        /// Returns the name with ".emf", not the path, so a caller reads the file back by passing
        /// that name to the hashed methods.
        /// </summary>
        public string SaveMetafile(Metafile img, string imageName)
        {
            string filename = null;
            var imgData = ImageInfo.ConvertMetafileToByteArray(img);
            filename = imageName + ".emf";
            string pathForFile = FilePathForName(filename);

            using (FileStream imgFile = File.Create(pathForFile))
            {
                imgFile.Write(imgData, 0, imgData.Length);
            }
            return filename;
        }

        /// <summary>
        /// Returns the full path, unlike SaveMetafile.
        /// </summary>
        public string SaveImage(Image img, string fileName)
        {
            string pathForFile = FilePathForName(fileName);
            img.Save(pathForFile);
            return pathForFile;
        }

        public string SaveText(string text, string fileName)
        {
            // The ".txt" suffix becomes part of the hashed name, so LoadTempText or
            // DoesTempFileExist must be given fileName + ".txt" to find this file.
            return SaveToFile(text, fileName + ".txt");
        }

        public string SaveToFile(string text, string fileNameWithExt)
        {
            string pathForFile = FilePathForName(fileNameWithExt);
             File.WriteAllText(pathForFile, text);
            return pathForFile;
        }

        public bool DoesTempFileExist(string filename)
        {
            string pathForFile = FilePathForName(filename);
            return File.Exists(pathForFile);
        }

        public string LoadTempText(string fileName)
        {
            string pathForFile = FilePathForName(fileName);
            return File.ReadAllText(pathForFile);
        }

        public string LoadText(string fileName)
        {
            return File.ReadAllText(fileName);
        }

        public string FilePathForName(string fileName)
        {
            // The extension is hashed along with the rest, so stored files have no extension:
            // "a.txt" and "a" become two different 32-character names.
            string tempName = MD5Hash.GetMd5Hash(fileName);
            return Path.Combine(_basePath, tempName);
        }

        /// <summary>
        /// The path of a temp file under its plain name (not hashed as in FilePathForName), for
        /// files that another program writes, such as exported slide thumbnails.
        /// </summary>
        public string GetFilePathForName(string fileName)
        {
            return Path.Combine(_basePath, fileName);
        }

        /// <summary>
        /// The file under its plain name as base64 text; empty when there is no such file.
        /// </summary>
        public string GetBase64ImageForName(string fileName)
        {
            string pathForFile = GetFilePathForName(fileName);
            if (!File.Exists(pathForFile))
            {
                return string.Empty;
            }
            return Convert.ToBase64String(File.ReadAllBytes(pathForFile));
        }

        /// <summary>
        /// A WPF image from base64 image text (as GetBase64ImageForName gives); null when there is
        /// none or it is not base64.
        /// </summary>
        public static System.Windows.Media.Imaging.BitmapImage GetBitmapImageForWPF(string base64Image)
        {
            if (string.IsNullOrEmpty(base64Image))
            {
                return null;
            }

            byte[] bytes;
            try
            {
                bytes = Convert.FromBase64String(base64Image);
            }
            catch (FormatException)
            {
                return null;
            }

            var image = new System.Windows.Media.Imaging.BitmapImage();
            using (var stream = new MemoryStream(bytes))
            {
                image.BeginInit();
                // OnLoad decodes all the bytes during EndInit, which is why the stream can be
                // disposed right after; Freeze then lets other threads use the image.
                image.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
                image.StreamSource = stream;
                image.EndInit();
            }
            image.Freeze();
            return image;
        }

        public void DeleteFile(string fileName)
        {
            string pathForFile = FilePathForName(fileName);
            if (System.IO.File.Exists(pathForFile))
            {
                System.IO.File.Delete(pathForFile);
            }
        }

        public void Cleanup()
        {
            // The cutoff is midnight at the start of the previous day: run at any hour on day D,
            // this deletes files last written before day D-1 began and keeps those from D-1.
            var yesterday = DateTime.Today;
            DirectoryInfo dir = new DirectoryInfo(_basePath);
            foreach (FileInfo file in dir.GetFiles())
            {
                if (file.LastWriteTime < yesterday.AddDays(-1))
                    file.Delete();
            }
        }
    }
}
