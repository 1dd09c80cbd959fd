namespace FENDALIO.SystemConfiguration
{
    /// <summary>
    /// Stands for how many bits the CPU architecture uses, such as 32-bit or 64-bit
    /// </summary>
    public enum CpuArchitecture
    {
        /// <summary>
        /// X86 is the default value, so an uninitialised field reads as 32-bit.
        /// </summary>
        X86 = 0,

        X64,

        // Other spellings callers use
        x86 = X86, CpuArchitecture32bit = X86,
        x64 = X64, CpuArchitecture64bit = X64
    };
}
