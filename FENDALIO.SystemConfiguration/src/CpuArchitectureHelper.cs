using MITEZA.Localization;

namespace FENDALIO.SystemConfiguration
{
    /// <summary>
    /// Contains method for dealing with CpuArchitecture enum
    /// </summary>
    public static class CpuArchitectureHelper
    {
        /// <summary>
        /// Gets display string for a CpuArchitecture enum
        /// Will not show types of CpuArchitecture that weren't meant to be shown to user
        /// (likely not supported by a product)
        /// </summary>
        /// <param name="bitness">CpuArchitecture enum member</param>
        /// <returns>Display string to show to user</returns>
        public static string GetDisplayString(CpuArchitecture bitness)
        {
            // Any other value, including a future enum member, yields an empty string rather than
            // throwing.
            if (bitness == CpuArchitecture.X86)
            {
                return ResourceStrings.LocalSystem_32Bit;
            }

            if (bitness == CpuArchitecture.X64)
            {
                return ResourceStrings.LocalSystem_64Bit;
            }

            return string.Empty;
        }
    }
}
