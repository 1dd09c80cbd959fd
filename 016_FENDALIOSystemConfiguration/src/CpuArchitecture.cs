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

        X64
    };
}
