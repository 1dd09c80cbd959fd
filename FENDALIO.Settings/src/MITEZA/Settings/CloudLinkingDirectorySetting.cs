/*
 * Holds one cloud-linking directory rule as three strings, and even IsEnabled is text.
 */
namespace MITEZA.Settings
{
    public class CloudLinkingDirectorySetting
    {
        public string StringToLookForInPath { get; set; }
        public string IsEnabled { get; set; }
        public string Path { get; set; }
    }
}
