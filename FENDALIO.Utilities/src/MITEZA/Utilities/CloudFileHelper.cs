/*
 * Splits slash-separated URL-style paths at their last slash into a folder part and a file name,
 * and treats any path starting with "http" in any case as a cloud path.
 */
namespace MITEZA.Utilities
{
    public class CloudFileHelper
    {
        public static bool IsCloudPath(string path)
        {
            return path.StartsWith("http", System.StringComparison.OrdinalIgnoreCase);
        }

        public static string GetFilePathFromCloudPath(string path)
        {
            int lastIndex = path.LastIndexOf("/");

            return path.Substring(0, lastIndex);
        }

        public static string GetFileNameFromCloudPath(string path)
        {
            int lastIndex = path.LastIndexOf("/");

            return path.Substring(lastIndex + 1);
        }
    }
}
