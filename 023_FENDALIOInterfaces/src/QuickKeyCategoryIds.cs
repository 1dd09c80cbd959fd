using System;

namespace FENDALIO.Interfaces
{
    /// <summary>
    /// Enumerates the quick key category ids.
    /// </summary>
    [Flags]
    public enum QuickKeyCategoryIds
    {
        /// <summary>
        /// Flag values are powers of two so categories can be combined. For example,
        /// Favorites|Native is 3. All is 0, so a test such as (x &amp; All) is always false; check
        /// for equality with All instead.
        /// </summary>
        All             = 0,
        Favorites       = 1,
        Native          = 2,
        MITool          = 4,
        Unassigned      = 8,
        NativeProtected = 16,
        Productivity    = 32,
        NavigationView  = 64,
        Cells           = 128,
        Edit            = 256,
        Auditing        = 512,
        CopyPaste       = 1024,
        Formulas        = 2048,
        Linking         = 4096,
        Workbook        = 8192,
        Layout          = 16384,
        Data            = 32768,
        Presentation    = 65536,
        Recent          = 131072,
        Formatting      = 262144,
        Charting        = 524288,
        Custom          = 1048576,
        ContentLibrary  = 2097152,
        /// <summary>
        /// Document is 2^22. New categories must use the next free bit, which is 8388608.
        /// </summary>
        Document        = 4194304
    }
}
