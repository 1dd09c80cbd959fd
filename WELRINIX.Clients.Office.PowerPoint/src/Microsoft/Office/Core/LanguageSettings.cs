/*
 * Declares Office's language settings, exposing one read-only indexed lookup by language category.
 */
namespace Microsoft.Office.Core
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using stdole;
    using Microsoft.Office.Interop.PowerPoint;
    
    [ComImport()]
    [Guid("000C0353-0000-0000-C000-000000000046")]
    [TypeIdentifier()]
    public interface LanguageSettings : _IMsoDispObj
    {
        /// <summary>
        /// IndexerName publishes the C# indexer as a COM property called LanguageID, so
        /// settings[MsoAppLanguageID.msoLanguageIDUI] calls it with that enum value.
        /// </summary>
        [IndexerName("LanguageID")]
        [DispId(1)]
        int this[[In()] MsoAppLanguageID Id]
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1)]
            get;
        }
        
    }
}
