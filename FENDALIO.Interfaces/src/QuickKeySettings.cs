/*
 * A global switch plus format cycles keyed case-insensitively, so keys that differ only in letter
 * case refer to the same entry.
 */
using System.Collections.Generic;

namespace FENDALIO.Interfaces
{
    public class QuickKeySettings
    {
        public Dictionary<string, FormatCycle> FormatCycles;
        public bool Enabled;

        public QuickKeySettings()
        {
            FormatCycles = new Dictionary<string, FormatCycle>(System.StringComparer.OrdinalIgnoreCase);
        }
    }
}
