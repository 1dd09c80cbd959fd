/*
 * Holds a shared set of five command ids, labelled copy, paste, undo, redo and cut.
 */
#pragma warning disable 1591
using System.Collections.Generic;

namespace FENDALIO.Interfaces
{
    public static class UpgradedNativeExcelQuickKeys
    {
        /// <summary>
        /// Readonly guards only the reference; members can still change.
        /// </summary>
        public static readonly HashSet<int> CommandIds = new HashSet<int>()
        {
            32, //COPY
            33, //PASTE
            29, //UNDO
            54, //REDO
            63  //CUT
        };
    }
}
