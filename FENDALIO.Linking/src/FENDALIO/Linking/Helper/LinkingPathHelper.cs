/*
 * Resolves the path a link should actually use, and joins folder and file names for local and
 * cloud locations. GetEffectiveFullFilename stores its answer in LinkedFileCache.Default under the
 * original path, so later calls return the cached result without touching the file system.
 */
using System.IO;
using MITEZA.Utilities;

namespace FENDALIO.Linking.Helper
{
  public class LinkingPathHelper
  {
    public static string GetEffectiveFullFilename(string fullFilename, string currentDocumentsPath, bool isCurrentDirectoryCheckOnUpdateEnabled)
    {
      LinkedFileInfo linkInfo = null;
      if (!LinkedFileCache.Default.TryGetLinkInfo(fullFilename, out linkInfo))
      {
        // Existing local files and cloud paths keep their own path; otherwise, when enabled, the
        // same file name is tried in currentDocumentsPath, e.g. C:\old\a.xlsx resolves to
        // C:\docs\a.xlsx if that file exists.
        if (File.Exists(fullFilename) || CloudFileHelper.IsCloudPath(fullFilename))
        {
          linkInfo = new LinkedFileInfo(fullFilename, true);
        }
        else if (isCurrentDirectoryCheckOnUpdateEnabled)
        {
          FileInfo linkedFile = new System.IO.FileInfo(fullFilename);
          string linkedFileName = linkedFile.Name;
          string effectiveFullFilename = System.IO.Path.Combine(currentDocumentsPath, linkedFileName);
          if (File.Exists(effectiveFullFilename))
          {
            linkInfo = new LinkedFileInfo(effectiveFullFilename, true);
          }
        }

        // When nothing is found, the original path is cached with false, so the miss is remembered
        // as well.
        if (linkInfo == null)
        {
          linkInfo = new LinkedFileInfo(fullFilename, false);
        }

        if (!LinkedFileCache.Default.ContainsEntry(fullFilename))
        {
          LinkedFileCache.Default.AddCacheEntry(fullFilename, linkInfo);
        }
      }

      return linkInfo.EffectiveFullFileName;
    }

    public static string Combine(string path, string filename)
    {
      string result = string.Empty;

      // Cloud paths are joined with a forward slash. A path ending in the volume separator, such
      // as C:, gets a directory separator so the result is C:\file rather than the drive-relative
      // C:file.
      if (CloudFileHelper.IsCloudPath(path))
      {
        result = path + "/" + filename;
      }
      else if (EndsWithVolumeSeparator(path))
      {
        result = path + Path.DirectorySeparatorChar + filename;
      }
      else
      {
        result = System.IO.Path.Combine(path, filename);
      }

      return result;
    }

    private static bool EndsWithVolumeSeparator(string path)
    {
      return !string.IsNullOrEmpty(path) && path[path.Length - 1] == System.IO.Path.VolumeSeparatorChar;
    }
  }
}
