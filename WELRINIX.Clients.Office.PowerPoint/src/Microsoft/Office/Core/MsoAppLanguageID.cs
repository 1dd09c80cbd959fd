/*
 * Lists the language categories accepted by LanguageSettings, numbered 1 through 5.
 */
namespace Microsoft.Office.Core
{
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using stdole;
    using Microsoft.Office.Interop.PowerPoint;
    
    /// <summary>
    /// The scope GUID and full name make this enum type-equivalent to Office's own, so the numeric
    /// values must stay as they are.
    /// </summary>
    [TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core.MsoAppLanguageID")]
    public enum MsoAppLanguageID
    {
        msoLanguageIDInstall = 1,

        msoLanguageIDUI = 2,

        msoLanguageIDHelp = 3,

        msoLanguageIDExeMode = 4,

        msoLanguageIDUIPrevious = 5,
    }
}
