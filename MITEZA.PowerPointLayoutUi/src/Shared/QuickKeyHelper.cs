/*
 * Builds tooltip text that shows a command's quick key, taking the key combination from the
 * adapter and inserting it into a localized format string.
 */
using FENDALIO.Interfaces;
using System;

namespace MITEZA.PowerPointLayoutUi.Shared
{
    internal static class QuickKeyHelper
    {
        public static string FormatQuickKeyTooltip(IPresentationToolsAdapter adapter, int commandId)
        {
            var separator = " ";
            var quickKey = adapter.GetQuickKeyCombination(commandId, separator);
            // The format string receives a newline as argument 0 and the upper-cased key
            // combination, joined by single spaces, as argument 1.
            return string.Format(MITEZA.Localization.ResourceStrings.PresentationTools_QuickKey_Tooltip, Environment.NewLine, quickKey.ToUpper());
        }
    }
}
