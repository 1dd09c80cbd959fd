/*
 * Reads an embedded SQL script from this assembly as text, prefixing the given path with
 * "MITEZA.UsageTracking."; a missing resource or an IOException yields null rather than an
 * exception, while other exceptions still propagate.
 */
using System.IO;
using System.Reflection;


namespace FENDALIO.UsageTracking.Resources
{
    internal static class ResourceHelper
    {
        internal static string GetResourceAsString(string resourcePath)
        {
            try
            {
                using (Stream resourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("MITEZA.UsageTracking." + resourcePath))
                {
                    if (resourceStream == null)
                    {
                        return null;
                    }

                    using (StreamReader strmReader = new StreamReader(resourceStream))
                    {
                        return strmReader.ReadToEnd();
                    }
                }
            }
            catch (IOException)
            {
                return null;
            }
        }
    }
}
